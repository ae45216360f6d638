/*
 * Turns each input line into one action on the running game, picked by its first word. wait
 * advances the engine, click and type act on scene objects found by type or name, axis sets an
 * input axis, and touch and release drive a VirtualJoystick through its pointer handlers. touch
 * and release share the pressed flag, so a touch after a release is a press and later touches are
 * drags. show only reads the scene.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The commands of the start: what a player's taps, keys and waiting do to the running game.
/// </summary>
public static class Commands
{
    /// <summary>
    /// Set by a touch that found a joystick; only release clears it.
    /// </summary>
    static bool pressed;

    public static void Run(string line)
    {
        // At most three parts, so the third keeps its spaces: "type Name hi there" gives type,
        // Name and "hi there".
        string[] words = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return;
        switch (words[0])
        {
            case "wait":
                // At 60 frames a second, "wait 0.5" runs 30 frames.
                Engine.Run(Number(words[1]));
                break;
            case "click":
                Click(words[1]);
                break;
            case "type":
                // Single throws unless exactly one scene object has that name; with no third part
                // the field is emptied.
                Scene().Single(g => g.name == words[1]).GetComponent<InputField>().text = words.Length > 2 ? words[2] : "";
                break;
            case "axis":
                Input.axes[words[1]] = Number(words[2]);
                break;
            case "touch":
                Touch(new Vector2(Number(words[1]), Number(words[2].Split(' ')[0])));
                break;
            case "release":
                // The pointer-up runs only if a joystick exists, but pressed is cleared either
                // way.
                UnityEngine.Object.FindObjectOfType<VirtualJoystick>()?.OnPointerUp(new PointerEventData());
                pressed = false;
                break;
            case "show":
                Console.Write(Show());
                break;
            default:
                Console.WriteLine("unknown command: " + words[0]);
                break;
        }
    }

    /// <summary>
    /// Invariant culture parses "0.5" the same way on every machine; a word that is not a number
    /// throws FormatException.
    /// </summary>
    static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    static IEnumerable<GameObject> Scene() => Engine.SceneObjects;

    /// <summary>What a Button's onClick does: calls the method on the script of that type.</summary>
    static void Click(string target)
    {
        string[] parts = target.Split('.');
        // Active objects sort first with creation order kept, so an active script wins but an
        // inactive one is still found.
        Component script = Scene().OrderBy(g => !g.activeInHierarchy)
            .Select(g => g.GetComponents<Component>().FirstOrDefault(c => c.GetType().Name == parts[0]))
            .FirstOrDefault(c => c != null);
        if (script == null)
        {
            Console.WriteLine("no " + parts[0] + " in this scene");
            return;
        }
        // Only a public, parameterless instance method matches; an unknown method or a target
        // without a dot throws, and the reading loop in Program prints the exception.
        script.GetType().GetMethod(parts[1], BindingFlags.Public | BindingFlags.Instance, Type.EmptyTypes).Invoke(script, null);
    }

    /// <summary>A press on the joystick at a screen point, or a drag while it is held.</summary>
    static void Touch(Vector2 point)
    {
        VirtualJoystick stick = UnityEngine.Object.FindObjectOfType<VirtualJoystick>();
        if (stick == null)
            return;
        PointerEventData data = new PointerEventData { position = point };
        if (pressed)
            stick.OnDrag(data);
        else
            stick.OnPointerDown(data);
        pressed = true;
    }

    /// <summary>The scene, each active object's text, slider value or image fill, the sounds playing,
    /// the player car's position, the guide line and the PlayerPrefs.</summary>
    public static string Show()
    {
        CultureInfo c = CultureInfo.InvariantCulture;
        List<string> lines = new List<string> { "scene: " + SceneManager.GetActiveScene().name };
        List<string> others = new List<string>();
        // Each active object goes in one bucket, tested as Text, then Slider, then Image; any
        // other object lands on the objects line.
        foreach (GameObject g in Scene().Where(g => g.activeInHierarchy))
        {
            if (g.GetComponent<Text>() != null)
                lines.Add("  " + g.name + ": \"" + g.GetComponent<Text>().text + "\"");
            else if (g.GetComponent<Slider>() != null)
                lines.Add("  " + g.name + ": " + g.GetComponent<Slider>().value.ToString("0.##", c));
            else if (g.GetComponent<Image>() != null)
                lines.Add("  " + g.name + ": fill " + g.GetComponent<Image>().fillAmount.ToString("0.##", c));
            else
                others.Add(g.name);
        }
        lines.Add("objects: " + string.Join(", ", others));
        AudioManager audio = UnityEngine.Object.FindObjectOfType<AudioManager>();
        if (audio != null)
            lines.Add("playing: " + string.Join(", ", audio.listSounds.Where(s => s.soundSource != null && s.soundSource.isPlaying)
                .Select(s => s.soundName + " (" + s.soundSource.volume.ToString("0.##", c) + ")")));
        GameObject car = GameObject.FindGameObjectWithTag("playerCar");
        if (car != null)
            lines.Add("car: " + car.transform.position);
        LineRenderer line = UnityEngine.Object.FindObjectOfType<NavigationManager>()?.lineRender;
        if (line != null && line.enabled)
            lines.Add("guide line: " + string.Join(" ", Enumerable.Range(0, line.positionCount).Select(line.GetPosition)));
        lines.Add("prefs: " + string.Join(", ", PlayerPrefs.All.Select(p => p.Key + "=" + p.Value)));
        // The result ends with a newline, so Run writes it with Write.
        return string.Join(Environment.NewLine, lines) + Environment.NewLine;
    }
}
