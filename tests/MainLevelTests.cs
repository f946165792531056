// The main level, played from a new game
// (the tutorial marked done) or from a save, with the commands a player types.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using CI.QuickSave;
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;
using Xunit;

public class MainLevelTests : MainPlay
{
    (string, object)[] AllRoomsDone = { ("PuzzleRoom1Complete", true), ("PuzzleRoom2Complete", true), ("PuzzleRoom3Complete", true),
        ("PuzzleRoom4Complete", true), ("allComplete", true), ("puzzleComp", new[] { "Amada", "Shurin", "Ark", "Wilrem" }) };

    /// <summary>
    /// In these checks, layer 8 goes with objects still offered for a click, and 0 with objects
    /// used up or not yet available.
    /// </summary>
    static int Layer(string name) { return Obj(name).layer; }

    [Fact]
    public void EntryDoorOpensAfterThreeSecondsOnANewGameAndAtOnceOnALoadedOne()
    {
        // The volume set in the title's options before the new game carries into the level and
        // survives the save and load.
        NewGame("button Options", "slide Volume 0.4", "button Apply");
        // The entry sound comes at about three seconds: it has not played after 2 s, but it has by
        // 3.1 s.
        Assert.DoesNotContain("Audio10: generic[9]", Do("wait 2"));
        Assert.Contains("[sound] Audio10: generic[9]", Do("wait 1.1"));
        Do("wait 3.5");
        Assert.Equal(3.75f, Obj("TutDoor").transform.position.y, 2);
        Assert.Equal(0.4f, AudioListener.volume, 2);
        // After a load the door is already up at 3.75, and the sound does not play again.
        Assert.DoesNotContain("generic[9]", SaveAndLoad());
        Assert.Equal(3.75f, Obj("TutDoor").transform.position.y, 2);
    }

    [Fact]
    public void ClickReachesInteractablesWithinThreeMetresWithAHalfSecondLockout()
    {
        NewGame();
        Do("walk DoorPuzzleSpot");
        Assert.Contains("image inactiveCH", Show("Crosshair"));
        Assert.Contains("DoorButton0: trigger Step", Do("click DoorButton0"));
        Assert.Contains("image activeCH", Show("Crosshair"));
        // A click straight after the first one falls inside the half-second lockout and is
        // refused; after 0.6 s a click goes through.
        Assert.DoesNotContain("[anim] DoorButton1", Do("click DoorButton1"));
        Assert.Contains("DoorButton1: trigger Step", Do("wait 0.6", "click DoorButton1"));
        // From PlayerStart the button is more than three metres away, so the click does nothing.
        Assert.DoesNotContain("[sound]", Do("wait 0.6", "walk PlayerStart", "click DoorButton2"));
        // the pad's button held down acts once, as a click does
        string held = Do("walk DoorPuzzleSpot", "click DoorButton3", "wait 0.6", "hold Joystick1Button0", "wait 1.6", "release Joystick1Button0");
        // There are two steps: one from the click and one from the whole 1.6 s hold, even though
        // the hold spans several lockouts.
        Assert.Equal(2, Regex.Matches(held, "DoorButton3: trigger Step").Count);
    }

    [Fact]
    public void DoorButtonsInOrderLightTheLedsAndReleaseTheMonsterOutOfOrderTheyFlash()
    {
        NewGame();
        // DoorButton3 first is out of order: it plays a sound and flashes its LED to an emission
        // of 1.962, which drops back to 0 a second later.
        string flash = At("DoorPuzzleSpot", "DoorButton3");
        Assert.Contains("[sound] Audio4: eventClips[4]", flash);
        Assert.Contains("_EmissionColor: RGBA(1.962", Show("DoorLED3"));
        Assert.Contains("[sound] Audio4: generic[7]", Do("wait 1"));
        Assert.Contains("_EmissionColor: RGBA(0.000", Show("DoorLED3"));
        // Once the buttons are solved in order, the chamber opens, the monster and the open main
        // doors appear, and PuzzleDoor2 moves to layer 8.
        string done = DoorPuzzle();
        Assert.Contains("[sound] Audio8: puzzleRooms[8]", done);
        Assert.Contains("[anim] Chamber: Open", done);
        Assert.Contains("[sound] Audio5: generic[8] (loop)", done);
        Assert.Contains("[sound] Audio4: generic[5]", done);
        Assert.True(Obj("Monster").activeInHierarchy && Obj("MainDoorsOpen").activeInHierarchy);
        Assert.Equal(8, Layer("PuzzleDoor2"));
        // After 11.5 s the run tip is fully shown, and six seconds later the PA loop starts.
        Do("wait 11.5");
        Assert.Equal(1f, Get<UnityEngine.UI.Image>("RunTip").color.a, 2);
        Assert.Contains("[sound] PA1: pa[0] (loop)", Do("wait 6"));
    }

