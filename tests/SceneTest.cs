using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the program as its start does, from cleared prefs, and plays typed commands
/// through the host's scenes.
/// </summary>
public abstract class SceneTest : IDisposable
{
    readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;

    protected SceneTest()
    {
        PlayerPrefs.filePath = Path.Combine(Path.GetTempPath(), "skier-tests-prefs.txt");
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1f;
        Input.SetAxis("Horizontal", 0f);
        Input.acceleration = new Vector3(0f, 0f, 0f);
        Application.companyName = "LANRIDOR";
        Scenes.levelMax = 6;
        Console.SetOut(output);
    }

    public void Dispose()
    {
        Console.SetOut(console);
    }

    protected string Output
    {
        get { return output.ToString(); }
    }

    protected static void Start(params string[] commands)
    {
        Scenes.Start();
        Run(commands);
    }

    protected static void Run(params string[] commands)
    {
        foreach (string command in commands)
            Commands.Run(command);
    }

    /// <summary>The object of that name, the active one first.</summary>
    protected static GameObject Get(string name)
    {
        return Commands.Find(name, true);
    }

    protected static GameObject Part(string parent, string child)
    {
        return Get(parent).transform.Cast<Transform>().First(t => t.name == child).gameObject;
    }

    protected static bool Active(string name)
    {
        return Get(name).activeInHierarchy;
    }

    protected static string Label(string name)
    {
        return Get(name).GetComponent<Text>().text;
    }

    protected static T Script<T>(string name)
    {
        return Get(name).GetComponent<T>();
    }
}
