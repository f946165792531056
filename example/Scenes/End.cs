// The end (build index 4), built as its scene file would be.
// The player arrives in the elevator at z 0 and faces +z: the puzzle room (its button panels
// within reach of the room's middle, the two wheel banks behind them), the end door at z 13, then
// the trigger volumes the player walks through, each named after what it starts: CloseDoor,
// DestroyRoom, TimeUpdate (beside the monitors), EntrySequence, and PodEnter at the pod.
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Video;
using UnityStandardAssets.Characters.FirstPerson;

public static partial class Scenes
{
    // Each dial's starting turn, so that these presses set every mark on its answer bar:
    // A1 Right; A2 Center; A3 Right Right; B1 Center Left; B2 Left; B3 Center Right Right.
    static readonly Vector3[] DialStart =
    {
        new Vector3(-90, 0, 0), new Vector3(0, 180, 0), new Vector3(180, 0, 0),
        new Vector3(90, 180, 0), new Vector3(90, 0, 0), new Vector3(180, 180, 0),
    };

    static void End()
    {
        Build.Add<EventSystem>("EventSystem");

        GameObject player = Build.Obj("Player");
        player.tag = "Player";
        Build.Box<BoxCollider>(player).size = new Vector3(1, 2, 1);
        player.AddComponent<FirstPersonController>();
        Camera cam = Build.Camera("Main Camera", player.transform, true);
        cam.transform.localPosition = new Vector3(0, 0.8f, 0);
        player.AddComponent<PlayerBehaviorEnd>();
        InteractController interact = player.AddComponent<InteractController>();

        GameObject ui = Build.Obj("InGameUI");
        InGameUiHandler handler = ui.AddComponent<InGameUiHandler>();
        handler.Player = player;
        handler.videos = new VideoPlayer[0];
        handler.optionsPanel = Build.Obj("PausePanel", ui.transform);
        handler.optionsPanel.SetActive(false);
        Text saved = Build.Text("Saved", ui.transform);
        saved.text = "Saved";
        handler.saved = saved.gameObject;
        handler.saved.SetActive(false);
        handler.resumeGame = Build.Button("Resume", handler.optionsPanel.transform, handler.LoadOptionsPanel);
        handler.menuButton = Build.Button("Menu", handler.optionsPanel.transform, handler.ToMainMenu);

        interact.crosshair = Build.Image("Crosshair", ui.transform).gameObject;
        interact.activeCH = Build.Sprite("activeCH");
        interact.inactiveCH = Build.Sprite("inactiveCH");
        interact.interactMask = 1 << 8;
        interact.scanMat = Build.Material("scanMat");
        interact.scanComplete = Build.Texture("scanComplete");
        interact.waitForScan = Build.Texture("waitForScan");

        Audio(8);

        SaveGame save = Build.Add<SaveGame>("SaveLoad");
        save.player = player;
        handler.saveLoad = save.gameObject;
        handler.saveButton = Build.Button("Save", handler.optionsPanel.transform, save.SaveData, handler.SaveTextStarter);
        Build.Add<LoadData>("LoadData").saveLoad = save.gameObject;

        GameObject room = EndPuzzleRoom();
        Monitors(24);
        EndSequence(cam, room);

        string[] triggers = { "CloseDoor", "DestroyRoom", "TimeUpdate", "EntrySequence", "PodEnter" };
        for (int i = 0; i < triggers.Length; i++) Build.Box<BoxCollider>(Build.Obj(triggers[i], null, 0, 0, 16 + 4 * i), true, 2f);
    }

