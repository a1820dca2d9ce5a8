/*
 * Turns text commands into engine frames. Main runs Begin, which registers the menu builder at
 * index 0 and the game builder at index 2 and loads the menu. It then passes each input line to
 * Run until input ends or a quit is asked. Every command that passes time goes through Frames or
 * Step, which give Host.Frame the held keys, the stored mouse position and a scroll amount.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The start: does the engine's part on the stand-in. It builds the scenes, loads the main menu and
/// plays 60 frames a second from the commands it reads, one a line, until the game quits.
/// </summary>
public static class Game
{
    /// <summary>
    /// Kept between commands: every frame gets this position until a mouse command replaces it.
    /// </summary>
    static Vector3 mouse = new Vector3(960f, 540f, 0f);

    public static void Main()
    {
        Begin();
        string line;
        // The quit flag is checked before each read, so no line is read after a quit.
        while (!Host.QuitAsked && (line = Console.ReadLine()) != null)
        {
            Run(line, Console.Out);
        }
    }

    public static void Begin()
    {
        Host.QuitAsked = false;
        Host.Register(0, Scenes.MainMenu);
        Host.Register(2, Scenes.Game);
        Host.Load(0);
    }

    public static void Run(string line, TextWriter output)
    {
        // A blank line gives no words and is skipped without any message.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length > 0 && !Do(words, output))
        {
            output.WriteLine($"cannot read: {line}");
        }
    }

    /// <summary>
    /// A failed when-guard or an unknown first word falls through to false, and Run reports the
    /// line. In hold the last word is the time and the words between are keys: "hold W A 0.5" holds
    /// W and A for 30 frames.
    /// </summary>
    static bool Do(string[] words, TextWriter output)
    {
        float x, y;
        KeyCode[] keys;
        switch (words[0])
        {
            case "wait" when words.Length == 2 && Number(words[1], out x):
                Frames(x);
                return true;
            case "hold" when words.Length > 2 && Number(words[^1], out x) && Keys(words[1..^1], out keys):
                Frames(x, keys);
                return true;
            // One frame with the keys held, then one with none, so the keys are down for exactly
            // one frame.
            case "press" when words.Length == 2 && Keys(words[1..], out keys):
                Step(0f, keys);
                Step(0f);
                return true;
            case "mouse" when words.Length == 3 && Number(words[1], out x) && Number(words[2], out y):
                mouse = new Vector3(x, y, 0f);
                return true;
            case "scroll" when words.Length == 2 && Number(words[1], out x):
                Step(x);
                return true;
            // The listeners are invoked directly, with no mouse position involved; a frame follows
            // so scripts see the effect.
            case "click" when words.Length == 2 && Showing<Button>(words[1]) is Button button:
                button.onClick.Invoke();
                Step(0f);
                return true;
            case "slide" when words.Length == 3 && Showing<Slider>(words[1]) is Slider slider && Number(words[2], out x):
                slider.value = x;
                Step(0f);
                return true;
            case "show" when words.Length <= 2:
                Show(words.Length == 2 ? words[1] : "", output);
                return true;
        }
        return false;
    }

    static bool Number(string word, out float value) =>
        float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out value);

    static bool Keys(string[] words, out KeyCode[] keys)
    {
        // A word that is not a KeyCode name, or that names None, becomes None, and any None fails
        // the whole list.
        keys = words.Select(w => Enum.TryParse(w, out KeyCode key) && key != KeyCode.None ? key : KeyCode.None).ToArray();
        return !keys.Contains(KeyCode.None);
    }

    /// <summary>
    /// Matches the exact name; the first live object with a T wins, and null makes the click or
    /// slide guard fail.
    /// </summary>
    public static T Showing<T>(string name) where T : Component =>
        Host.Live().Where(o => o.name == name).Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);

    static void Frames(float seconds, params KeyCode[] keys)
    {
        // Frames are seconds times 60, rounded: 0.5 gives 30, and 0.005 gives none (0.3).
        for (int i = 0; i < (int)MathF.Round(seconds * 60f); i++)
        {
            Step(0f, keys);
        }
    }

    static void Step(float scroll, params KeyCode[] keys)
    {
        // After a quit is asked, the remaining frames of the current command do nothing.
        if (!Host.QuitAsked)
        {
            Host.Frame(keys, mouse, scroll);
        }
    }

    // The screen's stand-in: what each active object with a Renderer or a UI component shows.
    static void Show(string name, TextWriter output)
    {
        output.WriteLine($"scene {SceneManager.GetActiveScene().buildIndex}, timeScale {Time.timeScale}");
        Camera camera = Camera.main;
        // The name is a prefix, so "Task" matches Task0 and Task1 alike.
        foreach (GameObject shown in Host.Live().Where(o => o.name.StartsWith(name)))
        {
            var parts = new List<string>();
            if (shown.GetComponent<Renderer>() is Renderer renderer)
            {
                parts.Add($"at {shown.transform.position}");
                if (camera != null)
                {
                    Vector3 pixel = camera.WorldToScreenPoint(shown.transform.position);
                    parts.Add($"pixel ({pixel.x:0}, {pixel.y:0})");
                }
                // w is the cosine of half the turn, and q and -q are the same rotation. Turns
                // under about half a degree (w above 0.99999) are not printed.
                if (Math.Abs(shown.transform.rotation.w) < 0.99999f)
                {
                    parts.Add($"turned {shown.transform.eulerAngles}");
                }
                parts.Add($"colour {renderer.material.color}");
            }
            if (shown.GetComponent<Text>() is Text text)
            {
                parts.Add($"text \"{text.text}\" colour {text.color}");
            }
            if (shown.GetComponent<Slider>() is Slider slider)
            {
                parts.Add($"slider {slider.value:0.####} of {slider.maxValue:0.####}");
            }
            if (shown.GetComponent<Image>() is Image image)
            {
                parts.Add($"fill {image.fillAmount:0.##}");
            }
            if (shown.GetComponent<Button>() != null)
            {
                parts.Add("button");
            }
            if (shown.GetComponent<AudioSource>() is AudioSource source)
            {
                parts.Add($"clip {source.clip?.name ?? "none"}{(source.isPlaying ? ", playing" : "")}");
            }
            if (parts.Count > 0)
            {
                output.WriteLine($"{shown.name}: {string.Join(", ", parts)}");
            }
        }
        foreach (string setting in new[] { "MusicVol", "SoundFX" })
        {
            if (Scenes.mixer.GetFloat(setting, out float value))
            {
                output.WriteLine($"mixer {setting}: {value:0.#} dB");
            }
        }
    }
}
