// Test helper: starts the game on the example's scenes with empty PlayerPrefs and presses as a player does.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Game
{
    static Game()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", Path.Combine(Path.GetTempPath(), "tests-playerprefs.json"));
        Scenes.Register();
    }

    /// <summary>A first start: empty PlayerPrefs, online, the loading scene.</summary>
    public static void Start()
    {
        PlayerPrefs.DeleteAll();
        EngineHost.SetInternetReachable(true);
        EngineHost.StartGame("Loading");
    }

    /// <summary>Started and through the loading scene, on the menu.</summary>
    public static void ToMenu()
    {
        Start();
        Wait(9.5f);
    }

    /// <summary>A saved game: the first start's stored values with these keys changed, then the app launched again to the menu.</summary>
    public static void ToMenu(params (string key, int value)[] saved)
    {
        ToMenu();
        foreach (var (key, value) in saved) PlayerPrefs.SetInt(key, value);
        Relaunch();
    }

    /// <summary>The app launched again with what is stored, to the menu.</summary>
    public static void Relaunch()
    {
        EngineHost.StartGame("Loading");
        Wait(9.5f);
    }

    public static void Wait(float seconds) { EngineHost.Run(seconds); }

    /// <summary>Runs frames until done holds (at most the given seconds, then fails).</summary>
    public static void Until(Func<bool> done, float seconds = 20)
    {
        for (float t = 0; t < seconds && !done(); t += 0.02f) Wait(0.02f);
        Assert.True(done(), "waited " + seconds + " s in vain");
    }

    public static void Click(string objectName, string method, string arg = null)
    {
        Assert.True(GameObject.Find(objectName) != null, objectName + " is not shown");
        Program.Click(objectName, method, arg);
    }

    public static bool Shown(string objectName) { return GameObject.Find(objectName) != null; }

    public static string Text(string objectName) { return GameObject.Find(objectName).GetComponent<Text>().text; }

    public static float Fill(string objectName) { return GameObject.Find(objectName).GetComponent<Image>().fillAmount; }

    /// <summary>What the game prints while act runs.</summary>
    public static string Output(Action act)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try { act(); } finally { Console.SetOut(console); }
        return output.ToString();
    }

    /// <summary>The tap once the attack graph shows, filled to at least fill; then the lance lands.</summary>
    public static void Hit(float fill = 0.8f)
    {
        Until(() => Shown("AttackGraph") && Fill("GraphFill") >= fill);
        Click("Player", "OneSideAttack");
        Wait(0.5f);
    }

    /// <summary>A duel round the player wins: a tap at the attack graph of this round's rider (not the one just unseated).</summary>
    public static void WinRound()
    {
        GameManager gm = GameManager.instance;
        Until(() => gm.RoundNo == gm.userScore + gm.opponentScore + 1 && !Shown("NextTurn") && !Shown("ResumeText") && gm.betCurrentNpc != null);
        Hit();
    }

    /// <summary>Level 1 from the menu: the run, and a tap at each of the two tutorial pauses.</summary>
    public static void PlayTutorial()
    {
        Click("Canvas", "tapToPlay");
        for (int i = 0; i < 2; i++)
        {
            Until(() => Shown("TapToHit"));
            Click("Player", "OneSideAttack");
            Wait(0.5f);
        }
    }

    /// <summary>From the menu: sign in, take the login bonus, stake on the bet button, matchmaking, to the duel's scene.</summary>
    public static void ToDuel(string bet = "Bet3")
    {
        Click("Canvas", "multiPlayer");
        Click("Canvas", "agreePermission");
        Wait(2f);
        Click("BetPanel", "Accept");
        Wait(3f);
        Click("BetPanel", "betButtonPressed", bet);
        Until(() => Shown("BetUI"));
        Wait(0.1f);
    }
}