    /// <summary>The elevator, the puzzle room with its button panels and wheel banks, the end door.</summary>
    static GameObject EndPuzzleRoom()
    {
        EndGamePuzzle puzzle = Build.Add<EndGamePuzzle>("EndGamePuzzle");
        GameObject room = Build.Obj("PuzzleRoom");
        BoxCollider floor = Build.Box<BoxCollider>(room);
        floor.size = new Vector3(8, 0.1f, 12);
        floor.center = new Vector3(0, 0, 7);
        puzzle.elevatorDoor = Build.Obj("ElevatorDoor", room.transform, 0, 1, 1.5f);
        puzzle.elevatorDoor.AddComponent<Animator>();

        // ButtonsA1-3 above ButtonsB1-3, each Left, Center, Right, clickable (layer 8) from the room's middle
        var buttons = new System.Collections.Generic.List<GameObject>();
        for (int i = 0; i < 6; i++)
        {
            GameObject panel = Build.Obj("Buttons" + (i < 3 ? "A" : "B") + (i % 3 + 1), room.transform, i % 3 - 1, i < 3 ? 1.3f : 0.7f, 8.5f);
            string[] names = { "Left", "Center", "Right" };
            for (int b = 0; b < 3; b++)
            {
                GameObject button = Build.Obj(names[b], panel.transform, 0.3f * (b - 1));
                Build.Box<BoxCollider>(button, false, 0.15f);
                button.layer = 8;
                button.tag = "EndButton";
                buttons.Add(button);
            }
        }
        puzzle.buttons = buttons.ToArray();

        // Wheel banks A (high) and B (low): each wheel a frame and a dial turning on one pivot; the
        // dial carries marks 1-4 on its top, front, bottom and back, and the bank's answer bars
        // 1-4 lie across all three wheels at those places, so a mark meets its bar once its dial is
        // turned back to rest. wheelParts: A3, A2, A1, B1, B2, B3 (frame, dial) as MoveWheel indexes them.
        Vector3[] faces = { new Vector3(0, 0.4f, 0), new Vector3(0, 0, -0.4f), new Vector3(0, -0.4f, 0), new Vector3(0, 0, 0.4f) };
        puzzle.wheelParts = new GameObject[12];
        var slots = new Transform[2, 4, 3];
        for (int bank = 0; bank < 2; bank++)
        {
            string side = bank == 0 ? "A" : "B";
            Transform wheels = Build.Obj("Wheels" + side, room.transform, 0, bank == 0 ? 2.5f : 1f, 11).transform;
            var answers = new Transform[4];
            for (int n = 0; n < 4; n++)
            {
                answers[n] = Build.Obj(side + "Answer" + (n + 1), wheels, faces[n].x, faces[n].y, faces[n].z).transform;
                Build.Box<BoxCollider>(answers[n].gameObject).size = new Vector3(3, 0.2f, 0.2f);
            }
            if (bank == 0) puzzle.AAnswers = answers; else puzzle.BAnswers = answers;
            for (int w = 0; w < 3; w++)
            {
                int wheel = bank * 3 + w, part = bank == 0 ? 4 - 2 * w : 6 + 2 * w;
                GameObject frame = Build.Obj("Frame" + side + (w + 1), wheels, w - 1);
                GameObject dial = Build.Obj("Dial" + side + (w + 1), wheels, w - 1);
                dial.transform.localRotation = Quaternion.Euler(DialStart[wheel]);
                frame.transform.localRotation = Quaternion.Euler(0, DialStart[wheel].y, 0);
                puzzle.wheelParts[part] = frame;
                puzzle.wheelParts[part + 1] = dial;
                for (int n = 0; n < 4; n++)
                {
                    GameObject mark = Build.Obj("Mark" + (n + 1), dial.transform, faces[n].x, faces[n].y, faces[n].z);
                    Build.Box<BoxCollider>(mark, false, 0.2f);
                    slots[bank, n, w] = mark.transform;
                }
            }
        }
        puzzle.ASlot1Answers = Slots(slots, 0, 0);
        puzzle.ASlot2Answers = Slots(slots, 0, 1);
        puzzle.ASlot3Answers = Slots(slots, 0, 2);
        puzzle.ASlot4Answers = Slots(slots, 0, 3);
        puzzle.BSlot1Answers = Slots(slots, 1, 0);
        puzzle.BSlot2Answers = Slots(slots, 1, 1);
        puzzle.BSlot3Answers = Slots(slots, 1, 2);
        puzzle.BSlot4Answers = Slots(slots, 1, 3);

        // the door model is in centimetres: its 281.5 local units are 2.8 m
        Transform doorFrame = Build.Obj("EndDoorFrame", null, 0, 0, 13).transform;
        doorFrame.localScale = new Vector3(0.01f, 0.01f, 0.01f);
        puzzle.endDoor = Build.Obj("EndDoor", doorFrame, 0, 150);
        return room;
    }

    static Transform[] Slots(Transform[,,] slots, int bank, int n)
    {
        return new[] { slots[bank, n, 0], slots[bank, n, 1], slots[bank, n, 2] };
    }

    /// <summary>The monitors showing the run's statistics, beside the TimeUpdate trigger.</summary>
    static void Monitors(float z)
    {
        EndMonitors monitors = Build.Add<EndMonitors>("EndMonitors", null, 3, 1.5f, z);
        monitors.uiParts = new GameObject[8];
        monitors.uiParts[0] = Build.Image("RedBlink", monitors.transform).gameObject;
        monitors.uiParts[1] = Build.Image("RedMove", monitors.transform).gameObject;
        string[] stats = { "Time", "Recharges", "BioReads", "Seen", "Proximity", "Placebo" };
        for (int i = 0; i < stats.Length; i++) monitors.uiParts[i + 2] = Build.Text(stats[i], monitors.transform).gameObject;
    }

    /// <summary>The chamber: the sedated monster and its machine, the pod, its ride and chute, the voices, the fade.</summary>
    static void EndSequence(Camera cam, GameObject room)
    {
        EndGameSeq seq = Build.Add<EndGameSeq>("EndGameSeq");
        seq.mainCam = cam;
        seq.puzzleRoom = room;
        seq.monster = Build.Obj("Monster", null, 0, 0, 40);
        seq.monster.AddComponent<Animator>();
        seq.headBone = Build.Obj("HeadBone", seq.monster.transform, 0, 2);
        seq.endMonstersound = Build.Source("MonsterSound", seq.monster.transform);
        seq.monsterMachine = Build.Obj("MonsterMachine", null, 0, 0, 40);
        seq.monsterMachine.AddComponent<Animator>();
        seq.pod = Build.Obj("Pod", null, 0, 0, 34);
        seq.pod.AddComponent<Animator>();
        seq.podMachine = Build.Obj("PodMachine", seq.pod.transform, 0, 2);
        seq.podMachine.AddComponent<Animator>();
        GameObject ride = Build.Obj("PodRide", seq.pod.transform);
        ride.AddComponent<Animator>();
        seq.camHelper = Build.Obj("CamHelper", ride.transform, 0, 1.6f);
        seq.chuteDoors = Build.Obj("ChuteDoors", null, 0, -1, 34);
        seq.chuteDoors.AddComponent<Animator>();
        seq.endWall = Build.Obj("EndWall", null, 0, 1.5f, 38);
        seq.sources = new[] { Build.Source("PA", seq.transform), Build.Source("PodVoice", seq.transform), Build.Source("PodHum", seq.transform, "hum") };
        seq.clips = Build.Clips("clips", 15);
        seq.black = Build.Image("Black", seq.transform);
        seq.black.color = new Color(0, 0, 0, 0);
        seq.cc = Build.Text("CC", seq.transform);
    }
}
