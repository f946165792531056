// The tutorial: the intro, the bio-link pod, the puzzles, crouching, the
// elevator ride and the skip button, played as the example builds scene 2.
using System.IO;
using System.Linq;
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;
using Xunit;

/// <summary>
/// Derives from Play rather than MainPlay, and drives the tutorial scene from the title screen with
/// the same Do and Obj helpers.
/// </summary>
public class TutorialTests : Play
{
    /// <summary>
    /// The keys and buttons that go from the title to a new game; the array is handed to Do
    /// unchanged.
    /// </summary>
    static readonly string[] NewGame = { "press Escape", "wait 1.5", "button NewGame", "wait 1.5" };

    /// <summary>Clicks each object, waiting out the 0.5 s interact lockout after each.</summary>
    static string[] Clicks(params string[] names) { return names.SelectMany(n => new[] { "click " + n, "wait 0.6" }).ToArray(); }

    /// <summary>From a new game: skip the intro, the pod, the uplink, into the puzzle room.</summary>
    string ToPuzzleRoom()
    {
        Do(NewGame);
        // The 45 s wait covers the pod's collar sequence. The 26 s after leaving the pod is the 5
        // s plus 21 s that the pod test needs before the terminal accepts a click.
        return Do("press Space", "wait 8", "walk PodTrigger", "wait 45", "walk PodExitTrigger", "wait 26",
            "click UplinkTerminal", "wait 9", "walk PuzzleRoomTrigger", "wait 0.5");
    }

    /// <summary>
    /// Path to the clickable child of medium slider i.
    /// </summary>
    static string Slider(int i) { return "ThinSlider" + i + "/TS_TUT_ThinSlider"; }
    static string Hard(int i) { return "HardSlider" + i + "/HardPuzzleSlider"; }

    /// <summary>Power on, the medium and hard sliders, the three data switches, the hall door.</summary>
    string SolvePuzzles()
    {
        // The first half powers the puzzles on and sets medium sliders 3, 4 and 6, then data
        // switch 3. It then clicks hard sliders 1, 2 and 3, waits 0.7 s, and clicks 3, 6 and 7, so
        // slider 3 gets one click in each group.
        string s = Do(new[] { "walk ElevatorPanelSpot" }.Concat(Clicks("PuzzlesOn")).Append("walk MediumSpot")
            .Concat(Clicks(Slider(3), Slider(4), Slider(6))).Append("wait 1").Concat(Clicks("DataSwitch3/TS_TUT_DataSwitch"))
            .Append("walk HardSpot").Concat(Clicks(Hard(1), Hard(2), Hard(3))).Append("wait 0.7")
            .Concat(Clicks(Hard(3), Hard(6), Hard(7))).Append("wait 4").ToArray());
        // The second half opens the tunnel and box access doors to reach data switches 2 and 1,
        // then clicks the hall door. Both halves' output is joined so that callers can search
        // every event.
        return s + Do(new[] { "walk TunnelSpot" }.Concat(Clicks("TS_TUT_TunnelAccessDoor")).Append("wait 1")
            .Concat(Clicks("DataSwitch2/TS_TUT_DataSwitch")).Append("walk BoxSpot")
            .Concat(Clicks("BoxAccessDoor", "DataSwitch1/TS_TUT_DataSwitch")).Append("walk ElevatorPanelSpot")
            .Concat(Clicks("TS_TUT_HallEntryDoor")).Append("wait 3").ToArray());
    }

