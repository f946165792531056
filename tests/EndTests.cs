// Scene 4: the end puzzle, the end sequence, the credits it leads to,
// the ambient event sound, and a save made in the end loaded from the title.
using System.IO;
using System.Linq;
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;
using Xunit;

public class EndTests : Play
{
    // Presses that turn every dial of the example's end puzzle to rest.
    static readonly string[] Solve = { "A1/Right", "A2/Center", "A3/Right", "A3/Right", "B1/Center", "B1/Left", "B2/Left", "B3/Center", "B3/Right", "B3/Right" };

    /// <summary>
    /// The way in, shorter than the main level's elevator (played in PlayerTests): the title's Load
    /// opens the end from a save whose scene is 4, written here as the end's pause menu writes it, and
    /// a new run (the title's commands typed before Load). Stops in the puzzle room.
    /// </summary>
    void EnterEnd(int seen, int recharges, float runTime, params string[] onTitle)
    {
        Do("press Escape", "wait 1.5");
        // SaveData writes these fields, and scene 4 is what makes the title's Load open the end,
        // as the [scene] end check shows.
        DataManager.Ins.scene = 4;
        DataManager.Ins.seen = seen;
        DataManager.Ins.recharges = recharges;
        DataManager.Ins.runTime = runTime;
        SaveGame save = Get<SaveGame>("SaveLoad");
        save.player = Obj("Main Camera");
        save.SaveData();
        Host.Start();
        Do("press Escape", "wait 1.5");
        Do(onTitle);
        Assert.Contains("[scene] end", Do("button Load", "wait 1.5"));
        // The 3.5 s wait lets the elevator door's Open animation play before the walk into the
        // puzzle room.
        Assert.Contains("[anim] ElevatorDoor: Open", Do("wait 3.5", "walk PuzzleRoom"));
    }

    string Press(params string[] buttons)
    {
        // Each name becomes a click on Buttons plus that name, then a 1.5 s wait: "A1/Right" gives
        // "click ButtonsA1/Right". The ten Solve presses take 15 s, and their output comes back as
        // one string.
        return Do(buttons.SelectMany(b => new[] { "click Buttons" + b, "wait 1.5" }).ToArray());
    }

    /// <summary>Solves the puzzle and walks through the door, the room's end and the monitors.</summary>
    string ToTheMonitors()
    {
        Press(Solve);
        return Do("wait 3", "walk CloseDoor", "walk DestroyRoom", "wait 2.5", "walk TimeUpdate");
    }

    [Fact]
    public void EndPuzzleOpensTheDoorOnlyForTheRightArrangement()
    {
        EnterEnd(0, 0, 0);
        // This is Solve with only its A1/Right press swapped for A1/Left. Each of the ten presses
        // still sounds on Audio0, but the door stays at its closed height of 1.5.
        string wrong = Press(Solve.Select(b => b == "A1/Right" ? "A1/Left" : b).ToArray());
        Assert.Equal(10, wrong.Split('\n').Count(l => l.StartsWith("[sound] Audio0: generic[")));
        Assert.DoesNotContain("Testing successful", wrong);
        Assert.Equal(1.5f, Obj("EndDoor").transform.position.y, 2);

        // Two A1/Right clicks, 0.6 s apart, on top of the wrong arrangement complete it, and
        // within 5 s the door rises from 1.5 to 4.315.
        Assert.Contains("[text] CC: Testing successful.", Do("click ButtonsA1/Right", "wait 0.6", "click ButtonsA1/Right", "wait 5"));
        Assert.Equal(4.315f, Obj("EndDoor").transform.position.y, 2);
        Assert.True(DataManager.Ins.endPuzzleSolved);
        // Once the puzzle is solved, the buttons make no sound.
        Assert.DoesNotContain("[sound]", Press("A1/Right"));
    }

