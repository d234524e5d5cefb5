// The start: plays Unity's part. It loads the scene, then runs frames from commands on standard
// input (wait N, tap, click NAME, esc) and prints one status line after each, read from the screen.
using System;
using System.Linq;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        Engine.Load(Scene.Build);
        Engine.Frame();
        Console.WriteLine(Status());
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            string result = Command(line);
            if (!Engine.quit && result != null)
                Console.WriteLine(result);
        }
    }

    /// <summary>Runs one command's frames and returns the status line, or what was wrong.</summary>
    public static string Command(string line)
    {
        string[] words = line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
        string command = words.FirstOrDefault(), argument = words.ElementAtOrDefault(1);
        if (command == "wait" && int.TryParse(argument, out int frames))
            for (int i = 0; i < frames && !Engine.quit; i++)
                Engine.Frame();
        else if (command == "tap")
            Engine.Frame(KeyCode.Mouse0);
        else if (command == "esc")
            Engine.Frame(KeyCode.Escape);
        else if (command == "click" && GameObject.Find(argument ?? "") is GameObject target && target)
        {
            Engine.Frame(KeyCode.Mouse0, target);
            Engine.Frame();
        }
        else if (command == "click")
            return "no active object " + argument;
        else
            return command == null ? null : "commands: wait N | tap | click NAME | esc";
        return Status();
    }

    /// <summary>The digits shown under a Number, ordered by x.</summary>
    private static string Digits(Transform number) => string.Concat(Enumerable.Range(0, number.childCount)
        .Select(number.GetChild).OrderBy(d => d.localPosition.x).Select(d => d.GetComponent<SpriteRenderer>().sprite?.name));

    public static string Status()
    {
        Transform gui = GameObject.Find("GameGUI").transform, menu = gui.Find("Menu");
        string panel = new[] { "Play", "Pause", "Lose" }.FirstOrDefault(p => menu.gameObject.activeSelf && menu.Find(p).gameObject.activeSelf) ?? "-";
        string planets = string.Join(" ", new[] { "Earth", "Moon", "Mars" }.Select(name =>
        {
            Transform planet = menu.Find("Planets").Find("Planet" + name), count = planet.Find("Count");
            return name + (planet.Find("Check").gameObject.activeSelf ? "*" : "")
                + (count && count.gameObject.activeSelf ? "(" + Digits(count.Find("Number")) + ")" : "");
        }));
        return $"height {Digits(gui.Find("Height").Find("Number"))} | lives {Digits(gui.Find("Life").Find("Number"))} | menu {panel}"
            + $" | best {Digits(menu.Find("CountScore").Find("Number"))} | planets {planets}"
            + $" | music {(menu.Find("Music") ? "on" : "off")} | sound {(menu.Find("Sound") ? "on" : "off")}";
    }
}