    [Fact]
    public void IntroPlaysCaptionsAndShotsToThePodCallAndSpaceSkipsThere()
    {
        Do(NewGame);
        Assert.Contains("[text] Captions: This is cargo transport Ahdah on approach...", Do("wait 8"));
        // During the intro the camera hangs from CamMount1 and the first-person controller is off.
        Assert.Equal("CamMount1", Obj("Main Camera").transform.parent.name);
        Assert.False(Get<FirstPersonController>("Player").enabled);
        // 8 + 112 = 120 s of untouched intro reach the take-off, the pod door and the hand-back of
        // the camera to the player.
        string intro = Do("wait 112");
        Assert.Contains("[anim] TransportShip: TakeOff", intro);
        Assert.Contains("[anim] PodDoorEntry: Open", intro);
        Assert.Equal("Player", Obj("Main Camera").transform.parent.name);
        Assert.True(Get<FirstPersonController>("Player").CanMove);
        Assert.False(Get<Collider>("PodEntryBlocker").enabled);

        // The skip half starts the host again with its own new game. Space pressed 3 s in must
        // stop the intro audio and jump to the pod call within 7 s, with no take-off and the ship
        // removed.
        Host.Start();
        Do(NewGame);
        string skip = Do("wait 3", "press Space", "wait 7");
        Assert.Contains("[sound stop] Audio1: generic[0]", skip);
        Assert.Contains("[text] Captions: Alright subject… 134 please step into the bio-link system in front of you.", skip);
        Assert.Contains("[anim] PodDoorEntry: Open", skip);
        Assert.DoesNotContain("TakeOff", skip);
        Assert.Null(Obj("TransportShip"));
        Assert.True(Get<FirstPersonController>("Player").CanMove);
        Assert.Equal("Player", Obj("Main Camera").transform.parent.name);
        // A visible movement hint shows that control is handed back after the skip.
        Assert.True(Get<UnityEngine.UI.Image>("MovementHint").color.a > 0);
    }

    [Fact]
    public void PodFitsTheCollarAndTheUplinkStopsTheWarningAndOpensTheEntryDoor()
    {
        Do(NewGame);
        Do("press Space", "wait 8");
        string pod = Do("walk PodTrigger", "wait 45");
        // The pod trigger is gone once used, so walking into it again cannot restart the collar
        // sequence.
        Assert.Null(Obj("PodTrigger"));
        Assert.Contains("[text] Captions: Please remain still while your bio-Link compliance collar is applied.", pod);
        Assert.Contains("[text] Captions: Thank you. You are free to exit.", pod);
        Assert.Contains("[anim] PodDoorExit: Open", pod);

        // the terminal refuses until the collar reset readies it
        Assert.DoesNotContain("[sound] UplinkTerminal", Do("walk PodExitTrigger", "wait 5", "click UplinkTerminal"));
        // 5 s plus 21 s after leaving the pod, the looping warning and the terminal prompt start,
        // and the terminal's tag becomes HealthCheck.
        string reset = Do("wait 21");
        Assert.Contains("[sound] Audio0: eventClips[6] (loop)", reset);
        Assert.Contains("[text] Captions: Please use the uplink terminal in front of you.", reset);
        Assert.Contains("tag HealthCheck", Do("show UplinkTerminal"));

        string uplink = Do("click UplinkTerminal", "wait 9");
        Assert.Contains("[sound stop] Audio0: eventClips[6]", uplink);
        Assert.Contains("[text] Captions: Excellent.", uplink);
        Assert.Contains("_EmissionMap: scanComplete", Do("show UplinkTerminal"));
        // The entry door stands at 3.75 after the uplink and drops to 1.25, 2.5 lower, once the
        // player enters the puzzle room.
        Assert.Equal(3.75f, Obj("EntryDoor").transform.position.y, 2);
        Assert.Contains("[text] Captions: Please proceed to the elevator panel.", Do("walk PuzzleRoomTrigger", "wait 1.5"));
        Assert.Equal(1.25f, Obj("EntryDoor").transform.position.y, 2);
    }

