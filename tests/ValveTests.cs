// The pressure valves: the handle boxes and switches at ValveSpot, played from a
// new game (the tutorial marked done), saved at the uplink terminal and loaded from the title.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test starts a new game, works the valves at ValveSpot, and after SaveAndLoad checks the
/// saved state.
/// </summary>
public class ValveTests : MainPlay
{
    /// <summary>
    /// The three switches, one click each in this order, make the solution once the pressure is up.
    /// </summary>
    static readonly string[] Solution = { "SwitchLeft", "SwitchMid", "SwitchRight" };

    /// <summary>
    /// Local z rotation: 180 for a turned valve, 0 for an untouched one.
    /// </summary>
    static float Turn(string name) { return Obj(name).transform.localEulerAngles.z; }

    /// <summary>
    /// The pressure light is read as the gauge: red while any valve is still shut, green once all
    /// four are turned.
    /// </summary>
    static Color Gauge() { return Get<Light>("PressureLight").color; }

    [Fact]
    public void FourValvesRaiseThePressureAndTheSwitchesAtTheSolutionOpenTheDoorWhichALoadKeeps()
    {
        NewGame();
        Assert.Contains("[sound] Audio0: mechanical[5]", At("ValveSpot", "HandleBox1", "HandleBox1", "HandleBox2", "HandleBox3"));
        Do("wait 1");
        // Valve1 still reads 180 after two clicks on its box, so a second click does not turn it
        // back.
        Assert.Equal(180f, Turn("Valve1"), 1);
        Assert.Equal(Color.red, Gauge());
        At("ValveSpot", "HandleBox4");
        Do("wait 1");
        Assert.Equal(Color.green, Gauge());
        Assert.True(DataManager.Ins.valve4Turn);
        string solve = At("ValveSpot", Solution);
        Assert.Contains("[anim] PressureDoor: Open", solve);
        Assert.Contains("[sound] Audio10: mechanical[16]", solve);
        Assert.True(DataManager.Ins.pressureSolved);

        string load = SaveAndLoad();
        Assert.Contains("[anim] PressureDoor: Open", load);
        // The load reopens the door with no mechanical sound.
        Assert.DoesNotContain("mechanical", load);
        Assert.Equal(Color.green, Gauge());
        Assert.Equal(180f, Turn("Valve3"), 1);
        Assert.Equal(0f, Turn("SwitchLeft"), 1);
        // Once solved, a click on a switch leaves it at 0 and plays no solve sound.
        Assert.DoesNotContain("mechanical[16]", At("ValveSpot", "SwitchLeft"));
        Assert.Equal(0f, Turn("SwitchLeft"), 1);
    }

    [Fact]
    public void TurnedValvesComeBackFromASaveAndSwitchesSetBeforeThePressureIsUpSolveNothing()
    {
        NewGame();
        At("ValveSpot", "HandleBox1", "HandleBox3");
        SaveAndLoad();
        // Only the two turned valves, 1 and 3, come back at 180.
        Assert.Equal(new[] { 180f, 0f, 180f, 0f }, new[] { "Valve1", "Valve2", "Valve3", "Valve4" }.Select(v => Mathf.Round(Turn(v))));
        Assert.Equal(Color.red, Gauge());
        Assert.DoesNotContain("PressureDoor", At("ValveSpot", Solution));
        Do("wait 1");
        // SwitchMid stands at 90 after one click, so the switches step 90 degrees at a time even
        // while the pressure is low.
        Assert.Equal(90f, Turn("SwitchMid"), 1);
        Assert.False(DataManager.Ins.pressureSolved);

        At("ValveSpot", "HandleBox1", "HandleBox2", "HandleBox4");
        Do("wait 1");
        Assert.Equal(180f, Turn("Valve1"), 1);
        Assert.Equal(Color.green, Gauge());
        // The switches kept their steps: the left one comes back to its solution after a full round.
        Assert.DoesNotContain("PressureDoor", At("ValveSpot", "SwitchLeft", "SwitchLeft", "SwitchLeft"));
        // SwitchLeft had one click from the earlier solution try; three more make four steps of
        // 90, a full round back to 0, and this fifth click sets it to its solution position.
        Assert.Contains("[anim] PressureDoor: Open", At("ValveSpot", "SwitchLeft"));
    }
}
