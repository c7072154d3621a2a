using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the example does, on a prefs file of its own, and drives it by its commands.
/// </summary>
public sealed class Play : IDisposable
{
    public readonly string PrefsFile = Path.Combine(Path.GetTempPath(), "game-" + Guid.NewGuid() + ".prefs.json");
    public Host Host { get; private set; }

    /// <summary>Saved state written before the start, as a previous run would have left it.</summary>
    public Play(Dictionary<string, object> saved = null, int seed = 1)
    {
        if (saved != null)
        {
            Dictionary<string, object> ints = new Dictionary<string, object>(), strings = new Dictionary<string, object>();
            foreach (var p in saved)
                (p.Value is string ? strings : ints)[p.Key] = p.Value;
            File.WriteAllText(PrefsFile, JsonSerializer.Serialize(new { Int = ints, Float = new { }, String = strings }));
        }
        Start(seed);
    }

    public void Start(int seed = 1)
    {
        if (Host != null)
            Assert.Empty(Debug.errors);
        Host = new Host(PrefsFile, seed);
    }

    /// <summary>Quits (the prefs file is written) and starts again on it.</summary>
    public void Restart()
    {
        Run("quit");
        Start();
    }

    public string Run(params string[] commands)
    {
        string output = "";
        foreach (string command in commands)
            output = Host.Run(command);
        return output;
    }

    public string Show()
    {
        return Run("show");
    }

    public static string Map(Func<int, int, int> color)
    {
        string map = "";
        for (int y = 0; y < 10; y++)
            for (int x = 0; x < 10; x++)
                map += color(x, y) + "^";
        return map;
    }

    /// <summary>The board as show prints it, top row first.</summary>
    public static string[] Board(string show)
    {
        string[] lines = show.Split('\n');
        int first = Array.FindIndex(lines, l => l.StartsWith("background:")) + 1;
        return lines[first..(first + 10)];
    }

    /// <summary>No script has failed: the engine logs a script's exception and goes on.</summary>
    public void Dispose()
    {
        File.Delete(PrefsFile);
        Assert.Empty(Debug.errors);
    }
}
