/*
 * Drives the game from console lines. Main loads the intro scene, then passes each line to Run
 * until the input ends or Application.HasQuit is set. Run turns a line into frames, or into calls
 * on a component of the active scene, through Press. After each Load and each known command,
 * Screen prints what the active objects show.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The engine's host part: loads the scenes, runs frames, turns typed commands into the presses that
// the scene's buttons would send, and prints what the screen shows after each command.
public static class Host
{
    /// <summary>
    /// Seconds per simulated frame, so one second is 30 frames.
    /// </summary>
    public const float Step = 1f / 30;

    public static void Main()
    {
        Load(0);
        string line;
        while (!Application.HasQuit && (line = Console.ReadLine()) != null)
        {
            Run(line.Trim());
        }
    }

    public static void Load(int sceneBuildIndex)
    {
        SceneManager.Register(0, Scenes.Intro);
        SceneManager.Register(1, Scenes.Game);
        SceneManager.LoadScene(sceneBuildIndex);
        // The stub carries out the load at the end of this frame, after OnDestroy on the old
        // scene, so Screen lists the new objects before any of their Start methods has run.
        Engine.Frame(Step);
        Screen();
    }

    public static void Run(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 2 && words[0] == "wait"
            && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
        {
            // The frame count is rounded to the nearest whole number: wait 2 runs 60 frames and
            // wait 6.1 runs 183.
            for (int i = 0; i < Math.Round(seconds / Step); i++)
            {
                Engine.Frame(Step);
            }
        }
        else if (line.Length > 0 && line.All(char.IsAsciiDigit))
        {
            // Each digit becomes a Number press followed by an Up press, each with its own frame,
            // so 42 gives Number(4), Up, Number(2), Up.
            Press("UIManager", line.SelectMany(digit => new Action<UIManager>[] { ui => ui.Number(digit - '0'), ui => ui.Up() }).ToArray());
        }
        else if (line == "restart")
        {
            Press("UIManager", (UIManager ui) => ui.Restart());
        }
        else if (line == "quit")
        {
            Press("UIManager", (UIManager ui) => ui.Quite());
        }
        else if (line == "leaderboard")
        {
            Press("PlayServices", (GooglePlayServices services) => services.Leaderboard());
        }
        else if (line == "share")
        {
            Press("Share", (Share share) => share.ShareBut());
        }
        else
        {
            // Returning here skips the screen print that known commands get.
            Console.WriteLine($"unknown command: {line}");
            return;
        }
        Screen();
    }

    // Each press is followed by a frame.
    static void Press<T>(string name, params Action<T>[] presses) where T : class
    {
        // Find only matches active objects, so a target under a hidden parent counts as missing
        // and none of the presses run.
        var target = GameObject.Find(name)?.GetComponent<T>();
        if (target == null)
        {
            Console.WriteLine($"no {name} in this scene");
            return;
        }
        foreach (var press in presses)
        {
            press(target);
            Engine.Frame(Step);
        }
    }

    static void Screen()
    {
        Console.WriteLine($"-- scene {SceneManager.ActiveScene}");
        // An object holding several of these components prints one line for each of them.
        foreach (var shown in Engine.Objects.Where(o => o.activeInHierarchy))
        {
            if (shown.GetComponent<Text>() is Text text)
            {
                Console.WriteLine($"   {shown.name}: {text.text}");
            }
            if (shown.GetComponent<Slider>() is Slider bar)
            {
                Console.WriteLine($"   {shown.name}: {bar.value.ToString("0.00", CultureInfo.InvariantCulture)}");
            }
            if (shown.GetComponent<Image>() is Image image)
            {
                Console.WriteLine($"   {shown.name}: {image.color}");
            }
        }
    }
}
