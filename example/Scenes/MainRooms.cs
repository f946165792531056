// The main level's rooms 1 (Shurin), 3 (Wilrem), 4 (Ark) and the pressure valves. Each room gets its
// frame (RoomFrame: spot, trigger, E button, exit door buttons, exit), then its builder below lays out
// its pieces.
using UnityEngine;

public static partial class Scenes
{
    static void MainRooms()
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

    // Room 3: core pieces (Puzzle3Master, PuzzleRoom3Controller). The core lies left of the spot, its
    // axis (local x) along the room (+z). Each piece stands on the axis with its box out at the radius,
    // so a turn carries the box round the core; its movers (MoverButtonL, Down, Up, R) lie along the box.
    // Pieces 1-3 start at x 2, -2 and 0 between the end plates (the detectors) at -2.7 and 2.7, their
    // boxes on the side facing the spot at 60 degrees below, level and level. The takers lie on the far
    // side at 60 degrees below, level and 60 degrees above, turned half a turn: with the pieces at x -2,
    // 0 and 2 and piece 3 turned up once, the core turned half a turn puts every box in its taker.
    // RotateWhole stands right of the spot on CoreLever (its animator).
    static void Room3(Transform spot, GameObject trigger, GameObject ebutton)
    {
        GameObject r = Build.Obj("Puzzle3", null, spot.position.x - 1.4f, 1.3f, 0);
        r.transform.rotation = Quaternion.Euler(0, -90, 0);
        Puzzle3Master m = r.AddComponent<Puzzle3Master>();
        PuzzleRoom3Controller c = r.AddComponent<PuzzleRoom3Controller>();
        c.p3Trigger = trigger;
        c.Ebutton = ebutton;
        c.coreRotate = m.coreRotate = Build.Obj("CoreRotate", r.transform).transform;
        float[] angle = { -60, 0, 60 }, start = { 2, -2, 0 }, goal = { -2, 0, 2 }, turned = { -60, 0, 0 };
        string[] movers = { "MoverButtonL", "MoverButtonDown", "MoverButtonUp", "MoverButtonR" };
        m.Takers = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            GameObject p = Room3Part("Piece" + (i + 1), m.coreRotate, start[i], turned[i], 0.5f, false, new Vector3(1.2f, 0.3f, 0.3f));
            for (int k = 0; k < 4; k++)
            {
                GameObject b = Build.Obj(movers[k], p.transform, -0.45f + 0.3f * k, 0, -0.7f);
                b.tag = "InteractSwitch";
                b.layer = 8;
                Build.Box<BoxCollider>(b, false, 0.1f);
            }
            m.Takers[i] = Room3Part("Taker" + (i + 1), r.transform, goal[i], angle[i] + 180, 0.5f, true, new Vector3(0.2f, 0.2f, 0.2f));
        }
        m.leftDetect = new[] { Room3Part("LeftDetect", r.transform, -2.7f, 0, 0, true, new Vector3(0.4f, 2, 2)) };
        m.rightDetect = new[] { Room3Part("RightDetect", r.transform, 2.7f, 0, 0, true, new Vector3(0.4f, 2, 2)) };
        GameObject lever = Level.Anim("CoreLever", spot.position.x + 0.4f, spot.position.y + 0.6f, spot.position.z + 1.5f);
        Level.Hit("RotateWhole", spot, 0.4f, 1.5f, "InteractSwitch").transform.SetParent(lever.transform, true);
    }

    /// <summary>A part of room 3 at x on the core's axis, turned by the angle (0 faces the spot), its box radius out from the axis.</summary>
    static GameObject Room3Part(string name, Transform parent, float x, float angle, float radius, bool trigger, Vector3 size)
    {
        GameObject go = Build.Obj(name, parent, x);
        go.transform.localRotation = Quaternion.Euler(angle, 0, 0);
        BoxCollider box = Build.Box<BoxCollider>(go, trigger);
        box.size = size;
        box.center = new Vector3(0, 0, -radius);
        return go;
    }

    // Room 4: wheels (Puzzle4Controller, Puzzle4RoomMaster).
    static void Room4(Transform spot, GameObject trigger, GameObject ebutton)
    {
        GameObject r = Build.Obj("Puzzle4");
        r.AddComponent<Puzzle4Controller>();
        Puzzle4RoomMaster m = r.AddComponent<Puzzle4RoomMaster>();
        m.Ebutton = ebutton;
        m.RoomTrigger = trigger;
        // The five wheels in a row ahead of the spot, clicked as switches by name (no animator: their case plays none).
        GameObject[] w = Level.Row("Wheel", 1, 5, spot, "InteractSwitch");
        m.Wheel1 = w[0]; m.Wheel2 = w[1]; m.Wheel3 = w[2]; m.Wheel4 = w[3]; m.Wheel5 = w[4];
    }

    // The pressure valves (PressurePuzzle): handle boxes HandleBox1-4 ahead of ValveSpot, each with its
    // valve wheel (Valve1-4) inside; the switches SwitchLeft/Mid/Right behind it; the gauge light and
    // the pressure door. The clicked objects are Untagged: InteractController.Activate reaches them by name.
    static void Valves()
    {
        Transform s = Level.Spot("ValveSpot", 100, 20);
        PressurePuzzle p = Build.Add<PressurePuzzle>("PressurePuzzle");
        GameObject[] boxes = Level.Row("HandleBox", 1, 4, s, "Untagged");
        p.valves = new GameObject[4];
        for (int i = 0; i < 4; i++) p.valves[i] = Build.Obj("Valve" + (i + 1), boxes[i].transform, 0, 0, 0);
        p.switches = new[] { Level.Hit("SwitchLeft", s, -0.4f, -1.5f), Level.Hit("SwitchMid", s, 0, -1.5f), Level.Hit("SwitchRight", s, 0.4f, -1.5f) };
        p.pressureLight = Build.Obj("PressureLight", null, 100, 2.5f, 22).AddComponent<Light>();
        p.pressureLight.color = Color.red;
        p.door = Level.Anim("PressureDoor", 100, 1.5f, 24);
    }
}
