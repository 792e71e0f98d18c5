// The start: does Unity's part. It hands the scenes to the engine, loads the menu and plays the
// game on typed commands, one a line; after each it prints what a player would see.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Each typed key word gives the input axis it drives and the raw value held on it, so "left"
    /// holds Horizontal at -1; "space" is not here because it is a one-frame key press, not an
    /// axis.
    /// </summary>
    static readonly Dictionary<string, (string axis, float value)> Keys = new()
    {
        ["left"] = ("Horizontal", -1), ["right"] = ("Horizontal", 1), ["down"] = ("Vertical", -1), ["up"] = ("Vertical", 1),
    };
    /// <summary>
    /// The objects that were active at the last Show, which Show compares with the current ones to
    /// print what appeared and what went.
    /// </summary>
    static List<GameObject> seen = new();

    public static void Main()
    {
        // The builder has to be set before the first LoadScene, because LoadScene calls
        // Host.builder to make the scene's objects.
        Host.builder = Scenes.Build;
        SceneManager.LoadScene(0);
        Show();
        // Reading stops at the end of input or as soon as Application.Quit has set Host.quit, even
        // in the middle of a frames command.
        for (string line; !Host.quit && (line = Console.ReadLine()) != null;)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // Blank lines and lines whose first word starts with # are skipped without running
            // anything or printing.
            if (words.Length > 0 && !words[0].StartsWith('#'))
            {
                string problem = Run(words);
                // The state is printed only after a command that ran; a refused command prints its
                // reason and leaves the game as it was.
                if (problem == null)
                {
                    Show();
                }
                else
                {
                    Console.WriteLine(problem);
                }
            }
        }
        if (Host.quit)
        {
            Console.WriteLine("The game quit.");
        }
    }

    /// <summary>
    /// Runs one command, or says why it cannot.
    /// </summary>
    static string Run(string[] words)
    {
        switch (words[0])
        {
            case "click" when words.Length == 2:
                // The command's word must name a public, parameterless instance method declared on
                // GameManager itself, so "click LoadLevel1" works but an inherited method or one
                // that takes arguments is refused.
                MethodInfo button = typeof(GameManager).GetMethod(words[1], BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                if (button == null || button.GetParameters().Length > 0)
                {
                    return "No button calls " + words[1];
                }
                // Every accepted click plays the button sound before its method runs.
                GameManager.instance.PlayButtonSound();
                button.Invoke(GameManager.instance, null);
                return null;
            // Every key word is checked before any axis is set, so "frames 10 left jump" is
            // refused and changes nothing. "frames 10 left space" holds Horizontal at -1 for all
            // ten frames, but Host.Frame clears the pressed keys, so space counts only in the
            // first frame.
            case "frames" when words.Length > 1 && int.TryParse(words[1], out int count) && count > 0:
                string unknown = words.Skip(2).FirstOrDefault(k => k != "space" && !Keys.ContainsKey(k));
                if (unknown != null)
                {
                    return "No key " + unknown;
                }
                foreach (string key in words.Skip(2).Where(Keys.ContainsKey))
                {
                    Host.axes[Keys[key].axis] = Keys[key].value;
                }
                if (words.Contains("space"))
                {
                    Host.keys.Add("space");
                }
                // The loop stops early if the game quits during the run.
                for (int i = 0; i < count && !Host.quit; i++)
                {
                    Host.Frame();
                }
                // Axes are released after the run, so the next command starts with nothing held.
                Host.axes.Clear();
                return null;
            case "touch" when words.Length == 3:
                // GameObject.Find returns only live objects, so an inactive prefab or an object
                // already destroyed counts as not found.
                GameObject a = GameObject.Find(words[1]), b = GameObject.Find(words[2]);
                if (a == null || b == null)
                {
                    return "No object named " + (a == null ? words[1] : words[2]);
                }
                Host.Touch(a, b);
                // One frame runs after the contact so that the effects of the contact can show
                // before the state is printed.
                Host.Frame();
                return null;
        }
        // Any other command word, a wrong number of words or a count that is not a positive
        // integer ends up here.
        return "Cannot read: " + string.Join(' ', words);
    }

    static void Show()
    {
        GameObject whale = GameObject.Find("Whale"), air = GameObject.Find("Air");
        string screens = string.Join(", ", new[] { "StartScreen", "VictoryScreen", "GameOverScreen" }.Where(s => GameObject.Find(s) != null));
        // The whale part reads its Rigidbody2D, so it assumes a live Whale has one. The camera
        // part prints empty if there is no live camera.
        Console.WriteLine($"[{Time.time:0.00} s] scene {SceneManager.GetActiveScene().buildIndex}"
            + (whale == null ? " | no whale" : $" | whale at {whale.transform.position}, gravity {whale.GetComponent<Rigidbody2D>().gravityScale:0.00}")
            + (air == null ? "" : $" | air {air.GetComponent<Slider>().value}")
            + $" | screens: {(screens == "" ? "none" : screens)} | camera y {Camera.main?.transform.position.y:0.00}");
        // Destroyed objects are already purged from Host.objects, so they drop out of the current
        // list and are reported under "went".
        List<GameObject> now = Host.objects.Where(o => o.activeInHierarchy).ToList();
        List<string> appeared = now.Except(seen).Select(o => o.name).ToList(), went = seen.Except(now).Select(o => o.name).ToList();
        if (appeared.Count > 0)
        {
            Console.WriteLine("  appeared: " + string.Join(", ", appeared));
        }
        if (went.Count > 0)
        {
            Console.WriteLine("  went: " + string.Join(", ", went));
        }
        seen = now;
    }
}
