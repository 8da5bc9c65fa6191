// The host's part in place of the Unity player: makes the prefabs and scenes, loads "Main Menu",
// then plays the commands typed on standard input, one a line, until it ends or the game quits.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program
{
    public static void Main()
    {
        Start();
        string line;
        while (!Application.HasQuit && (line = Console.ReadLine()) != null)
        {
            Run(line);
        }
    }

    /// <summary>A new world with the scenes made and "Main Menu" loaded.</summary>
    public static void Start()
    {
        Engine.Reset();
        Scenes.Make();
        SceneManager.LoadScene("Main Menu");
        Engine.Frame();
    }

    public static void Run(string command)
    {
        string[] words = command.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        string rest = words.Length > 1 ? words[1] : "";
        string[] args = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault())
        {
            case null:
                break;
            case "wait":
                Play(Number(args[0]));
                break;
            case "press":
                Input.SetKey(Input.Code(rest), true);
                Engine.Frame();
                Input.SetKey(Input.Code(rest), false);
                break;
            case "hold":
                Input.SetKey(Input.Code(args[0]), true);
                Play(Number(args[1]));
                Input.SetKey(Input.Code(args[0]), false);
                break;
            case "mouse":
                Camera camera = Camera.main;
                Vector3 point = new Vector3(Number(args[0]), Number(args[1]));
                Input.mousePosition = camera == null ? point : point - camera.transform.position;
                break;
            case "down":
            case "up":
                Input.SetMouseButton(words[0] == "down");
                Engine.Frame();
                break;
            case "click":
                Button button = Object.FindObjectsOfType<Button>().FirstOrDefault(found => found.name == rest);
                if (button == null)
                {
                    Console.WriteLine("No button " + rest);
                    break;
                }
                button.onClick.Invoke();
                Engine.Frame();
                break;
            case "show":
                Show(rest);
                break;
            case "scenes":
                Console.WriteLine(string.Join(", ", SceneManager.LoadedScenes));
                break;
            case "seed":
                UnityEngine.Random.InitState((int)Number(args[0]));
                break;
            default:
                Console.WriteLine("Unknown command: " + command);
                break;
        }
    }

    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    static void Play(float seconds)
    {
        for (int frame = 0; frame < Math.Round(seconds * 60) && !Application.HasQuit; frame++)
        {
            Engine.Frame();
        }
    }

    /// <summary>Each live object whose name starts with name: its position, and each component's public fields.</summary>
    static void Show(string name)
    {
        foreach (Transform found in Object.FindObjectsOfType<Transform>().Where(found => found.name.StartsWith(name)))
        {
            Console.WriteLine(found.name + " at " + found.position);
            foreach (Component part in found.gameObject.GetComponents<Component>().Where(part => !(part is Transform)))
            {
                var fields = part.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)
                    .Select(field => field.Name + "=" + Describe(field.GetValue(part)));
                Console.WriteLine("  " + part.GetType().Name + ": " + string.Join(", ", fields));
            }
        }
    }

    static string Describe(object value)
    {
        if (value is IDictionary map)
        {
            return "{" + string.Join(", ", map.Keys.Cast<object>().Select(key => key + ": " + map[key])) + "}";
        }
        if (value is IEnumerable list && !(value is string))
        {
            return "[" + string.Join(", ", list.Cast<object>().Select(Describe)) + "]";
        }
        return value is Object gone && gone == null ? "null" : value?.ToString() ?? "null";
    }
}
