// Stand-in for Unity's static services (no Unity, browser or app store here): Application, Time,
// Input, PlayerPrefs (kept in a file in the working directory), Resources (files beside the
// program) and QualitySettings.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Application
    {
        public static int targetFrameRate;
        public static int loadedLevel => 0;

        /// <summary>At the end of the frame the scene is destroyed and built again.</summary>
        public static void LoadLevel(int level) => Engine.loading = true;

        public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);

        public static void Quit()
        {
            Console.WriteLine("Application.Quit");
            Engine.quit = true;
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
        public static float timeSinceLevelLoad { get; internal set; }
    }

    public enum KeyCode { None, Escape, Mouse0 }

    public static class Input
    {
        internal static KeyCode key;

        public static bool GetKeyDown(KeyCode k) => k == key;
    }

    public static class QualitySettings
    {
        public static int vSyncCount;
    }

    public static class PlayerPrefs
    {
        private const string FileName = "PlayerPrefs.txt";
        private static Dictionary<string, int> values;

        /// <summary>Read from the file at first use, so saved values outlive the program.</summary>
        private static Dictionary<string, int> Values => values ??= File.Exists(FileName)
            ? File.ReadAllLines(FileName).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static int GetInt(string key) => Values.TryGetValue(key, out int v) ? v : 0;
        public static void SetInt(string key, int value) => Values[key] = value;
        public static void Save() => File.WriteAllLines(FileName, Values.Select(p => p.Key + "=" + p.Value));
    }

    public static class Resources
    {
        /// <summary>One asset per file in Resources/path beside the program, in name order, named
        /// after the file.</summary>
        public static T[] LoadAll<T>(string path) where T : Object, new() =>
            Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Resources", path)).OrderBy(f => f, StringComparer.Ordinal)
                .Select(f => new T { name = Path.GetFileNameWithoutExtension(f) }).ToArray();
    }
}
