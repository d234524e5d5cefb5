/*
 * Runs the built host as a separate process in its own temporary directory, sends it commands, and
 * checks the status lines it prints and the PlayerPrefs.txt file it writes. Run gathers the
 * output, and Prefs reads the saved settings back in sorted order. Two calls to Run in one test
 * share the directory, so settings saved by the first are loaded by the second. One test drives
 * the game in this process through Engine and Program instead. It switches the current directory
 * so its saves land in the same folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The game played through the host program as a user runs it: its own process in a
/// fresh working directory, commands on standard input, status lines read back.</summary>
public class HostTests
{
    /// <summary>
    /// Land holds embedded newlines, so it counts as three separate commands once Run joins
    /// everything with newlines.
    /// </summary>
    private const string Play = "click TextPlay", Land = "wait 60\ntap\nwait 60";
    /// <summary>
    /// xUnit creates a new instance for each test, so each test gets its own empty directory and a
    /// fresh PlayerPrefs.txt.
    /// </summary>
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
        // Closing standard input lets the host see the end of its commands and exit. Reading all
        // output before waiting avoids a deadlock if the pipe fills up.
        host.StandardInput.Write(string.Join("\n", commands) + "\n");
        host.StandardInput.Close();
        string output = host.StandardOutput.ReadToEnd();
        host.WaitForExit();
        // Dropping empty entries and trimming removes the blank final line and any carriage
        // returns. The host prints one status line at start and one after each command, with any
        // event lines placed just before that command's status.
        return output.Split('\n', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
    }

    /// <summary>
    /// Sorting the lines makes the comparison independent of the order the host writes keys in.
    /// </summary>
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
        // lines[1] is the status after the first tap. It is still on the Play menu, so that tap
        // did nothing.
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
        // This picks the even indices from 2 to 12, which are the statuses after each tap. For
        // example, "lives 6" split on " | " gives field 1, and [6..] leaves "6".
        Assert.Equal(new[] { "6", "5", "4", "3", "2", "1" }, lines.Where((l, i) => i % 2 == 0 && i > 1 && i < 14).Select(l => l.Split(" | ")[1][6..]));
        // The ad line is printed just before the final status line.
        Assert.Equal("Appodeal shows interstitial", lines[^2]);
        Assert.StartsWith("height 4 | lives 0 | menu Lose | best 4 |", lines[^1]);
        Assert.Contains("Record=4", Prefs());
    }

    [Fact]
    public void PauseHoldsTheBlockUntilResumeAndEscapeInAMenuQuits()
    {
        string[] lines = Run(Play, "wait 60", "click Cogwheel", "wait 30", "click TextResume", "wait 40", "tap", "wait 60", "esc", "esc", "wait 1");
        Assert.StartsWith("height 0 | lives 6 | menu Pause |", lines[3]);
        Assert.StartsWith("height 0 | lives 6 | menu - |", lines[5]);
        Assert.StartsWith("height 0 | lives 6 | menu - |", lines[6]);
        Assert.StartsWith("height 8 | lives 6 | menu - |", lines[^3]);
        Assert.StartsWith("height 8 | lives 6 | menu Pause | best 8 |", lines[^2]);
        // Nothing is printed after the quit line, so the trailing wait produces no status.
        Assert.Equal("Application.Quit", lines[^1]);
    }

    [Fact]
    public void RestartKeepsTheBestAndResumesPlay()
    {
        string[] lines = Run(Play, Land, "esc", "click TextRestart", Land);
        // lines[7] is the status after Restart. It follows the initial line, Play, the three Land
        // commands with their landing-sound line, and esc.
        Assert.StartsWith("height 0 | lives 6 | menu - | best 8 |", lines[7]);
        Assert.StartsWith("height 8 | lives 6 | menu - | best 8 |", lines[^1]);
    }

    [Fact]
    public void PlanetsUnlockByTheBestAndReloadTheSceneWithTheirLook()
    {
        string before = Directory.GetCurrentDirectory();
        // The current directory belongs to the whole process, so it is restored in finally to keep
        // other tests unaffected.
        Directory.SetCurrentDirectory(directory);
        try
        {
            Engine.Load(Scene.Build);
            Engine.Frame();
            // Clicking the locked Moon must leave the status exactly as it was.
            Assert.Equal(Program.Status(), Program.Command("click PlanetMoon"));
            Program.Command(Play);
            Program.Command("wait 60");
            foreach (string command in Enumerable.Repeat(new[] { "tap", "wait 167" }, 24).SelectMany(c => c))
                Program.Command(command);
            Assert.Contains("menu Pause | best 100 | planets Earth* Moon Mars(200)", Program.Command("esc"));
            Program.Command("click PlanetMars");
            // Mars is still locked, so the saved planet stays 0.
            Assert.Equal(0, PlayerPrefs.GetInt("PlanetType"));
            Program.Command("click PlanetMoon");
            Assert.Equal("Music=1 PlanetType=1 Record=100 Sound=1", Prefs());
            Assert.Equal("MoonPlanet", GameObject.Find("Planet").GetComponent<Renderer>().material.name);
            Assert.Equal("MoonSand", GameObject.Find("Plane").GetComponent<Renderer>().material.name);
            Assert.Empty(GameObject.FindGameObjectsWithTag("City"));
            Assert.Single(GameObject.FindGameObjectsWithTag("Moon"));
            // UnityEngine.Object converts to false when it is null, so this asserts that no
            // Background object exists.
            Assert.False(GameObject.Find("Background"));
            Assert.True(GameObject.Find("c3") || GameObject.Find("c4"));
        }
        finally
        {
            Directory.SetCurrentDirectory(before);
        }
    }

    [Fact]
    public void MusicAndSoundSwitchesAreSavedAndRestoredAtStart()
    {
        // The status lines at indices 1 to 4 follow the four clicks in order.
        string[] lines = Run("click Music", "click UnMusic", "click Music", "click Sound");
        Assert.EndsWith("music off | sound on", lines[1]);
        Assert.EndsWith("music on | sound on", lines[2]);
        Assert.EndsWith("music off | sound off", lines[4]);
        Assert.Equal("Music=0 PlanetType=0 Record=0 Sound=0", Prefs());
        // A second process in the same directory must start with the switches saved by the first.
        lines = Run(Play, Land);
        Assert.EndsWith("music off | sound off", lines[0]);
        Assert.StartsWith("height 8 |", lines[^1]);
        // With sound off, a landing plays no clip.
        Assert.DoesNotContain(lines, l => l.StartsWith("PlayClipAtPoint"));
    }

    [Fact]
    public void ShareOpensTheAddressWithTheBestScore()
    {
        string[] lines = Run(Play, Land, "esc", "click vk", "click twitter");
        // Each click prints its OpenURL line and then a status line, hence indices ^4 and ^2. The
        // encoded title carries the best score of 8.
        Assert.Equal("OpenURL http://m.vk.com/share.php?url=https://play.google.com/store/apps/details?id=YOUR_APP_ID&title=Build%20Tower%20%7C%20My%20best%20score%208%21"
            + "&description=Build%20the%20highest%20skyscraper%20and%20see%20what%27ll%20be%20waiting%20on%20other%20planets.&image=https://images.example/icon.png", lines[^4]);
        Assert.Equal("OpenURL http://twitter.com/share?url=https://play.google.com/store/apps/details?id=YOUR_APP_ID&text=Build%20Tower%20%7C%20My%20best%20score%208%21", lines[^2]);
    }
}
