// Room 1 (Shurin): the sliding blocks solved by clicks, read off the wall as a player reads
// it, and left by a chosen exit door; a block that cannot move stays. A save after
// solving keeps the room solved and its exit open.
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class Room1Tests : MainPlay
{
    const string Solved = "123405678";

    /// <summary>A new game, the door puzzle, room 1 chosen and entered, the player before the wall of blocks.</summary>
    void Enter()
    {
        NewGame();
        DoorPuzzle();
        At("DoorPuzzleSpot", "PuzzleDoor0");
        Do("walk Room1Spot", "walk Room1BlockSpot", "wait 0.5");
    }

    /// <summary>The wall as seen: the block in each cell, row by row from the top left, 0 where it is free.</summary>
    static string Wall()
    {
        char[] g = "000000000".ToCharArray();
        for (int k = 1; k <= 8; k++)
        {
            Vector3 p = Obj("Block" + k + "(Clone)").transform.position;
            g[Mathf.RoundToInt((2.1f - p.y) / 0.5f) * 3 + Mathf.RoundToInt((p.x - 29.5f) / 0.5f)] = (char)('0' + k);
        }
        return new string(g);
    }

    static bool Next(int a, int b) { return Mathf.Abs(a / 3 - b / 3) + Mathf.Abs(a % 3 - b % 3) == 1; }

    /// <summary>The blocks to click in turn, by a breadth-first search from the wall to the solved one.</summary>
    static List<char> Moves(string start)
    {
        var prev = new Dictionary<string, (string from, char block)> { [start] = (null, ' ') };
        var queue = new Queue<string>(new[] { start });
        while (!prev.ContainsKey(Solved))
        {
            string s = queue.Dequeue();
            int free = s.IndexOf('0');
            for (int n = 0; n < 9; n++)
            {
                if (!Next(free, n)) continue;
                char[] t = s.ToCharArray();
                t[free] = s[n];
                t[n] = '0';
                string next = new string(t);
                if (!prev.ContainsKey(next)) { prev[next] = (s, s[n]); queue.Enqueue(next); }
            }
        }
        var moves = new List<char>();
        for (string s = Solved; prev[s].from != null; s = prev[s].from) moves.Insert(0, prev[s].block);
        return moves;
    }

    [Fact]
    public void BlocksSlidIntoPlaceByClicksFinishTheRoomAndASaveKeepsItSolved()
    {
        Enter();
        string wall = Wall();
        Assert.NotEqual(Solved, wall);
        string all = "";
        foreach (char b in Moves(wall))
        {
            string o = Do("click Block" + b + "(Clone)", "wait 0.6");
            Assert.Contains("[sound] Audio4: generic[1]", o);
            all += o;
        }
        Assert.Equal(Solved, Wall());
        Assert.Contains("[sound] Audio10: puzzleRooms[8]", all);
        Assert.Contains("Achievement unlocked: TS_ROOM1", all);
        Assert.Equal("Shurin", DataManager.Ins.puzzleComp[0]);
        Assert.True(DataManager.Ins.PuzzleRoom1Complete && !DoorControllerPuzzle.Ins.DoorLock && !PlayerBehavior.Ins.inPuzzleRoom);
        Assert.Null(Obj("Room1Trigger"));
        Assert.Equal(2, Obj("Block1(Clone)").layer);
        Assert.DoesNotContain("generic[1]", Do("click Block1(Clone)", "wait 0.6"));
        Assert.Contains("[anim] Room1Door2: Open", At("Room1Spot", "P1DoorButton2"));
        Assert.DoesNotContain("Room1Door1", At("Room1Spot", "P1DoorButton1"));

        string load = SaveAndLoad() + Do("wait 1");
        Assert.Contains("[anim] Room1Door2: Open", load);
        Assert.DoesNotContain("puzzleRooms[8]", load);
        Assert.True(DataManager.Ins.PuzzleRoom1Complete && Obj("Room1Exit").activeSelf);
        Assert.Null(Obj("Room1Trigger"));
    }

    [Fact]
    public void ABlockThatCannotMoveStaysWhereItIs()
    {
        Enter();
        string wall = Wall();
        int free = wall.IndexOf('0');
        int far = 0, near = 0;
        for (int c = 8; c >= 0; c--)
        {
            if (Next(c, free)) near = c;
            else if (c != free) far = c;
        }
        Assert.DoesNotContain("[sound]", Do("click Block" + wall[far] + "(Clone)", "wait 0.6"));
        Assert.Equal(wall, Wall());
        Assert.Contains("[sound] Audio4: generic[1]", Do("click Block" + wall[near] + "(Clone)", "wait 0.6"));
        Assert.Equal(wall[near], Wall()[free]);
    }
}
