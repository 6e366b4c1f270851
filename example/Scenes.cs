/*
 * Builds every scene in code and registers one builder per scene name in Host.Scenes, which
 * Host.Load calls before sending Awake. The helpers build on each other: Obj makes a positioned,
 * tagged object, Box adds a sized collider, Label a TextMesh and Clips an Animation with named
 * clips. Prefab and Host.Prefab take finished objects out of the scene, leaving them only as
 * originals to copy. GameScene and CardScene wire the game's components together by setting their
 * public fields, and Shop serves both as the whole BuyCoinScene and as a prefab inside GameScene.
 */
using System.Linq;
using UnityEngine;

/// <summary>
/// The scenes as the editor holds them: objects, components, tags, layers, inspector values and
/// prefabs. TopScene and ResultScene are empty.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The rider and board clip lists run in parallel: entry i of each names the same move for the
    /// rider and for the board.
    /// </summary>
    static readonly string[] riderClips = { "StickNormalRun", "StickNormalJump", "FS360Stick", "IndyGrabStick", "BackFlipStick", "FS360IndyGrabStick", "RodeoStick", "StickRollover", "StickWallHit" };
    static readonly string[] boardClips = { "BoardNormalRun", "BoardNormalJump", "FS360Board", "IndyGrabBoard", "BackFlipBoard", "FS360IndyGrabBoard", "RodeoBoard", "BoardRollover", "BoardWallHit" };
    /// <summary>
    /// Each name is used as both the section's name and its tag; PlayerController reacts to any tag
    /// starting with "Platform".
    /// </summary>
    static readonly string[] sections = { "Platform1", "Platform2", "Platform4", "Platform6", "Platform7", "Platform8", "Platform15", "Platform16", "Platform17", "Platform18" };

    /// <summary>
    /// Must run before Host.Open, since Host.Load looks the scene name up in this dictionary and an
    /// unregistered name throws KeyNotFoundException.
    /// </summary>
    public static void Register()
    {
        Host.Scenes["GameScene"] = GameScene;
        Host.Scenes["CardScene"] = CardScene;
        // With no root, the shop's camera, cards and Back button are top-level objects placed
        // around the origin.
        Host.Scenes["BuyCoinScene"] = () => Shop(null, Vector3.zero);
        Host.Scenes["TopScene"] = () => { };
        Host.Scenes["ResultScene"] = () => { };
    }

    static GameObject Obj(string name, Vector3 position, GameObject parent = null, string tag = "Untagged", string layer = "Default", bool active = true)
    {
        var go = new GameObject(name) { tag = tag, layer = LayerMask.NameToLayer(layer) };
        // The parent is set before localPosition so that the position is taken relative to the
        // parent; with no parent it is a world position.
        go.transform.parent = parent == null ? null : parent.transform;
        go.transform.localPosition = position;
        go.SetActive(active);
        return go;
    }

    static GameObject Box(string name, Vector3 position, Vector3 size, GameObject parent = null, string tag = "Untagged", string layer = "Default", bool trigger = true)
    {
        var go = Obj(name, position, parent, tag, layer);
        var box = go.AddComponent<Collider>();
        box.size = size;
        // Colliders default to triggers so the rider, whose own box is solid, still gets
        // OnTriggerEnter when it meets them.
        box.isTrigger = trigger;
        return go;
    }

    static TextMesh Label(string name, Vector3 position, string text, GameObject parent = null, bool active = true)
    {
        var label = Obj(name, position, parent, active: active).AddComponent<TextMesh>();
        label.text = text;
        return label;
    }

    static Animation Clips(GameObject go, params string[] clips)
    {
        var animation = go.AddComponent<Animation>();
        foreach (var clip in clips) animation.AddClip(clip);
        return animation;
    }

    static void Camera(string name, Vector3 position, GameObject parent = null)
    {
        // Every camera built here is tagged MainCamera, the tag Camera.main looks up.
        Obj(name, position, parent, "MainCamera").AddComponent<Camera>();
    }

    static GUIStyle Style(string name, int fontSize = 0, int paddingRight = 0)
    {
        // Only the right padding is set; the other sides and a fontSize left at 0 keep their
        // defaults.
        return new GUIStyle { name = name, fontSize = fontSize, padding = new RectOffset { right = paddingRight } };
    }

    static void GameScene()
    {
        // The camera sits 5 units behind the rider (z -400 against -395) and 2 up;
        // PlayerController.Start records this offset and keeps it each frame.
        Camera("Main Camera", new Vector3(0, 2, -400));
        // The rider's box is solid, tagged Player and on the Player layer; the triggers it meets
        // decide what happens, through PlayerController.OnTriggerEnter.
        var rider = Box("Rider", new Vector3(0, 0, -395), new Vector3(0.2f, 2, 0.5f), tag: "Player", layer: "Player", trigger: false);
        Clips(rider, riderClips);
        var riderAnimation = rider.AddComponent<PlayerAnimation>();
        riderAnimation.runTransitionTime = 0.1f;
        // Six boards, one per BoardType value in the same order, each a child at the rider's
        // origin with the board clips.
        riderAnimation.boardList = new[] { "BoardDefault", "Board1", "Board2", "Board3", "Board4", "Board5" }.Select(name =>
        {
            var board = Obj(name, Vector3.zero, rider);
            Clips(board, boardClips);
            board.AddComponent<BoardAnimation>();
            return board;
        }).ToArray();

        var course = Obj("Course", Vector3.zero);
        // Section i is centred at z -380 + 40i and is 40 deep: Platform1 spans -400 to -360, so
        // the rider at -395 starts inside it, and the tenth section, Platform18, ends at z 0.
        var platforms = sections.Select((tag, i) => Box(tag, new Vector3(0.45f, 0, -380 + 40 * i), new Vector3(4, 4, 40), course, tag)).ToArray();
        var platformController = Obj("PlatformController", Vector3.zero).AddComponent<PlatformController>();
        platformController.platformList = platforms;
        // Both covers start inactive, at the z of the third and seventh sections (-330 and -250).
        platformController.CoverPlatform3 = Obj("CoverPlatform3", new Vector3(0, 0, -330), active: false);
        platformController.CoverPlatform7 = Obj("CoverPlatform7", new Vector3(0, 0, -250), active: false);
        var player = rider.AddComponent<PlayerController>();
        player.currentPlatform = platforms[0];

        // SlopeFirst and its UpArrow child start inactive and are also handed to GUIManager, whose
        // showArrow GameManager.Start calls on a first run.
        var slopeFirst = Obj("SlopeFirst", new Vector3(0, 0, -380), active: false);
        var upArrow = Obj("UpArrow", new Vector3(0, 1.5f, 0), slopeFirst, active: false);
        // Gives SlopeFirst the same Slope trigger that the spawned slopes carry.
        SlopeTrigger(slopeFirst);
        slopeFirst.AddComponent<BlinkArrow>().upArrow = upArrow;

        var gui = Obj("GUIManager", Vector3.zero).AddComponent<GUIManager>();
        // GUIManager gets the labels' GameObjects, not their TextMesh components.
        gui.lbl_coin = Label("CoinLabel", new Vector3(-2, 4.5f, 0), "").gameObject;
        gui.lbl_score = Label("ScoreLabel", new Vector3(2, 4.5f, 0), "").gameObject;
        gui.lbl_totalCoinCont = Label("TotalCoinContLabel", Vector3.zero, "").gameObject;
        gui.lbl_coinCont = Label("CoinContLabel", Vector3.zero, "").gameObject;
        gui.countdownLbl = Label("CountdownLabel", Vector3.zero, "", active: false).gameObject;
        gui.scoreBonusLbl = Label("ScoreBonusLabel", Vector3.zero, "", active: false).gameObject;
        // The shop is built far from the course, at (100, 0, -1000), under BuyCoinPrefab, then
        // taken out of the scene by Host.Prefab so it exists only as an original to copy.
        gui.BuyCoinPrefab = Shop(Obj("BuyCoinPrefab", Vector3.zero), new Vector3(100, 0, -1000));
        Host.Prefab(gui.BuyCoinPrefab);
        gui.leftArrow = Obj("LeftArrow", Vector3.zero, active: false);
        gui.rightArrow = Obj("RightArrow", Vector3.zero, active: false);
        gui.upArrow = upArrow;
        gui.slopeFisrt = slopeFirst;
        gui.continueBackgroundStyle = Style("continueBackground");
        gui.buyCoinAlertBacgroundStyle = Style("buyCoinAlertBackground");
        gui.continueBtnStyle = Style("continueBtn", 30, 20);
        gui.skipBtnStyle = Style("skipBtn");
        gui.totalCoinStyle = Style("totalCoin", 30, 20);
        gui.youHaveTxtStyle = Style("youHaveTxt", 30);
        gui.sureBtnStyle = Style("sureBtn");
        gui.laterBtnStyle = Style("laterBtn");

        // All five managers share one GameObject; GameManager.Start reaches DataManager.instance,
        // SoundController.ShareInstance and GUIManager.instance, so each must be in this scene.
        var managers = Obj("GameManager", Vector3.zero);
        managers.AddComponent<GameManager>();
        managers.AddComponent<DataManager>().scoreMult = 10;
        managers.AddComponent<BoardManagement>();
        managers.AddComponent<InputController>();
        managers.AddComponent<SoundController>();

        var spawner = Obj("RandomSpawner", Vector3.zero).AddComponent<RandomSpawner>();
        spawner.horizontalOffset = 0;
        spawner.Character = rider;
        // The CoinGroup prefab has no collider of its own; each of its three coins, at local z 0,
        // 1 and 2, carries a small trigger box.
        spawner.CoinGroup = Prefab("CoinGroup", "CoinGroup");
        for (int i = 0; i < 3; i++)
        {
            var coin = Box("Coin", new Vector3(0, 0, i), new Vector3(0.2f, 0.5f, 0.2f), spawner.CoinGroup);
            coin.AddComponent<CoinObject>();
            Spin(coin, AnimationType.SpinCoin, 2);
        }
        // The tags decide the outcome in PlayerController: touching a "Snowman" crashes the rider
        // only when on the ground, while touching a "Tree" always crashes it as a WallHit.
        spawner.SnowMan = Prefab("SnowMan", "Snowman", new Vector3(0.2f, 2, 0.5f));
        spawner.SnowMan.AddComponent<MovePlatform>().speed = 1;
        Spin(spawner.SnowMan, AnimationType.SnowJump, 1);
        spawner.TreeSnow = Prefab("TreeSnow", "Tree", new Vector3(0.2f, 4, 0.5f));
        // The Slope prefab gets its collider only from the SlopeTrigger child added next.
        spawner.Slope = Prefab("Slope", "Slope");
        SlopeTrigger(spawner.Slope);
    }

    static GameObject Prefab(string name, string tag, Vector3? size = null)
    {
        // Without a size the prefab is a bare object with no collider; with one it gets a trigger
        // box of that size.
        var go = size == null ? Obj(name, Vector3.zero, tag: tag) : Box(name, Vector3.zero, size.Value, tag: tag);
        go.AddComponent<DestroyOnInvisible>();
        Host.Prefab(go);
        return go;
    }

    static void SlopeTrigger(GameObject slope)
    {
        slope.AddComponent<Renderer>();
        // The trigger is 0.2 wide, 2 high and 3 deep, centred on its parent; while the rider is
        // inside it, PlayerController.onSlope is true and a jump becomes a trick.
        var trigger = Box("SlopeTrigger", Vector3.zero, new Vector3(0.2f, 2, 3), slope, "Slope");
        trigger.AddComponent<Renderer>();
        trigger.AddComponent<HideMeshrendere>();
    }

    static void Spin(GameObject go, AnimationType type, float speed)
    {
        // The single clip is named after the enum value, so AnimationType.SpinCoin adds a clip
        // called "SpinCoin".
        Clips(go, type.ToString());
        var spin = go.AddComponent<AnimationSpeed>();
        spin.animType = type;
        spin.speed = speed;
    }

    /// <summary>The coin shop: its own camera, the coin-pack cards and a Back button.</summary>
    static GameObject Shop(GameObject root, Vector3 at)
    {
        // The shop camera is 10 units toward negative z from the shop's position: at (100, 0,
        // -1010) for the prefab, at (0, 0, -10) for BuyCoinScene.
        Camera("ShopCamera", at + new Vector3(0, 0, -10), root);
        var holder = Obj("CardHolder", at, root).AddComponent<CardHolder>();
        holder.mWaitingText = Label("WaitingText", new Vector3(0, 3, 0), "Please wait", holder.gameObject);
        // Each pack holds its display name, its price text and its coin count.
        var packs = new[] { ("100 coins", "$0.99", 100), ("500 coins", "$3.99", 500), ("1200 coins", "$7.99", 1200) };
        for (int i = 0; i < packs.Length; i++)
        {
            // Cards start inactive and are stacked 2 units apart: CoinPack1 at y 1.5, CoinPack2 at
            // -0.5, CoinPack3 at -2.5.
            var card = Obj("CoinPack" + (i + 1), new Vector3(0, 1.5f - 2 * i, 0), holder.gameObject, active: false).AddComponent<CardController>();
            card.mItemNameMesh = Label("Name", new Vector3(-1, 0, 0), packs[i].Item1, card.gameObject);
            card.mItemPriceMesh = Label("Price", new Vector3(1, 0, 0), packs[i].Item2, card.gameObject);
            // The id is built from the coin count, so the 500 pack gets "coin500".
            card._id = "coin" + packs[i].Item3;
            card._value = packs[i].Item3;
        }
        Box("BackBtn", at + new Vector3(-2.2f, 4.3f, 0), new Vector3(1, 0.6f, 0.1f), root, "BackBtn", "Button");
        // For BuyCoinScene the root is null and the return value is not used.
        return root;
    }

    static void CardScene()
    {
        Camera("Main Camera", new Vector3(0, 0, -10));
        Obj("DataManager", Vector3.zero).AddComponent<DataManager>();
        Obj("BoardManagement", Vector3.zero).AddComponent<BoardManagement>();
        Obj("TouchController", Vector3.zero).AddComponent<TouchController>();
        var gui = Obj("GUI_Controle", Vector3.zero).AddComponent<GUI_Controle>();
        gui.totalCoint = Label("TotalCoinLabel", new Vector3(2, 4.3f, 0), "0").gameObject;
        // The five cards share one position, and only the first starts active;
        // GUI_Controle.showCard swaps which one is shown.
        gui.cards = new[] { "board200", "board400", "board800", "board1600", "board3200" }.Select((tag, i) =>
        {
            var card = Box(tag, new Vector3(0, 0.5f, 0), new Vector3(3, 4, 0.1f), tag: tag, layer: "Button");
            card.SetActive(i == 0);
            Obj("ApproveImg", Vector3.zero, card, active: false);
            // Every card but the first starts locked; GUI_Controle.Start unlocks cards up to the
            // saved board and marks those before it approved. With Board2 saved, cards 0 to 2 are
            // unlocked and cards 0 and 1 approved.
            Obj("LockImg", Vector3.zero, card, active: i > 0);
            Obj("TransparentLock", Vector3.zero, card, active: i > 0);
            return card;
        }).ToArray();
        // The buttons are told apart by tag and all sit on the Button layer.
        Box("PreBtn", new Vector3(-2.2f, -4, 0), new Vector3(1, 0.8f, 0.1f), tag: "PreBtn", layer: "Button");
        Box("NextBtn", new Vector3(2.2f, -4, 0), new Vector3(1, 0.8f, 0.1f), tag: "NextBtn", layer: "Button");
        Box("BackBtn", new Vector3(-2.2f, 4.3f, 0), new Vector3(1, 0.6f, 0.1f), tag: "BackBtn", layer: "Button");
        gui.buyCoinAlert = Alert("BuyCoinAlert", "Sure", "Later");
        gui.buyTrickAlert = Alert("BuyTrickAlert", "SureTrickBtn", "LaterTrickBtn");
        // The price label is a child of the trick alert, so it shows only while that alert does;
        // showBuyTrickAlert writes the price into it.
        gui.buyTrickPrice = Label("TrickPriceLabel", new Vector3(0, 1, -1), "", gui.buyTrickAlert);
        gui.buyTrickSuccessAlert = Alert("BuyTrickSuccessAlert", "OKBoardBtn");
    }

    /// <summary>An alert: its buttons in front of a Cover that keeps taps off the cards behind it.</summary>
    static GameObject Alert(string name, params string[] buttons)
    {
        // Alerts start inactive and sit at z -1, nearer the camera at z -10 than the cards at z 0.
        var alert = Obj(name, new Vector3(0, 0, -1), active: false);
        // The Cover spans the card area on its own layer; its buttons sit at local z -1, in front
        // of it.
        Box("Cover", Vector3.zero, new Vector3(6, 10, 0.1f), alert, layer: "Cover");
        for (int i = 0; i < buttons.Length; i++)
            Box(buttons[i], new Vector3(-1 + 2 * i, -1, -1), new Vector3(1.5f, 0.8f, 0.1f), alert, buttons[i], "Button");
        return alert;
    }
}