    [Fact]
    public void ChosenRoomOpensItsDoorsAndLocksTheOthersASolvedRoomOffersOneExit()
    {
        NewGame();
        // Before the door puzzle is solved, the room doors do not respond.
        Assert.DoesNotContain("Room2Door1", At("DoorPuzzleSpot", "PuzzleDoor1"));
        DoorPuzzle();
        // Choosing room two opens its door and locks room one's door.
        Assert.Contains("[anim] Room2Door2: Open", At("DoorPuzzleSpot", "PuzzleDoor1"));
        Assert.DoesNotContain("Room1Door1", At("DoorPuzzleSpot", "PuzzleDoor0"));
        Assert.DoesNotContain("Room2Door", At("Room2Spot", "P2DoorButton1"));
        // Once loaded with room two complete, the room offers only P2DoorButton2 as a way out, and
        // room one can be chosen again.
        SaveAndLoad(("PuzzleRoom2Complete", true), ("activePuzzle", 0));
        Assert.Contains("[anim] Room2Door2: Open", At("Room2Spot", "P2DoorButton2"));
        Assert.DoesNotContain("Room2Door1", At("Room2Spot", "P2DoorButton1"));
        Assert.Contains("[anim] Room1Door1: Open", At("DoorPuzzleSpot", "PuzzleDoor0"));
    }

    [Fact]
    public void RoomTwoDialTurnedToEachRingsCombinationSolvesTheRoom()
    {
        NewGame();
        DoorPuzzle();
        At("DoorPuzzleSpot", "PuzzleDoor1");
        Do("walk Room2Spot");
        var known = new Dictionary<int, int>();
        string all = "";
        // Each of up to 60 tries clicks three ring steps, going right unless the step's direction
        // is already known, then either finishes or resets.
        for (int tries = 0; tries < 60 && !all.Contains("[log] complete"); tries++)
        {
            bool right = true;
            for (int step = 0; step < 3; step++)
            {
                int dir = known.TryGetValue(step, out int d) ? d : 1;
                string o = Do(dir == 1 ? "click ButtonRight" : "click ButtonLeft", "wait 2.2");
                // "no click" marks a wrong direction; 3 - dir swaps 1 and 2, so on the next try
                // the step is clicked the other way.
                if (o.Contains("no click")) { known[step] = 3 - dir; right = false; }
            }
            // a turn of the dial while the ring turns is refused
            all += right ? Do("click ButtonRight", "wait 2.5") : Do("wait 2.5", "click Reset", "wait 3.5");
            if (right) known.Clear();
        }
        Assert.Contains("[log] complete", all);
        Assert.Contains("Achievement unlocked: TS_ROOM2", all);
        // Once solved, ButtonLeft moves to layer 0, the room's trigger is destroyed, and
        // P2DoorButton1 opens the room's other door.
        Assert.Equal(0, Layer("ButtonLeft"));
        Assert.Null(Obj("Room2Trigger"));
        Assert.Contains("[anim] Room2Door1: Open", At("Room2Spot", "P2DoorButton1"));
    }

    [Fact]
    public void AllRoomsDoneTurnTheMasterLedGreenAndOpenTheEndCardBox()
    {
        NewGame();
        // The master LED glows red until every room is done and green after; the end card box
        // becomes clickable only then.
        Assert.Contains("RGBA(2.434, 0.051", Show("MasterLED"));
        Assert.Equal(0, Layer("EndCardBox"));
        SaveAndLoad(AllRoomsDone);
        Assert.Contains("RGBA(0.000, 2.434", Show("MasterLED"));
        Assert.Contains("[sound] Audio4: generic[21]", At("EndCardSpot", "EndCardBox"));
        Assert.Equal(8, Layer("PU_keyCard_End"));
    }

