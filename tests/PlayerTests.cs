// The player: the bio-link timer, the flashlight, the elevator,
// hiding, the monster and its proximity alarm, and the player's state after a load.
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;
using Xunit;

/// <summary>
/// Each test builds on the MainPlay helpers: NewGame reaches the main level, and SaveAndLoad plants
/// values in a save and loads it.
/// </summary>
public class PlayerTests : MainPlay
{
    [Fact]
    public void TheTimerWarnsWhenLowTheTerminalResetsAndSavesAndAtZeroThePlayerDies()
    {
        NewGame();
        // With 61.5 s planted, the low-time warning loops only once the timer falls below about 60
        // s: 60.5 s after one second has no warning, and 59.5 s after two has it.
        SaveAndLoad(("timerValue", 61.5f));
        Assert.DoesNotContain("eventClips[6]", Do("wait 1"));
        Assert.Contains("[sound] Audio0: eventClips[6] (loop)", Do("wait 1"));
        // The terminal stops the warning, resets the timer to 600 s and shows SavedText for under
        // 1.5 s; the HealthCheck inside SaveAndLoad was the first bio read, so this one makes 2.
        string reset = At("HealthSpot", "HealthCheck");
        Assert.Contains("[sound stop] Audio0: eventClips[6]", reset);
        Assert.InRange(PlayerBehavior.Ins.timerValue, 599f, 600f);
        Assert.Equal(2, DataManager.Ins.bioReads);
        Assert.True(Obj("SavedText").activeSelf);
        Do("wait 1.5");
        Assert.False(Obj("SavedText").activeSelf);

        // With 0.5 s left, the warning starts as soon as the game loads, and within one second the
        // player is dying and cannot move.
        string load = SaveAndLoad(("timerValue", 0.5f));
        Assert.Contains("eventClips[6] (loop)", load);
        Do("wait 1");
        Assert.True(PlayerBehavior.Ins.willDie && DataManager.Ins.dying);
        Assert.False(Obj("Player").GetComponent<FirstPersonController>().CanMove);
        // Death leads back to the title within 6 s and leaves the DataManager with no bio reads
        // and not dying.
        string death = Do("wait 6");
        Assert.Contains("[scene] title", death);
        Assert.Contains("Achievement unlocked: TS_DIE", death);
        Assert.True(DataManager.Ins != null && DataManager.Ins.bioReads == 0 && !DataManager.Ins.dying);
    }

    [Fact]
    public void TheFlashlightSwitchesWithItsKeyDrainsWhileOnAndGoesOutWithoutPower()
    {
        NewGame();
        // F does nothing before the flashlight is picked up at the keypad.
        Do("walk KeypadSpot", "press F");
        Assert.False(PlayerBehavior.Ins.flashLight.GetComponent<Light>().enabled);
        At("KeypadSpot", "FlashLight");
        // Two seconds with the light on take its power from 600 to 598; switched off, it keeps 598
        // through two more seconds.
        Assert.Contains("TS_LIGHTOFMINE", Do("press F", "wait 2"));
        Assert.True(DataManager.Ins.flashlightOn);
        Assert.Equal(598f, DataManager.Ins.flashlightPower, 0);
        Do("press F", "wait 2");
        Assert.False(DataManager.Ins.flashlightOn);
        Assert.Equal(598f, DataManager.Ins.flashlightPower, 0);

        // With 1 power the light goes out within 1.5 s and canTurnOnFlashlight turns false, so F
        // does nothing until LightRecharge, which also counts one recharge.
        SaveAndLoad(("flashlightPower", 1f));
        Do("press F", "wait 1.5");
        Assert.False(DataManager.Ins.flashlightOn || PlayerBehavior.Ins.canTurnOnFlashlight);
        Do("press F");
        Assert.False(DataManager.Ins.flashlightOn);
        At("KeypadSpot", "LightRecharge");
        Do("press F");
        Assert.True(DataManager.Ins.flashlightOn);
        Assert.Equal(1, DataManager.Ins.recharges);
    }

