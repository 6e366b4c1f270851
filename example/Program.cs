/*
 * Drives the engine loop from standard input and prints what changed after each command. Main
 * registers the scene builders, opens the scene named by the first argument (GameScene if none)
 * and runs one frame so every Start has run before the first printout. It then skips blank lines
 * and lines starting with #, echoes each other line, hands its words to Run and calls Print. Print
 * drains Host.Events, so each printout holds only what happened since the one before.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Plays the engine's part: opens a scene, reads one command a line and prints, after each, what a
/// player would see and hear that changed. Debug.Log goes to standard error.
/// </summary>
public static class Program
{
    /// <summary>
    /// GUI lines from the last printout; the GUI list is printed again only when it differs, in
    /// content or order, from these.
    /// </summary>
    static List<string> shownGui = new List<string>();
    /// <summary>
    /// Rider position at the last Print; only a change in x is reported, so moving along z alone
    /// prints nothing.
    /// </summary>
    static Vector3 riderAt;

    public static void Main(string[] args)
    {
        Scenes.Register();
        Host.Open(args.Length > 0 ? args[0] : "GameScene");
        Host.Frame();
        Print();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#")) continue;
            Console.WriteLine("> " + string.Join(" ", words));
            Run(words);
            Print();
        }
    }

    public static void Run(params string[] words)
    {
        // Parsing with the invariant culture reads "0.5" the same whatever the machine's locale.
        float Number(int i) => float.Parse(words[i], CultureInfo.InvariantCulture);
        switch (words[0])
        {
            case "wait": Host.Run(Number(1)); break;
            case "key": Host.Key(words[1]); break;
            // A swipe is three frames: touch began at the first point, moved to the second, then
            // ended there.
            case "swipe": Host.Touch(new Vector2(Number(1), Number(2)), new Vector2(Number(3), Number(4))); break;
            case "tap": Tap(words[1]); break;
            case "click": Host.Click(new Vector2(Number(1), Number(2))); break;
            case "pause": Host.Pause(true); break;
            case "unpause": Host.Pause(false); break;
            // The extra frame lets the new scene's Start methods run before the printout.
            case "load": Host.Load(words[1]); Host.Frame(); break;
            case "set": PlayerPrefs.SetInt(words[1], int.Parse(words[2])); break;
            default: Console.WriteLine("  unknown command; use wait, key, swipe, tap, click, pause, unpause, load or set"); break;
        }
    }

    /// <summary>Touches the screen where the named object is seen; the raycast decides what is hit.</summary>
    static void Tap(string name)
    {
        var target = GameObject.Find(name);
        if (target == null)
        {
            Console.WriteLine("  nothing named " + name + " is shown");
            return;
        }
        var camera = Camera.main;
        // Half the orthographic size spans half the screen height, so with a height of 960 and a
        // size of 5 one unit is 96 pixels.
        float pixelsPerUnit = Screen.height / (2 * camera.orthographicSize);
        var offset = (target.transform.position - camera.transform.position) * pixelsPerUnit;
        // The camera centre maps to the screen centre: an object 1 unit right of the camera at 96
        // pixels per unit lands at Screen.width / 2 + 96.
        Host.Touch(new Vector2(offset.x + Screen.width / 2f, offset.y + Screen.height / 2f));
    }

    static void Print()
    {
        foreach (var subject in Host.Events.Select(e => e.Key).Distinct().ToList())
        {
            var changes = Host.Events.Where(e => e.Key == subject).Select(e => e.Value).ToList();
            // Long runs are shortened: 10 changes print the first three, " ... ", the last three
            // and "(10 changes)".
            var text = changes.Count <= 8 ? string.Join(", ", changes)
                : string.Join(", ", changes.Take(3)) + " ... " + string.Join(", ", changes.Skip(changes.Count - 3)) + " (" + changes.Count + " changes)";
            Console.WriteLine("  " + subject + ": " + text);
        }
        Host.Events.Clear();
        var rider = GameObject.Find("Rider");
        if (rider != null && rider.transform.position.x != riderAt.x) Console.WriteLine("  Rider: at " + rider.transform.position);
        riderAt = rider == null ? Vector3.zero : rider.transform.position;
        if (!GUI.drawn.SequenceEqual(shownGui))
        {
            shownGui = GUI.drawn.ToList();
            Console.WriteLine("  GUI: " + (shownGui.Count == 0 ? "none" : string.Join("\n       ", shownGui)));
        }
    }
}
