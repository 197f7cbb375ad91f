using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// The engine is one per process: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A session of the game started as the host starts it, on its own data folder, driven by the
/// host's commands; what it prints is kept. Disposing quits it and fails on any script exception.
/// </summary>
public sealed class Game : IDisposable
{
    public readonly string Data;
    readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;

    public Game(string data = null)
    {
        Data = data ?? Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
        Console.SetOut(output);
        // A new process: the once-a-run sign-in popup has not shown yet.
        Sign.FirstEnterGame = 0;
        Host.Start(Data);
    }

    public string Output
    {
        get { return output.ToString(); }
    }

    public Game Do(params string[] commands)
    {
        foreach (string command in commands)
            Host.Execute(command);
        return this;
    }

    /// <summary>The first active object of that name.</summary>
    public GameObject Find(string name)
    {
        return All(name).Count > 0 ? All(name)[0] : null;
    }

    public bool Shown(string name)
    {
        return Find(name) != null;
    }

    /// <summary>The active objects of that name, in tree order.</summary>
    public List<GameObject> All(string name)
    {
        List<GameObject> found = new List<GameObject>();
        foreach (GameObject root in Engine.Roots)
            Collect(root, name, found);
        return found;
    }

    static void Collect(GameObject go, string name, List<GameObject> found)
    {
        if (!go.activeInHierarchy)
            return;
        if (go.name == name)
            found.Add(go);
        for (int i = 0; i < go.transform.childCount; i++)
            Collect(go.transform.GetChild(i).gameObject, name, found);
    }

    /// <summary>Taps every inner cell of the 8 x 8 placeholder picture with its right colour
    /// (0 on the left half, 1 on the right), as a player following the numbers would.</summary>
    public Game PaintAll()
    {
        foreach (GameObject num in All("Num"))
        {
            int colour = int.Parse(num.GetComponent<UnityEngine.UI.Text>().text);
            Do("tap #" + num.GetInstanceID());
            for (int y = 1; y < 7; y++)
            {
                for (int x = colour == 0 ? 1 : 4; x < (colour == 0 ? 4 : 7); x++)
                    Do(string.Format("tap Picture {0} {1}", (x + 0.5f) * 21.6f, (y + 0.5f) * 21.1f));
            }
        }
        return this;
    }

    /// <summary>Quits this session and starts the next one on the same data.</summary>
    public Game Restart()
    {
        Dispose();
        return new Game(Data);
    }

    public void Dispose()
    {
        if (!Engine.HasQuit)
            Application.Quit();
        Console.SetOut(console);
        Assert.Empty(Engine.Exceptions);
    }
}