    [Fact]
    public void CrouchFollowsItsKeyUnlessCrouchingIsBarred()
    {
        NewGame();
        // LeftControl toggles crouching on each press; a loaded save with noCrouch set to true
        // blocks it.
        Do("press LeftControl");
        Assert.True(DataManager.Ins.playerCrouch);
        Do("press LeftControl");
        Assert.False(DataManager.Ins.playerCrouch);
        SaveAndLoad(("noCrouch", true));
        Do("press LeftControl");
        Assert.False(DataManager.Ins.playerCrouch);
    }

    [Fact]
    public void TheElevatorOpensThenTakesThePlayerToTheEnd()
    {
        NewGame();
        // After two bio reads 2 s apart, walking to the call spot opens the door, the ride goes
        // through the end loader within 1.5 s, and the end shows the count at its TimeUpdate spot.
        At("HealthSpot", "HealthCheck");
        Do("wait 2");
        At("HealthSpot", "HealthCheck");
        Assert.Contains("[anim] ElevatorDoor: Open", Do("walk ElevatorCall"));
        string ride = Do("walk ElevatorRide", "wait 1.5");
        Assert.Contains("[scene] LoadEnd", ride);
        Assert.Contains("[scene] end", ride);
        Assert.Contains("[text] BioReads: 2", Do("walk TimeUpdate"));
    }

    /// <summary>The monster out (door puzzle done) with a known patrol, the player in the closet on its floor.</summary>
    string HiddenFromTheMonster()
    {
        NewGame();
        // Seeding Unity's random generator after NewGame and before the door puzzle releases the
        // monster fixes its patrol, so it reaches HideSpot4 within the 120-second limit.
        Random.InitState(3);
        DoorPuzzle();
        Do("walk HideSpot4");
        Assert.True(DataManager.Ins.isHiding);
        // WaitFor returns what was printed while waiting, and the extra 0.1 s lets the check
        // begin, so the Idle trigger appears in the returned text.
        string shown = WaitFor(() => MonsterChase.Ins.canHideCheck, 120) + Do("wait 0.1");
        Assert.True(MonsterChase.Ins.canHideCheck);
        return shown;
    }

    [Fact]
    public void TheMonsterChecksAHidingSpotAndPassesThenTheDoorOpensAndCloses()
    {
        Assert.Contains("MonsterModel: trigger Idle", HiddenFromTheMonster());
        // The achievement comes once the monster leaves without seeing the player, and seen stays
        // 0.
        Assert.Contains("Achievement unlocked: TS_HIDE", WaitFor(() => DataManager.Ins._hide, 15) + Do("wait 0.5"));
        Assert.False(MonsterChase.Ins.canHideCheck);
        Assert.Equal(0, DataManager.Ins.seen);
        // The hiding door opens on a click 5 s later and closes by itself within 2.6 s; its
        // animator has a different name from the clicked object.
        Assert.Contains("[anim] TS_MZ2_HideDoor1: Open", Do("wait 5", "click HideDoor4"));
        Assert.Contains("[anim] TS_MZ2_HideDoor1: Closing", Do("wait 2.6"));
    }

    [Fact]
    public void OpeningTheHidingSpotWhileTheMonsterChecksKills()
    {
        HiddenFromTheMonster();
        // Pressing LeftControl and opening the door during the check kills the player and sets
        // _hideDie; the death takes up to 9 s and never grants TS_HIDE.
        Do("press LeftControl", "click HideDoor4", "wait 1");
        Assert.True(DataManager.Ins.dying && DataManager.Ins._hideDie);
        string death = Do("wait 9");
        Assert.Contains("[scene] title", death);
        Assert.DoesNotContain("TS_HIDE", death);
    }