    [Fact]
    public void EndSequenceRunsFromTheDoorThroughThePodToTheCredits()
    {
        EnterEnd(0, 0, 600);
        string monitors = ToTheMonitors();
        // By the time the player reaches the monitors, the door is back down at 1.5 and the puzzle
        // room has been destroyed.
        Assert.Equal(1.5f, Obj("EndDoor").transform.position.y, 2);
        Assert.Null(Obj("PuzzleRoom"));
        // The 600 s of run time that EnterEnd gave shows on the monitor as 0:10.
        Assert.Contains("[text] Time: 0:10", monitors);
        Assert.Contains("[text] Seen: 0", monitors);
        float runTime = DataManager.Ins.runTime;

        // The pod trigger does nothing until the entry sequence has run.
        Assert.DoesNotContain("EnterPod", Do("walk PodEnter", "wait 1"));
        string entry = Do("walk EntrySequence", "wait 18");
        Assert.Contains("[anim] Pod: Open", entry);
        Assert.Contains("[text] CC: Congratulations. Please enter the pod.", entry);
        // Walking through the two triggers again neither replays the entry nor adds to runTime,
        // which stays as it was read at the monitors.
        Assert.DoesNotContain("sedated", Do("walk TimeUpdate", "walk EntrySequence"));
        Assert.Equal(runTime, DataManager.Ins.runTime);

        // Entering the pod takes movement away from the player, and the 130 s wait covers the ride
        // up to the credits.
        Assert.Contains("[anim] PodRide: EnterPod", Do("walk PodEnter", "wait 1"));
        Assert.False(Get<FirstPersonController>("Player").CanMove);
        string ride = Do("wait 130");
        Assert.Contains("[text] CC: Deconstruction initiated.", ride);
        // With seen and recharges both at 0, the ride grants TS_NOSEE and TS_DARK; the next test,
        // with 2 and 1, gets neither.
        Assert.Contains("Achievement unlocked: TS_ENDGAME", ride);
        Assert.Contains("Achievement unlocked: TS_NOSEE", ride);
        Assert.Contains("Achievement unlocked: TS_DARK", ride);
        Assert.DoesNotContain("TS_NOSAVE", ride);
        Assert.Contains("[scene] Credits", ride);
    }

    [Fact]
    public void CreditsAfterTheEndEraseTheSaveScrollAndReturnToTheTitle()
    {
        EnterEnd(2, 1, 3700);
        Assert.Contains("[text] Time: 1:2", ToTheMonitors());
        string end = Do("walk EntrySequence", "wait 18", "walk PodEnter", "wait 131");
        Assert.Contains("Achievement unlocked: TS_ENDGAME", end);
        Assert.DoesNotContain("TS_NOSEE", end);
        Assert.DoesNotContain("TS_DARK", end);
        Assert.Contains("[scene] Credits", end);
        // The save file is already gone once the credits scene has started.
        Assert.False(File.Exists(SaveFile));

        Do("wait 3");
        // Three seconds in, the DevName text is fully faded in; ten seconds more have scrolled the
        // roll above a height of 50.
        Assert.Equal(1f, Get<UnityEngine.UI.Text>("DevName").color.a, 2);
        Do("wait 10");
        Assert.True(Obj("CreditRoll").transform.position.y > 50);
        // The title returns between 58 and 63 s of waits into the credits, and its Load button is
        // off because no save remains.
        Assert.DoesNotContain("[scene] title", Do("wait 45"));
        Assert.Contains("[scene] title", Do("wait 5"));
        Assert.False(Get<UnityEngine.UI.Button>("Load").interactable);
    }

    [Fact]
    public void SaveMadeInTheEndLoadsTheEndWithItsStats()
    {
        EnterEnd(2, 1, 3700);
        Do("press Escape", "button Save");
        Assert.True(Obj("Saved").activeSelf);
        Do("button Menu", "wait 1");
        // Going to the menu resets seen to 0, so the values checked after Load must come from the
        // file.
        Assert.Equal(0, DataManager.Ins.seen);

        // Load passes through the LoadEnd scene before the end opens.
        Assert.Contains("[scene] LoadEnd", Do("button Load"));
        Assert.Contains("[scene] end", Do("wait 1.5"));
        Assert.True(DataManager.Ins.hasSaved);
        Assert.Equal(2, DataManager.Ins.seen);
        Assert.Equal(1, DataManager.Ins.recharges);
        // runTime is above the 3700 s that EnterEnd set, because the seconds played before saving
        // are kept.
        Assert.True(DataManager.Ins.runTime > 3700);
        Assert.Contains("[text] CC: Testing successful.", Do("wait 3.5", "walk PuzzleRoom") + Press(Solve) + Do("wait 1"));
    }

    [Fact]
    public void AnEventSoundPlaysOnSourceZeroBetweenFiveAndFifteenMinutesOfPlay()
    {
        EnterEnd(0, 0, 0);
        // The two waits end at 295 s and 897 s, around the 300 s and 900 s bounds named in the
        // test.
        Assert.DoesNotContain("Audio0: eventClips", Do("wait 295"));
        Assert.Contains("[sound] Audio0: eventClips[", Do("wait 602"));
    }

    [Fact]
    public void BigHeadCheatReachesTheEndMonster()
    {
        // The cheat is typed on the title before Load, as EnterEnd's onTitle commands, and it
        // still takes effect in the end scene.
        EnterEnd(0, 0, 0, "type 87bh29");
        Assert.Equal(0.006f, Obj("Monster").transform.localScale.x, 4);
        Assert.Equal(2.85f, Obj("HeadBone").transform.localScale.x, 2);
        Assert.Equal(2f, Get<AudioSource>("MonsterSound").pitch);
    }
}
