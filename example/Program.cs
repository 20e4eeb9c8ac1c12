// The host example: plays the engine's part. Loads StartScreen, then reads one command a line from standard input:
// click NAME, axis H V, wait SECONDS, show.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        // Builds and loads the first screen before any input is read, so the first command already
        // finds its buttons.
        Scenes.Start();
        string line;
        // ReadLine gives null at end of input, which ends the program; each result is written with
        // no added newline, because Run supplies its own.
        while ((line = Console.ReadLine()) != null)
        {
            try
            {
                Console.Write(Run(line));
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
            {
                // A missing argument (words[1] or words[2] past the end), a number float.Parse
                // rejects, or an unknown or blank command all land here and print the usage line;
                // any other exception still ends the program.
                Console.WriteLine("commands: click NAME, axis H V, wait SECONDS, show");
            }
        }
    }

    /// <summary>
    /// Returns the text to print for one command, empty for commands that only change state; click
    /// and wait advance the engine, axis sets input, and show only reads.
    /// </summary>
    public static string Run(string command)
    {
        string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault())
        {
            case "click":
                // Find returns the first live object with exactly that name, or null, and ?. turns
                // a missing object into a null button; an object without a Button also gives null.
                var button = GameObject.Find(words[1])?.GetComponent<Button>();
                if (button == null)
                {
                    return $"there is no button {words[1]} on the screen\n";
                }
                if (!button.interactable)
                {
                    return $"{words[1]} is off\n";
                }
                // A click fires every listener and then advances exactly one frame, so even a
                // click costs game time.
                button.onClick.Invoke();
                Engine.Frame();
                return "";
            case "axis":
                Input.SetAxis("Horizontal", Number(words[1]));
                Input.SetAxis("Vertical", Number(words[2]));
                return "";
            case "wait":
                // Each frame counts as 0.02 seconds: wait 1 runs 50 frames, wait 0.5 runs 25, and
                // zero or negative time runs none.
                for (int frames = (int)Math.Round(Number(words[1]) / 0.02f); frames > 0; frames--)
                {
                    Engine.Frame();
                }
                return "";
            case "show":
                return Show();
            default:
                throw new FormatException();
        }
    }

    /// <summary>
    /// Invariant culture makes "0.5" parse on every machine; "0,5" or a word throws
    /// FormatException, which Main turns into the usage line.
    /// </summary>
    private static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    private static string Show()
    {
        var screen = new StringBuilder(SceneManager.GetActiveScene().name + "\n");
        foreach (var go in UnityEngine.Object.FindObjectsOfType<GameObject>())
        {
            var button = go.GetComponent<Button>();
            // Components the object lacks give null and are dropped, keeping text, slider, sprite,
            // button order, e.g. "Sound: SoundOn, on"; slider values keep at most three decimals,
            // so 1 prints as 1.
            var parts = new[]
            {
                go.GetComponent<TMP_Text>()?.text,
                go.GetComponent<Slider>()?.value.ToString("0.###", CultureInfo.InvariantCulture),
                go.GetComponent<Image>()?.sprite?.name,
                button == null ? null : button.interactable ? "on" : "off"
            }.Where(part => part != null).ToList();
            if (parts.Count > 0)
            {
                screen.AppendLine($"{go.name}: {string.Join(", ", parts)}");
            }
            // Objects with a Rigidbody2D get a second line with their world position, e.g. "Player
            // at (0.00, 0.00)".
            if (go.GetComponent<Rigidbody2D>() != null)
            {
                screen.AppendLine(FormattableString.Invariant($"{go.name} at ({go.transform.position.x:0.00}, {go.transform.position.y:0.00})"));
            }
        }
        return screen.ToString();
    }
}
