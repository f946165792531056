// Room 3 (Wilrem): the core's pieces slid and turned by their movers, the core turned by
// RotateWhole until every piece sits in its taker; a save after solving keeps the room solved.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test enters room 3 through the door puzzle and checks the room only through clicked
/// objects, the recorded event text and the game's flags.
/// </summary>
public class Room3Tests : MainPlay
{
    /// <summary>A new game, the door puzzle solved, room 3 chosen and entered.</summary>
    void EnterRoom3()
    {
        NewGame();
        DoorPuzzle();
        At("DoorPuzzleSpot", "PuzzleDoor2");
        Do("walk Room3Spot");
    }

    /// <summary>
    /// Rounds the local x position to two decimals so that small float drift from a slide still
    /// compares exactly, e.g. -1.9996 becomes Round(-199.96) / 100 = -2.
    /// </summary>
    static float X(string piece) { return Mathf.Round(Obj(piece).transform.localPosition.x * 100) / 100; }

    [Fact]
    public void PiecesSlidIntoPlaceAndTheCoreTurnedSolveTheRoomAndASaveKeepsItSolved()
    {
        EnterRoom3();
        // Piece1 gets three left slides, Piece2 one right, and Piece3 one right and then one up;
        // the next assertion expects them at x -2, 0 and 2.
        At(1.1f, "Room3Spot", "Piece1/MoverButtonL", "Piece1/MoverButtonL", "Piece1/MoverButtonL", "Piece2/MoverButtonR", "Piece3/MoverButtonR", "Piece3/MoverButtonUp");
        Assert.Equal(new[] { -2f, 0f, 2f }, new[] { X("Piece1"), X("Piece2"), X("Piece3") });
        // With the pieces placed but the core not yet turned, the exit button opens no door.
        Assert.DoesNotContain("Room3Door1", At("Room3Spot", "P3DoorButton1"));
        Assert.Contains("[anim] CoreLever: Push", Do("click RotateWhole", "wait 4"));
        // The lever push shows within the first 4 s, but the room only counts as complete during
        // the following 3 s, at the end of the core's turn.
        Assert.False(DataManager.Ins.PuzzleRoom3Complete);
        string solved = Do("wait 3");
        Assert.Contains("Achievement unlocked: TS_ROOM3", solved);
        Assert.True(DataManager.Ins.PuzzleRoom3Complete && !Get<Puzzle3Master>("Puzzle3").enabled && !Puzzle3Master.Ins._rotateCore);
        Assert.Null(Obj("Room3Trigger"));
        // Layer 2 is Unity's built-in Ignore Raycast layer, so the solved pieces stop taking
        // clicks.
        Assert.Equal(2, Obj("Piece1").layer);
        Assert.Contains("[anim] Room3Door1: Open", At("Room3Spot", "P3DoorButton1"));
        // Once the first exit has opened, the second button opens nothing.
        Assert.DoesNotContain("Room3Door2", At("Room3Spot", "P3DoorButton2"));

        string load = SaveAndLoad();
        Assert.Contains("[anim] Room3Door1: Open", load);
        Assert.True(DataManager.Ins.PuzzleRoom3Complete && Obj("Room3Exit").activeInHierarchy && Obj("Room3Trigger") == null);
        // After the load, the lever and a mover still play the generic sound, but no solve sound
        // follows.
        string after = At("Room3Spot", "RotateWhole", "Piece3/MoverButtonR") + Do("wait 13");
        Assert.Contains("[sound] Audio0: generic[0]", after);
        Assert.DoesNotContain("puzzleRooms[8]", after);
        Assert.Equal(0f, X("Piece3"));
    }

    [Fact]
    public void CoreTurnedWithOnePieceOutOfPlaceNeverSolves()
    {
        EnterRoom3();
        // Piece2 goes left and back right to its start x of 0, while Piece1 gets only two of its
        // three left slides, so it is one slide out of place.
        At(1.1f, "Room3Spot", "Piece2/MoverButtonL", "Piece1/MoverButtonL", "Piece1/MoverButtonL", "Piece2/MoverButtonR");
        Assert.Equal(0f, X("Piece2"));
        Assert.Contains("[anim] CoreLever: Push", Do("click RotateWhole", "wait 13"));
        // Unlike the solved run, the core is still turning 13 s after the push.
        Assert.True(Puzzle3Master.Ins._rotateCore);
        Assert.False(DataManager.Ins.PuzzleRoom3Complete);
        Assert.DoesNotContain("Room3Door1", At("Room3Spot", "P3DoorButton1"));
        // A second click on the lever stops the turning core.
        Do("click RotateWhole", "wait 1");
        Assert.False(Puzzle3Master.Ins._rotateCore);
        Assert.NotNull(Obj("Room3Trigger"));
    }
}
