// The host that Unity would be: builds the game's scenes in code, as Unity's scene files would hold them
// (no art), and plays them from commands read on standard input. See README.md for the commands.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Video;

public static partial class Host
{
    /// <summary>
    /// Set by the quitting event; Main's input loop stops after the command that raised it.
    /// </summary>
    static bool quit;

    public static void Main(string[] args)
    {
        // With no argument, play starts at MainMenu; the loop also ends when ReadLine returns null
        // at the end of input.
        Start(args.Length > 0 ? args[0] : "MainMenu");
        string line;
        while (!quit && (line = Console.ReadLine()) != null) Run(line);
    }

    public static void Start(string scene)
    {
        quit = false;
        Engine.build = Build;
        // Removing the handler before adding it keeps exactly one handler, even when Start runs
        // once per test.
        Application.quitting -= Quit;
        Application.quitting += Quit;
        // LoadScene only records the name as pending; SwitchScene then destroys the old objects,
        // calls Build and runs Awake and Start.
        SceneManager.LoadScene(scene);
        Engine.SwitchScene();
    }

    static void Quit() => quit = true;

    public static void Run(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        // "N KEY..." plays N frames with those keys held, so "3 W" holds W for three frames, and
        // GetKeyDown(W) is true only in the first of them; keys are released afterwards so that
        // the next command starts with none held.
        if (int.TryParse(words[0], out int frames) && frames >= 0)
        {
            var names = words.Skip(1).ToArray();
            if (names.Any(k => !Enum.GetNames<KeyCode>().Contains(k))) { Console.WriteLine("keys are A, D, E, S and W"); return; }
            var keys = names.Select(Enum.Parse<KeyCode>).ToArray();
            for (int i = 0; i < frames; i++)
            {
                Input.Hold(keys);
                Frame();
            }
            Input.Hold();
        }
        else if ((words[0] == "enter" || words[0] == "exit") && words.Length == 3)
        {
            GameObject other = Find(words[1]), trigger = Find(words[2]);
            if (other is null || trigger is null) return;
            // The contact is queued and only delivered as OnTriggerEnter or OnTriggerExit during
            // the following frame.
            Engine.Report(other, trigger, words[0] == "enter");
            Frame();
        }
        else if (words[0] == "click" && (words.Length == 3 || words.Length == 4 && int.TryParse(words[3], out _)))
        {
            var target = Find(words[1]);
            if (target is null) return;
            // Uses the first behaviour on the object whose type has a public method of that name.
            var (behaviour, method) = target.GetComponents<MonoBehaviour>().Select(b => (b, b.GetType().GetMethod(words[2]))).FirstOrDefault(p => p.Item2 is not null);
            if (method is null) { Console.WriteLine($"{words[1]} has no method {words[2]}"); return; }
            // The optional number becomes the single int argument. A click runs outside any frame,
            // so only a scene switch that it requests is applied, through SwitchScene.
            method.Invoke(behaviour, words.Length == 4 ? new object[] { int.Parse(words[3]) } : null);
            Engine.SwitchScene();
        }
        else if (words[0] == "look" && words.Length == 1) Look();
        else Console.WriteLine("commands: N [KEY...], enter OTHER TRIGGER, exit OTHER TRIGGER, click OBJECT METHOD [NUMBER], look");
    }

    static void Frame()
    {
        // At 0.02 s per frame, 50 frames make one second of game time.
        Time.deltaTime = 0.02f;
        Engine.Frame();
    }

    static GameObject Find(string name)
    {
        // Inactive objects are skipped, so a hidden page or camera cannot be a target; among
        // duplicate names, the first object built wins.
        var found = Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        if (found is null) Console.WriteLine($"no active object {name}");
        return found;
    }

    static void Look()
    {
        foreach (var o in Engine.objects.Where(o => o.activeInHierarchy))
        {
            // Vectors print with two decimals, as formatted by Vector3.ToString.
            string shown = $"{o.name} {o.transform.position} facing {o.transform.forward}";
            if (o.GetComponent<Text>() is Text text) shown += $" \"{text.text}\"";
            if (o.GetComponent<AudioSource>() is AudioSource audio) shown += " volume " + audio.volume.ToString(CultureInfo.InvariantCulture);
            Console.WriteLine(shown);
        }
    }
}