    [Fact]
    public void PuzzlesLeadFromThePowerTerminalToTheHallDoorAndTheTurboButton()
    {
        ToPuzzleRoom();
        // before power-on the sliders and the hall door do nothing
        Assert.DoesNotContain("[sound]", Do(new[] { "walk ElevatorPanelSpot" }.Concat(Clicks("TS_TUT_HallEntryDoor"))
            .Append("walk MediumSpot").Concat(Clicks(Slider(1))).ToArray()));
        // Clicking PuzzlesOn is what enables the sliders and the hall door that stayed silent just
        // before.
        Assert.Contains("Please find the three data switches", Do(new[] { "walk ElevatorPanelSpot" }.Concat(Clicks("PuzzlesOn")).ToArray()));

        // a wrong medium slider turns its LED red; moved back, green
        Do(new[] { "walk MediumSpot" }.Concat(Clicks(Slider(1))).ToArray());
        Assert.Contains("RGBA(1.149, 0.423, 0.276", Do("show LED1"));
        Do(new[] { "wait 1" }.Concat(Clicks(Slider(1))).ToArray());
        Assert.Contains("RGBA(0.581, 1.019, 0.633", Do("show LED1"));

        string solved = SolvePuzzles();
        Assert.Contains("[anim] SmallAccessDoor: Play", solved);
        Assert.Contains("[anim] BoxAccess: Play", solved);
        // Splitting on the marker yields one more piece than there are matches, so Length - 1 = 3
        // means three data switch animations.
        Assert.Equal(3, solved.Split("[anim] TS_TUT_DataSwitch: Play").Length - 1);
        Assert.Contains("[text] Captions: Please enter the elevator to begin testing.", solved);
        Assert.Contains("[text] Captions: [SIGH] .... Crouching might be helpful.", solved);
        Assert.Contains("_EmissionMap: puzzleScreenTextures[2]", Do("show Monitor4"));
        Assert.Contains("_EmissionMap: elevatorTermTextures[2]", Do("show ElevatorTerminal"));
        // The expected heights are written as start plus rise: 0.6 + 1.26658 = 1.86658 for the
        // tunnel door and 1.25 + 2.36 = 3.61 for the hall door, compared to two decimals.
        Assert.Equal(0.6f + 1.26658f, Obj("TunnelDoor").transform.position.y, 2);
        Assert.Equal(1.25f + 2.36f, Obj("TS_TUT_HallEntryDoor").transform.position.y, 2);

        string secret = Do(new[] { "walk MediumSpot" }.Concat(Clicks("EGswitch1/TS_TUT_EGswitch")).Append("walk HardSpot")
            .Concat(Clicks("EGswitch2/TS_TUT_EGswitch")).Append("walk SecretSpot").Concat(Clicks("TurboButton")).ToArray());
        // With one click on each EG switch the circle door stands turned to 90 degrees before the
        // turbo button is pressed.
        Assert.Equal(90f, Obj("CircleDoor").transform.eulerAngles.y, 1);
        Assert.Contains("[anim] TurboButtonHousing: trigger Step", secret);
        Assert.Contains("Achievement unlocked: TS_TURBOBUTTON", secret);
    }

    [Fact]
    public void CrouchKeyCrouchesOnceAllowedAndThePodStandsThePlayerUp()
    {
        // Crouch is rebound to C in the options and applied before the new game starts.
        Do("press Escape", "wait 1.5", "button Options", "button Bind-crouch", "press C", "wait 0.1", "button Apply", "button NewGame", "wait 1.5");
        // C pressed right after the intro skip does not crouch; 8 s later it does, and the
        // tutorial manager records it in crouchTrigger.
        Do("press Space", "press C");
        Assert.False(DataManager.Ins.playerCrouch);
        Do("wait 8", "press C");
        Assert.True(DataManager.Ins.playerCrouch);
        Assert.True(Get<TutorialManager>("TutorialManager").crouchTrigger);
        // The camera stands at 1.7 and crouches to 1.35, 0.35 lower.
        Assert.Equal(1.35f, Obj("Main Camera").transform.position.y, 2);
        Do("press C");
        Assert.Equal(1.7f, Obj("Main Camera").transform.position.y, 2);
        Do("press LeftControl", "press C");
        Assert.True(DataManager.Ins.playerCrouch);
        // Inside the pod, C leaves the player standing at full camera height.
        Do("walk PodTrigger", "wait 1.5", "press C");
        Assert.False(DataManager.Ins.playerCrouch);
        Assert.Equal(1.7f, Obj("Main Camera").transform.position.y, 2);
    }

