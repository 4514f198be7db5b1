/*
 * Runs levels from a script read on standard input. Main sets the invariant culture, starts the
 * level named by the first argument (or the menu), and passes each line to Command until input
 * ends. Command strips a # comment, splits the rest with Words, looks up the object named by the
 * second word, and drives the engine, input and GUI stubs. Show prints the level, the GUI, the
 * prefs and the tree of live, active objects.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// The host that does the engine's part: builds the level named on the command line, then reads
/// commands from standard input, one a line ('#' starts a comment).
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        // The invariant culture keeps the decimal point as '.' both when F parses and when Show
        // prints, whatever the machine's locale.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Levels.Start(args.Length > 0 ? args[0] : "menu");
        string line;
        while ((line = Console.ReadLine()) != null)
            Command(line);
    }

    static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    /// <summary>Splits a line into words; "double quotes" keep spaces inside one word.</summary>
    static List<string> Words(string line)
    {
        var words = new List<string>();
        // Pieces at odd indices lay between quotes: send "Bike 0" Boost gives send, Bike 0 and
        // Boost. Text after an unmatched quote becomes one word.
        string[] parts = line.Split('"');
        for (int i = 0; i < parts.Length; i++)
            if (i % 2 == 1)
                words.Add(parts[i]);
            else
                words.AddRange(parts[i].Split(' ', StringSplitOptions.RemoveEmptyEntries));
        return words;
    }

    public static void Command(string line)
    {
        int hash = line.IndexOf('#');
        List<string> w = Words(hash >= 0 ? line.Substring(0, hash) : line);
        if (w.Count == 0)
            return;
        // The target is looked up for every command with a second word. Find prefers an active
        // object when several share the name.
        GameObject target = w.Count > 1 ? Engine.Find(w[1]) : null;
        switch (w[0])
        {
            case "wait":
                Engine.Run(F(w[1]));
                break;
            case "key":
                Input.PressKey(Enum.Parse<KeyCode>(w[1], true));
                break;
            case "click":
                GUI.mouse = new Vector2(F(w[1]), F(w[2]));
                GUI.pressed = true;
                break;
            case "hold":
                GUI.mouse = new Vector2(F(w[1]), F(w[2]));
                GUI.held = true;
                Engine.Run(F(w[3]));
                GUI.held = false;
                break;
            case "touch":
                // Touches last at least two frames, so Began and Ended always fall on different
                // frames. 0.1 s gives 5 frames: Began, three Stationary, then Ended. The y value
                // is flipped with Screen.height.
                int frames = Math.Max(2, (int)MathF.Round(F(w[3]) / Engine.step));
                for (int i = 0; i < frames; i++)
                {
                    Input.touches.Add(new Touch { position = new Vector2(F(w[1]), Screen.height - F(w[2])), phase = i == 0 ? TouchPhase.Began : i == frames - 1 ? TouchPhase.Ended : TouchPhase.Stationary });
                    Engine.Frame();
                }
                break;
            case "tilt":
                Input.acceleration = new Vector3(F(w[1]), 0, 0);
                break;
            case "send" when target == null:
            case "state" when target == null:
                Console.WriteLine("No live object named " + w[1]);
                break;
            case "send":
                if (w.Count > 3)
                    target.SendMessage(w[2], int.Parse(w[3]));
                else
                    target.SendMessage(w[2]);
                break;
            case "state":
                target.GetComponent<Animator>().Play(w[2], w.Count > 3 ? w[3] : null);
                break;
            case "load":
                Levels.Start(w[1]);
                break;
            case "show":
                Show();
                break;
            default:
                Console.WriteLine("Unknown command: " + line);
                break;
        }
    }

    static void Show()
    {
        Console.WriteLine($"level {Engine.loadedLevel}, game time {Engine.time:F2} s, timeScale {Time.timeScale}");
        Console.WriteLine("gui:");
        foreach (string d in GUI.drawn)
            Console.WriteLine("  " + d);
        Console.WriteLine("prefs:");
        foreach (string p in PlayerPrefs.All)
            Console.WriteLine("  " + p);
        Console.WriteLine("objects:");
        // ToArray takes a snapshot of the list. Only roots start a walk, and their children print
        // through Print.
        foreach (GameObject o in Engine.objects.ToArray())
            if (o.transform.parent == null)
                Print(o, 1);
    }

    static void Print(GameObject o, int depth)
    {
        // A template, a destroyed object or an inactive object is skipped together with its whole
        // subtree.
        if (!o.live || !o.activeInHierarchy)
            return;
        Console.WriteLine(new string(' ', depth * 2) + o.name + (o.tag == "Untagged" ? "" : " [" + o.tag + "]") + " " + o.transform.position);
        foreach (Transform child in o.transform.children)
            Print(child.gameObject, depth + 1);
    }
}
