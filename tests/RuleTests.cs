/*
 * Checks game rules by calling GameCtrl members directly after a start: experience per level, gift
 * box level limits, goods prices, the K/M/G amount format, colour hex conversion, the offline
 * earnings cap, random point choice and rewarded-ad flags.
 */
using System;
using UnityEngine;
using Xunit;

public class RuleTests : GameTest
{
    /// <summary>
    /// Drops a gift box of the asked level on a random free point and reads back the level it got,
    /// so the limits are seen from the box itself.
    /// </summary>
    static int GiftLevel(int level)
    {
        PointItem point = Game.GetRandmPoint();
        Game.boxCtrl.CreateGiftBox(level, point);
        return point.GetComponentInChildren<BoxItem>().spinnerLevel;
    }

    [Fact]
    public void LevelsNeed40Then48Then77ExperienceAndReachingItIsEnough()
    {
        FinishedTutorial();
        PlayerPrefs.SetInt("experience0", 39);
        Start();
        Assert.Equal("39/40", Text("GameCtrl/LevelBar/bg/LevelText"));
        Assert.Equal("1", Text("GameCtrl/LevelBar/bg/Label"));

        // 39 + 1 meets the 40 needed exactly and is enough; 1.3 s lets the level-up show, after
        // which the counter restarts at 0 of the next need.
        Game.AddExperience(1);
        Player.Wait(1.3);
        Assert.Equal("0/48", Text("GameCtrl/LevelBar/bg/LevelText"));
        Assert.Equal("2", Text("GameCtrl/LevelBar/bg/Label"));
        Game.AddExperience(48);
        Player.Wait(1.3);
        Assert.Equal("0/77", Text("GameCtrl/LevelBar/bg/LevelText"));
        Assert.Equal("3", Text("GameCtrl/LevelBar/bg/Label"));
    }

    [Fact]
    public void GiftBoxLevelsStayWithinNineOfMaxIdAndAtLeastOne()
    {
        FinishedTutorial();
        PlayerPrefs.SetInt("MaxID0", 20);
        Start();
        // With MaxID 20, 8 is raised to 20 - 9 = 11 while 12 stays; with MaxID 3, 3 - 9 is below
        // 1, so 0 is raised to 1 and 2 stays.
        Assert.Equal(11, GiftLevel(8));
        Assert.Equal(12, GiftLevel(12));
        Game.MaxID = 3;
        Assert.Equal(1, GiftLevel(0));
        Assert.Equal(2, GiftLevel(2));
    }

    [Fact]
    public void PricesGoFrom1000To1500ThenUp15PercentAndComeBackFromBuyNum()
    {
        FinishedTutorial();
        PlayerPrefs.SetString("numCoin0", "20000");
        Start();
        Assert.Equal(1000m, Game.goodsCtrl.goodsItem[0].price);
        Game.BuyGoods(2);
        Assert.Equal(1500m, Game.goodsCtrl.goodsItem[0].price);
        Game.BuyGoods(2);
        Game.BuyGoods(3);
        // The second buy of goods 2 gives 1500 × 1.15 = 1725; goodsItem[1] is goods 3, at 5175
        // after one buy, and that price comes back after Restart from the saved 0BuyNum_ counts.
        Assert.Equal(1725m, Game.goodsCtrl.goodsItem[0].price, 2);
        Assert.Equal(5175m, Game.goodsCtrl.goodsItem[1].price, 2);
        Assert.Equal(2, PlayerPrefs.GetInt("0BuyNum_2"));

        Restart();
        Assert.Equal(5175m, Game.goodsCtrl.goodsItem[1].price, 2);
    }

