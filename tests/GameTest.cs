using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty world and a new player's stored values, with a reproducible
/// grid, and reads what the game logs.
/// </summary>
public abstract class GameTest : IDisposable
{
    static readonly TextWriter console = Console.Out;
    protected readonly StringWriter log = new StringWriter();

    protected GameTest()
    {
        Engine.UnloadScene();
        PlayerPrefs.DeleteAll();
        UnityEngine.Random.InitState(7);
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Console.SetOut(log);
    }

    /// <summary>Builds the scene as the example does and runs its first frame.</summary>
    protected void Launch()
    {
        GameScene.Build();
        Engine.RunFrame(Host.Frame);
    }

    // No script may have thrown (the engine logs it and goes on, as Unity does).
    public void Dispose()
    {
        Console.SetOut(console);
        Engine.UnloadScene();
        PlayerPrefs.DeleteAll();
        Assert.DoesNotContain("Exception: ", log.ToString());
    }
}
