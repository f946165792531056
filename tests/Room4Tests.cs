// Room 4 (Ark): the room chosen through the door puzzle, its five
// wheels turned by clicks (defaults: steps 6, start 2 4 1 5 3, solution 0 0 0 0 0, so wheels 1-5
// need 4 2 5 1 3 turns), an exit door chosen, and a save of the solved room loaded back.
using System.IO;
using System.Linq;
using Xunit;

public class Room4Tests : MainPlay
{
    /// <summary>A new game (tutorial done), the door puzzle solved, room 4 chosen and entered.</summary>
    void EnterRoom4()
    {
        NewGame();
        DoorPuzzle();
        Assert.Contains("[anim] Room4Door1: Open", At("DoorPuzzleSpot", "PuzzleDoor3"));
        Do("walk Room4Spot");
    }

    /// <summary>Clicks wheel n once for each digit n, in order.</summary>
    string Turn(string wheels) { return At("Room4Spot", wheels.Select(c => "Wheel" + c).ToArray()); }

    [Fact]
    public void WheelsTurnedToTheirPlacesSolveTheRoomOnceAndOpenTheChosenExit()
    {
        EnterRoom4();
        Assert.Contains("rotation (-0.00, 0.00, 300.00)", Do("show Wheel4"));
        // Wheel 4 turned one past its place goes round again: five more turns.
        Assert.Contains("rotation (0.00, -0.00, 60.00)", Turn("44") + Do("show Wheel4"));
        Assert.DoesNotContain("Room4Door", At("Room4Spot", "P4DoorButton1"));
        string solved = Turn("4444411112233333555");
        Assert.Contains("[sound] Audio0: mechanical[6]", solved);
        Assert.Contains("Achievement unlocked: TS_ROOM4", solved);
        Assert.Single(solved.Split('\n'), l => l.Contains("Audio10: puzzleRooms[8]"));
        Assert.Null(Obj("Room4Trigger"));
        Assert.Contains("layer 2", Do("show Wheel1"));
        Assert.DoesNotContain("mechanical", Turn("1"));
        Assert.Contains("rotation (0.00, -0.00, 0.00)", Do("show Wheel1"));
        Assert.Contains("[anim] Room4Door2: Open", At("Room4Spot", "P4DoorButton2"));
        Assert.DoesNotContain("Room4Door1", At("Room4Spot", "P4DoorButton1"));
    }

    [Fact]
    public void AnArrangementWithOneWheelOutOfPlaceIsNotSolved()
    {
        EnterRoom4();
        // Wheels 1-4 in place, wheel 5 one turn short of its place.
        string turned = Turn("11112233333455");
        Assert.DoesNotContain("puzzleRooms[8]", turned);
        Assert.DoesNotContain("TS_ROOM4", turned);
        Assert.Contains("layer 8", Do("show Wheel4"));
        Assert.NotNull(Obj("Room4Trigger"));
        Assert.DoesNotContain("Room4Door", At("Room4Spot", "P4DoorButton1"));
    }

    [Fact]
    public void ASavedSolvedRoomLoadsSolvedWithItsExitOpenAndItsWheelsDoNotSolveItAgain()
    {
        EnterRoom4();
        Assert.Contains("Achievement unlocked: TS_ROOM4", Turn("111122333334555"));
        At("Room4Spot", "P4DoorButton1");
        string load = SaveAndLoad();
        Assert.Contains("[anim] Room4Door1: Open", load);
        Assert.Null(Obj("Room4Trigger"));
        Assert.True(Obj("Room4Exit").activeSelf);
        Assert.Equal(0, Obj("PuzzleDoor3").layer);
        Assert.DoesNotContain("puzzleRooms[8]", Turn("11112233333455555"));
        Assert.Contains("rotation (0.00, 0.00, 120.00)", Do("show Wheel1"));
        Assert.DoesNotContain("Room4Door", At("Room4Spot", "P4DoorButton2"));
    }
}
