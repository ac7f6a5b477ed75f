using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The engine host's part: loads "StartScene", then takes one command a line from standard input
/// (a button's name clicks it, `wait S` runs S seconds of game time) and prints the screen after
/// each. End of input or the Quit button ends it.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        SceneManager.LoadScene("StartScene");
        Engine.Frame();
        Console.WriteLine(TextScreen.Render());
        string command;
        while (!Engine.QuitRequested && (command = Console.ReadLine()) != null)
        {
            command = command.Trim();
            if (command.StartsWith("wait ") && double.TryParse(command.Substring(5), NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds))
            {
                Engine.Run(seconds);
            }
            else if (!TextScreen.Click(command))
            {
                Console.WriteLine("There is no button \"" + command + "\" on screen.");
                continue;
            }
            Console.WriteLine(TextScreen.Render());
        }
    }
}
