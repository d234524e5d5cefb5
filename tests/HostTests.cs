using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

/// <summary>The jobs, through the host program as a user runs it: its own process in a fresh
/// working directory, commands on standard input, status lines read back.</summary>
public class HostTests
{
    private const string Play = "click TextPlay", Land = "wait 60\ntap\nwait 60";
    private readonly string directory = Directory.CreateTempSubdirectory("tower").FullName;

    private string[] Run(params string[] commands)
    {
        ProcessStartInfo start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "host.dll"))
        {
            WorkingDirectory = directory,
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
        };
        using Process host = Process.Start(start);
        host.StandardInput.Write(string.Join("\n", commands) + "\n");
        host.StandardInput.Close();
        string output = host.StandardOutput.ReadToEnd();
        host.WaitForExit();
        return output.Split('\n', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
    }

    private string Prefs() => string.Join(" ", File.ReadAllLines(Path.Combine(directory, "PlayerPrefs.txt")).OrderBy(l => l));

    [Fact]
    public void StartShowsThePlayMenuAndWritesTheDefaults()
    {
        Assert.Equal(new[] { "height 0 | lives 6 | menu Play | best 0 | planets Earth* Moon(100) Mars(200) | music on | sound on" }, Run());
        Assert.Equal("Music=1 PlanetType=0 Record=0 Sound=1", Prefs());
    }

    [Fact]
    public void TapDropsABlockOnlyWhenTheClawIsBackAndNoMenuIsOpen()
    {
        string[] lines = Run("tap", "wait 60", Play, "tap", Land, "esc");
        Assert.StartsWith("height 0 | lives 6 | menu Play", lines[1]);
        Assert.StartsWith("height 0 |", lines[4]);
        Assert.StartsWith("PlayClipAtPoint Landing at", lines[7]);
        Assert.Equal("height 8 | lives 6 | menu Pause | best 8 | planets Earth* Moon(100) Mars(200) | music on | sound on", lines[9]);
    }

    [Fact]
    public void SixMissedBlocksLoseTheGame()
    {
        string[] lines = Run(new[] { Play, "wait 125", "tap" }.Concat(Enumerable.Repeat("wait 83\ntap", 5)).Append("wait 60").ToArray());
        Assert.Equal(new[] { "6", "5", "4", "3", "2", "1" }, lines.Where((l, i) => i % 2 == 0 && i > 1 && i < 14).Select(l => l.Split(" | ")[1][6..]));
        Assert.Equal("Appodeal shows interstitial", lines[^2]);
        Assert.StartsWith("height 4 | lives 0 | menu Lose | best 4 |", lines[^1]);
        Assert.Contains("Record=4", Prefs());
    }
}