    [Fact]
    public void GateSwitchesThenEachSliderStoppedInItsWindowConnectTheMaze()
    {
        NewGame();
        // After the terminal button and the four gate switches, only the first slider's button is
        // clickable.
        At("TerminalSpot", "TS_Props_TerminalButton_01", "Gate1", "Gate2", "Gate3", "Gate4");
        Assert.Equal(8, Layer("TS_Props_TerminalButton_01"));
        Assert.Equal(0, Layer("TS_Props_TerminalButton_02"));
        for (int i = 1; i <= 4; i++)
        {
            Transform slider = Obj("ComSlider" + i).transform;
            // This polls every 0.02 s, up to 300 times (6 s), until the slider's local x lies
            // between -630 and -585, and then clicks that slider's button. Rails 1 to 3 report
            // Engaged; the fourth connects the coms.
            for (int n = 0; n < 300 && (slider.localPosition.x > -585 || slider.localPosition.x < -630); n++) Do("wait 0.02");
            Assert.Contains(i < 4 ? "Com rail #" + i + " >>> Engaged" : "StatText: <Coms connected>", Do("click TS_Props_TerminalButton_0" + i, "wait 0.6"));
        }
        Assert.Contains("text \"CONNECTED\"", Show("Reading"));
        Do("wait 1");
        // A second later the maze door has moved to z 46.
        Assert.Equal(46f, Obj("MazeDoor1").transform.position.z, 2);
    }

    [Fact]
    public void FlashlightIsPickedUpAndRechargedTheStationRefusesWithoutOne()
    {
        NewGame();
        // The recharge station refuses with generic[14] while the player has no flashlight, and
        // answers with generic[15] once one is picked up.
        Assert.Contains("[sound] Audio4: generic[14]", At("KeypadSpot", "LightRecharge"));
        string pick = At("KeypadSpot", "FlashLight");
        Assert.Contains("[sound] Audio3: generic[6]", pick);
        Assert.Contains("Achievement unlocked: TS_FLASHLIGHT", pick);
        Assert.Null(Obj("FlashLight"));
        Do("wait 0.5");
        Assert.Equal(1f, Get<UnityEngine.UI.Image>("FlashLightTip").color.a, 2);
        Assert.Contains("[sound] Audio4: generic[15]", At("KeypadSpot", "LightRecharge"));
        Assert.True(Get<PlayerBehavior>("Player").canTurnOnFlashlight);
    }

    [Fact]
    public void KeypadSetToTheCodeTheTelevisionReadsOpensTheDoor()
    {
        NewGame();
        string heard = Do("walk KeypadSpot", "wait 19");
        // The television's digits are the numberStation clip indexes 1 to 9 heard within 19 s, and
        // the first four make up the code.
        string[] code = Regex.Matches(heard, @"Audio5: numberStation\[([1-9])\]").Select(m => m.Groups[1].Value).Take(4).ToArray();
        Assert.Contains("text \"1\"", Show("KeypadDigit4"));
        // the short digit first, so the door cannot open before the last click whatever the code
        string near = "";
        for (int b = 3; b >= 0; b--)
        {
            // The click counts assume each digit starts at 1 and moves one step per click, with 9
            // wrapping to 1. (d + 7) % 9 + 1 is d - 1 for d from 2 to 9, and 9 for d = 1: a 5
            // needs 4 clicks, while a 1 gives 9, which % 9 turns into none. The fourth digit gets
            // one click fewer (3 for a 5), and the last click follows below.
            int clicks = (int.Parse(code[b]) + 7) % 9 + 1 - (b == 3 ? 1 : 0);
            near += At("KeypadSpot", Enumerable.Repeat("FLbutton" + (b + 1), b == 3 ? clicks : clicks % 9).ToArray());
        }
        Assert.DoesNotContain("FlashlightDoor", near);
        string open = At("KeypadSpot", "FLbutton4");
        Assert.Contains("[anim] FlashlightDoor: Open", open);
        Assert.Contains("[sound] Audio4: generic[16]", open);
        // Once the door is open the keypad buttons are unclickable, and 19 s later the television
        // video plays.
        Assert.Equal(0, Layer("FLbutton1"));
        Do("wait 19");
        Assert.True(Obj("TVVideo").activeInHierarchy);
    }

