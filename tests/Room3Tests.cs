// Jobs 23 and 4 for room 3 (Wilrem): the core's pieces slid by their movers, the core turned by
// RotateWhole until every piece sits in its taker; a save after solving keeps the room solved.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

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

    /// <summary>Walks to the spot and clicks each name in turn, waiting after each (a piece moves for a second).</summary>
    string Click(string spot, float wait, params string[] names)
    {
        return Do(new[] { "walk " + spot }.Concat(names.SelectMany(n => new[] { "click " + n, "wait " + wait })).ToArray());
    }

    static float X(string piece) { return Mathf.Round(Obj(piece).transform.localPosition.x * 100) / 100; }

    [Fact]
    public void PiecesSlidIntoPlaceAndTheCoreTurnedSolveTheRoomAndASaveKeepsItSolved()
    {
        EnterRoom3();
        Click("Room3Spot", 1.1f, "Piece1/MoverButtonL", "Piece1/MoverButtonL", "Piece1/MoverButtonL", "Piece2/MoverButtonR", "Piece3/MoverButtonR");
        Assert.Equal(new[] { -2f, 0f, 2f }, new[] { X("Piece1"), X("Piece2"), X("Piece3") });
        Assert.DoesNotContain("Room3Door1", Click("Room3Spot", 0.6f, "P3DoorButton1"));
        Assert.Contains("[anim] CoreLever: Push", Do("click RotateWhole", "wait 4"));
        Assert.False(DataManager.Ins.PuzzleRoom3Complete);
        string solved = Do("wait 3");
        Assert.Contains("Achievement unlocked: TS_ROOM3", solved);
        Assert.True(DataManager.Ins.PuzzleRoom3Complete && !Get<Puzzle3Master>("Puzzle3").enabled && !Puzzle3Master.Ins._rotateCore);
        Assert.Null(Obj("Room3Trigger"));
        Assert.Equal(2, Obj("Piece1").layer);
        Assert.Contains("[anim] Room3Door1: Open", Click("Room3Spot", 0.6f, "P3DoorButton1"));
        Assert.DoesNotContain("Room3Door2", Click("Room3Spot", 0.6f, "P3DoorButton2"));

        string load = SaveAndLoad();
        Assert.Contains("[anim] Room3Door1: Open", load);
        Assert.True(DataManager.Ins.PuzzleRoom3Complete && Obj("Room3Exit").activeInHierarchy && Obj("Room3Trigger") == null);
        string after = Click("Room3Spot", 0.6f, "RotateWhole", "Piece3/MoverButtonR") + Do("wait 13");
        Assert.Contains("[sound] Audio0: generic[0]", after);
        Assert.DoesNotContain("puzzleRooms[8]", after);
        Assert.Equal(0f, X("Piece3"));
    }

    [Fact]
    public void CoreTurnedWithOnePieceOutOfPlaceNeverSolves()
    {
        EnterRoom3();
        Click("Room3Spot", 1.1f, "Piece2/MoverButtonL", "Piece1/MoverButtonL", "Piece1/MoverButtonL", "Piece2/MoverButtonR");
        Assert.Equal(0f, X("Piece2"));
        Assert.Contains("[anim] CoreLever: Push", Do("click RotateWhole", "wait 13"));
        Assert.True(Puzzle3Master.Ins._rotateCore);
        Assert.False(DataManager.Ins.PuzzleRoom3Complete);
        Assert.DoesNotContain("Room3Door1", Click("Room3Spot", 0.6f, "P3DoorButton1"));
        Do("click RotateWhole", "wait 1");
        Assert.False(Puzzle3Master.Ins._rotateCore);
        Assert.NotNull(Obj("Room3Trigger"));
    }
}
