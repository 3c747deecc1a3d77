// The start: brings up the engine stand-in, loads the loading scene and reads the player's input.
using System;
using System.IO;
using UnityEngine;

namespace Host
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            string prefs = Environment.GetEnvironmentVariable("GAME_PREFS") ?? Path.Combine(AppContext.BaseDirectory, "playerprefs.json");
            Start(prefs, Environment.TickCount);
            EngineHost.Output("Type a command (help lists them).");
            string line;
            while ((line = Console.ReadLine()) != null && Commands.Execute(line)) { }
        }

        // A fresh engine on the given PlayerPrefs file and Random seed, with the loading scene loaded.
        public static void Start(string prefsFile, int seed)
        {
            EngineHost.Reset(prefsFile, seed);
            Scenes.Register();
            EngineHost.LoadScene(Scenes.Loading);
        }
    }
}
