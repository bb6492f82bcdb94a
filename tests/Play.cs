// Plays the game in the host (example/) in this process, with PlayerPrefs in a fresh file, and
// collects what it prints.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class Play : IDisposable
{
    readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;
    Host host;

    public Play(bool resetPref = false)
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.GetTempFileName());
        Console.SetOut(output);
        Restart(resetPref);
    }

    /// <summary>A new start of the program: statics are fresh, saved preferences stay.</summary>
    public void Restart(bool resetPref = false)
    {
        GameKeys.currentThemeIndex = -1;
        host = new Host { resetPref = resetPref };
        host.Start();
    }

    /// <summary>Runs the commands and returns what they printed.</summary>
    public string Run(params string[] commands)
    {
        int from = output.GetStringBuilder().Length;
        foreach (string command in commands) host.Run(command);
        return output.ToString().Substring(from);
    }

    /// <summary>From the home screen, through the fades, into the game at the given saved level.</summary>
    public void Game(int levelReached = 1, int loadedLevel = 0)
    {
        PlayerPrefs.SetInt(GameKeys.kLevelReached, levelReached);
        PlayerPrefs.SetInt(GameKeys.kPrefLoadedLevel, loadedLevel);
        Run("wait 0.1", "click LoadScene 1", "wait 5");
    }

    /// <summary>Five matches on the board, then time for the win's count-up; returns what was printed.</summary>
    public string Win() => string.Concat(Enumerable.Range(0, 5).Select(i => Run(Solve()))) + Run("wait 1.5");

    public static T Get<T>(string name) where T : Component => Host.Find(name).GetComponent<T>();
    public static string Text(string name) => Get<Text>(name).text;
    public static Vector2 At(string name) => Get<RectTransform>(name).anchoredPosition;
    public static int Pref(string key) => PlayerPrefs.GetInt(key);
    public static string Tile(int n) => Get<TileController>("Tile_" + n).GetTileValue();

    /// <summary>A drag over five tiles along rows and columns, evaluated left to right, worth the target on show.</summary>
    public static string Solve()
    {
        int target = int.Parse(Text("TextResult"));
        foreach (int[] path in Paths(new List<int>()))
        {
            int value = int.Parse(Tile(path[0]));
            for (int i = 1; i < 5; i += 2)
                value = Tile(path[i]) == GameKeys.kPlus ? value * int.Parse(Tile(path[i + 1])) : value / int.Parse(Tile(path[i + 1]));
            if (value == target) return "drag " + string.Join(" ", path);
        }
        return null;
    }

    static IEnumerable<int[]> Paths(List<int> path)
    {
        if (path.Count == 5) return new[] { path.ToArray() };
        IEnumerable<int> next = path.Count == 0 ? new[] { 1, 3, 5, 7, 9 }
            : Enumerable.Range(1, 9).Where(n => Math.Abs((n - 1) / 3 - (path[^1] - 1) / 3) + Math.Abs((n - 1) % 3 - (path[^1] - 1) % 3) == 1);
        return next.Where(n => !path.Contains(n)).SelectMany(n => Paths(path.Append(n).ToList()));
    }

    public void Dispose() => Console.SetOut(console);
}
