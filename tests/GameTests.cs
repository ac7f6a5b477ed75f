/*
 * Plays scene "000" through the Play helpers and checks the game's rules against the text and
 * buttons on screen. It covers the opening, turn timing, chip scoring, timeouts, match results,
 * the final settlement, the plot panel, the urge labels and the chip rows. Timings are bracketed
 * by a wait just short of the expected moment and a small step past it, so a test fails if an
 * event comes early or late. StartGame fills the waiting list with one kind of opponent, so each
 * enemy's choices follow from its type.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests : Play
{
    [Fact]
    public void OpeningShowsSixSpritesThenStartsMatchZero()
    {
        Load("000");
        for (int i = 1; i <= 5; i++)
        {
            Assert.Equal("StartPhase" + i, Showing("Opening"));
            Assert.Null(Showing("Hostage1"));
            Assert.Null(Showing("PlayerChips"));
            // Five waits of 0.76 s add up to 3.8 s, the same span StartGame waits before turn 0 of
            // match 0.
            Wait(0.76);
        }
        var game = GameManager.Instance;
        Assert.Null(Showing("Opening"));
        // The opening no longer shows, yet the start panel's image still holds the sixth sprite.
        Assert.Equal("StartPhase6", UIManager.Instance.NewGameStartSetPanelReference.PanelImage.sprite.name);
        Assert.Equal("Hostage1", Showing("Hostage1"));
        Assert.Equal((0, 0), (game.CurrentPhaseCount, game.CurrentTurnCount));
        Assert.Equal(("10", "10"), (Showing("PlayerChips"), Showing("EnemyChips")));
        // Four opponents remain in the waiting list once match 0 has begun.
        Assert.Equal(4, game.AllWaitingEnemyBase.Count);
    }

    [Fact]
    public void TurnStatesTheEnemyChoiceThenHintsAndOpensTheChoiceFiveSecondsLater()
    {
        StartGame(EnemyType.小粉红);
        Assert.Equal("我选择了合作", Showing("EnemyDialogue"));
        // The hostage hints appear 2 s after the enemy's statement.
        Wait(2);
        var hints = new[] { "他说的是真话", "他说的是假话" };
        Assert.All(new[] { 1, 2, 3 }, i => Assert.Contains(Showing("Hostage" + i + "Dialogue"), hints));
        // Brackets the choice opening at 5 s into the turn: the buttons are still closed at 4.98 s
        // and open at 5.00 s.
        Wait(2.98);
        Assert.False(CanClick("Coop"));
        Wait(0.02);
        Assert.True(CanClick("Coop") && CanClick("Deceive"));
        Wait(1);
        // One second after the buttons open, the counter reads 1 s to within 0.02 s.
        Assert.InRange(UIManager.Instance.TimeCounterTime, 0.98f, 1.02f);
    }

    /// <summary>
    /// From 10 chips each, mutual cooperation gives 12 and 12, and a lone deceiver ends on 13
    /// against the cooperator's 10. Mutual deceit leaves 8 and 8. These rows only fit 小粉红
    /// cooperating and 老油条 deceiving on turn 0.
    /// </summary>
    [Theory]
    [InlineData(EnemyType.小粉红, true, "12", "12", "你们两位都选择了合作，你们都会获得两枚筹码。")]
    [InlineData(EnemyType.小粉红, false, "13", "10", "你们其中一人选择了独吞而另一人没有，独吞的人获得4枚筹码")]
    [InlineData(EnemyType.老油条, true, "10", "13", "你们其中一人选择了独吞而另一人没有，独吞的人获得4枚筹码")]
    [InlineData(EnemyType.老油条, false, "8", "8", "你们两位都选择独吞，所以你们都会额外再扣除一枚筹码。")]
    public void ChoiceScoresBothSidesAndTheNextTurnStartsAfter2Point3Seconds(EnemyType enemy, bool coop, string playerChips, string enemyChips, string bossLine)
    {
        var game = StartGame(enemy);
        Choose(coop);
        Assert.Equal(bossLine, Showing("BossDialogue"));
        // The score shows at once, but the turn count moves only between 2.28 and 2.30 s after the
        // choice.
        Wait(2.28);
        Assert.Equal(0, game.CurrentTurnCount);
        Wait(0.02);
        Assert.Equal(1, game.CurrentTurnCount);
        Assert.Equal((playerChips, enemyChips), (Showing("PlayerChips"), Showing("EnemyChips")));
    }

    [Fact]
    public void UnansweredChoiceTimesOutAfter20SecondsFirstThen10AndLosesTheMatch()
    {
        var game = StartGame(EnemyType.小粉红);
        WaitUntil(() => game.NeedElapseTime);
        // The first limit is 20 s from the choice opening: Hostage1 still shows at 19.78 s and is
        // gone at 19.82 s, because the match is lost.
        Wait(19.78);
        Assert.Equal("Hostage1", Showing("Hostage1"));
        Wait(0.04);
        Assert.Null(Showing("Hostage1"));
        Assert.Equal("很不幸，你输掉了这一回合；", ClickThroughPlot()[0]);

        WaitUntil(() => game.NeedElapseTime);
        // In the next match the limit is 10 s, bracketed the same way.
        Wait(9.78);
        Assert.Equal("Hostage2", Showing("Hostage2"));
        Wait(0.04);
        Assert.Null(Showing("Hostage2"));
    }

    [Fact]
    public void FiveTurnsEndTheMatchATieWinsAndBanksFewerChipsLose()
    {
        var game = StartGame(EnemyType.小粉红);
        var firstEnemy = game.CurrentEnemyReference;
        PlayTurns(true);
        // The list is swapped before the plot is clicked through, so the match that starts after
        // the plot faces 老油条.
        game.AllWaitingEnemyBase = Enumerable.Range(0, 4).Select(i => new EnemyBase(EnemyType.老油条)).ToList();
        Assert.Equal("你赢得了这一回合；", ClickThroughPlot()[0]);
        // Five mutual cooperations bring each side from 10 to 20 chips, and the tie counts as a
        // win that banks 20.
        Assert.Equal(20, game.PlayerBehaviourReference.PlayerTotalChipCount);
        Assert.Equal((1, 0), (game.CurrentPhaseCount, game.CurrentTurnCount));
        Assert.NotSame(firstEnemy, game.CurrentEnemyReference);
        // Both counts reset to 10 for the new match.
        Assert.Equal(("10", "10"), (Showing("PlayerChips"), Showing("EnemyChips")));
        Assert.Equal("Hostage1", Showing("Hostage1"));

        // Cooperating against 老油条 leaves the player on 10 while the enemy gains 3 a turn, reaching
        // 25, so the player loses with fewer chips.
        PlayTurns(true);
        Assert.Equal("很不幸，你输掉了这一回合；", ClickThroughPlot()[0]);
        // A lost match hides Hostage1.
        Assert.Null(Showing("Hostage1"));
    }

    [Fact]
    public void ThirdLostMatchEndsTheGameInLoseScene()
    {
        StartGame(EnemyType.老油条);
        PlayTurns(true);
        ClickThroughPlot();
        PlayTurns(true);
        ClickThroughPlot();
        // After two losses the game is still in scene 000.
        Assert.Equal("000", Engine.SceneName);
        PlayTurns(true);
        // The third loss's plot ends with the game-over line, and LoseScene loads after it.
        Assert.Equal("你的游戏结束了", ClickThroughPlot()[^1]);
        Assert.Equal("LoseScene", Engine.SceneName);
    }

    /// <summary>
    /// Against 老油条, four tied matches of deceit give 0 chips each and a cooperating fifth is
    /// lost on 10 chips, so the settlement runs on the lose path.
    /// </summary>
    [Theory]
    [InlineData(EnemyType.小粉红, true, 100, "WinScene")]
    [InlineData(EnemyType.老油条, false, 10, "LoseScene")]
    public void FifthMatchSettlesTheGameOnTheTotalOfAllFive(EnemyType enemy, bool coopInFirstFour, int total, string scene)
    {
        StartGame(enemy);
        List<string> lines = null;
        for (int match = 0; match < 5; match++)
        {
            // Against 小粉红 every match is five mutual cooperations worth 20 chips, so five matches
            // give 100. Against 老油条 only the fifth match cooperates.
            PlayTurns(match == 4 || coopInFirstFour);
            lines = ClickThroughPlot();
        }
        // The settlement is the first line of the fifth match's plot.
        Assert.Equal("游戏结束了，你获得了" + total + "枚筹码", lines[0]);
        Assert.Equal(scene, Engine.SceneName);
    }

    /// <summary>
    /// Without waiting, the callback runs on the last line's click; one more click during the
    /// fade-out ends nothing again.
    /// </summary>
    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void PlotPanelCallsBackOnceWhetherOrNotItWaitsForTheFadeOut(bool wait)
    {
        Load("000");
        int calls = 0;
        UIManager.Instance.PlotPanelReference.ShowThisPanel(new List<string> { "1", "2" }, () => calls++, wait);
        // Waits out the 1.1 s that ClickThroughPlot also allows before its first click.
        Wait(1.1);
        Click("Plot");
        // This second click lands on the last line.
        Click("Plot");
        Assert.Equal(wait ? 0 : 1, calls);
        // A third click, made while the panel fades, must not run the callback again.
        Click("Plot");
        Wait(1.2);
        // After 1.2 s the panel is gone, and both modes have called back exactly once.
        Assert.False(CanClick("Plot"));
        Assert.Equal(1, calls);
    }

    [Fact]
    public void UrgeLabelsAppearBlinkGoWhenClickedAndAllGoOnAChoice()
    {
        var game = StartGame(EnemyType.小粉红);
        WaitUntil(() => game.NeedElapseTime);
        // The labels are present 3.1 s after the choice opens.
        Wait(3.1);
        var label = UIManager.Instance.GetComponentsInChildren<UrgeButtonHelper>()[0];
        var alphas = new HashSet<float>();
        for (int frame = 0; frame < 80; frame++)
        {
            Engine.Frame();
            alphas.Add(label.GetComponent<Image>().color.a);
        }
        // Over 80 frames the alpha takes just two values, so the label switches between 0.35 and 1
        // rather than fading.
        Assert.Equal(new[] { 0.35f, 1f }, alphas.OrderBy(a => a));
        Click("UrgeLabel(Clone)");
        // The clicked label is removed.
        Assert.DoesNotContain(label, UIManager.Instance.GetComponentsInChildren<UrgeButtonHelper>());
        Wait(3);
        // New labels appear within the next 3 s.
        Assert.NotEmpty(UIManager.Instance.GetComponentsInChildren<UrgeButtonHelper>());
        Click("Coop");
        // Making the choice removes every label.
        Assert.Empty(UIManager.Instance.GetComponentsInChildren<UrgeButtonHelper>());
    }

    [Fact]
    public void ChipRowsFollowTheCountsUpToTheirSize()
    {
        var game = StartGame(EnemyType.老油条);
        // Counts the enabled sprites in a row.
        int Chips(ChipContainer row) => row.SelfChipSpriteRendererList.Count(r => r.enabled);
        Assert.Equal((10, 10), (Chips(UIManager.Instance.PlayerChipContainer), Chips(UIManager.Instance.EnemyChipContainer)));
        for (int turn = 0; turn < 4; turn++)
        {
            Choose(true);
        }
        // Four turns of cooperating against 老油条's deceit raise the enemy from 10 to 22 chips, but
        // its row shows at most 20 sprites.
        WaitUntil(() => game.NeedElapseTime);
        Assert.Equal("22", Showing("EnemyChips"));
        Assert.Equal(20, Chips(UIManager.Instance.EnemyChipContainer));
        Choose(false);
        Wait(2.3);
        // Mutual deceit then costs each side 2 chips: the player goes from 10 to 8 and the enemy
        // from 22 to 20.
        Assert.Equal((8, 20), (Chips(UIManager.Instance.PlayerChipContainer), Chips(UIManager.Instance.EnemyChipContainer)));
    }
}
