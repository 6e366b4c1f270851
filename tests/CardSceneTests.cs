/*
 * Drives the card shop and the coin shop through Play, Program and Host. Each test opens a scene
 * with saved key and value pairs, then taps named objects or replays touch paths. It then checks
 * which card children are active, the label text, the saved coins and board, and the level being
 * loaded. Alerts are looked up by name, and Find sees only active objects, so a null result means
 * the alert is closed.
 */
using UnityEngine;
using Xunit;

public class CardSceneTests
{
    /// <summary>
    /// Reads GUI_Controle.instance, which these tests use only after a scene has been opened.
    /// </summary>
    static GameObject Card(int index) { return GUI_Controle.instance.cards[index]; }

    /// <summary>
    /// activeSelf reads the child's own flag, so a card that is paged away still reports its marks.
    /// </summary>
    static bool Shown(int card, string child) { return Card(card).transform.FindChild(child).gameObject.activeSelf; }

    [Fact]
    public void Browse_ShowsOwnedBoardsAndPagesOneCardPerTouchUpToTheEnds()
    {
        // The board is saved as its enum's int value, since the saved pairs hold ints.
        Play.Open("CardScene", ("Coins", 450), ("CurrentBoard", (int)BoardType.Board2));
        Assert.Equal("450", Play.Text("TotalCoinLabel"));
        Assert.True(Shown(0, "ApproveImg") && Shown(1, "ApproveImg"));
        Assert.False(Shown(2, "ApproveImg") || Shown(2, "LockImg"));
        Assert.True(Shown(3, "LockImg"));

        Program.Run("tap", "PreBtn");
        Assert.True(Card(0).activeSelf);
        // A swipe from x 600 to 200, right to left, pages forward one card; the swipe below, left
        // to right, pages back one.
        Host.Touch(new Vector2(600, 200), new Vector2(400, 200), new Vector2(200, 200));
        Assert.True(Card(1).activeSelf);
        // Four taps from card 1 would pass index 4, so the check that card 4 is still shown relies
        // on paging stopping at the last card.
        for (int i = 0; i < 4; i++) Program.Run("tap", "NextBtn");
        Assert.True(Card(4).activeSelf);
        Host.Touch(new Vector2(200, 200), new Vector2(600, 200));
        Assert.True(Card(3).activeSelf);

        // An open alert's cover keeps taps off the buttons behind it.
        Program.Run("tap", "board1600");
        // With 450 coins, tapping board1600 opens BuyCoinAlert. The card staying on 3 after the
        // next tap shows that PreBtn had no effect.
        Assert.NotNull(GameObject.Find("BuyCoinAlert"));
        Program.Run("tap", "PreBtn");
        Assert.True(Card(3).activeSelf);
    }

    [Fact]
    public void BuyBoard_ConfirmsThenChargesSavesAndUnlocksTheNext()
    {
        Play.Open("CardScene", ("Coins", 1000));
        Program.Run("tap", "board200");
        Assert.Equal("200", Play.Text("TrickPriceLabel"));
        // Declining closes the alert and leaves the 1000 coins untouched.
        Program.Run("tap", "LaterTrickBtn");
        Assert.Null(GameObject.Find("BuyTrickAlert"));
        Assert.Equal(1000, Common.getCoins());

        Program.Run("tap", "board200");
        // Confirming charges 200, taking 1000 down to 800. It also makes Board1 current and clears
        // both locks from card 1.
        Program.Run("tap", "SureTrickBtn");
        Assert.Equal(800, Common.getCoins());
        Assert.Equal(BoardType.Board1, BoardManagement.instance.loadCurrentBoard());
        Assert.True(Shown(0, "ApproveImg"));
        Assert.False(Shown(1, "LockImg") || Shown(1, "TransparentLock"));
        Assert.Equal("800", Play.Text("TotalCoinLabel"));
        Assert.Null(GameObject.Find("BuyTrickAlert"));
        Program.Run("tap", "OKBoardBtn");
        Assert.Null(GameObject.Find("BuyTrickSuccessAlert"));
    }

    [Fact]
    public void BuyBoard_WithTooFewCoinsOffersTheCoinShop()
    {
        Play.Open("CardScene", ("Coins", 100));
        // With 100 coins, board200 opens the coin alert instead of the purchase alert. Later
        // closes it, and Sure loads the coin shop without spending coins.
        Program.Run("tap", "board200");
        Assert.Null(GameObject.Find("BuyTrickAlert"));
        Program.Run("tap", "Later");
        Assert.Null(GameObject.Find("BuyCoinAlert"));
        Program.Run("tap", "board200");
        Program.Run("tap", "Sure");
        Assert.Equal("BuyCoinScene", Application.loadedLevelName);
        Assert.Equal(100, Common.getCoins());
    }

    [Fact]
    public void Back_GoesToTheTopOrBackToTheResult()
    {
        // Back returns to whichever scene kSceneManager was told about before the card scene
        // opened. The LevelScore saved for the result scene survives the trip.
        kSceneManager.ChangeTopScene();
        Play.Open("CardScene");
        Program.Run("tap", "BackBtn");
        Assert.Equal("TopScene", Application.loadedLevelName);

        kSceneManager.ChangeResultScene(0);
        Play.Open("CardScene", ("LevelScore", 77));
        Program.Run("tap", "BackBtn");
        Assert.Equal("ResultScene", Application.loadedLevelName);
        Assert.Equal(77, PlayerPrefs.GetInt("LevelScore", 0));
    }

    [Fact]
    public void CoinShop_ShowsPackCardsOffAndroidOnly()
    {
        Play.Open("BuyCoinScene");
        Assert.NotNull(GameObject.Find("CoinPack1"));
        Assert.Null(GameObject.Find("WaitingText"));
        var pack = GameObject.Find("CoinPack2").GetComponent<CardController>();
        pack.updateNameAndPrice("2000 coins", "$9.99", "coin2000", 2000);
        Assert.Equal("$9.99", pack.mItemPriceMesh.text);
        Assert.Equal(2000, pack._value);

        // Reopened under Android, the same scene shows no pack cards after one frame.
        Application.platform = RuntimePlatform.Android;
        Host.Open("BuyCoinScene");
        Host.Frame();
        Assert.Null(GameObject.Find("CoinPack1"));
    }
}
