// The tutorial (build index 2), built as its scene file would be. Layout (metres, y up): the
// transport at z -8, the bio-link pod at z 0, the uplink room, the entry door at z 6.5, the puzzle
// room (medium sliders on the left wall, hard sliders on the right, the elevator panel and hall
// door ahead, the box, tunnel and secret door), the hall and the elevator from z 17. Interactables
// are on layer 8; the places named ...Spot are where a player stands to reach them (within 3 m).
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Video;
using UnityStandardAssets.Characters.FirstPerson;

public static partial class Scenes
{
    static void Tutorial()
    {
        const int interact = 8;

        GameObject Part(string name, Transform parent, float x, float y, float z, float sx, float sy, float sz)
        {
            GameObject go = Build.Obj(name, parent, x, y, z);
            go.transform.localScale = new Vector3(sx, sy, sz);
            return go;
        }
        GameObject Solid(string name, Transform parent, float x, float y, float z, float sx, float sy, float sz, bool trigger = false)
        {
            GameObject go = Part(name, parent, x, y, z, sx, sy, sz);
            Build.Box<BoxCollider>(go, trigger);
            return go;
        }
        GameObject Switch(string name, Transform parent, float x, float y, float z, float sx, float sy, float sz, int layer)
        {
            GameObject go = Solid(name, parent, x, y, z, sx, sy, sz);
            go.tag = "InteractSwitch";
            go.layer = layer;
            return go;
        }
        Material Display(string name, float x, float y, float z, Material m)
        {
            Part(name, null, x, y, z, 0.5f, 0.4f, 0.05f).AddComponent<MeshRenderer>().material = m;
            return m;
        }
        Image Hint(string name, Transform parent, string field)
        {
            Image i = Build.Image(name, parent);
            i.sprite = Build.Sprite(field);
            i.color = new Color(1, 1, 1, 0);
            return i;
        }

        // Managers of the scene
        Build.Add<EventSystem>("EventSystem");
        Build.Add<Tweener>("Tweener");
        Build.Add<WorldAnimController>("WorldAnimController");
        Build.Add<TutorialSaveSystem>("TutorialSaveSystem");
        TutorialManager tm = Build.Add<TutorialManager>("TutorialManager");
        TutorialPuzzleManager pm = Build.Add<TutorialPuzzleManager>("TutorialPuzzleManager");

        // The player: body, controller, camera, camera sequencer and the helper the shots end on
        GameObject player = Build.Obj("Player", null, 0, 1, -8);
        player.tag = "Player";
        BoxCollider body = Build.Add<BoxCollider>(player);
        body.size = new Vector3(0.6f, 1.8f, 0.6f);
        Build.Add<FirstPersonController>(player);
        Build.Add<PlayerBehaviorTut>(player);
        InteractControllerTut ic = Build.Add<InteractControllerTut>(player);
        AudioReverbZone zone = Build.Add<AudioReverbZone>(player);
        Camera cam = PostCamera("Main Camera", player.transform, true, ProfileGame);
        cam.transform.localPosition = new Vector3(0, 0.7f, 0);
        GameObject sequencer = Build.Obj("CamSequencer", player.transform);
        sequencer.AddComponent<Animator>();
        GameObject camHelper = Build.Obj("CamHelper", sequencer.transform, 0, 0.7f, 0);

        // Audio: eleven sources, the clip libraries the tutorial indexes
        AudioManager audio = Audio(11);
        audio.PlayerZone = zone;

        // UI: the HUD (crosshair), hints, captions, the pause panel
        GameObject hud = Build.Obj("HUD");
        Image crosshair = Build.Image("Crosshair", hud.transform);
        ic.crosshair = crosshair.gameObject;
        ic.activeCH = Build.Sprite("activeCH");
        ic.inactiveCH = Build.Sprite("inactiveCH");
        ic.interactMask = 1 << interact;
        ic.uiMask = 1 << 5;
        GameObject hints = Build.Obj("TutorialHints");
        tm.movement = Hint("MovementHint", hints.transform, "movement");
        tm.crouch = Hint("CrouchHint", hints.transform, "crouch");
        tm.interact = Hint("InteractHint", hints.transform, "interact");
        tm.skip = Hint("SkipHint", hints.transform, "skip");
        tm.cc = Build.Text("Captions", Build.Obj("CaptionCanvas").transform);

        InGameUiHandler ui = Build.Add<InGameUiHandler>("InGameUI");
        ui.Player = player;
        ui.videos = new VideoPlayer[0];
        ui.optionsPanel = Build.Obj("PauseMenu", ui.transform);
        ui.optionsPanel.SetActive(false);
        ui.resumeGame = Build.Button("Resume", ui.optionsPanel.transform, ui.LoadOptionsPanel);
        ui.saveButton = Build.Button("Save", ui.optionsPanel.transform);
        ui.saveButton.interactable = false;
        ui.menuButton = Build.Button("MainMenu", ui.optionsPanel.transform, ui.ToMainMenu);
        Build.Button("SkipTutorial", ui.optionsPanel.transform, ic.levelJump);

        // The transport and the intro shots
        tm.mainCam = cam;
        tm.UI = hud;
        tm.Player = player;
        tm.CamHelper = camHelper;
        tm.CamSequencer = sequencer;
        tm.wipe = Build.Obj("Wipe", camHelper.transform);
        tm.ship = Build.Obj("TransportShip", null, 0, 0, -9);
        tm.ship.AddComponent<Animator>();
        tm.shipFly = Build.Obj("ShipFly", null, 20, 10, -30);
        tm.shipFly.AddComponent<Animator>();
        tm.shipFlylChild = Build.Obj("ShipFlyChild", tm.shipFly.transform).transform;
        tm.shot1 = Build.Obj("Shot1", null, 10, 2, -15);
        tm.shot2 = Build.Obj("Shot2", null, -8, 2, -12);
        tm.CamMount1 = Build.Obj("CamMount1", null, 12, 4, -18).transform;
        tm.CamMount1.LookAt(tm.ship.transform.position);
        tm.CamMount2 = Build.Obj("CamMount2", null, -6, 2, -12).transform;
        tm.CamMount2.LookAt(tm.ship.transform.position);
        tm.airLock = Build.Add<Light>("AirlockLight", null, 0, 3, -4);
        tm.allBound = Build.Obj("AllBound", null, 1.5f, 2, -2);
        tm.allBound.AddComponent<Animator>();

        // The bio-link pod: doors, blockers, the trigger, the collar sequence
        tm.podDoor1 = Build.Obj("PodDoorEntry", null, 0, 1, -1);
        tm.podDoor1.AddComponent<Animator>();
        tm.podDoor2 = Build.Obj("PodDoorExit", null, 0, 1, 1);
        tm.podDoor2.AddComponent<Animator>();
        tm.podEntryBlocker = Solid("PodEntryBlocker", null, 0, 1, -1.4f, 1.2f, 2, 0.2f);
        tm.podExitBlocker = Solid("PodExitBlocker", null, 0, 1, 1.4f, 1.2f, 2, 0.2f);
        tm.podTrigger = Solid("PodTrigger", null, 0, 1, 0, 1.2f, 2, 1.2f, true);
        tm.PodSequence = Build.Obj("PodSequence", null, 0, 1, 0);
        tm.PodSequence.AddComponent<Animator>();
        tm.PodSeqHolder = Build.Obj("PodSeqHolder", null, 0, 1, 0).transform;

        // The uplink room: its trigger past the pod, the terminal, the entry door
        Solid("PodExitTrigger", null, 0, 1, 3, 2, 2, 1, true);
        tm.healthChecker = Solid("UplinkTerminal", null, 1, 1.3f, 4.5f, 0.6f, 0.6f, 0.2f);
        Build.Add<AudioSource>(tm.healthChecker).clip = Build.Clip("uplink");
        tm.scanMat = Build.Material("scanMat");
        Build.Add<MeshRenderer>(tm.healthChecker).material = tm.scanMat;
        tm.scanComplete = Build.Texture("scanComplete");
        tm.scanReady = Build.Texture("scanReady");
        tm.waiting = Build.Texture("waiting");
        tm.entryDoor = Solid("EntryDoor", null, 0, 1.25f, 6.5f, 2, 2.5f, 0.2f).transform;

        // The puzzle room: the elevator panel and hall door ahead
        Solid("PuzzleRoomTrigger", null, 0, 1, 8.5f, 2, 2, 1, true);
        Build.Obj("ElevatorPanelSpot", null, 0, 1, 14);
        pm.elevatorOn = Switch("PuzzlesOn", null, -0.8f, 1.2f, 15, 0.3f, 0.3f, 0.1f, interact);
        pm.ElevPanel = Build.Material("ElevPanel");
        Build.Add<MeshRenderer>(pm.elevatorOn).material = pm.ElevPanel;
        pm.elevatorTermScreen = Display("ElevatorTerminal", 0.8f, 1.4f, 15, Build.Material("elevatorTermScreen"));
        pm.ElevatorHallDoor = Switch("TS_TUT_HallEntryDoor", null, 0, 1.25f, 16, 1.6f, 2.5f, 0.2f, 0);
        pm.puzzleScreenTextures = new[] { Build.Texture("puzzleScreenTextures[0]"), Build.Texture("puzzleScreenTextures[1]"),
            Build.Texture("puzzleScreenTextures[2]"), Build.Texture("puzzleScreenTextures[3]") };
        pm.elevatorTermTextures = new[] { Build.Texture("elevatorTermTextures[0]"), Build.Texture("elevatorTermTextures[1]"),
            Build.Texture("elevatorTermTextures[2]") };

        // Medium sliders (six, left wall) with their LEDs, the small door and the data switch behind it
        Build.Obj("MediumSpot", null, -3, 1, 11);
        pm.puzzleMed = new GameObject[6];
        pm.LED = new Material[6];
        for (int i = 0; i < 6; i++)
        {
            GameObject slot = Build.Obj("ThinSlider" + (i + 1), null, -4.5f, 1.5f, 9.75f + 0.5f * i);
            pm.puzzleMed[i] = Switch("TS_TUT_ThinSlider", slot.transform, 0, 0, 0, 0.1f, 0.6f, 0.1f, 0);
            Display("LED" + (i + 1), -4.6f, 2.3f, 9.75f + 0.5f * i, pm.LED[i] = Build.Material("LED[" + i + "]"));
        }
        pm.accessDoor1 = Solid("SmallAccessDoor", null, -4.5f, 0.5f, 12.75f, 0.1f, 0.6f, 0.4f);
        pm.accessDoor1.AddComponent<Animator>();

        // Hard sliders (eight, right wall) with their four monitors
        Build.Obj("HardSpot", null, 3, 1, 11);
        pm.puzzleHard = new GameObject[8];
        for (int i = 0; i < 8; i++)
        {
            GameObject slot = Build.Obj("HardSlider" + (i + 1), null, 4.5f, 1.2f, 9.25f + 0.5f * i);
            pm.puzzleHard[i] = Switch("HardPuzzleSlider", slot.transform, 0, 0, 0, 0.1f, 0.6f, 0.1f, 0);
        }
        pm.puzzleScreenMats = new Material[4];
        for (int i = 0; i < 4; i++) Display("Monitor" + (i + 1), 4.6f, 2.6f, 9.5f + i, pm.puzzleScreenMats[i] = Build.Material("puzzleScreenMats[" + i + "]"));

        // The tunnel behind the tunnel door, its access door; the box and its door
        pm.tunnelDoor = Solid("TunnelDoor", null, 4, 0.6f, 14, 1, 1.2f, 0.1f);
        Build.Obj("TunnelSpot", null, 4, 1, 16);
        pm.accessDoor3 = Switch("TS_TUT_TunnelAccessDoor", null, 4, 0.4f, 17.5f, 0.5f, 0.5f, 0.05f, interact);
        pm.accessDoor2 = Build.Obj("BoxAccess", null, -4, 0.5f, 15);
        pm.accessDoor2.AddComponent<Animator>();
        Switch("BoxAccessDoor", pm.accessDoor2.transform, 0, 0, 0, 0.05f, 0.5f, 0.5f, interact).GetComponent<Collider>().enabled = false;
        Build.Obj("BoxSpot", null, -2.5f, 1, 15);

        // The three data switches: in the box, in the tunnel, behind the small door
        pm.dataSwitches = new GameObject[3];
        float[,] at = { { -4.2f, 0.5f, 15 }, { 4, 0.4f, 17.7f }, { -4.7f, 0.5f, 12.75f } };
        for (int i = 0; i < 3; i++)
        {
            GameObject slot = Build.Obj("DataSwitch" + (i + 1), null, at[i, 0], at[i, 1], at[i, 2]);
            pm.dataSwitches[i] = Switch("TS_TUT_DataSwitch", slot.transform, 0, 0, 0, 0.1f, 0.3f, 0.1f, 0);
            pm.dataSwitches[i].AddComponent<Animator>();
        }

        // The two E-switches under the slider walls, the circle door and the turbo button behind it
        var eSwitches = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            GameObject slot = Build.Obj("EGswitch" + (i + 1), null, i == 0 ? -3.5f : 3.5f, 0.3f, 9.4f);
            eSwitches[i] = Switch("TS_TUT_EGswitch", slot.transform, 0, 0, 0, 0.2f, 0.2f, 0.1f, interact);
            eSwitches[i].AddComponent<Animator>();
        }
        pm.puzzleE = eSwitches;
        pm.eeSwitch = eSwitches;
        // The door turns on its hinge edge at z 11.5; shut, it stands (on the interact layer) between the spot and the button.
        pm.circleDoor = Solid("CircleDoor", null, -6, 1.2f, 11.5f, 0.1f, 1, 1);
        pm.circleDoor.GetComponent<BoxCollider>().center = new Vector3(0, 0, 0.5f);
        pm.circleDoor.layer = interact;
        Build.Obj("SecretSpot", null, -5, 1, 12);
        GameObject housing = Build.Obj("TurboButtonHousing", null, -6.4f, 1.2f, 12);
        housing.AddComponent<Animator>();
        GameObject turbo = Solid("TurboButton", housing.transform, 0, 0, 0, 0.15f, 0.15f, 0.15f);
        turbo.tag = "Animate";
        turbo.layer = interact;

        // The hall and the elevator
        Solid("HallTrigger", null, 0, 1, 17.5f, 2, 2, 1, true);
        Solid("ElevatorDoorTrigger", null, 0, 1, 20, 2, 2, 1, true);
        tm.elevatorBlocker = Solid("ElevatorBlocker", null, 0, 1, 21.3f, 1.6f, 2, 0.2f);
        pm.ElevatorDoor = Build.Obj("ElevatorDoor", null, 0, 1.25f, 21.5f);
        pm.ElevatorDoor.AddComponent<Animator>();
        Solid("ElevatorTrigger", null, 0, 1, 23, 2, 2, 1, true);
        tm.endHolder = Build.Obj("EndHolder", null, 0, 1, 23);
    }
}
