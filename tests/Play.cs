using System.IO;
using UnityEngine;
using Xunit;

// The game's scripts share static state (the engine stand-in, the instances), so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the example does, from empty PlayerPrefs, and plays it with the example's
/// commands.
/// </summary>
static class Play
{
    public static readonly string Prefs = Path.Combine(Path.GetTempPath(), "wordgame-tests-" + System.Environment.ProcessId + ".json");

    /// <summary>Boots at the loading screen and waits until the first level shows.</summary>
    public static void Start(float seconds = 3)
    {
        if (File.Exists(Prefs)) File.Delete(Prefs);
        Scenes.Boot(Prefs);
        Host.Run(seconds);
    }

    public static string Do(string line) => Commands.Run(line);

    public static T Get<T>() where T : Object => Object.FindObjectOfType<T>(true);
}
