// Test helper: a fresh run in its own data folder, commands typed as a player types them, and
// the output the player would see collected for assertions. Tests share the engine's static
// state, so they run one at a time.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play
{
    protected readonly List<string> Output = new List<string>();
    protected readonly string DataPath;

    protected Play()
    {
        DataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(DataPath);
        Environment.SetEnvironmentVariable("GAME_DATA_PATH", DataPath);
        Engine.Output = Output.Add;
        Host.Start();
    }

    /// <summary>Runs the commands and returns what they printed.</summary>
    protected string Do(params string[] commands)
    {
        int from = Output.Count;
        foreach (string c in commands) Host.Execute(c);
        Assert.Empty(Engine.Errors);
        return string.Join("\n", Output.Skip(from));
    }

    protected static GameObject Obj(string name) { return Host.Find(name); }

    protected static T Get<T>(string name) { return Host.Find(name).GetComponent<T>(); }

    protected string SaveFile { get { return Path.Combine(DataPath, "QuickSave", "Elog.sd"); } }
}
