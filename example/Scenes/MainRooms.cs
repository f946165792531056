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

    // Room 1: sliding blocks (PuzzleOneManager, PuzzleOneBlockInfo, PuzzleOneChecker).
    static void Room1(Transform spot, GameObject trigger, GameObject ebutton)
    {
        Build.Add<PuzzleOneManager>("PuzzleOneManager").enabled = false;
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
