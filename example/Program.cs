// The start: does the engine's part. It builds the two scenes, loads "Menu", runs frames and takes
// typed commands, one a line, until input ends or the game quits.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        Start(Path.GetFullPath("prefs.txt"));
        Console.WriteLine("Commands: click NAME, tap X, key K, wait SECONDS, show");
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Trim().Split(' ', 2);
            string arg = words.Length > 1 ? words[1].Trim() : "";
            switch (words[0])
            {
                case "click":
                    Click(arg);
                    break;
                case "tap" when float.TryParse(arg, out float x):
                    Tap(x);
                    break;
                case "key" when Enum.TryParse(arg, true, out KeyCode key):
                    Engine.PressKey(key);
                    Engine.Frame();
                    break;
                case "wait" when float.TryParse(arg, out float seconds):
                    Wait(seconds);
                    break;
                case "show":
                    Show();
                    break;
                case "":
                    break;
                default:
                    Console.WriteLine("Unknown command: " + line);
                    break;
            }
        }
    }

    /// <summary>Builds the scenes, loads the preferences stored in prefsFile (none: in memory
    /// only) and opens the menu.</summary>
    public static void Start(string prefsFile)
    {
        Scenes.Register();
        PlayerPrefs.UseFile(prefsFile);
        SceneManager.LoadScene("Menu");
        Engine.Frame();
        Engine.Frame();
    }

    /// <summary>Clicks the active, pressable button of that name, then runs a frame.</summary>
    public static bool Click(string name)
    {
        Button button = Engine.Scene().Where(g => g.name == name).Select(g => g.GetComponent<Button>())
            .FirstOrDefault(b => b != null && b.interactable && b.enabled);
        if (button == null)
        {
            Console.WriteLine("No button " + name + " to press.");
            return false;
        }
        try
        {
            button.onClick.Invoke();
        }
        catch (Exception e)
        {
            Console.WriteLine("Error: " + e.GetType().Name + ": " + e.Message);
        }
        Engine.Frame();
        return true;
    }

    /// <summary>Touches the play field at screen x.</summary>
    public static void Tap(float x)
    {
        Input.mousePosition = new Vector3(x, Screen.height / 2f, 0);
        Click("TapArea");
    }

    /// <summary>Lets the seconds pass at 60 frames a second.</summary>
    public static void Wait(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds * 60); i++)
        {
            Engine.Frame();
        }
    }

    /// <summary>Prints the active objects under the canvas, indented by depth.</summary>
    public static void Show()
    {
        Console.WriteLine("[" + SceneManager.GetActiveScene().name + "]");
        Print(UnityEngine.Object.FindObjectOfType<Canvas>().transform, 0);
    }

    static void Print(Transform t, int depth)
    {
        foreach (Transform child in t)
        {
            if (!child.gameObject.activeSelf)
            {
                continue;
            }
            string line = new string(' ', depth * 2) + child.name;
            Text text = child.GetComponent<Text>();
            Slider slider = child.GetComponent<Slider>();
            Button button = child.GetComponent<Button>();
            if (text != null && text.enabled)
            {
                line += ": " + text.text;
            }
            if (slider != null)
            {
                line += " = " + slider.value + " of " + slider.maxValue;
            }
            if (button != null && !(button.interactable && button.enabled))
            {
                line += " (can't be pressed)";
            }
            Console.WriteLine(line);
            Print(child, depth + 1);
        }
    }
}
