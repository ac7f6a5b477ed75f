using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the example's scenes in game time, pressing buttons as a player does and reading the
/// screen.
/// </summary>
public abstract class Play
{
    protected Play()
    {
        Scenes.Register();
    }

    protected static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        Engine.Frame();
    }

    /// <summary>
    /// Loads "000" with five opponents of one kind and runs the 3.8 s opening, which ends as turn 0
    /// of match 0 starts.
    /// </summary>
    protected static GameManager StartGame(EnemyType enemy)
    {
        Load("000");
        GameManager.Instance.AllWaitingEnemyBase = Enumerable.Range(0, 5).Select(i => new EnemyBase(enemy)).ToList();
        Wait(3.8);
        return GameManager.Instance;
    }

    protected static void Wait(double seconds)
    {
        Engine.Run(seconds);
    }

    /// <summary>
    /// Runs frames until the condition holds, for at most 20 s of game time.
    /// </summary>
    protected static void WaitUntil(Func<bool> condition)
    {
        for (int i = 0; i < 1000 && !condition(); i++)
        {
            Engine.Frame();
        }
        Assert.True(condition());
    }

    protected static void Click(string button)
    {
        Assert.True(TextScreen.Click(button), button + " is not on screen");
    }

    /// <summary>
    /// Waits until the choice is open, then makes it.
    /// </summary>
    protected static void Choose(bool coop)
    {
        WaitUntil(() => GameManager.Instance.NeedElapseTime);
        Click(coop ? "Coop" : "Deceive");
    }

    protected static void PlayTurns(bool coop)
    {
        for (int turn = 0; turn < 5; turn++)
        {
            Choose(coop);
        }
    }

    /// <summary>
    /// Waits for the plot panel and its first line, clicks until the last line, and waits for the
    /// fade-out, after which its callback has run. Returns the lines shown.
    /// </summary>
    protected static List<string> ClickThroughPlot()
    {
        WaitUntil(() => CanClick("Plot"));
        Wait(1.1);
        var lines = new List<string> { Showing("PlotText") };
        for (Click("Plot"); Showing("PlotText") != lines[^1]; Click("Plot"))
        {
            lines.Add(Showing("PlotText"));
        }
        WaitUntil(() => !CanClick("Plot"));
        return lines;
    }

    /// <summary>
    /// What the object of that name shows, or null when it shows nothing.
    /// </summary>
    protected static string Showing(string name)
    {
        return TextScreen.Render().Split('\n').Where(l => l.StartsWith(name + ": ")).Select(l => l.Substring(name.Length + 2)).FirstOrDefault();
    }

    protected static bool CanClick(string button)
    {
        return Showing("buttons").Split(", ").Contains(button);
    }
}