    [Fact]
    public void ElevatorRideCompletesTheTutorialAndANewGameThenGoesToTheMainLoader()
    {
        ToPuzzleRoom();
        SolvePuzzles();
        Do("walk HallTrigger", "wait 4.5");
        // 4.5 s after the hall trigger the elevator blocker is off, and the blocker is on again
        // once the ride starts.
        Assert.False(Get<Collider>("ElevatorBlocker").enabled);
        Assert.Contains("[anim] ElevatorDoor: Open", Do("walk ElevatorDoorTrigger"));
        string ride = Do("walk ElevatorTrigger", "wait 8");
        Assert.True(Get<Collider>("ElevatorBlocker").enabled);
        Assert.Contains("[anim] ElevatorDoor: Close", ride);
        Assert.Contains("[text] Captions: Onboarding Complete.", ride);
        Assert.Contains("Achievement unlocked: TS_TUTORIAL", ride);
        // The scene change waits past the 8 s ride; the ride-end animation comes 2 s later.
        Assert.DoesNotContain("LoadMain", ride);
        Assert.Contains("[anim] CamSequencer: EndRide", Do("wait 2"));
        // The key is matched exactly as the settings file spells it.
        Assert.Contains("\"tutorialCoplete\": true", File.ReadAllText(Path.Combine(DataPath, "GameSettings.json")));
        // The load scene and then the main scene arrive within the following 14.5 s.
        string end = Do("wait 13", "wait 1.5");
        Assert.Contains("[scene] LoadMain", end);
        Assert.Contains("[scene] main", end);

        Host.Start();
        // After a restart, a new game goes straight to the main loader because the completed
        // tutorial was saved to GameSettings.json.
        Assert.Contains("[scene] LoadMain", Do(NewGame));
    }

    [Fact]
    public void SkipTutorialButtonInThePauseMenuJumpsToTheMainLevel()
    {
        Do(NewGame);
        Do("wait 2", "press Escape");
        // Pausing sets the time scale to 0 and shows the pause menu.
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Obj("PauseMenu").activeSelf);
        Assert.Contains("[scene] LoadMain", Do("button SkipTutorial"));
        Assert.True(StaticDataManager.Ins.tutorialComplete);
        Assert.Contains("[scene] main", Do("wait 1.5"));
        // After the skip, audio is no longer paused and LeftControl crouches in the main level.
        Assert.False(AudioListener.pause);
        Do("press LeftControl");
        Assert.True(DataManager.Ins.playerCrouch);
    }

    [Fact]
    public void PauseStopsClicksUntilResumed()
    {
        ToPuzzleRoom();
        Do("walk ElevatorPanelSpot", "press Escape");
        // While paused, a click on the power terminal has no effect; after Resume the same click
        // works.
        Assert.DoesNotContain("data switches", Do("click PuzzlesOn", "wait 1"));
        Assert.Contains("data switches", Do("button Resume", "click PuzzlesOn", "wait 1"));
    }

    [Fact]
    public void OneESwitchClickedTwiceLeavesTheCircleDoorShutBeforeTheTurboButton()
    {
        ToPuzzleRoom();
        Do(new[] { "walk MediumSpot" }.Concat(Clicks("EGswitch1/TS_TUT_EGswitch", "EGswitch1/TS_TUT_EGswitch")).Append("wait 1").ToArray());
        // Two clicks on the same EG switch leave the circle door at 0, and the turbo button then
        // gives no achievement.
        Assert.Equal(0f, Obj("CircleDoor").transform.eulerAngles.y, 1);
        Assert.DoesNotContain("TS_TURBOBUTTON", Do(new[] { "walk SecretSpot" }.Concat(Clicks("TurboButton")).ToArray()));
        Do(new[] { "walk HardSpot" }.Concat(Clicks("EGswitch2/TS_TUT_EGswitch")).Append("wait 1").ToArray());
        // A single click on the other switch afterwards still turns the door to 90, as in the
        // solved run.
        Assert.Equal(90f, Obj("CircleDoor").transform.eulerAngles.y, 1);
    }
}
