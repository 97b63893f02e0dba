using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game as a new player, from MainMenu as the start builds it, and plays it with typed commands.
/// </summary>
public abstract class Play
{
    protected Play()
    {
        // Saved preferences are cleared first so that Game.Begin starts as a new player rather
        // than reading an earlier test's state.
        PlayerPrefs.DeleteAll();
        Game.Begin();
    }

    /// <summary>
    /// Runs typed commands; returns what the game printed meanwhile.
    /// </summary>
    protected static string Run(params string[] commands)
    {
        var console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        foreach (var command in commands)
        {
            Game.Run(command);
        }
        // Restores the previous console so later output is not captured here.
        Console.SetOut(console);
        return output.ToString();
    }

    protected static T Find<T>(string name)
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    protected static bool Shown(string name)
    {
        // GameObject.Find skips inactive objects, so a deactivated object counts as not shown.
        return GameObject.Find(name) != null;
    }

    protected static string TextOf(string name)
    {
        return Find<Text>(name).text;
    }

    protected static string SpriteOf(string name)
    {
        return Find<Image>(name).sprite.name;
    }
}
