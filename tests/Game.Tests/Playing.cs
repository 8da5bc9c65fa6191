using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

// The engine is one static world.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test plays from a new "Main Menu" with examples/Play's commands.</summary>
public abstract class Playing
{
    protected Playing() => Program.Start();

    protected static void Run(params string[] commands)
    {
        foreach (string command in commands)
        {
            Program.Run(command);
        }
    }

    protected static void NewGame() => Run("seed 1", "click New Game", "press escape", "wait 0.5");

    protected static void Prepared() => Run("seed 1", "click Prepared", "wait 1.5");

    protected static string[] Loaded => SceneManager.LoadedScenes.ToArray();

    protected static T Find<T>() where T : Object => Object.FindObjectOfType<T>();

    protected static GameObject Named(string name) => Object.FindObjectsOfType<Transform>().First(found => found.name == name).gameObject;

    protected static GameObject Player => Named("Player");

    /// <summary>A block prefab's copy laid at (x, y), as the generator lays them.</summary>
    protected static Block Drop<T>(float x, float y) where T : Block
    {
        return Object.Instantiate(Resources.LoadAll<T>("Prefabs")[0], new Vector3(x, y), Quaternion.identity);
    }

    /// <summary>What the commands print.</summary>
    protected static string Printed(params string[] commands)
    {
        TextWriter console = Console.Out;
        var printed = new StringWriter();
        Console.SetOut(printed);
        try
        {
            Run(commands);
        }
        finally
        {
            Console.SetOut(console);
        }
        return printed.ToString();
    }
}
