using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts each test from a fresh game through the start program's scenes, and drives it with the
/// start program's own commands.
/// </summary>
public abstract class GameTest : IDisposable
{
    readonly TextWriter console = Console.Out;
    readonly StringWriter output = new();

    protected GameTest()
    {
        Console.SetOut(output);
        Scenes.NewGame();
    }

    public void Dispose() => Console.SetOut(console);

    /// <summary>What the scripts logged and the ads printed so far.</summary>
    protected string Printed => output.ToString();

    protected static string Scene => SceneManager.GetActiveScene().name;

    protected static void Do(params string[] commands)
    {
        foreach (var command in commands)
            Host.Do(command);
    }

    protected static T Active<T>() where T : Object => (T)Object.FindObjectOfType(typeof(T));

    /// <summary>From the splash through the level select into level n, its objective panel still showing.</summary>
    protected static GameManager Play(int level)
    {
        Do("wait 6", "click MenuManager.Play", "click LevelLoader.SelectLevel " + level, "wait 3");
        return Active<GameManager>();
    }
}