    [Fact]
    public void TheMonsterRunsWhileThePlayerIsInARoomSeesHimOnItsFloorChasesGivesUpAndCatchesHim()
    {
        NewGame();
        DoorPuzzle();
        // Opening PuzzleDoor1 and entering Room2 makes the monster run, and two presses of
        // Room2Ebutton close the room's door.
        At("DoorPuzzleSpot", "PuzzleDoor1");
        Assert.Contains("[anim] MonsterModel: trigger Run", Do("walk Room2Spot", "wait 0.5"));
        Assert.Contains("[anim] Room2Door1: Close", At("Room2Spot", "Room2Ebutton", "Room2Ebutton"));
        // Back at PlayerStart the monster walks again; on the lower floor it sees the player at
        // once, which starts a chase and counts one sighting.
        Assert.Contains("[anim] MonsterModel: trigger Walk", Do("walk PlayerStart", "wait 0.5"));
        Do("walk LowerFloorSpot", "wait 0.1");
        Assert.True(MonsterChase.Ins.chaseOn);
        Assert.Equal(1, DataManager.Ins.seen);
        // The chase is still on after 9 s and over by 10.5 s, after which the monster walks to
        // more than 5 units from the origin horizontally.
        Do("walk PlayerStart", "wait 9");
        Assert.True(MonsterChase.Ins.chaseOn);
        string giveUp = Do("wait 1.5");
        Assert.False(MonsterChase.Ins.chaseOn);
        Assert.Contains("[anim] MonsterModel: trigger Walk", giveUp + Do("wait 3"));
        Vector3 m = Obj("Monster").transform.position;
        Assert.True(new Vector3(m.x, 0, m.z).magnitude > 5);

        // Going down again gets the player seen a second time and caught within 20 s, and the
        // death reaches the title within 8 s.
        Do("walk LowerFloorSpot");
        WaitFor(() => DataManager.Ins.dying, 20);
        Assert.Equal(2, DataManager.Ins.seen);
        Assert.Contains("[scene] title", Do("wait 8"));
    }

    [Fact]
    public void AfterTheCheatCodeTheMonsterHasABigHead()
    {
        // The code typed on the title carries into the main level: the head bone scales to 2.85
        // and the monster to 0.8, checked to two decimals.
        NewGame("type 87bh29");
        DoorPuzzle();
        Assert.Equal(2.85f, Obj("HeadBone").transform.localScale.x, 2);
        Assert.Equal(0.8f, Obj("Monster").transform.localScale.x, 2);
    }

    [Fact]
    public void TheProximityAlarmSoundsEachTimeTheMonsterComesNear()
    {
        NewGame();
        // Same seed as in HiddenFromTheMonster, so the monster comes by HideSpot4 in time.
        Random.InitState(3);
        DoorPuzzle();
        Assert.Equal(0, DataManager.Ins.proximity);
        Do("walk HideSpot4");
        WaitFor(() => DataManager.Ins.proximity == 1, 120);
        Assert.Equal(1, DataManager.Ins.proximity);
        // Walking away takes the player beyond alarmDistance; coming back to HideSpot4 sounds the
        // alarm again and counts a second approach.
        Do("walk PlayerStart", "wait 0.1");
        Assert.True(PlayerBehavior.Ins.dist > PlayerBehavior.Ins.alarmDistance);
        Assert.Contains("[sound] ProximityAlarm", Do("walk HideSpot4") + WaitFor(() => DataManager.Ins.proximity == 2, 120));
    }

    [Fact]
    public void ALoadPutsThePlayerBackInTheSavedState()
    {
        NewGame();
        At("KeypadSpot", "FlashLight");
        Do("press F", "press LeftControl");
        // The light that was on and the crouch are restored from the save, while the planted
        // values replace what the player had; a 30 s timer starts the low-time warning as soon as
        // the game loads.
        string load = SaveAndLoad(("flashlightPower", 300f), ("timerValue", 30f));
        Assert.True(PlayerBehavior.Ins.flashLight.GetComponent<Light>().enabled && PlayerBehavior.Ins.canTurnOnFlashlight);
        Assert.True(DataManager.Ins.playerCrouch);
        Assert.Equal(300f, DataManager.Ins.flashlightPower, 0);
        Assert.Contains("eventClips[6] (loop)", load);
    }
}
