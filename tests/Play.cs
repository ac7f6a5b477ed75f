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

    protected static void Wait(double seconds)
    {
        Engine.Run(seconds);
    }

    protected static void Click(string button)
    {
        Assert.True(TextScreen.Click(button), button + " is not on screen");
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
