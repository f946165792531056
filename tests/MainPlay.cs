// Test helper for the main level: a new game with the tutorial done, walking and clicking,
// the door puzzle, a save at the uplink terminal with keys changed, and waiting for a state.
using System;
using System.IO;
using System.Linq;
using CI.QuickSave;
using UnityEngine;

public abstract class MainPlay : Play
{
    const string Settings = "{\"hasRun\":true,\"resolutionIndex\":2,\"qualitySettings\":3,\"shaderSettings\":2,\"volumeSetting\":1,\"mSens\":2,\"tutorialCoplete\":true}";

    /// <summary>From the logo to the main level by New Game, doing what is given on the title first.</summary>
    protected string NewGame(params string[] onTitle)
    {
        File.WriteAllText(Path.Combine(DataPath, "GameSettings.json"), Settings);
        return Do(new[] { "press Escape", "wait 1.5" }.Concat(onTitle).Concat(new[] { "button NewGame", "wait 1.5" }).ToArray());
    }

    /// <summary>Walks to the spot and clicks each name in turn, waiting out the half-second lockout.</summary>
    protected string At(string spot, params string[] names) { return At(0.6f, spot, names); }

    /// <summary>Walks to the spot and clicks each name in turn, waiting the seconds after each.</summary>
    protected string At(float wait, string spot, params string[] names)
    {
        return Do(new[] { "walk " + spot }.Concat(names.SelectMany(n => new[] { "click " + n, "wait " + wait.ToString(System.Globalization.CultureInfo.InvariantCulture) })).ToArray());
    }

    protected string DoorPuzzle() { return At("DoorPuzzleSpot", "DoorButton0", "DoorButton1", "DoorButton2", "DoorButton3", "DoorButton4", "DoorButton5"); }

    /// <summary>Saves at the uplink terminal, changes keys of the save (state played elsewhere), loads it.</summary>
    protected string SaveAndLoad(params (string key, object value)[] keys)
    {
        At("HealthSpot", "HealthCheck");
        var settings = new QuickSaveSettings { SecurityMode = SecurityMode.Aes, Password = "SAVE_PASSWORD_PLACEHOLDER" };
        QuickSaveWriter w = QuickSaveWriter.Create("Elog", settings);
        foreach (var k in keys) w.Write(k.key, k.value);
        w.Commit();
        return Do("press Escape", "button Menu", "wait 1", "button Load", "wait 1.5");
    }

    protected string Show(string name) { return Do("show " + name); }

    /// <summary>Lets time pass a second at a time until the state holds (or the seconds run out).</summary>
    protected string WaitFor(Func<bool> state, int seconds)
    {
        string shown = "";
        for (int i = 0; i < seconds && !state(); i++) shown += Do("wait 1");
        return shown;
    }
}
