/*
 * Checks the state a first start reaches after the logo: scene 0, six landing points, level 1, no
 * coins, 39 goods and the first tutorial page.
 */
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void LogoLoadsTheGameSceneWithItsFirstState()
    {
        Start();

        Assert.Equal(0, Game.SceneNum);
        Assert.Equal(6, Game.pointsCtrl.Count);
        Assert.Equal("1", Text("GameCtrl/LevelBar/bg/Label"));
        Assert.Equal("0.00", Text("GameCtrl/CoinBg/CoinText"));
        Assert.Equal(39, Game.goodsCtrl.goodsItem.Length);
        Assert.True(Active("GameCtrl/HelpView/View_1"));
    }
}