    [Fact]
    public void KeyCardPartsGatheredOpenTheCardDoorTheHolderRefusesAnIncompleteCard()
    {
        NewGame();
        SaveAndLoad(AllRoomsDone);
        At("KeypadSpot", "FlashLight");
        // A card part cannot be taken before the frame, and the holder refuses a card that is
        // missing parts.
        Assert.DoesNotContain("[sound]", At("CardSpot", "PU_keyCard_Amada"));
        Assert.Contains("[sound] Audio4: generic[14]", At("CardSpot", "CardHolder"));
        At("CardSpot", "PU_KeyCard_Frame", "PU_keyCard_Amada", "PU_keyCard_Shurin", "PU_keyCard_Ark", "PU_KeyCard_Wilrem");
        Assert.Contains("[anim] FLpartDoor: Open", At("FLpartSpot", "FLpartDoor", "PU_keyCard_Count"));
        // Five parts and the count are still not enough; the end card from the end card box
        // completes the card.
        Assert.Contains("[sound] Audio4: generic[14]", At("CardSpot", "CardHolder"));
        string all = At("EndCardSpot", "EndCardBox", "PU_keyCard_End");
        Assert.Contains("Achievement unlocked: TS_CARD", all);
        // Seven, one for each card part picked up in this test: the frame, the four named parts,
        // the count and the end part.
        Assert.Equal(7, Obj("CardHolderUI").transform.childCount);
        Assert.Contains("[anim] CardDoor: Open", At("CardSpot", "CardHolder"));
        Assert.True(Obj("Card").activeInHierarchy);
        Assert.Null(Obj("CardHolderUI"));
    }

    [Fact]
    public void PurgeButtonsGiveTheCodeTheHeadReadsAndTheWheelsSetToItOpenThePurgeDoor()
    {
        NewGame();
        string read = At("PurgeSpot", "Button3", "Button3", "Button1", "Button2") + Do("wait 24");
        // Only line indexes below 10 are digits, and the first eleven of them set the eleven
        // wheels.
        int[] code = Regex.Matches(read, @"PurgeHead: lines\[(\d+)\]").Select(m => int.Parse(m.Groups[1].Value)).Where(n => n < 10).Take(11).ToArray();
        Assert.Equal(11, code.Length);
        string near = "";
        // The counts assume each wheel starts at 0 and moves one step per click, wrapping mod 10.
        // Wheel 10 stops one click short at (d + 9) % 10 clicks, e.g. 9 for a 0, and the click
        // below completes the code.
        for (int w = 10; w >= 0; w--) near += At("PurgeDoorSpot", Enumerable.Repeat("PurgeWheel" + w, w == 10 ? (code[w] + 9) % 10 : code[w]).ToArray());
        Assert.DoesNotContain("PurgeDoor:", near);
        Assert.Contains("[anim] PurgeDoor: Open", At("PurgeDoorSpot", "PurgeWheel10"));
        Assert.True(DataManager.Ins.pDoorOpen);
    }

    [Fact]
    public void TestingDoorOpensForTheRoomsInCompletionOrderAWrongOrderResets()
    {
        NewGame();
        Assert.Contains("[sound] Audio4: generic[14]", At("TestingSpot", "Amada"));
        SaveAndLoad(AllRoomsDone);
        // Shurin before Amada breaks the completion order, so the door resets with generic[0].
        string wrong = At("TestingSpot", "Shurin", "Amada", "Ark", "Wilrem");
        Assert.Contains("[sound] Audio3: generic[0]", wrong);
        Assert.DoesNotContain("TestingDoor", wrong);
        // Clicked in puzzleComp's order, the door opens.
        Assert.Contains("[anim] TestingDoor: Open", At("TestingSpot", "Amada", "Shurin", "Ark", "Wilrem"));
    }

    [Fact]
    public void EasterEggWheelsSetTo119232OpenTheSecretDoor()
    {
        NewGame();
        int[] code = { 1, 1, 8, 2, 3, 2 };
        // Wheel w is clicked code[w] times from its start, so the third wheel stops at 8, one
        // short of the 9 in the test's name.
        for (int w = 0; w < 6; w++) At("EasterEggSpot", Enumerable.Repeat("EEwheel" + (w + 1), code[w]).ToArray());
        Assert.DoesNotContain("TS_EGG1", Do("wait 3"));
        Assert.Equal(1.5f, Obj("SecretDoor").transform.position.y, 2);
        // The ninth click on the third wheel completes the code, and three seconds later the door
        // has risen from 1.5 to 251.5.
        string open = At("EasterEggSpot", "EEwheel3");
        Assert.Contains("Achievement unlocked: TS_EGG1", open);
        Do("wait 3");
        Assert.Equal(251.5f, Obj("SecretDoor").transform.position.y, 1);
        Assert.Equal(0, Layer("EEwheel1"));
    }

