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

    public static void Wait(float seconds) { EngineHost.Run(seconds); }

    public static void Click(string objectName, string method, string arg = null)
    {
        Assert.True(GameObject.Find(objectName) != null, objectName + " is not shown");
        Program.Click(objectName, method, arg);
    }

    public static bool Shown(string objectName) { return GameObject.Find(objectName) != null; }

    public static string Text(string objectName) { return GameObject.Find(objectName).GetComponent<Text>().text; }
}
