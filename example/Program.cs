// The example: starts the game at its loading screen and plays it from commands, one a line, read
// from standard input (typed or piped).
using System;
using System.IO;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        // PlayerPrefs are kept between runs in this file; --fresh starts from empty ones.
        string prefs = Path.Combine(Path.GetTempPath(), "wordgame-example-playerprefs.json");
        if (Array.IndexOf(args, "--fresh") >= 0 && File.Exists(prefs)) File.Delete(prefs);
        Console.WriteLine("PlayerPrefs: " + prefs);
        Scenes.Boot(prefs);
        // the loading screen fills, scene "Start" loads and its intro plays
        Console.WriteLine(Commands.Run("wait 0.56"));
        Console.WriteLine(Commands.Show("UILoadingPanel"));
        Console.WriteLine(Commands.Run("wait 2.44"));
        Console.WriteLine(Commands.Show("Start"));
        Console.WriteLine(Commands.Usage);
        bool piped = Console.IsInputRedirected;
        while (true)
        {
            if (!piped) Console.Write("> ");
            string line = Console.ReadLine();
            if (line == null) line = "quit";
            if (piped && line.Trim().Length > 0) Console.WriteLine("> " + line);
            string output = Commands.Run(line);
            if (output.Length > 0) Console.WriteLine(output);
            if (line.Trim().ToLowerInvariant() == "quit") return 0;
            if (Host.QuitRequested)
            {
                Console.WriteLine("the game called Application.Quit: " + Commands.Run("quit"));
                return 0;
            }
        }
    }
}
