using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Drives the game the way the start does: the scene table, then typed commands.
public class GameHarness : IDisposable
{
    public readonly string DataPath = Path.Combine(Path.GetTempPath(), "dungeon-test-" + Guid.NewGuid().ToString("N"));

    public GameHarness()
    {
        Directory.CreateDirectory(DataPath);
        Engine.Reset();
        Engine.DataPath = DataPath;
        Engine.ResourcesPath = Path.Combine(AppContext.BaseDirectory, "Resources");
        // A fresh start: the game's statics come back to their first values.
        typeof(GlobalData).TypeInitializer.Invoke(null, null);
        UnityEngine.Random.InitState(7);
        Engine.SceneBuilder = Scenes.Build;
    }

    // Opens a scene as the start does and returns what the screen shows.
    public string Open(string scene)
    {
        Engine.LoadScene(scene);
        Engine.RunFrames(1);
        return Program.Run("screen");
    }

    public string Run(string command)
    {
        return Program.Run(command);
    }

    public void Dispose()
    {
        Engine.Reset();
        try
        {
            Directory.Delete(DataPath, true);
        }
        catch (IOException)
        {
        }
    }
}
