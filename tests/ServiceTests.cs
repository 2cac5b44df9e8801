/*
 * Drives the parts of the game that meet outside services, Unity IAP products, the ad SDK and
 * Facebook, plus restoring saved progress, the store's affordable mark, close buttons and the
 * samples in TestScene. Start resets purchase approval to false, so a buy is only granted once a
 * test calls UnityPurchasing.ApprovePurchases(true).
 */
using System;
using System.IO;
using System.Linq;
using Facebook.Unity;
using MinoTia;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class ServiceTests : GameTest
{
    const string Pay = "GameCtrl/PayCtrl/";

    /// <summary>
    /// Counts landing points holding a child of the given name.
    /// </summary>
    static int Count(string item)
    {
        return Game.pointsCtrl.Count(p => p.transform.Find(item) != null);
    }

    /// <summary>
    /// The panel must be showing before its close button is clicked and not after.
    /// </summary>
    static void ClosesWith(string panel)
    {
        Assert.True(Active(panel));
        Player.Click(panel + "/CloseBtn");
        Assert.False(Active(panel));
    }

    [Fact]
    public void PaidProductsSpeedUpBoxesBringGiftsSoonerAndHideThePayButton()
    {
        FinishedTutorial();
        PlayerPrefs.SetInt("MaxID0", 8);
        Start();

        Player.Click(Pay + "pay");
        Player.Click(Pay + "PayView/bgBar1/BuyBtn");
        // Without approval the buy fails: the pay view stays open, the box interval stays 10 s and
        // nothing is saved.
        Player.Wait(0.1);
        Assert.True(Active(Pay + "PayView"));
        Assert.Equal(10f, Game.boxCtrl.timeSize);
        Assert.Equal(0f, PlayerPrefs.GetFloat("timeSize"));
        Assert.False(SDK._instance.isADOverForever);

        UnityPurchasing.ApprovePurchases(true);
        Player.Click(Pay + "PayView/bgBar1/BuyBtn");
        Player.Wait(0.1);
        Assert.True(Active(Pay + "AcquiredView"));
        // Once approved, the first product turns ads off for good and saves a 5 s box interval;
        // the pay button stays while the second product is unbought.
        Assert.True(SDK._instance.isADOverForever);
        Assert.Equal(5f, PlayerPrefs.GetFloat("timeSize"));
        Assert.True(Active(Pay + "pay"));
        Player.Click(Pay + "pay");
        Player.Click(Pay + "PayView/bgBar2/BuyBtn");
        Player.Wait(0.1);
        // The second product saves luckyNumber 5, and with both bought the pay button hides.
        Assert.Equal(5, PlayerPrefs.GetInt("luckyNumber"));
        Assert.False(Active(Pay + "pay"));

        // A box every 5 s from ~6 s on; the sixth is the gift.
        Player.Wait(31);
        Assert.Equal(5, Count("Box(Clone)"));
        Assert.Equal(1, Count("GiftBox(Clone)"));
    }

    [Fact]
    public void CoinsLevelItemsAndPurchasesComeBackAtTheNextStart()
    {
        FinishedTutorial();
        PlayerPrefs.SetString("numCoin0", "5000");
        PlayerPrefs.SetInt("experience0", 38);
        PlayerPrefs.SetInt("0Point_1", 3);
        PlayerPrefs.SetInt("0Point_2", 3);
        PlayerPrefs.SetFloat("timeSize", 5);
        PlayerPrefs.SetInt("luckyNumber", 5);
        Start();
        // Merging two level-3 spinners gives a level 4 on Point2 and at least the 2 experience
        // level 1 still needs; the buy spends coins and drops a box.
        Player.Drag("GameCtrl/LandingPoints/Point1/Spinner(Clone)", "GameCtrl/LandingPoints/Point2/Spinner(Clone)");
        Player.Click("GameCtrl/StoreBtn");
        Player.Click("GameCtrl/StoreWindow/GoodsScrollView/Goods_2/BuyBtn");
        // Three seconds cover the level-up delay before the coins are read.
        Player.Wait(3);
        Assert.Equal("2", Text("GameCtrl/LevelBar/bg/Label"));
        decimal coins = Game.numCoin;

        // Restart keeps the PlayerPrefs file, so every value must come back from it; with both
        // purchases saved the pay and box speed-up buttons stay hidden.
        Restart();

        Assert.Equal(coins, Game.numCoin);
        Assert.Equal("2", Text("GameCtrl/LevelBar/bg/Label"));
        Assert.Null(Player.Find("GameCtrl/LandingPoints/Point1/Spinner(Clone)"));
        Assert.Equal("Spinner_4", Get<UISprite>("GameCtrl/LandingPoints/Point2/Spinner(Clone)/icon").spriteName);
        Assert.Equal(5f, Game.boxCtrl.timeSize);
        Assert.Equal(5, Game.boxCtrl.luckyNumber);
        Assert.False(Active(Pay + "pay"));
        Assert.False(Active("GameCtrl/AcceleClickinBoxBtn"));
    }

    [Fact]
    public void SdksStartAndBothAdsLoadAfterAboutFourSeconds()
    {
        Start();
        Assert.True(FB.IsInitialized);
        // Start cleared the ad callback handler, so finding it set shows the game registered its
        // own.
        Assert.IsType<UnityZenlaliaAdsCallback>(UnityZenlaliaAdAdapter.adsCallbackHandler);

        Player.Wait(3);
        Assert.False(Game.isRewardedADOK || Game.isInterstitialADOK);
        Player.Wait(1.5);
        Assert.True(Game.isRewardedADOK);
        Assert.True(Game.isInterstitialADOK);
    }

    [Fact]
    public void StoreMarkAndBuyButtonShowWhileTheFirstGoodsIsAffordable()
    {
        FinishedTutorial();
        PlayerPrefs.SetString("numCoin0", "1000");
        PlayerPrefs.SetInt("0Point_1", 9); // 2400 coins every 3 s
        Start();
        // 1000 coins meet the first goods' price, so the mark shows; buying spends them all and
        // the new 1500 price is out of reach until the next 2400 arrives.
        Assert.True(Active("GameCtrl/StoreBtn/BangMark"));

        Player.Click("GameCtrl/StoreBtn");
        Player.Click("GameCtrl/StoreWindow/GoodsScrollView/Goods_2/BuyBtn");
        Assert.False(Active("GameCtrl/StoreBtn/BangMark"));
        Assert.False(Get<UIButton>("GameCtrl/StoreWindow/GoodsScrollView/Goods_2/BuyBtn").enabled);

        Player.Wait(3);
        Assert.True(Active("GameCtrl/StoreBtn/BangMark"));
        Assert.Equal("buy", Get<UISprite>("GameCtrl/StoreWindow/GoodsScrollView/Goods_2/BuyBtn").spriteName);
        Assert.True(Get<UIButton>("GameCtrl/StoreWindow/GoodsScrollView/Goods_2/BuyBtn").enabled);
    }

    [Fact]
    public void CloseButtonsHideTheirPanels()
    {
        FinishedTutorial();
        PlayerPrefs.SetString("leaveTime0", DateTime.Now.AddHours(-1).ToString());
        PlayerPrefs.SetInt("0Point_1", 3);
        PlayerPrefs.SetInt("0Point_2", 3);
        PlayerPrefs.SetInt("MaxID0", 3);
        // A leave time an hour back opens the gain window, merging to level 4 above MaxID 3 opens
        // the new-top view, and a buy with too few coins opens the sorry view.
        Start();

        ClosesWith("GameCtrl/GainCtrl/GainWindow");
        Player.Drag("GameCtrl/LandingPoints/Point1/Spinner(Clone)", "GameCtrl/LandingPoints/Point2/Spinner(Clone)");
        ClosesWith("GameCtrl/NewtopView");
        Player.Click("GameCtrl/StoreBtn");
        ClosesWith("GameCtrl/StoreWindow");
        Player.Click("GameCtrl/StoreBtn");
        Player.Click("GameCtrl/StoreWindow/GoodsScrollView/Goods_2/BuyBtn");
        ClosesWith("GameCtrl/SorryView");
        Player.Click(Pay + "pay");
        ClosesWith(Pay + "PayView");
        UnityPurchasing.ApprovePurchases(true);
        Player.Click(Pay + "pay");
        Player.Click(Pay + "PayView/bgBar1/BuyBtn");
        Player.Wait(0.1);
        ClosesWith(Pay + "AcquiredView");
    }

    [Fact]
    public void AuthorSamplesInTestSceneWork()
    {
        FinishedTutorial();
        PlayerPrefs.SetInt("0Point_1", 1);
        PlayerPrefs.SetInt("0Point_3", 1);
        Start("TestScene");

        // Points 1 and 3 are saved taken, so Point2 is the only random choice until it is set to
        // state 0.
        PointItem[] points = Enumerable.Range(1, 3).Select(i => Get<PointItem>("TestGameCtrl/LandingPoints/Point" + i)).ToArray();
        Assert.Equal(new[] { 1, 2, 3 }, points.Select(p => p.ID));
        for (int i = 0; i < 10; i++)
        {
            Assert.Same(points[1], TestGameCtrl._instance.GetRandmPoint());
        }
        points[1].SetPointState(0);
        Assert.Null(TestGameCtrl._instance.GetRandmPoint());

        // The button logs its message to standard error, so Console.Error is swapped for a
        // StringWriter and put back before the check.
        TextWriter console = Console.Error;
        StringWriter log = new StringWriter();
        Console.SetError(log);
        Player.Click("Button");
        Console.SetError(console);
        Assert.Contains("触发按钮点击事件。", log.ToString());

        // Twenty samples 0.05 s apart must find the light both on and off.
        bool[] lit = Enumerable.Range(0, 20).Select(i => { Player.Wait(0.05); return Get<UISprite>("Light").enabled; }).ToArray();
        Assert.Contains(true, lit);
        Assert.Contains(false, lit);

        // The cube survives two collisions and goes on the third; after reloading the scene it
        // removes itself between 4.8 and 5.1 s.
        Player.Run("send Cube OnCollisionEnter");
        Player.Run("send Cube OnCollisionEnter");
        Assert.NotNull(Player.Find("Cube"));
        Player.Run("send Cube OnCollisionEnter");
        Assert.Null(Player.Find("Cube"));
        Player.Run("scene TestScene");
        Player.Wait(4.8);
        Assert.NotNull(Player.Find("Cube"));
        Player.Wait(0.3);
        Assert.Null(Player.Find("Cube"));
    }
}
