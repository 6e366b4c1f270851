/*
 * Plays the run scene frame by frame. Each test opens it with saved values and places copies of
 * the spawner's prefabs ahead of the rider. It then advances with Host.Run, Key, Touch, Click and
 * Pause, and reads positions, the score and coin stores, recorded events and the OnGUI controls
 * drawn. Open saves firstTime as 1; only the first test opens without it, and it alone expects the
 * SlopeFirst tutorial. The popup is worked by screen clicks: (100, 500) continues and (400, 500)
 * leads to the result scene.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameSceneTests
{
    static GameObject Rider { get { return GameObject.Find("Rider"); } }

    /// <summary>
    /// The spawner is found by type and lends its prefabs to Ahead and the tests.
    /// </summary>
    static RandomSpawner Spawner { get { return (RandomSpawner)Object.FindObjectOfType(typeof(RandomSpawner)); } }

    /// <summary>A copy of a prefab in the rider's lane, the distance ahead.</summary>
    static GameObject Ahead(GameObject prefab, float distance, float lane = 0)
    {
        // lane becomes x and distance is added to z, the axis along which the rider's z grows as
        // it runs.
        var at = Rider.transform.position;
        return (GameObject)Object.Instantiate(prefab, new Vector3(lane, at.y, at.z + distance), Quaternion.identity);
    }

    static void Open(params (string key, int value)[] saved)
    {
        Play.Open("GameScene", saved.Append(("firstTime", 1)).ToArray());
    }

    static void CrashIntoTree()
    {
        // A tree 1.5 ahead is reached within the one second run, which the isDead check confirms.
        Ahead(Spawner.TreeSnow, 1.5f);
        Host.Run(1);
        Assert.True(PlayerController.instance.isDead);
    }

    [Fact]
    public void StartRun_CountsScoreFromZeroResetsThePriceAndShowsTheTutorialOnce()
    {
        // A deadCoins value of 80 left from before is expected to be reset to 20 when the run
        // starts.
        Play.Open("GameScene", ("deadCoins", 80));
        Assert.Equal("0", Play.Text("CoinLabel"));
        Assert.Equal("0", Play.Text("ScoreLabel"));
        Assert.Equal(20, DataManager.instance.getDeadCountCoins());
        Assert.True(Play.Saw("sound", "bgm"));
        Assert.True(Play.Saw("SlopeFirst", "shown"));
        Host.Run(2);
        // The score grows about ten per second, so two seconds give 19 to 21.
        Assert.InRange(int.Parse(Play.Text("ScoreLabel")), 19, 21);
        Host.Run(9);
        Assert.True(Play.Saw("SlopeFirst", "destroyed"));
        Assert.True(Play.Saw("LeftArrow", "destroyed"));

        // Events are cleared before the reopen, so the SlopeFirst check below sees only the second
        // opening, which no longer shows the tutorial.
        Host.Events.Clear();
        Host.Open("GameScene");
        Host.Frame();
        Assert.False(Play.Saw("SlopeFirst", "shown"));
    }

    [Fact]
    public void Steer_JumpsLandsChangesLaneAndTurns()
    {
        Open();
        Host.Key("Jump");
        Assert.True(Play.Saw("Rider", "plays StickNormalJump"));
        Assert.True(Play.Saw("Rider/BoardDefault", "plays BoardNormalJump"));
        Assert.True(Play.Saw("sound", "jump"));
        // At 0.3 s into the jump the rider is above the ground. By 1.5 s it has landed at y 0 and
        // is running again.
        Host.Run(0.3f);
        Assert.True(Rider.transform.position.y > 0);
        Host.Run(1.2f);
        Assert.Equal(0, Rider.transform.position.y);
        Assert.True(Play.Saw("Rider", "plays StickNormalRun"));

        Host.Key("Right");
        Assert.Equal(0.3f, Rider.transform.position.x, 3);
        Host.Key("Left");
        Host.Key("Left");
        Assert.Equal(0, Rider.transform.position.x, 3);

        Host.Events.Clear();
        // Clearing first ties the curve sound check to this turn alone.
        Host.Key("RightTurn");
        Assert.Equal(CharacterDirection.Right, PlayerController.instance.getDirection());
        Assert.True(Play.Saw("sound", "curve"));
        // A leftward swipe from x 500 to 200 takes the rider from the right turn back to Forward.
        Host.Touch(new Vector2(500, 600), new Vector2(200, 620));
        Assert.Equal(CharacterDirection.Forward, PlayerController.instance.getDirection());

        Host.Events.Clear();
        // Screen y falling from 800 to 600 is a downward swipe and must not jump; the upward swipe
        // after it does.
        Host.Touch(new Vector2(300, 800), new Vector2(300, 600));
        Assert.False(Play.Saw("sound", "jump"));
        Host.Touch(new Vector2(300, 600), new Vector2(300, 800));
        Assert.True(Play.Saw("sound", "jump"));
    }

    [Fact]
    public void Sections_KeepTheCurrentOneAndItsNeighboursActive()
    {
        Open();
        // Sections are read by tag. Find returning null means that section is inactive.
        Assert.Equal("Platform1", PlayerController.instance.currentPlatform.tag);
        Assert.Null(GameObject.Find("Platform4"));
        Host.Run(10.5f);
        Assert.Equal("Platform2", PlayerController.instance.currentPlatform.tag);
        Assert.NotNull(GameObject.Find("Platform4"));
        Assert.Null(GameObject.Find("Platform6"));
        Assert.Null(GameObject.Find("CoverPlatform7"));

        // Platform6 is active from Platform4 on; heading left shows its cover on entering.
        Rider.transform.position = new Vector3(0, 0, -290);
        Host.Frame();
        // The rider is moved by hand instead of running there, with a frame after each move. The
        // left turn falls between the two positions.
        Host.Key("LeftTurn");
        Rider.transform.position = new Vector3(0, 0, -270);
        Host.Frame();
        Assert.Equal("Platform6", PlayerController.instance.currentPlatform.tag);
        Assert.NotNull(GameObject.Find("CoverPlatform7"));
    }

    [Fact]
    public void Spawning_PutsObjectsAheadUnderTheCourseAndStopsWhileDead()
    {
        Open();
        Host.Run(4);
        var tree = GameObject.Find("TreeSnow(Clone)");
        Assert.Equal("Course", tree.transform.parent.gameObject.name);
        // After four seconds a tree sits under Course, 10 to 30 units ahead of the camera on z.
        Assert.InRange(tree.transform.position.z - Camera.main.transform.position.z, 10, 30);
        Host.Run(3.5f);
        var snowMan = GameObject.Find("SnowMan(Clone)");
        // A spawned snowman moves toward the rider at one unit per second, so its z drops by 1
        // over the next second.
        float z = snowMan.transform.position.z;
        Host.Run(1);
        Assert.Equal(z - 1, snowMan.transform.position.z, 1);
        Host.Run(1.5f);
        Assert.True(Play.Saw("TreeSnow(Clone)", "destroyed"));

        var coins = Ahead(Spawner.CoinGroup, 20);
        var slope = Ahead(Spawner.Slope, 20);
        // After one frame, the copied coins spin at speed 2 and the slope's trigger is not drawn.
        Host.Frame();
        Assert.Equal(2, coins.transform.FindChild("Coin").GetComponent<Animation>()["SpinCoin"].speed);
        Assert.False(slope.transform.FindChild("SlopeTrigger").GetComponent<Renderer>().enabled);

        CrashIntoTree();
        Host.Events.Clear();
        // No created event in ten seconds after the crash means spawning stops while the rider is
        // dead.
        Host.Run(10);
        Assert.DoesNotContain(Host.Events, e => e.Value.StartsWith("created"));
    }

    [Fact]
    public void Coins_OnlyTheRiderCollects()
    {
        Open();
        // Two groups pass, one in the rider's lane and one 0.9 to the side, and the label ends at
        // 3.
        Ahead(Spawner.CoinGroup, 2);
        Ahead(Spawner.CoinGroup, 2, 0.9f);
        Host.Run(1.5f);
        Assert.Equal("3", Play.Text("CoinLabel"));
        Assert.True(Play.Saw("sound", "getItem"));
        Assert.True(Play.Saw("CoinGroup(Clone)/Coin", "destroyed"));
    }

    [Fact]
    public void Trick_OnASlopePlaysTheBoardsClipsAndAddsItsBonusTwice()
    {
        Open(("CurrentBoard", (int)BoardType.Board3));
        Ahead(Spawner.Slope, 2);
        Host.Run(0.5f);
        Host.Key("Jump");
        Assert.True(Play.Saw("Rider", "plays BackFlipStick"));
        Assert.True(Play.Saw("Rider/Board3", "plays BackFlipBoard"));
        Assert.True(Play.Saw("sound", "jump_trick"));
        // The score is read just after the jump. Running 2.1 s more at about ten a second adds
        // about 21, and the +300 bonus counted twice adds 600, hence 600 to 630.
        int score = DataManager.instance.getLevelScore();
        Host.Run(2.1f);
        Assert.True(Play.Saw("ScoreBonusLabel", "\"+300\""));
        Assert.True(Play.Saw("ScoreBonusLabel", "hidden"));
        Assert.InRange(DataManager.instance.getLevelScore() - score, 600, 630);
    }

    [Fact]
    public void Crash_StopsTheRiderAndShowsTheContinuePopup()
    {
        Open(("Coins", 35));
        CrashIntoTree();
        Assert.True(Play.Saw("Rider", "plays StickWallHit"));
        Assert.True(Play.Saw("Rider/BoardDefault", "plays BoardWallHit"));
        Assert.True(Play.Saw("sound", "gameover"));
        // The popup is drawn through OnGUI, so it is checked in the drawn list: the coin label
        // shows 35 and the continue price 20.
        Assert.True(Play.Drawn("Label totalCoin \"35\""));
        Assert.True(Play.Drawn("Button continueBtn \"20\""));
        int score = DataManager.instance.getLevelScore();
        float z = Rider.transform.position.z;
        Host.Run(3);
        Assert.Equal(score, DataManager.instance.getLevelScore());
        Assert.Equal(z, Rider.transform.position.z);
    }

    [Fact]
    public void Crash_SnowmanOnlyWhenOnTheGround()
    {
        Open();
        // A snowman 1.2 ahead is cleared by the jump. One 1.5 ahead, met on the ground, ends in a
        // rollover crash.
        Ahead(Spawner.SnowMan, 1.2f);
        Host.Key("Jump");
        Host.Run(1.5f);
        Assert.False(PlayerController.instance.isDead);
        Ahead(Spawner.SnowMan, 1.5f);
        Host.Run(1);
        Assert.True(Play.Saw("Rider", "plays StickRollover"));
        Assert.True(PlayerController.instance.isDead);
    }

    [Fact]
    public void Continue_ChargesThePriceDoublesItAndResumesAfterTheCountdown()
    {
        Open(("Coins", 50));
        CrashIntoTree();
        // With 50 coins, continuing charges 20, leaving 30, and doubles the next price to 40. The
        // tree that was hit is destroyed.
        Host.Click(new Vector2(100, 500));
        Assert.Equal(30, DataManager.instance.getTotalCoins());
        Assert.Equal(40, DataManager.instance.getDeadCountCoins());
        Assert.True(Play.Saw("TreeSnow(Clone)", "destroyed"));
        float z = Rider.transform.position.z;
        // The rider stays put through 3.8 s of countdown and moves again by 4.3 s, once the label
        // has shown 0.
        Host.Run(3.8f);
        Assert.Equal(z, Rider.transform.position.z);
        Host.Run(0.5f);
        Assert.True(Play.Saw("CountdownLabel", "\"0\""));
        Assert.True(Rider.transform.position.z > z);
        Assert.False(PlayerController.instance.isDead);
    }

    [Fact]
    public void Continue_WithTooFewCoinsOffersTheCoinShop()
    {
        Open(("Coins", 10));
        CrashIntoTree();
        // 10 coins are short of the 20 price, so nothing is charged and the coin alert is drawn.
        Host.Click(new Vector2(100, 500));
        Assert.Equal(10, DataManager.instance.getTotalCoins());
        Assert.True(Play.Drawn("Box buyCoinAlertBackground"));
        // (200, 540) backs out to the continue popup. Continuing again and then clicking (200,
        // 460) opens the coin shop prefab at z -1 and hides the main camera.
        Host.Click(new Vector2(200, 540));
        Assert.True(Play.Drawn("Box continueBackground"));
        Host.Click(new Vector2(100, 500));
        Host.Click(new Vector2(200, 460));
        Assert.True(Play.Saw("BuyCoinPrefab(Clone)", "created at (0, 0, -1)"));
        Assert.True(Play.Saw("Main Camera", "hidden"));
        Assert.True(Play.Saw("BuyCoinPrefab(Clone)/CardHolder/CoinPack1", "shown"));
        // No OnGUI control is drawn while the shop is open. BackBtn shows the camera again and
        // removes the shop.
        Assert.Empty(GUI.drawn);
        Program.Run("tap", "BackBtn");
        Assert.True(Play.Saw("Main Camera", "shown"));
        Assert.True(Play.Saw("BuyCoinPrefab(Clone)", "destroyed"));
    }

    /// <summary>
    /// Collects a coin group, crashes, clicks (400, 500) and returns the score as it was before
    /// that click.
    /// </summary>
    static int SkipAfterCrash(int highScore)
    {
        Open(("Coins", 5), ("HighScore", highScore));
        Ahead(Spawner.CoinGroup, 2);
        Host.Run(1.5f);
        CrashIntoTree();
        int score = DataManager.instance.getLevelScore();
        Host.Click(new Vector2(400, 500));
        return score;
    }

    [Fact]
    public void GameOver_SavesTheScoreBanksTheCoinsAndOpensTheResult()
    {
        int score = SkipAfterCrash(1);
        Assert.Equal(score, PlayerPrefs.GetInt("LevelScore", 0));
        Assert.Equal(score, PlayerPrefs.GetInt("HighScore", 0));
        // 5 saved coins plus the 3 collected from the group make 8 banked.
        Assert.Equal(8, Common.getCoins());
        Assert.False(InputController.instance.enabled);
        Assert.True(Play.Saw("sound", "stopped bgm"));
        Assert.Equal("ResultScene", Application.loadedLevelName);

        // A saved high score of 99999 beats this run's score and is kept.
        SkipAfterCrash(99999);
        Assert.Equal(99999, PlayerPrefs.GetInt("HighScore", 0));
    }

    static bool ClipsFrozen()
    {
        var board = GameObject.Find("BoardDefault");
        return Rider.GetComponent<Animation>().Cast<AnimationState>().Concat(board.GetComponent<Animation>().Cast<AnimationState>()).All(s => s.speed == 0);
    }

    [Fact]
    public void Pause_StopsScoreAndClipsWithoutScoringPausedTime()
    {
        Open(("Coins", 50));
        Host.Run(1);
        Host.Pause(true);
        Assert.True(ClipsFrozen());
        // Five paused seconds are not scored, so about one second before the pause and one after
        // give 18 to 22.
        Host.Run(5);
        Host.Pause(false);
        Assert.Equal(1, Rider.GetComponent<Animation>()["StickNormalRun"].speed);
        Host.Run(1);
        Assert.InRange(DataManager.instance.getLevelScore(), 18, 22);

        CrashIntoTree();
        Host.Click(new Vector2(100, 500));
        int score = DataManager.instance.getLevelScore();
        // Pausing and resuming during the countdown must not restart the run early, so the score
        // holds for two more seconds.
        Host.Pause(true);
        Host.Pause(false);
        Host.Run(2);
        Assert.Equal(score, DataManager.instance.getLevelScore());
    }

    [Fact]
    public void Sound_OffPlaysAndStopsNothing()
    {
        // With Sound saved as 0, the jump, crash and skip raise no sound event at all.
        Open(("Sound", 0));
        Host.Key("Jump");
        CrashIntoTree();
        Host.Click(new Vector2(400, 500));
        Assert.DoesNotContain(Host.Events, e => e.Key == "sound");
    }
}