    [Fact]
    public void AmountsTakeKMAndGSuffixesOnlyAboveAThousandAMillionAndABillion()
    {
        Start();
        UILabel label = Get<UILabel>("GameCtrl/CoinBg/CoinText");
        // A suffix applies only strictly above each limit, so 1000, 1000000 and 1000000000 keep
        // the smaller unit; the DonTMove form appends the given unit.
        var cases = new[] { (999.5m, "999.50"), (1000m, "1000.00"), (1500m, "1.50K"), (1000000m, "1000.00K"),
            (2500000m, "2.50M"), (1000000000m, "1000.00M"), (3000000000m, "3.00G") };
        foreach (var (coin, text) in cases)
        {
            Game.UpdateText(coin, label);
            Assert.Equal(text, label.text);
            Game.UpdateTextDonTMove(coin, "/s", label);
            Assert.Equal(text + "/s", label.text);
        }
    }

    [Fact]
    public void ColorsRoundTripThroughRgbaHex()
    {
        Start();
        // Hex comes out upper case in RGBA order, alpha last, and HexToColor reads lower case.
        Assert.Equal("FF0000FF", GameCtrl.ColorToHex(new Color(1, 0, 0, 1)));
        Assert.Equal("91A22FFF", GameCtrl.ColorToHex(Camera.main.backgroundColor));
        Assert.Equal("AA9F4D80", GameCtrl.ColorToHex(Game.HexToColor("aa9f4d80")));
    }

    [Fact]
    public void OfflineEarningsCountAtMostThreeHours()
    {
        FinishedTutorial();
        PlayerPrefs.SetInt("0Point_1", 3);
        PlayerPrefs.SetString("leaveTime0", DateTime.Now.AddHours(-5).ToString());
        // Five hours away counts as three; the numbers give 5 coins per second offline for a
        // level-3 spinner, so 3 × 3600 × 5 = 54000.
        Start();
        Player.Click("GameCtrl/GainCtrl/GainWindow/GetBtn");
        Assert.Equal("54.00K", Text("GameCtrl/CoinBg/CoinText"));

        PlayerPrefs.SetString("leaveTime0", DateTime.Now.AddHours(-1).ToString());
        Game.gainCtrl.ShowGain();
        // One hour pays 3600 × 5 = 18000; the range allows the seconds between saving leaveTime
        // and ShowGain.
        Assert.InRange(Game.gainCtrl.GainCoin, 18000m, 18010m);
    }

    [Fact]
    public void RandomPointSkipsTakenAndHiddenPoints()
    {
        FinishedTutorial();
        PlayerPrefs.SetInt("level0", 7);
        for (int i = 1; i <= 6; i++)
        {
            PlayerPrefs.SetInt("0Point_" + i, 1);
        }
        Start();
        // At level 7 Point7 and Point9 stay hidden and points 1 to 6 are taken, so Point8 is the
        // only choice; once it is set to state 0 no point is left.
        PointItem free = Get<PointItem>("GameCtrl/LandingPoints/Point8");
        for (int i = 0; i < 20; i++)
        {
            Assert.Same(free, Game.GetRandmPoint());
        }
        free.SetPointState(0);
        Assert.Null(Game.GetRandmPoint());
    }

    [Fact]
    public void AFailedShowClearsTheReadyFlagAndARewardGoesToTheTappedBonus()
    {
        FinishedTutorial();
        Start();
        // Marked ready before any ad has loaded, so the show fails.
        Game.isRewardedADOK = true;
        Player.Click("GameCtrl/VideoBtn");
        Player.Wait(0.1);
        Assert.False(Game.isRewardedADOK);
        Assert.Equal(1f, Game.addition);

        Restart();
        // After about 4 s a real ad is ready; its reward on the box speed-up button halves the box
        // interval from 10 to 5 s and leaves the coin bonus at 1.
        Player.Wait(5);
        Assert.True(Game.isRewardedADOK);
        Player.Click("GameCtrl/AcceleClickinBoxBtn");
        Player.Wait(0.1);
        Assert.Equal(5f, Game.boxCtrl.timeSize);
        Assert.Equal(1f, Game.addition);
    }
}
