using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Drives the game the way the start does: the scene table, then typed commands.
public class GameHarness : IDisposable
{
    static Dictionary<FieldInfo, object> first;
    public readonly string DataPath;
    readonly bool owned;

    // A data folder of a former run may be given, for a fresh start on the same saves.
    public GameHarness(string dataPath = null)
    {
        owned = dataPath == null;
        DataPath = dataPath ?? Path.Combine(Path.GetTempPath(), "dungeon-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(DataPath);
        Engine.Reset();
        Engine.DataPath = DataPath;
        Engine.ResourcesPath = Path.Combine(AppContext.BaseDirectory, "Resources");
        // A fresh start: the game's statics come back to their first values.
        if (first == null)
        {
            first = new Dictionary<FieldInfo, object>();
            foreach (var t in typeof(GlobalData).Assembly.GetTypes())
            {
                if (t.Namespace != null || t.IsGenericTypeDefinition || t.Name.StartsWith("<"))
                {
                    continue;
                }
                foreach (var f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!f.IsInitOnly && !f.IsLiteral)
                    {
                        first[f] = Copy(f.GetValue(null));
                    }
                }
            }
        }
        foreach (var kv in first)
        {
            kv.Key.SetValue(null, Copy(kv.Value));
        }
        UnityEngine.Random.InitState(7);
        Engine.SceneBuilder = Scenes.Build;
    }

    static object Copy(object v)
    {
        if (v is Array a)
        {
            var c = (Array)a.Clone();
            for (int i = 0; a.Rank == 1 && i < a.Length; i++)
            {
                c.SetValue(Copy(a.GetValue(i)), i);
            }
            return c;
        }
        if (v is IList || v is IDictionary)
        {
            return Activator.CreateInstance(v.GetType(), v);
        }
        return v;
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
            if (owned)
            {
                Directory.Delete(DataPath, true);
            }
        }
        catch (IOException)
        {
        }
    }
}