    [Fact]
    public void PlaceboButtonsCountOncePerButtonAndTheirAchievementReachesSteam()
    {
        NewGame();
        // Pbutton2 pressed twice counts once, with its collider off, so the count is 2 after three
        // presses.
        At("PbuttonSpot", "Pbutton2", "Pbutton2", "Pbutton4");
        Assert.Equal(2, DataManager.Ins.placeboButton);
        Assert.False(Get<Collider>("Pbutton2").enabled);
        // The fifth distinct button grants the achievement, which Steam reports as achieved with
        // the stat at 1.
        Assert.Contains("Achievement unlocked: TS_PBUTTONS", At("PbuttonSpot", "Pbutton1", "Pbutton3", "Pbutton5"));
        Steamworks.SteamUserStats.GetAchievement("TS_PBUTTONS", out bool achieved);
        Steamworks.SteamUserStats.GetStat("TS_PBUTTONS", out int stat);
        Assert.True(achieved && stat == 1);
    }

    [Fact]
    public void PauseStopsTimeAndOffersSaveAndMenuByState()
    {
        NewGame();
        Do("press Escape");
        // Pausing stops game time and pauses all audio.
        Assert.True(Obj("PausePanel").activeInHierarchy && Time.timeScale == 0 && AudioListener.pause);
        Assert.Contains("button interactable", Show("Save"));
        Do("button Save");
        Assert.True(File.Exists(SaveFile) && Obj("SaveConfirm").activeInHierarchy);
        Do("button OptionsButton");
        // Options replaces the pause panel; Apply and then Resume bring the time scale back to 1
        // and hide the save confirmation.
        Assert.True(Obj("InGameOptions").activeInHierarchy && !Obj("PausePanel").activeInHierarchy);
        Do("button Apply", "button Resume");
        Assert.True(Time.timeScale == 1 && !Obj("SaveConfirm").activeInHierarchy);
        // Losing and then regaining focus brings the pause panel back up.
        Do("focus off", "focus on");
        Assert.True(Obj("PausePanel").activeInHierarchy);
        Do("button Resume");
        DoorPuzzle();
        // After the door puzzle, on the lower floor, Save and Menu are both off.
        Do("walk LowerFloorSpot", "wait 1", "press Escape");
        Assert.Contains("button not interactable", Show("Save"));
        Assert.Contains("button not interactable", Show("Menu"));
    }

    [Fact]
    public void InGameOptionsApplyMouseSettingsToThePlayer()
    {
        NewGame();
        Do("press Escape", "button OptionsButton", "slide LookSensitivity 4", "toggle InvertX on");
        MouseLook look = Get<FirstPersonController>("Player").m_MouseLook;
        // Sensitivity 4 with X inverted gives the player's mouse look X -4 and Y 4 at once, before
        // Apply.
        Assert.Equal(-4f, look.XSensitivity);
        Assert.Equal(4f, look.YSensitivity);
        Do("button Apply");
        // Apply writes the inversion to GameSettings.json as xval.
        Assert.Contains("\"xval\": true", File.ReadAllText(Path.Combine(DataPath, "GameSettings.json")));
        Do("button OptionsButton", "toggle InvertX off", "button CancelOptions");
        // Cancel after turning inversion off leaves the applied X of -4 in place.
        Assert.Equal(-4f, look.XSensitivity);
        Do("button OptionsButton");
        // There is one resolution option per Screen.resolutions entry.
        Assert.Equal(Screen.resolutions.Length, Get<UnityEngine.UI.Dropdown>("Resolution").options.Count);
    }

    [Fact]
    public void VentEffectPlaysOnAHighRollThenTheTriggersRest()
    {
        NewGame();
        // Both walks use the same seed, so the second roll matches the first; a missing effect the
        // second time means the vent trigger no longer plays it.
        Random.InitState(0);
        Assert.Contains("[particles] VentFX: play", Do("walk Prop_ThinVentJump"));
        Random.InitState(0);
        Assert.DoesNotContain("[particles]", Do("walk PlayerStart", "walk Prop_ThinVentJump"));
    }

