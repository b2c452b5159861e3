using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A fresh install folder for each test, and the game started in it through the host.</summary>
public abstract class Game : IDisposable
{
    protected readonly string Folder = Path.Combine(Path.GetTempPath(), "krok-test-" + Guid.NewGuid().ToString("N"));
    protected GameController gc => GameController.Instance;
    protected string Scene => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;

    // A fixed seed makes the game's random choices the same on every run.
    protected void Start() { UnityEngine.Random.InitState(1); Host.Start(Folder); }

    /// <summary>A second start: the Savegame folder exists, so the game stays in the opener.</summary>
    protected void StartInOpener()
    {
        Directory.CreateDirectory(Path.Combine(Folder, "Savegame"));
        Start();
        Host.Frames(2);
    }

    /// <summary>A new game from the opener's form: skin 0, the name Anna, in the level at spawn point A.</summary>
    protected void NewGame()
    {
        StartInOpener();
        Host.Run("click /CanvasOpener/Menu/NeuesSpiel/Skin0");
        Host.Run("set /CanvasOpener/Menu/NeuesSpiel/Name Anna");
        Host.Run("click /CanvasOpener/Menu/NeuesSpiel/Erstellen");
        Host.Wait(1);
    }

    protected void Key(KeyCode k) { Input.Press(k); Host.Frames(1); Input.Release(k); Host.Frames(1); }

    public void Dispose()
    {
        try { Directory.Delete(Folder, true); } catch (IOException) { }
    }
}
