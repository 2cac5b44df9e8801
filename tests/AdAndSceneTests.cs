using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class AdAndSceneTests : GameTest
{
    const string Gain = "GameCtrl/GainCtrl/GainWindow";
    const string Free = "GameCtrl/StoreWindow/GoodsScrollView/Goods_2/free";

    /// <summary>How many interstitials are shown (in the game's log, failed shows left out) during act.</summary>
    static int InterstitialShowsDuring(Action act)
    {
        TextWriter console = Console.Error;
        StringWriter log = new StringWriter();
        Console.SetError(log);
        act();
        Console.SetError(console);
        return log.ToString().Split('\n').Count(line => line.TrimEnd() == "OnShowInterstitialAd");
    }

    static void ReopenStore()
    {
        Player.Click("GameCtrl/StoreWindow/CloseBtn");
        Player.Click("GameCtrl/StoreBtn");
    }

    /// <summary>Saves a leave time seconds ago; the check wants a gain of perSecond for the time away.</summary>
    static Action<decimal> Away(double seconds)
    {
        // The leave time is stored with DateTime.ToString in the current culture under leaveTime0,
        // the key for scene 0.
        DateTime left = DateTime.Now.AddSeconds(-seconds);
        PlayerPrefs.SetString("leaveTime0", left.ToString());
        // The lower bound is the full absence and the upper bound is the real elapsed time plus
        // one second. For example, Away(30) checked at 5 per second wants a gain from 150 up to
        // about 155 coins.
        return perSecond => Assert.InRange(Game.gainCtrl.GainCoin, perSecond * (decimal)seconds, perSecond * (decimal)((DateTime.Now - left).TotalSeconds + 1));
    }

    /// <summary>How many points hold a box of the level.</summary>
    static int Boxes(int level = 1)
    {
        // This counts points, not boxes, so a point holding two matching boxes counts once.
        return Game.pointsCtrl.Count(p => p.GetComponentsInChildren<BoxItem>().Any(b => b.spinnerLevel == level));
    }

    /// <summary>Game seconds until the box bar next drops a box.</summary>
    static double UntilNextBox()
    {
        // Points whose isHaveItem is 0 are counted, and the game steps by Player.Step until that
        // count changes. The result is the time taken, or the first value of at least 30 if
        // nothing changes.
        int boxes = Game.pointsCtrl.Count(p => p.isHaveItem == 0);
        double t = 0;
        for (; t < 30 && Game.pointsCtrl.Count(p => p.isHaveItem == 0) == boxes; t += Player.Step)
        {
            Player.Wait(Player.Step);
        }
        return t;
    }

    [Fact]
    public void FreeButtonGivesItsBoxWhenTheVideoRewards()
    {
        FinishedTutorial();
        Start();
        Player.Click("GameCtrl/StoreBtn");
        Player.Click(Free);
        // The click made before any wait gives no level-2 box, while the click after 5 s does and
        // hides the button.
        Assert.Equal(0, Boxes(2));

        Player.Wait(5);
        Player.Click(Free);
        Player.Wait(0.1);
        Assert.Equal(1, Boxes(2));
        Assert.False(Active(Free));
    }

    [Fact]
    public void OfflineEarningsPayHalfTheRateForTheTimeAway()
    {
        FinishedTutorial();
        PlayerPrefs.SetInt("0Point_1", 3); // a level-3 spinner: 10 coins a second live
        Action<decimal> gainsAt = Away(30);
        Start();
        // The live rate is 10 per second and offline pays half of it, so 30 s away must give 150
        // to about 155 coins.
        gainsAt(5m);
        Assert.True(Active(Gain));
        Assert.Equal(3, Boxes());
        decimal coins = Game.numCoin;
        Player.Click(Gain + "/GetBtn");
        Assert.Equal(coins + Game.gainCtrl.GainCoin, Game.numCoin);
        Assert.False(Active(Gain));

        // Quit removes every object, so the next Start builds the game afresh from the saved
        // preferences; the new Away overwrites leaveTime0.
        Engine.Quit();
        gainsAt = Away(3600);
        Start();
        gainsAt(5m);
        Assert.Equal(5, Boxes());
        Player.Wait(5);
        // For example, an hour at 5 per second is 18000 coins, shown as "18.00K".
        Assert.Equal((Game.gainCtrl.GainCoin / 1000).ToString("f2") + "K", Text(Gain + "/Label"));
        coins = Game.numCoin;
        Player.Click(Gain + "/DoubleBtn");
        Player.Wait(0.1);
        Assert.Equal(coins + 2 * Game.gainCtrl.GainCoin, Game.numCoin);
        Assert.False(Active(Gain));
    }

    [Fact]
    public void VideoDoublesIncomeForAdditionTime()
    {
        FinishedTutorial();
        PlayerPrefs.SetInt("0Point_1", 3); // a level-3 spinner: 30 coins every 3 s
        Start();
        Player.Wait(5);
        Player.Click("GameCtrl/VideoBtn");
        Player.Wait(0.1);
        decimal coins = Game.numCoin;
        // Two 3-second payouts fall in 6.1 s. They give 60 coins normally and 120 while the video
        // doubles income.
        Player.Wait(6.1);
        Assert.Equal(120m, Game.numCoin - coins);
        // The click was 6.2 s earlier, so a 120-second timer shows 113.8 s, printed as 1:53.
        Assert.Equal("1:53", Text("GameCtrl/VideoBtn/zhezhao/Label"));

        // With this wait 120.2 s have passed since the click, so the doubling is over and the
        // payout is back to 60.
        Player.Wait(114);
        Assert.False(Active("GameCtrl/VideoBtn/zhezhao"));
        Assert.True(Get<UIButton>("GameCtrl/VideoBtn").enabled);
        coins = Game.numCoin;
        Player.Wait(6.1);
        Assert.Equal(60m, Game.numCoin - coins);
    }

    [Fact]
    public void VideoSpeedsTheBoxBarForAdditionTime()
    {
        FinishedTutorial();
        Start();
        Player.Wait(5);
        Player.Click("GameCtrl/AcceleClickinBoxBtn");
        // The first call only waits for a drop, so the second measures a whole interval. The range
        // allows for Player.Step granularity around 5 s sped up, and around 10 s once the 120 s
        // are over.
        UntilNextBox();
        Assert.InRange(UntilNextBox(), 4.9, 5.2);

        Player.Wait(120);
        Assert.False(Active("GameCtrl/AcceleClickinBoxBtn/zhezhao"));
        Player.Click("GameCtrl/LandingPoints/Point1/Box(Clone)");
        Player.Drag("GameCtrl/LandingPoints/Point1/Spinner(Clone)", "GameCtrl/Trash");
        Assert.InRange(UntilNextBox(), 9.9, 10.2);
    }

    [Fact]
    public void CollectViewUpgradeRaisesTheWonSpinnerByTheVideo()
    {
        PointItem point = StartUntilAGiftBox();
        int level = point.GetComponentInChildren<BoxItem>().spinnerLevel;
        Player.Click("GameCtrl/LandingPoints/" + point.name + "/GiftBox(Clone)");
        Player.Wait(2.5);
        Player.Click("GameCtrl/CollectanView(Clone)/UpgradeBtn");
        Player.Wait(0.1);
        // The upgrade raises the won spinner by one level, both in the point's isHaveItem and in
        // the icon's sprite name.
        Assert.Equal(level + 1, point.isHaveItem);
        Assert.Equal("Spinner_" + (level + 1), Get<UISprite>("GameCtrl/CollectanView(Clone)/icon").spriteName);
        Assert.False(Active("GameCtrl/CollectanView(Clone)/UpgradeBtn"));
    }

    [Fact]
    public void StoreInterstitialIsLoadedWhenMissingAndShownOnceEvery180Seconds()
    {
        FinishedTutorial();
        Start();
        Player.Wait(2); // placements are active; the game's own first load comes at 4 s
        Player.Click("GameCtrl/StoreBtn");
        // The interstitial counts as loaded right after the store opens.
        Assert.True(Game.isInterstitialADOK);
        Player.Wait(3);

        // Two reopenings 0.1 s apart give one show, because the second falls inside the 180-second
        // cooldown.
        Assert.Equal(1, InterstitialShowsDuring(() =>
        {
            ReopenStore();
            Player.Wait(0.1);
            ReopenStore();
            Player.Wait(0.1);
        }));
        Player.Wait(180);
        Assert.Equal(1, InterstitialShowsDuring(() =>
        {
            ReopenStore();
            Player.Wait(0.1);
        }));
    }

    [Fact]
    public void SceneChangeShowsALoadedInterstitialAndTheNewSceneGetsItsAds()
    {
        FinishedTutorial();
        // A MaxID0 of 10 is the level that, in the next test, makes the scene buttons appear.
        PlayerPrefs.SetInt("MaxID0", 10);
        Start();
        Player.Wait(5);

        Assert.Equal(1, InterstitialShowsDuring(() =>
        {
            Player.Click("GameCtrl/SceneCtrl/SceneBtn/Scene2Btn");
            Player.Wait(0.1);
        }));
        Player.Wait(5);
        Player.Click("GameCtrl/VideoBtn");
        Player.Wait(0.1);
        Assert.True(Active("GameCtrl/VideoBtn/zhezhao"));
        Assert.Equal(2f, Game.addition);

        // Both cooldowns go on counting in each new scene.
        Assert.Equal(1, InterstitialShowsDuring(() => Player.Click("GameCtrl/StoreBtn")));
        // This whole block stays within 180 s of both earlier shows, so neither the scene change
        // back nor the store shows an interstitial.
        Assert.Equal(0, InterstitialShowsDuring(() =>
        {
            Player.Click("GameCtrl/StoreWindow/CloseBtn");
            Player.Click("GameCtrl/SceneCtrl/SceneBtn/Scene1Btn");
            Player.Wait(5);
            Player.Click("GameCtrl/StoreBtn");
            Player.Wait(0.1);
        }));
    }

    [Fact]
    public void SceneUnlockPointsToTheSceneButtonsAndEachSceneKeepsItsProgress()
    {
        FinishedTutorial();
        PlayerPrefs.SetInt("MaxID0", 9);
        // Two level-9 spinners are placed in scene 0. Scene 1 gets its own coins and a level-4
        // spinner on Point3, set through keys that start or end with 1.
        PlayerPrefs.SetInt("0Point_1", 9);
        PlayerPrefs.SetInt("0Point_2", 9);
        PlayerPrefs.SetString("numCoin1", "777");
        PlayerPrefs.SetInt("1Point_3", 4);
        Start();
        Assert.False(Active("GameCtrl/SceneCtrl/SceneBtn"));
        // Merging the two level-9 spinners makes level 10, which reveals the scene buttons and
        // help view 8.
        Player.Drag("GameCtrl/LandingPoints/Point1/Spinner(Clone)", "GameCtrl/LandingPoints/Point2/Spinner(Clone)");
        Player.Wait(0.5);
        Assert.True(Active("GameCtrl/SceneCtrl/SceneBtn"));
        Assert.True(Active("GameCtrl/HelpView/View_8"));

        Player.Click("GameCtrl/SceneCtrl/SceneBtn/Scene2Btn");
        Player.Wait(Player.Step);
        Assert.Equal(0, PlayerPrefs.GetInt("isHelp"));
        Assert.Equal(1, Game.SceneNum);
        Assert.Equal("777.00", Text("GameCtrl/CoinBg/CoinText"));
        // An empty point reads -1. Scene 1 shows only its own saved Point3 spinner and its 777
        // coins.
        Assert.Equal(new[] { -1, -1, 4 }, Game.pointsCtrl.Take(3).Select(p => p.isHaveItem));
        Assert.False(Get<BoxCollider2D>("GameCtrl/SceneCtrl/SceneBtn/Scene2Btn").enabled);

        Player.Click("GameCtrl/SceneCtrl/SceneBtn/Scene1Btn");
        Player.Wait(Player.Step);
        Assert.Equal(0, Game.SceneNum);
        // Back in scene 0, the merged level-10 spinner sits on Point2 and Point1 is empty.
        Assert.Equal(new[] { -1, 10, -1 }, Game.pointsCtrl.Take(3).Select(p => p.isHaveItem));
    }

    [Fact]
    public void TutorialLeadsFromNextToTheFirstPurchase()
    {
        const string buy = "GameCtrl/StoreWindow/GoodsScrollView/Goods_2/BuyBtn";
        PlayerPrefs.SetString("numCoin0", "1500"); // income saved over the first steps: step 6 needs over 1000
        Start();
        Player.Click("GameCtrl/HelpView/View_1/NextBtn");
        Assert.True(Active("GameCtrl/HelpView/View_2"));
        Player.Click("GameCtrl/LandingPoints/Point2/Box(Clone)");
        Assert.True(Active("GameCtrl/HelpView/View_3"));
        Player.Click("GameCtrl/LandingPoints/Point3/Box(Clone)");
        Assert.True(Active("GameCtrl/HelpView/View_4"));
        Player.Drag("GameCtrl/LandingPoints/Point2/Spinner(Clone)", "GameCtrl/LandingPoints/Point3/Spinner(Clone)");
        // isHelp is already 5 right after the merge, while View_5 is only expected after 0.5 s.
        Assert.Equal(5, PlayerPrefs.GetInt("isHelp"));
        Player.Wait(0.5);
        Assert.True(Active("GameCtrl/HelpView/View_5"));
        Player.Click("GameCtrl/boxCtrl");
        Player.Wait(0.5);
        Assert.True(Active("GameCtrl/HelpView/View_6"));

        Player.Click("GameCtrl/StoreBtn");
        Assert.True(Active("GameCtrl/StoreWindow"));
        Player.Wait(0.5);
        Assert.True(Active("GameCtrl/HelpView/View_7"));
        Assert.NotNull(Player.Find(buy + "/HelpHand"));
        Player.Click(buy);
        // The purchase ends the tutorial: isHelp drops to 0 and the hand on the buy button is
        // removed.
        Assert.Equal(0, PlayerPrefs.GetInt("isHelp"));
        Assert.False(Active("GameCtrl/HelpView/View_7"));
        Assert.Null(Player.Find(buy + "/HelpHand"));
    }
}