    [Fact]
    public void AnimationEventsAndTheSmallPartsAct()
    {
        NewGame();
        // Each anim command names an animation event on MonsterModel, and the number given picks
        // the sound index.
        Assert.Contains("[sound] MonsterBody: sounds[2]", Do("anim MonsterModel BodySounds 2"));
        Assert.Contains("[sound] MonsterFace: sounds[5]", Do("anim MonsterModel FaceSounds 5"));
        Assert.Contains("[log] col turn on", Do("anim MonsterModel ActivateCamCol"));
        Assert.True(Get<Collider>("CamHelper").enabled);
        // ChangeMat toggles: the first call sets the overDraw material, and the second restores
        // the normal one.
        Do("anim MonsterModel ChangeMat");
        Assert.Contains("material overDraw", Show("MonsterMesh"));
        Do("anim MonsterModel ChangeMat");
        Assert.Contains("material normal", Show("MonsterMesh"));
        Assert.Contains("[text] WallTerminalText: naw we good", Do("wait 4"));
        // The locker's Step shows up in the combined output of these clicks and the wait;
        // afterwards the locker door stays on layer 8 with its collider off.
        Assert.Contains("[anim] Locker: trigger Step", At("LockerSpot", "LockerDoor") + At("DoorPuzzleSpot", "DoorButton0") + Do("wait 2"));
        Assert.Equal(8, Layer("LockerDoor"));
        Assert.False(Get<Collider>("LockerDoor").enabled);
        // Clicking the world label logs its canvas and label; clicking the locker door logs
        // neither.
        Assert.Contains("[log] Root Element: WorldCanvas \n GrandChild Element: WorldLabel", At("WorldUISpot", "WorldLabel"));
        Assert.DoesNotContain("Root Element", At("LockerSpot", "LockerDoor"));
    }

    [Fact]
    public void SavedProgressIsRestoredOnLoad()
    {
        NewGame();
        DoorPuzzle();
        At("DoorPuzzleSpot", "PuzzleDoor1");
        At("KeypadSpot", "FlashLight");
        At("CardSpot", "PU_KeyCard_Frame", "PU_keyCard_Ark");
        At("PbuttonSpot", "Pbutton2");
        At("TerminalSpot", "Gate1", "Gate3");
        string load = SaveAndLoad();
        // The load replays the saved openings: room two's door, the flashlight door and the third
        // gate switch.
        Assert.Contains("[anim] Room2Door1: Open", load);
        Assert.Contains("[anim] FlashlightDoor: Open", load);
        Assert.Contains("[anim] Gate3: trigger Step", load);
        Assert.True(Obj("Monster").activeInHierarchy && DataManager.Ins.monsterOut);
        Assert.Equal(new Vector3(0, 1, 60), Obj("Player").transform.position);
        // DoorButton5 off and PuzzleDoor1 on layer 0 show the door puzzle and the room choice
        // restored; picked items stay gone, while untaken parts such as Shurin stay clickable.
        Assert.False(Get<Collider>("DoorButton5").enabled);
        Assert.Equal(0, Layer("PuzzleDoor1"));
        Assert.True(Obj("FlashLight") == null && Obj("PU_KeyCard_Frame") == null && Obj("PU_keyCard_Ark") == null);
        Assert.Equal(8, Layer("PU_keyCard_Shurin"));
        Assert.False(Get<Collider>("Pbutton2").enabled || Get<Collider>("Gate1").enabled);
        Assert.Contains("image SwitchOn", Show("SwitchState2"));
        Assert.Contains("image none", Show("SwitchState3"));
        Assert.DoesNotContain("Room1Door1", At("DoorPuzzleSpot", "PuzzleDoor0"));
    }

    [Fact]
    public void LoadedFlagsReopenTheFinalDoorsTheMazeAndTheSecretDoor()
    {
        NewGame();
        // Flags set directly in the save reopen each door at load without its puzzle being solved.
        string load = SaveAndLoad(("TerminalDoorSolve", true), ("pDoorOpen", true), ("testDoorOpen", true), ("_EEdev", true),
            ("cardDoorOpen", true), ("cardDestroyed", true), ("ledkey", 3));
        Assert.Contains("[anim] PurgeDoor: Open", load);
        Assert.Contains("[anim] TestingDoor: Open", load);
        Assert.Contains("[anim] CardDoor: Open", load);
        Assert.Contains("Achievement unlocked: TS_CARD", load);
        Assert.Contains("text \"CONNECTED\"", Show("Reading"));
        Assert.Equal(0, Layer("EEwheel3"));
        Assert.True(Obj("PU_keyCard_Amada") == null && Obj("Card").activeInHierarchy);
        // With ledkey 3, DoorButton2 is already off after the load, while DoorButton3 still takes
        // one click before it turns off too.
        Assert.False(Get<Collider>("DoorButton2").enabled);
        At("DoorPuzzleSpot", "DoorButton3");
        Assert.False(Get<Collider>("DoorButton3").enabled);
    }
}
