// Plays the engine's part for the scripts in src/: builds the scenes in code, loads scene 0 and
// turns the commands read from standard input, one a line, into clicks, key presses and frames.
using System;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

Scenes.Register();
SceneManager.LoadScene(0);
// The first frame builds scene 0; the second is the menu's first, shown before any input.
Engine.Frame();
Engine.Frame();

// Reads commands until standard input ends, then exits.
for (string line; (line = Console.ReadLine()) != null;)
{
    // Splits into at most three words, so the argument keeps its spaces: "type Level1Input two
    // words" gives the argument "two words".
    var words = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
    var name = words.ElementAtOrDefault(1) ?? "";
    var argument = words.ElementAtOrDefault(2) ?? "";
    // Takes the newest object with that name, if there are several.
    var target = Engine.Objects.LastOrDefault(g => g.name == name);
    try
    {
        switch (words.FirstOrDefault())
        {
            // A click on a missing object falls through to the default and prints "can't read".
            case "click" when target != null:
                foreach (var script in target.GetComponents<MonoBehaviour>())
                    script.GetType().GetMethod(argument, Type.EmptyTypes)?.Invoke(script, null);
                break;
            case "slide" when target?.GetComponent<Slider>() is { } slider && float.TryParse(argument, CultureInfo.InvariantCulture, out var value):
                slider.value = value;
                break;
            case "type" when target?.GetComponent<TextMeshProUGUI>() is { } field:
                field.text = argument;
                break;
            // Key names are the enum's, case-sensitive, for example "down RightArrow".
            case "down" when Enum.TryParse(name, out KeyCode key):
                Engine.Down(key);
                break;
            case "up" when Enum.TryParse(name, out KeyCode key):
                Engine.Up(key);
                break;
            // No frame runs except through wait, so "wait 60" runs 60 frames, and a scene load
            // asked for by a click appears only after the next frame.
            case "wait" when int.TryParse(name, out var frames):
                for (int i = 0; i < frames; i++) Engine.Frame();
                break;
            case "show":
                Console.WriteLine(SceneManager.GetActiveScene().buildIndex);
                foreach (var shown in Engine.Objects)
                {
                    var p = shown.transform.position;
                    // Shows the first of these the object has, in this order.
                    var shows = shown.GetComponent<TextMeshProUGUI>()?.text ?? shown.GetComponent<SpriteRenderer>()?.sprite?.name
                        ?? shown.GetComponent<Image>()?.sprite?.name ?? shown.GetComponent<Slider>()?.value.ToString()
                        ?? shown.GetComponent<Camera>()?.fieldOfView.ToString();
                    Console.WriteLine($"{shown.name} ({p.x:0.##}, {p.y:0.##}) {shows}");
                }
                break;
            default:
                Console.WriteLine("can't read: " + line);
                break;
        }
    }
    catch (Exception e)
    {
        // Reflection wraps an exception thrown by a script in TargetInvocationException, so the
        // script's own message is printed.
        Console.WriteLine((e.InnerException ?? e).Message);
    }
}
