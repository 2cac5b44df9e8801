/*
 * Plays the game through the Player driver and checks what a player sees: boxes landing and
 * opening, merges, coin output, new points at higher levels and store buys. Each test seeds
 * PlayerPrefs as an earlier play would, calls Start, then clicks, drags and waits before reading
 * labels, sprites and point states. State reads isHaveItem of PointN, which is -1 for a free point
 * in these tests.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayTests : GameTest
{
    const string Points = "GameCtrl/LandingPoints/";

    /// <summary>
    /// Point numbers start at 1, so SaveItems(2, 2, 1) fills Point1 to Point3; a saved 0 comes back
    /// as an unopened box.
    /// </summary>
    static void SaveItems(params int[] levels)
    {
        for (int i = 0; i < levels.Length; i++)
        {
            PlayerPrefs.SetInt("0Point_" + (i + 1), levels[i]);
        }
    }

    static int State(int point)
    {
        return Get<PointItem>(Points + "Point" + point).isHaveItem;
    }

    [Fact]
    public void ABoxLandsOnAFreePointEachTimeSizeUntilAllAreTaken()
    {
        FinishedTutorial();
        SaveItems(1, 1, 1, 1, 1);
        Start();

        // Without a purchase the box interval is 10 s, so at 9.3 s the sixth start point is still
        // free; a second later a box has landed there and, with every point taken, the bar reads
        // Full.
        Player.Wait(9.3);
        Assert.Equal(-1, State(6));
        Player.Wait(1);

        Assert.NotNull(Player.Find(Points + "Point6/Box(Clone)"));
        Assert.Equal("Full", Text("GameCtrl/boxCtrl/bg/Label"));
    }

    [Fact]
    public void TappingTheBoxBarMovesItOneSecondOn()
    {
        FinishedTutorial();
        Start();
        float before = Get<UISlider>("GameCtrl/boxCtrl/bg").value;

        Player.Click("GameCtrl/boxCtrl");

        // The bar fills over 10 s, so one tap adds 0.1, and the step the player advances during
        // the click adds Player.Step / 10 more.
        Assert.Equal(before + 0.1f + Player.Step / 10, Get<UISlider>("GameCtrl/boxCtrl/bg").value, 4);
        Assert.Equal("9", Text("GameCtrl/boxCtrl/bg/Label"));
    }

    [Fact]
    public void OpeningABoxPutsASpinnerOfItsLevelOnItsPoint()
    {
        FinishedTutorial();
        SaveItems(0);
        Start();

        Player.Click(Points + "Point1/Box(Clone)");
        Player.Wait(0.5);

        Assert.Null(Player.Find(Points + "Point1/Box(Clone)"));
        Assert.Equal("Spinner_1", Get<UISprite>(Points + "Point1/Spinner(Clone)/icon").spriteName);
        Assert.Equal(1, State(1));
    }

    [Fact]
    public void OpeningAGiftBoxAlsoOpensTheCollectViewWhoseButtonDestroysIt()
    {
        PointItem point = StartUntilAGiftBox();
        int level = point.GetComponentInChildren<BoxItem>().spinnerLevel;
        Player.Click(Points + point.name + "/GiftBox(Clone)");

        Assert.InRange(level, 2, 3);
        Assert.Equal("Spinner_" + level, point.transform.Find("Spinner(Clone)/icon").GetComponent<UISprite>().spriteName);
        Assert.True(Active("GameCtrl/CollectanView(Clone)/roulette"));
        // The collect view opens on its roulette and shows the spinner's icon after about 2.5 s.
        Player.Wait(2.5);
        Assert.Equal("Spinner_" + level, Get<UISprite>("GameCtrl/CollectanView(Clone)/icon").spriteName);
        Player.Click("GameCtrl/CollectanView(Clone)/CollectanBtn");
        Assert.Null(Player.Find("GameCtrl/CollectanView(Clone)"));
    }

    [Fact]
    public void DraggingMovesMergesSendsBackOrTrashes()
    {
        FinishedTutorial();
        PlayerPrefs.SetInt("MaxID0", 2);
        SaveItems(2, 2, 1);
        Start();

        Player.Drag(Points + "Point3/Spinner(Clone)", Points + "Point4");
        Assert.Equal(new[] { -1, 1 }, new[] { State(3), State(4) });
        Assert.NotNull(Player.Find(Points + "Point4/Spinner(Clone)"));

        // Dropping a level-1 spinner on a level-2 one sends it back to Point4 and leaves both
        // levels unchanged.
        Player.Drag(Points + "Point4/Spinner(Clone)", Points + "Point1/Spinner(Clone)");
        Assert.NotNull(Player.Find(Points + "Point4/Spinner(Clone)"));
        Assert.Equal(new[] { 2, 1 }, new[] { State(1), State(4) });

        Player.Drag(Points + "Point1/Spinner(Clone)", Points + "Point2/Spinner(Clone)");
        // The level-2 pair merges into a level 3 after 1.5 s; 3 is above MaxID 2, so MaxID becomes
        // 3, the new-top view shows it, and level 1 counts 3 of its 40 experience.
        Player.Wait(1.5);
        Assert.Equal(new[] { -1, 3 }, new[] { State(1), State(2) });
        Assert.Null(Player.Find(Points + "Point1/Spinner(Clone)"));
        Assert.Equal(3, PlayerPrefs.GetInt("MaxID0"));
        Assert.Equal("Spinner_3", Get<UISprite>("GameCtrl/NewtopView/icon").spriteName);
        Assert.Equal("3/40", Text("GameCtrl/LevelBar/bg/LevelText"));

        Player.Drag(Points + "Point4/Spinner(Clone)", "GameCtrl/Trash");
        Assert.Null(Player.Find(Points + "Point4/Spinner(Clone)"));
        Assert.Equal(-1, State(4));
        Restart();
        Assert.Null(Player.Find(Points + "Point4/Spinner(Clone)"));
    }

    [Fact]
    public void ASpinnerAddsItsThreeSecondOutputEveryThreeSeconds()
    {
        FinishedTutorial();
        SaveItems(3);
        Start();

        // A level-3 spinner pays 30 coins each 3 s, so the increment label shows 30 / 3 = 10 per
        // second.
        Player.Wait(3);
        Assert.Equal("30.00", Text("GameCtrl/CoinBg/CoinText"));
        Player.Wait(3);
        Assert.Equal("60.00", Text("GameCtrl/CoinBg/CoinText"));
        Assert.Equal("10.00", Text("GameCtrl/CoinBg/IncrementLabel"));
    }

    [Fact]
    public void LevelSevenAddsPointsSevenToNineWithOneVisible()
    {
        FinishedTutorial();
        PlayerPrefs.SetInt("level0", 6);
        PlayerPrefs.SetInt("experience0", 205);
        SaveItems(5, 5);
        Start();

        Player.Drag(Points + "Point1/Spinner(Clone)", Points + "Point2/Spinner(Clone)");
        Player.Wait(1.5);

        Assert.Equal("7", Text("GameCtrl/LevelBar/bg/Label"));
        Assert.Equal(9, Game.pointsCtrl.Count);
        // Of the three points added at level 7 only Point8 shows; Point9 shows once level 8 is
        // reached below.
        Assert.Equal(new[] { false, true, false }, new[] { 7, 8, 9 }.Select(i => Active(Points + "Point" + i)));

        // Saved past the next level's need, as when the app closes within 1.2 s of a merge.
        Engine.Quit();
        PlayerPrefs.SetInt("experience0", 300);
        Start();
        Assert.Equal("8", Text("GameCtrl/LevelBar/bg/Label"));
        Assert.Equal(9, Game.pointsCtrl.Count);
        Assert.True(Active(Points + "Point9"));
    }

    [Fact]
    public void BuyingTakesThePriceDropsABoxAndRaisesThePriceUntilCoinsRunOut()
    {
        FinishedTutorial();
        PlayerPrefs.SetString("numCoin0", "1200");
        Start();

        Player.Click("GameCtrl/StoreBtn");
        // 1200 coins show as 1.20K; Goods_2 is goodsItem[0], priced 1000, so a buy leaves 200,
        // drops a level-2 box and raises its price to 1500.
        Assert.Equal("1.20K", Text("GameCtrl/StoreWindow/StoreCoinText"));
        Player.Click("GameCtrl/StoreWindow/GoodsScrollView/Goods_2/BuyBtn");

        Assert.Equal(200m, Game.numCoin);
        Assert.Equal(2, Game.GetComponentsInChildren<BoxItem>().Single().spinnerLevel);
        Assert.Equal("1.50K", Text("GameCtrl/StoreWindow/GoodsScrollView/Goods_2/price"));

        // With 200 coins against 1500 the buy fails: the sorry view replaces the store and no
        // coins are taken.
        Player.Click("GameCtrl/StoreWindow/GoodsScrollView/Goods_2/BuyBtn");
        Assert.True(Active("GameCtrl/SorryView"));
        Assert.False(Active("GameCtrl/StoreWindow"));
        Assert.Equal(200m, Game.numCoin);
    }
}
