// The main level's rooms 1 (Shurin), 3 (Wilrem), 4 (Ark) and the pressure valves. Their frames
// (RoomFrame: spot, trigger, E button, exit door buttons, exit) are built here; each room's builder
// fills in its pieces. Until then they hold the bare components their callers reach.
using UnityEngine;

public static partial class Scenes
{
    static void MainRoomStubs()
    {
        Transform s1 = RoomFrame(1, out GameObject t1, out GameObject e1);
        Room1(s1, t1, e1);
        Transform s3 = RoomFrame(3, out GameObject t3, out GameObject e3);
        Room3(s3, t3, e3);
        Transform s4 = RoomFrame(4, out GameObject t4, out GameObject e4);
        Room4(s4, t4, e4);
        Valves();
    }

    // Room 1: sliding blocks (PuzzleOneManager, PuzzleOneBlockInfo, PuzzleOneChecker). The holders
    // Space0-8 stand in a 3 by 3 wall (0 1 2 / 3 8 4 / 5 6 7, 0.5 m apart) at z 3.5, just past the room
    // trigger; the blocks Block1-8(Clone) are clicked from Room1BlockSpot, 1.5 m before the wall.
    static void Room1(Transform spot, GameObject trigger, GameObject ebutton)
    {
        PuzzleOneManager m = Build.Add<PuzzleOneManager>("PuzzleOneManager");
        Transform s = Level.Spot("Room1BlockSpot", spot.position.x, 2);
        int[] cell = { 0, 1, 2, 3, 5, 6, 7, 8, 4 };
        m.BlockHolder = new GameObject[9];
        for (int h = 0; h < 9; h++)
        {
            GameObject space = Level.Trigger("Space" + h, s.position.x + (cell[h] % 3 - 1) * 0.5f, 2.1f - cell[h] / 3 * 0.5f, 3.5f, 0.4f);
            space.transform.SetParent(m.transform, true);
            space.AddComponent<PuzzleOneChecker>();
            m.BlockHolder[h] = space;
        }
        m.Blocks = new GameObject[8];
        for (int k = 0; k < 8; k++)
        {
            m.Blocks[k] = Engine.Prefab(() =>
            {
                GameObject b = Level.Trigger("Block" + (k + 1), 0, 0, 0, 0.4f, "Puzzle1Block");
                b.layer = 8;
                b.AddComponent<PuzzleOneBlockInfo>();
                return b;
            });
        }
        m.CanBeMovedTo = m.BlockHolder[8].transform;
        m.roomTrigger = trigger;
        m.Ebutton = ebutton;
    }

    // Room 3: core pieces (Puzzle3Master, PuzzleRoom3Controller).
    static void Room3(Transform spot, GameObject trigger, GameObject ebutton)
    {
        GameObject r = Build.Obj("Puzzle3");
        r.AddComponent<Puzzle3Master>().enabled = false;
        PuzzleRoom3Controller c = r.AddComponent<PuzzleRoom3Controller>();
        c.p3Trigger = trigger;
        c.Ebutton = ebutton;
        c.coreRotate = Build.Obj("CoreRotate", r.transform).transform;
    }

    // Room 4: wheels (Puzzle4Controller, Puzzle4RoomMaster).
    static void Room4(Transform spot, GameObject trigger, GameObject ebutton)
    {
        GameObject r = Build.Obj("Puzzle4");
        r.AddComponent<Puzzle4Controller>().enabled = false;
        Puzzle4RoomMaster m = r.AddComponent<Puzzle4RoomMaster>();
        m.Ebutton = ebutton;
        m.RoomTrigger = trigger;
    }

    // The pressure valves (PressurePuzzle): handle boxes HandleBox1-4, switches SwitchLeft/Mid/Right.
    static void Valves()
    {
        Build.Add<PressurePuzzle>("PressurePuzzle");
    }
}
