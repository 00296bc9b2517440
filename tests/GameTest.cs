using System.IO;
using UnityEngine;

/// <summary>
/// Plays the game through the host's scenes with its typed commands. Every test starts
/// with prefs of its own and the game's static flags as a new start has them.
/// </summary>
public abstract class GameTest
{
    // Past the consent screen (1 second) and the splash (2 seconds).
    protected const string ToMenu = "wait 3.3";

    protected GameTest()
    {
        PlayerPrefs.path = Path.GetTempFileName();
        LevelGenerator.hintsRequested = LevelGenerator.isTutorial = false;
        LevelManager.isSound = LevelManager.isMusic = true;
    }

    protected static void Prefs(int coins, int levelCleared)
    {
        PlayerPrefs.SetInt("Accepted", 1);
        PlayerPrefs.SetInt("Coins", coins);
        PlayerPrefs.SetInt("LevelCleared", levelCleared);
    }

    /// <summary>Carries out the commands and returns what the host printed.</summary>
    protected static string Play(params string[] commands)
    {
        var output = new StringWriter();
        foreach (string command in commands) Host.Command(command, output);
        return output.ToString();
    }

    /// <summary>Starts the game, opens level N of chapter 1 and waits for its target.</summary>
    protected static string OpenLevel(int level)
    {
        Host.Start();
        return Play(ToMenu, "click Chapter1", "click Level" + level, "wait 1", "show");
    }
}
