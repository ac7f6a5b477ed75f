/*
 * Clicks through the start menu and the two end scenes, checking the rule pages, the quit request
 * and the scene each button loads.
 */
using UnityEngine;
using Xunit;

public class MenuAndEndSceneTests : Play
{
    [Fact]
    public void RulePagesShowInOrderQuitAsksToEndAndStartLoadsTheGame()
    {
        Load("StartScene");
        Click("Intro");
        Assert.Equal("(游戏内也会有必要的提示)", Showing("IntroText"));
        Click("IntroPanel");
        Assert.Equal("欢迎参加本次游戏，你将与不同的五个人进行五局比赛，每局比赛需进行五轮选择。", Showing("IntroText"));
        int pages = 2;
        string page = Showing("IntroText");
        // Clicks until the panel stops taking clicks, and each click must show a new page; with
        // the two pages already seen, that makes 13.
        for (Click("IntroPanel"); CanClick("IntroPanel"); Click("IntroPanel"))
        {
            Assert.NotEqual(page, Showing("IntroText"));
            page = Showing("IntroText");
            pages++;
        }
        Assert.Equal(13, pages);
        Assert.Equal("请在以赢得每轮博弈为目标的同时，尽可能赚取筹码赢得游戏吧。", page);
        // Reopening the rules starts again from the first page.
        Click("Intro");
        Assert.Equal("(游戏内也会有必要的提示)", Showing("IntroText"));

        Click("Quit");
        // Quit only sets a request, so the menu stays usable afterwards.
        Assert.True(Engine.QuitRequested);
        Click("Start");
        Engine.Frame();
        Assert.Equal("000", Engine.SceneName);
    }

    [Theory]
    [InlineData("WinScene")]
    [InlineData("LoseScene")]
    public void AgainShowsAfterThreeSecondsAndGoesBackToTheMenu(string scene)
    {
        Load(scene);
        // The Again button stays hidden for the first 3 s.
        Wait(2.98);
        Assert.False(CanClick("Again"));
        Wait(0.02);
        Click("Again");
        Engine.Frame();
        Assert.Equal("StartScene", Engine.SceneName);
    }
}
