// A short example host: it does the engine's part (builds the scenes, runs game time) and passes
// a player's button presses, one command a line from standard input:
//   click <object> <method> [arg]   wait <seconds>   screen   net off|on   pause on|off
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Registers the three scene builders before starting "Loading" by name. It then reads one
    /// command per line until standard input ends.
    /// </summary>
    public static void Main()
    {
        Scenes.Register();
        EngineHost.StartGame("Loading");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // RemoveEmptyEntries collapses repeated spaces, so "wait   2" still gives two words. A
            // blank line gives none and is skipped, as is a line that starts with "#".
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#")) continue;
            // Echoes each accepted command, so the output shows which responses belong to which
            // input.
            Console.WriteLine("> " + line.Trim());
            switch (words[0])
            {
                // Needs at least an object and a method. A fifth word or more is ignored, and an
                // argument cannot contain a space because the line is split on spaces.
                case "click" when words.Length >= 3:
                    Click(words[1], words[2], words.Length > 3 ? words[3] : null);
                    break;
                case "wait" when words.Length == 2:
                    // Invariant culture makes "0.5" parse with a dot on any locale. A malformed
                    // number throws a FormatException out of Main.
                    EngineHost.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                    break;
                case "screen":
                    Console.Write(Screen());
                    break;
                case "net" when words.Length == 2:
                    // Only the exact word "on" turns the network on. Any other word, such as
                    // "yes", sets it off.
                    EngineHost.SetInternetReachable(words[1] == "on");
                    break;
                case "pause" when words.Length == 2:
                    // As with net, only "on" pauses; every other word resumes.
                    EngineHost.ApplicationPause(words[1] == "on");
                    break;
                // Also reached when a known command has the wrong word count, because the when
                // guards fail: "wait" alone prints this usage line.
                default:
                    Console.WriteLine("commands: click <object> <method> [arg] | wait <seconds> | screen | net off|on | pause on|off");
                    break;
            }
        }
        // Runs only once input is exhausted, writing the preferences the game set during the
        // session.
        PlayerPrefs.Save();
    }

    /// <summary>A button press: the method on a script of the named active object, as an OnClick call.</summary>
    public static void Click(string objectName, string methodName, string arg = null)
    {
        // GameObject.Find returns only active objects, so a button under a hidden panel is
        // reported as missing.
        GameObject target = GameObject.Find(objectName);
        if (target == null)
        {
            Console.WriteLine("no active object named " + objectName);
            return;
        }
        // The filter keeps only scripts on the target itself, not scripts on its children.
        foreach (MonoBehaviour script in target.GetComponentsInChildren<MonoBehaviour>().Where(s => s.gameObject == target))
        {
            // Takes the first public method whose name matches and whose parameter count is zero
            // without an argument or one with it.
            MethodInfo method = script.GetType().GetMethods().FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == (arg == null ? 0 : 1));
            if (method == null) continue;
            object[] args = arg == null ? new object[0] : new[] { Argument(method.GetParameters()[0].ParameterType, arg) };
            // An exception thrown inside the called method is unwrapped and logged, so the command
            // loop keeps running. The return after it means a failing method still counts as the
            // click, and no other script is tried.
            try { method.Invoke(script, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            return;
        }
        // Reached only when no script on the object has a matching method.
        Console.WriteLine(objectName + " has no method " + methodName);
    }

    /// <summary>
    /// Converts the typed word to the parameter's type: int, float with invariant culture, or a
    /// GameObject found by name (null if no active object has that name). Any other type receives
    /// the string unchanged.
    /// </summary>
    static object Argument(Type type, string arg)
    {
        if (type == typeof(int)) return int.Parse(arg);
        if (type == typeof(float)) return float.Parse(arg, CultureInfo.InvariantCulture);
        if (type == typeof(GameObject)) return GameObject.Find(arg);
        return arg;
    }

    /// <summary>What the player sees: the active UI's texts, fills and sliders, and the riders.</summary>
    public static string Screen()
    {
        System.Text.StringBuilder screen = new System.Text.StringBuilder();
        // The dump starts at the active object named Canvas; with none, only the rider lines below
        // are printed.
        GameObject canvas = GameObject.Find("Canvas");
        if (canvas != null) Describe(canvas.transform, screen, "");
        // Skipped entirely while no GameManager instance is set.
        if (GameManager.instance != null)
        {
            if (GameManager.instance.attackGraph != null && GameManager.instance.attackGraph.activeInHierarchy)
                screen.AppendLine("attack graph fill " + GameManager.instance.graphFillImg.fillAmount.ToString("0.00"));
            screen.AppendLine("rider z " + GameManager.instance.Player.transform.position.z.ToString("0.0")
                + (GameManager.instance.isPlayerDead ? " (unseated)" : ""));
            // Falls back to an empty array, so the loop below still prints the bet opponent when
            // no spawner exists.
            GameObject[] enemies = oneSideHurdleSpawner.instance != null && oneSideHurdleSpawner.instance.enemies != null
                ? oneSideHurdleSpawner.instance.enemies : new GameObject[0];
            // Distinct drops the bet opponent if it is already in the spawner's list, so it prints
            // once. Null entries are skipped, and "(Clone)" is removed, so "Enemy(Clone)" prints
            // as "Enemy".
            foreach (GameObject enemy in enemies.Append(GameManager.instance.betCurrentNpc).Distinct())
                if (enemy != null) screen.AppendLine(enemy.name.Replace("(Clone)", "") + " z " + enemy.transform.position.z.ToString("0.0"));
        }
        return screen.ToString();
    }

    /// <summary>
    /// Depth-first dump of the UI tree, one node per line, indented two spaces per level.
    /// </summary>
    static void Describe(Transform node, System.Text.StringBuilder screen, string indent)
    {
        // An inactive node ends the recursion here, so none of its children are listed either.
        if (!node.gameObject.activeInHierarchy) return;
        string line = indent + node.gameObject.name;
        Text text = node.GetComponent<Text>();
        Image image = node.GetComponent<Image>();
        Slider slider = node.GetComponent<Slider>();
        // Newlines are replaced so a multi-line text stays on its node's single line.
        if (text != null && text.text != "") line += " \"" + text.text.Replace("\n", " ") + "\"";
        // Only partial fills are shown; a full image at 1 shows just its name.
        if (image != null && image.enabled && image.fillAmount < 1) line += " fill " + image.fillAmount.ToString("0.00");
        // Printed as rounded value over maximum, for example "slider 3/10".
        if (slider != null) line += " slider " + slider.value.ToString("0") + "/" + slider.maxValue.ToString("0");
        screen.AppendLine(line);
        for (int i = 0; i < node.childCount; i++) Describe(node.GetChild(i), screen, indent + "  ");
    }
}
