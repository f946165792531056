// The main level (build index 3), built as its scene file would be. The floor is flat at y 0; the
// player stands with his centre at y 1 and his eyes at y 1.6. Things to click sit on layer 8 with a
// box collider, in a row about 1.5 m ahead (+z) of a floor marker, a "spot": `walk SPOT`, then
// `click NAME`. The monster's floor lies 20 m lower, under a solid slab, so it sees the player only
// when he goes down (LowerFloorSpot). Rooms 1, 3, 4 and the valves have their own builders (Room1,
// Room3, Room4, Valves in MainRooms.cs).
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Video;
using UnityStandardAssets.Characters.FirstPerson;

public static partial class Scenes
{
    /// <summary>The main level's shared objects and the helpers its builders use.</summary>
    public static class Level
    {
        public static GameObject Monster;
        public static ObjectHolder Holder;

        /// <summary>A floor marker the player walks to (his centre goes there).</summary>
        public static Transform Spot(string name, float x, float z, float y = 1f) { return Build.Obj(name, null, x, y, z).transform; }

        /// <summary>A clickable object: a box collider, tag and layer, dx across and dz ahead of a spot, at eye height.</summary>
        public static GameObject Hit(string name, Transform spot, float dx, float dz = 1.5f, string tag = "Untagged", int layer = 8, float size = 0.2f)
        {
            Vector3 p = spot.position;
            GameObject go = Build.Obj(name, null, p.x + dx, p.y + 0.6f, p.z + dz);
            go.tag = tag;
            go.layer = layer;
            Build.Box<BoxCollider>(go, false, size);
            return go;
        }

        /// <summary>A switch InteractController.ActivateSwitch handles by name, with its animator.</summary>
        public static GameObject Switch(string name, Transform spot, float dx, float dz = 1.5f, int layer = 8)
        {
            GameObject go = Hit(name, spot, dx, dz, "InteractSwitch", layer);
            go.AddComponent<Animator>();
            return go;
        }

        /// <summary>An object with an animator (doors and the like), nothing to click.</summary>
        public static GameObject Anim(string name, float x, float y, float z, Transform parent = null)
        {
            GameObject go = Build.Obj(name, parent, x, y, z);
            go.AddComponent<Animator>();
            return go;
        }

        /// <summary>A trigger box; Block: a solid one (the monster's own collider is the trigger its nodes meet).</summary>
        public static GameObject Trigger(string name, float x, float y, float z, float size, string tag = "Untagged", bool trigger = true)
        {
            GameObject go = Build.Obj(name, null, x, y, z);
            go.tag = tag;
            Build.Box<BoxCollider>(go, trigger, size);
            return go;
        }

        public static GameObject Block(string name, float x, float y, float z, float size, string tag = "Untagged") { return Trigger(name, x, y, z, size, tag, false); }

        public static GameObject Off(GameObject go) { go.SetActive(false); return go; }

        public static GameObject[] Row(string prefix, int from, int count, Transform spot, string tag, float step = 0.4f, float dz = 1.5f)
        {
            var r = new GameObject[count];
            for (int i = 0; i < count; i++) r[i] = Hit(prefix + (from + i), spot, (i - (count - 1) / 2f) * step, dz, tag);
            return r;
        }

        /// <summary>A lamp or screen: an object whose renderer shows the material (placeholder named after its field).</summary>
        public static Material Lamp(string name, string field)
        {
            return Build.Add<MeshRenderer>(name).material = Build.Material(field);
        }

        public static Material[] Lamps(string name, string field, int n)
        {
            var m = new Material[n];
            for (int i = 0; i < n; i++) m[i] = Lamp(name + i, field + "[" + i + "]");
            return m;
        }

        public static Image[] Images(string prefix, int n, Transform parent)
        {
            var m = new Image[n];
            for (int i = 0; i < n; i++) m[i] = Build.Image(prefix + (i + 1), parent);
            return m;
        }
    }

    static void MainLevel()
    {
        Build.Add<EventSystem>("EventSystem");
        Audio(12).PlayerZone = Build.Add<AudioReverbZone>("PlayerZone");
        Build.Add<Tweener>("Tweener");
        Build.Add<WorldAnimController>("WorldAnimController");
        ObjectHolder holder = Level.Holder = Build.Add<ObjectHolder>("ObjectHolder");
        holder.AccessObjects = new GameObject[16];

        GameObject player = MainPlayer(out Camera cam, out PlayerBehavior pb);
        MainMonster(player, cam, pb);
        InGameUiHandler ui = MainUi(player, cam, out Text savedText);
        MainInteract(ui, savedText);
        MasterController master = Build.Add<MasterController>("MasterController");
        master.Player = player.transform;
        master.doorPuzzlelockLED = Level.Lamp("MasterLED", "doorPuzzlelockLED");
        DoorPuzzle(master);
        Room2();
        MainRooms();
        pb.roomTriggers = new[] { holder.AccessObjects[12], holder.AccessObjects[13], holder.AccessObjects[14], holder.AccessObjects[15] };
        FlashlightAndCard(master, ui);
        EndArea();
        Terminal();
        HideSpots();
        SmallParts(player);

        // The tutorial door, 2.5 m high, has its pivot at its middle.
        GameObject tutDoor = Build.Obj("TutDoor", null, 0, 1.25f, -3);
        Build.Add<Starter>("Starter").TutDoor = tutDoor;
        SaveGame save = Build.Add<SaveGame>("SaveLoad");
        save.player = player;
        save.monster = Level.Monster;
        ui.saveLoad = save.gameObject;
        ui.saveButton.onClick.AddListener(save.SaveData);
        ui.saveButton.onClick.AddListener(ui.SaveTextStarter);
        // Last, so every Start that sets an Ins or a first state has run when the save is read.
        Build.Add<LoadData>("LoadData").saveLoad = save.gameObject;
    }

    static GameObject MainPlayer(out Camera cam, out PlayerBehavior pb)
    {
        GameObject player = Build.Obj("Player", null, 0, 1, 0);
        player.tag = "Player";
        player.AddComponent<BoxCollider>().size = new Vector3(0.6f, 2f, 0.6f);
        player.AddComponent<FirstPersonController>();
        pb = player.AddComponent<PlayerBehavior>();
        player.AddComponent<FXTriggers>();
        player.AddComponent<InterpolatedTransform>();
        player.AddComponent<InterpolatedTransformUpdater>();
        cam = PostCamera("Main Camera", player.transform, true, ProfileGame);
        cam.transform.localPosition = new Vector3(0, 0.6f, 0);
        GameObject light = Build.Obj("PlayerFlashlight", cam.transform);
        Light l = light.AddComponent<Light>();
        l.enabled = false;
        l.color = new Color(0.7058f, 0.9269f, 1);
        pb.flashLight = light;
        pb.proximityAlarm = Build.Source("ProximityAlarm", player.transform, "proximityAlarm");
        pb.monsterSpawns = new[] { Build.Obj("MonsterSpawn1", null, -8, -19.9f, 8), Build.Obj("MonsterSpawn2", null, 8, -19.9f, 8), Build.Obj("MonsterSpawn3", null, 0, -19.9f, -8) };
        Level.Spot("PlayerStart", 0, 0);
        return player;
    }

    static void MainMonster(GameObject player, Camera cam, PlayerBehavior pb)
    {
        GameObject m = Level.Monster = pb.monster = Build.Obj("Monster", null, 0, -19.9f, 0);
        BoxCollider body0 = m.AddComponent<BoxCollider>();
        body0.size = new Vector3(1, 2, 1);
        body0.isTrigger = true;
        m.AddComponent<NavMeshAgent>();
        MonsterChase chase = m.AddComponent<MonsterChase>();
        GameObject model = Level.Anim("MonsterModel", 0, 0, 0, m.transform);
        MonsterSound sound = model.AddComponent<MonsterSound>();
        sound.monsterFace = Build.Source("MonsterFace", model.transform);
        sound.monsterBody = Build.Source("MonsterBody", model.transform);
        sound.sounds = Build.Clips("sounds", 12);
        GameObject body = Build.Obj("MonsterMesh", model.transform);
        body.AddComponent<SkinnedMeshRenderer>().material = Build.Material("normal");
        TempMonsterRender render = model.AddComponent<TempMonsterRender>();
        render.monster = body;
        render.normal = body.GetComponent<Renderer>().material;
        render.overDraw = Build.Material("overDraw");
        Build.Box<BoxCollider>(Build.Obj("MonsterReach", m.transform), true, 1.6f);
        GameObject helper = Build.Obj("CamHelper", m.transform, 0, 1.5f, 1);
        helper.AddComponent<BoxCollider>().enabled = false;
        helper.AddComponent<MonsterCamHelperRelay>();
        model.AddComponent<MonsterAnimEventListen>().camHelper = helper.transform;
        chase.player = player.transform;
        chase.monsterAnim = model;
        chase.headBone = Build.Obj("HeadBone", model.transform, 0, 1.8f, 0);
        chase.monsterSound = new[] { Build.Source("MonsterVoice1", m.transform), Build.Source("MonsterVoice2", m.transform), Build.Source("MonsterVoice3", m.transform) };
        Transform[] Nodes(string prefix, params float[] xz)
        {
            var n = new Transform[xz.Length / 2];
            for (int i = 0; i < n.Length; i++) n[i] = Level.Block(prefix + i, xz[2 * i], -19.9f, xz[2 * i + 1], 0.2f).transform;
            return n;
        }
        chase.points = Nodes("Node", -15, -15, 15, -15, 15, 15, -15, 15);
        chase.miniNodeQ1 = Nodes("Q1Node", -15, -5, -5, -15);
        chase.miniNodeQ2 = Nodes("Q2Node", 15, -5, 5, -15);
        chase.miniNodeQ3 = Nodes("Q3Node", 15, 5, 5, 15);
        chase.miniNodeQ4 = Nodes("Q4Node", -15, 5, -5, 15);
        Level.Spot("LowerFloorSpot", 0, 25, -18.9f);
        Level.Block("FloorSlab", 40, -10, 30, 1).transform.localScale = new Vector3(300, 1, 300);
        Level.Off(m);

        CamManager cm = Build.Add<CamManager>("CamManager");
        cm.monsterAnims = model.GetComponent<Animator>();
        cm.Player = player.transform;
        cm.monster = m.transform;
        cm.gameCam = cam;
        cm.CamHelper = helper.transform;
    }

    static InGameUiHandler MainUi(GameObject player, Camera cam, out Text savedText)
    {
        GameObject hud = Build.Obj("HUD");
        Transform h = hud.transform;
        Build.Image("Crosshair", h);
        savedText = Build.Text("SavedText", h);
        savedText.text = "saved";
        Level.Off(savedText.gameObject);
        GameObject pause = Level.Off(Build.Obj("PausePanel", h));
        GameObject options = Level.Off(Build.Obj("InGameOptions", h));
        InGameUiHandler ui = hud.AddComponent<InGameUiHandler>();
        ui.Player = player;
        ui.optionsPanel = pause;
        ui.inGameOptionSettings = options;
        ui.playerDeath = Level.Off(Build.Obj("DeathScreen", h));
        ui.Run = Build.Image("RunTip", h);
        ui.FlashLight = Build.Image("FlashLightTip", h);
        ui.Run.color = ui.FlashLight.color = new Color(1, 1, 1, 0);
        Text confirm = Build.Text("SaveConfirm", pause.transform);
        confirm.text = "Saved";
        ui.saved = Level.Off(confirm.gameObject);
        ui.resumeGame = Build.Button("Resume", pause.transform, ui.LoadOptionsPanel);
        ui.saveButton = Build.Button("Save", pause.transform);
        ui.opButton = Build.Button("OptionsButton", pause.transform, ui.InGameOptions);
        ui.menuButton = Build.Button("Menu", pause.transform, ui.ToMainMenu);

        Transform o = options.transform;
        InGameOptionsManager om = options.AddComponent<InGameOptionsManager>();
        OptionsControls(om, o, cam);
        return ui;
    }

    static void MainInteract(InGameUiHandler ui, Text savedText)
    {
        InteractController ic = Build.Add<InteractController>("InteractController");
        ic.crosshair = ui.transform.Find("Crosshair").gameObject;
        ic.activeCH = Build.Sprite("activeCH");
        ic.inactiveCH = Build.Sprite("inactiveCH");
        ic.interactMask = 1 << 8;
        ic.uiMask = 1 << 5;
        ic.scanMat = Level.Lamp("ScanScreen", "scanMat");
        ic.scanComplete = Build.Texture("scanComplete");
        ic.waitForScan = Build.Texture("waitForScan");
        ic.savedText = savedText.gameObject;
        Transform s = Level.Spot("HealthSpot", 0, 60);
        Level.Hit("HealthCheck", s, 0, 1.5f, "HealthCheck").AddComponent<AudioSource>().clip = Build.Clip("scan");
    }

    // The door LED puzzle (DoorButton0-5) and the four puzzle room doors (PuzzleDoor0-3).
    static void DoorPuzzle(MasterController master)
    {
        ObjectHolder holder = Level.Holder;
        Transform s = Level.Spot("DoorPuzzleSpot", 10, 0);
        DoorControllerPuzzle d = Build.Add<DoorControllerPuzzle>("DoorControllerPuzzle");
        GameObject[] leds = Level.Row("DoorButton", 0, 6, s, "DoorPuzzleLEDbutton");
        foreach (GameObject b in leds) b.AddComponent<Animator>();
        Build.Set(d, "numButtons", leds);
        d.Dbuttons = Level.Row("PuzzleDoor", 0, 4, s, "DoorButton", 0.4f, -1.5f);
        foreach (GameObject b in d.Dbuttons) b.layer = 0;
        d.LEDs = Level.Lamps("DoorLED", "LEDs", 6);
        d.doorActive = Level.Lamps("RoomLED", "doorActive", 4);
        d.puzzleActive = Build.Source("PuzzleActive", d.transform);
        for (int i = 0; i < 4; i++) holder.AccessObjects[5 + i] = d.Dbuttons[i];
        holder.AccessObjects[4] = Build.Obj("MainDoorsOpen");
        holder.flashDoors = new[] { Build.Obj("FlashDoor1"), Build.Obj("FlashDoor2") };
        holder.LightChanges = Level.Lamps("MainDoorLED", "LightChanges", 1);
        holder.MazeReady = Build.Add<Light>("MazeReady");
        Transform[] doors = new Transform[8];
        for (int i = 0; i < 8; i++) doors[i] = Level.Anim("Room" + (i / 2 + 1) + "Door" + (i % 2 + 1), 30 + 20 * (i / 2) + (i % 2) * 2 - 1, 1.5f, -6).transform;
        d.puzzleRoom1_Door1 = doors[0]; d.puzzleRoom1_Door2 = doors[1];
        d.puzzleRoom2_Door1 = doors[2]; d.puzzleRoom2_Door2 = doors[3];
        d.puzzleRoom3_Door1 = doors[4]; d.puzzleRoom3_Door2 = doors[5];
        d.puzzleRoom4_Door1 = doors[6]; d.puzzleRoom4_Door2 = doors[7];
        master.Puzzle1SpinUp = Level.Off(Build.Obj("Room1SpinUp"));
        master.Puzzle2SpinUp = Level.Off(Build.Obj("Room2SpinUp"));
        master.Puzzle3SpinUp = Level.Off(Build.Obj("Room3SpinUp"));
        master.Puzzle4SpinUp = Level.Off(Build.Obj("Room4SpinUp"));
    }

    /// <summary>
    /// A puzzle room's frame: spot RoomNSpot (rooms at x 30, 50, 70, 90), its trigger (AccessObjects
    /// 12-15), its E button, its two exit door buttons behind the spot; rooms 1, 3, 4 also get the exit
    /// (AccessObjects 9-11) a load turns on.
    /// </summary>
    static Transform RoomFrame(int n, out GameObject trigger, out GameObject ebutton)
    {
        Transform s = Level.Spot("Room" + n + "Spot", 10 + 20 * n, 0);
        trigger = Level.Trigger("Room" + n + "Trigger", s.position.x, 1, 0, 6);
        Level.Holder.AccessObjects[11 + n] = trigger;
        ebutton = Level.Hit("Room" + n + "Ebutton", s, 1.2f, 1.5f, "Ebutton");
        Level.Hit("P" + n + "DoorButton1", s, -0.3f, -1.5f);
        Level.Hit("P" + n + "DoorButton2", s, 0.3f, -1.5f);
        if (n != 2) Level.Holder.AccessObjects[n == 1 ? 9 : n + 7] = Level.Off(Build.Obj("Room" + n + "Exit", null, s.position.x, 1, -8));
        return s;
    }

    // Room 2 (Amada): the dial over five rings, turned left or right, and its reset.
    static void Room2()
    {
        Transform s = RoomFrame(2, out GameObject trigger, out GameObject ebutton);
        PuzzleRoom2 r = Build.Add<PuzzleRoom2>("PuzzleRoom2");
        var rings = new GameObject[5];
        for (int i = 0; i < 5; i++) rings[i] = Build.Obj("Ring" + (i + 1), r.transform);
        Build.Set(r, "rings", rings);
        Build.Set(r, "dial", Build.Obj("Dial", r.transform));
        Build.Set(r, "sideWheels", new[] { Build.Obj("SideWheel1", r.transform), Build.Obj("SideWheel2", r.transform) });
        Build.Set(r, "line", Level.Lamp("Room2Line", "line"));
        Build.Set(r, "wheels", new[] { Build.Source("WheelSound1", r.transform), Build.Source("WheelSound2", r.transform) });
        Build.Set(r, "wheelSounds", Build.Clips("wheelSounds", 3));
        r.ButtonLeft = Level.Switch("ButtonLeft", s, -0.4f);
        r.ButtonRight = Level.Switch("ButtonRight", s, 0);
        r.Reset = Level.Switch("Reset", s, 0.4f);
        r.Ebutton = ebutton;
        r.roomTrigger = trigger;
        r.yellow = new Color(1, 0.92f, 0.016f);
        r.off = Color.black;
    }

    // The flashlight keypad, the flashlight, the recharge station and the key card.
    static void FlashlightAndCard(MasterController master, InGameUiHandler ui)
    {
        Transform s = Level.Spot("KeypadSpot", 0, 20);
        FlashlightPuzzle f = Build.Add<FlashlightPuzzle>("FlashlightPuzzle");
        f.tvPoint = Build.Add<Light>("TVPoint", f.transform);
        f.tvSpot = Build.Add<Light>("TVSpot", f.transform);
        f.screenTex = new Texture[11];
        for (int i = 0; i < 11; i++) f.screenTex[i] = Build.Texture("screenTex[" + i + "]");
        f.Screen = Level.Lamp("TVScreen", "Screen");
        f.Chamber = Level.Anim("Chamber", -5, 1, 20).GetComponent<Animator>();
        f.ChamberLight = Build.Add<Light>("ChamberLight", f.Chamber.transform);
        f.ChamberLight.enabled = false;
        f.LED = Level.Lamp("CardDoorLED", "LED");
        f.button1 = Level.Switch("FLbutton1", s, -0.6f);
        f.button2 = Level.Switch("FLbutton2", s, -0.2f);
        f.button3 = Level.Switch("FLbutton3", s, 0.2f);
        f.button4 = Level.Switch("FLbutton4", s, 0.6f);
        f.screenText1 = Build.Text("KeypadDigit1", f.transform);
        f.screenText2 = Build.Text("KeypadDigit2", f.transform);
        f.screenText3 = Build.Text("KeypadDigit3", f.transform);
        f.screenText4 = Build.Text("KeypadDigit4", f.transform);
        f.screenText1.text = f.screenText2.text = f.screenText3.text = f.screenText4.text = "1";
        f.door = Level.Anim("FlashlightDoor", 0, 1.5f, 23);
        f.monster = Level.Monster;
        f.videoPlayer = Level.Off(Build.Obj("TVVideo", f.transform));
        ui.videos = new[] { f.videoPlayer.AddComponent<VideoPlayer>(), Build.Add<VideoPlayer>("LobbyScreen") };
        f.receivingPlayer = Build.Obj("TVReceiving", f.transform);
        f.flashLightObject = Level.Switch("FlashLight", s, 0, -1.5f);
        Level.Hit("LightRecharge", s, 1.5f, 0).AddComponent<AudioSource>();

        Transform c = Level.Spot("CardSpot", 20, 20);
        KeyCardManager k = Build.Add<KeyCardManager>("KeyCardManager");
        k.cardHolderUI = Build.Obj("CardHolderUI", ui.transform);
        GameObject Part(string n) { return Engine.Prefab(() => Build.Image(n, null).gameObject); }
        k.keyBase = Part("CardFrameUI");
        k.keyPartAmada = Part("CardAmadaUI");
        k.keyPartShurin = Part("CardShurinUI");
        k.keyPartWilrem = Part("CardWilremUI");
        k.keyPartArk = Part("CardArkUI");
        k.keyPartCount = Part("CardCountUI");
        k.keyPartEnd = Part("CardEndUI");
        k.inGameBase = Level.Hit("PU_KeyCard_Frame", c, -0.8f);
        GameObject amada = Level.Hit("PU_keyCard_Amada", c, -0.4f, 1.5f, "Untagged", 0);
        GameObject shurin = Level.Hit("PU_keyCard_Shurin", c, 0, 1.5f, "Untagged", 0);
        GameObject ark = Level.Hit("PU_keyCard_Ark", c, 0.4f, 1.5f, "Untagged", 0);
        GameObject wilrem = Level.Hit("PU_KeyCard_Wilrem", c, 0.8f, 1.5f, "Untagged", 0);
        Level.Hit("CardHolder", c, 0, -1.5f);

        // The count part waits behind its door, the end part in its box: each on the line of sight.
        Transform fl = Level.Spot("FLpartSpot", 40, 20);
        f.cardDoor = Level.Hit("FLpartDoor", fl, 0, 1.2f, "Untagged", 0, 0.3f);
        f.cardDoor.AddComponent<Animator>();
        GameObject count = Level.Hit("PU_keyCard_Count", fl, 0, 1.8f, "Untagged", 0);
        Transform e = Level.Spot("EndCardSpot", 60, 20);
        master.finalCard = Level.Hit("EndCardBox", e, 0, 1.2f, "Untagged", 0, 0.3f);
        GameObject end = Level.Hit("PU_keyCard_End", e, 0, 1.8f, "Untagged", 0);
        k.inGameParts = new[] { amada, shurin, count, end, ark, wilrem };
    }

    // The testing door, the card door, the purge and its door, the elevator, the easter egg, the placebo buttons.
    static void EndArea()
    {
        FinalDoors f = Build.Add<FinalDoors>("FinalDoors");
        f.cardDoor = Level.Anim("CardDoor", 20, 1.5f, 16);
        f.card = Level.Off(Build.Obj("Card", null, 20, 1.2f, 17));
        f.testingDoor = Level.Anim("TestingDoor", 80, 1.5f, 24);
        f.purgeDoor = Level.Anim("PurgeDoor", 20, 1.5f, 44);
        f.elevatorDoor = Level.Anim("ElevatorDoor", 40, 1.5f, 64);
        Level.Trigger("ElevatorCall", 40, 1, 66, 1);
        Level.Trigger("ElevatorRide", 40, 1, 68, 1);
        f.puzzleDoor = new[] { "empty", "empty", "empty", "empty" };
        Transform t = Level.Spot("TestingSpot", 80, 20);
        Level.Hit("Amada", t, -0.6f, 1.5f, "TRbutton");
        Level.Hit("Shurin", t, -0.2f, 1.5f, "TRbutton");
        Level.Hit("Wilrem", t, 0.2f, 1.5f, "TRbutton");
        Level.Hit("Ark", t, 0.6f, 1.5f, "TRbutton");
        f.pwheel = Level.Row("PurgeWheel", 0, 11, Level.Spot("PurgeDoorSpot", 20, 40), "DPwheel", 0.3f);

        DpurgePuzzle p = Build.Add<DpurgePuzzle>("DpurgePuzzle");
        p.PurgeButtons = Level.Row("Button", 1, 3, Level.Spot("PurgeSpot", 0, 40), "DPbutton");
        GameObject[] Wheels(int n) { return new[] { Build.Obj("P" + n + "Wheel1", p.transform), Build.Obj("P" + n + "Wheel2", p.transform), Build.Obj("P" + n + "Wheel3", p.transform) }; }
        p.p1Wheels = Wheels(1);
        p.p2Wheels = Wheels(2);
        p.p3Wheels = Wheels(3);
        p.headAnim = Level.Anim("PurgeHead", 0, 2.5f, 44);
        p.headAudio = p.headAnim.AddComponent<AudioSource>();
        p.lines = Build.Clips("lines", 13);

        EasterEggManager egg = Build.Add<EasterEggManager>("EasterEggManager");
        egg.pwheel = Level.Row("EEwheel", 1, 6, Level.Spot("EasterEggSpot", 40, 40), "EEwheel");
        egg.door = Build.Obj("SecretDoor", null, 40, 1.5f, 44);

        // A locker: its door (tag Animate) plays the parent's animator once.
        GameObject locker = Level.Anim("Locker", 100, 1.6f, 38.5f);
        Level.Hit("LockerDoor", Level.Spot("LockerSpot", 100, 40), 0, -1.5f, "Animate").transform.SetParent(locker.transform, true);

        PbuttonsManager pb = Build.Add<PbuttonsManager>("PbuttonsManager");
        pb.buttons = Level.Row("Pbutton", 1, 5, Level.Spot("PbuttonSpot", 60, 40), "Pbutton");
        pb.pressed = new bool[pb.buttons.Length];
    }

    // The maze gating terminal: four gate switches, then the four fuse buttons stopping their sliders.
    static void Terminal()
    {
        Transform s = Level.Spot("TerminalSpot", 80, 40);
        MazeGatingDoorController m = Build.Add<MazeGatingDoorController>("MazeGatingDoorController");
        for (int i = 0; i < 4; i++) Level.Holder.AccessObjects[i] = Level.Switch("Gate" + (i + 1), s, -0.6f + 0.4f * i);
        GameObject[] fuse = new GameObject[4];
        for (int i = 0; i < 4; i++) fuse[i] = Level.Switch("TS_Props_TerminalButton_0" + (i + 1), s, -0.6f + 0.4f * i, -1.5f, 0);
        m.door1FuseButton = fuse[0]; m.door2FuseButton = fuse[1]; m.door3FuseButton = fuse[2]; m.door4FuseButton = fuse[3];
        m.door1 = Build.Obj("MazeDoor1", null, 75, 1.5f, 50).transform;
        m.door2 = Build.Obj("MazeDoor2", null, 78, 1.5f, 50).transform;
        m.door3 = Build.Obj("MazeDoor3", null, 82, 1.5f, 50).transform;
        m.door4 = Build.Obj("MazeDoor4", null, 85, 1.5f, 50).transform;
        Transform screen = Build.Obj("TerminalScreen", m.transform).transform;
        Image[] inactive = Level.Images("DoorState", 4, screen);
        m.door1inactive = inactive[0]; m.door2inactive = inactive[1]; m.door3inactive = inactive[2]; m.door4inactive = inactive[3];
        Image[] states = Level.Images("SwitchState", 4, screen);
        m.SwitchState1 = states[0]; m.SwitchState2 = states[1]; m.SwitchState3 = states[2]; m.SwitchState4 = states[3];
        m.lines = Level.Images("ComLine", 4, screen);
        m.SwitchOn = Build.Sprite("SwitchOn");
        m.DoorActive = Build.Sprite("DoorActive");
        m.fuseBoxLED = Level.Lamp("FuseBoxLED", "fuseBoxLED");
        m.sliders = new GameObject[4];
        for (int i = 0; i < 4; i++) m.sliders[i] = Build.Obj("ComSlider" + (i + 1), screen, 0, -99.1f - 31 * i, 0);
        m.reading = Build.Text("Reading", screen).gameObject;
        m.statText = Build.Text("StatText", screen);
    }

    // The hide spots: the clicked door's grandparent carries the animator and names the sound.
    static void HideSpots()
    {
        HideSystemController h = Build.Add<HideSystemController>("HideSystemController");
        string[] names = { "TS_HideDoor1", "TS_AccessHideDoor1", "TS_MZ3_HideDoor1", "TS_MZ2_HideDoor1" };
        h.Doors = new GameObject[4];
        // Each spot is inside its closet, the door ahead; the fourth closet is on the monster's floor
        // by its node 1, its door toward the node, its walls hiding the player from the monster.
        Transform lowSpot = null;
        for (int i = 0; i < 4; i++)
        {
            bool low = i == 3;
            Transform s = low ? Level.Spot("HideSpot4", 15, -11, -19) : Level.Spot("HideSpot" + (i + 1), 20 + 10 * i, 60);
            float dz = low ? -1.5f : 1.5f, y = s.position.y - 1;
            Level.Trigger("HideZone" + (i + 1), s.position.x, s.position.y, s.position.z, 1, "HideZone");
            GameObject frame = Level.Anim(names[i], s.position.x, y, s.position.z + dz);
            GameObject hinge = Build.Obj("Hinge", frame.transform);
            GameObject door = h.Doors[i] = Level.Hit("HideDoor" + (i + 1), s, 0, dz, "hidingSpot");
            door.transform.SetParent(hinge.transform, true);
            Level.Block(i % 2 == 0 ? "HideAnimNode" : "HideAnimNode1", s.position.x, y + 0.1f, low ? -15 : s.position.z + 2 * dz, 0.2f, "monsterOnly");
            if (low) lowSpot = s;
        }
        foreach (Vector3 w in new[] { new Vector3(-0.8f, 0, 0), new Vector3(0.8f, 0, 0), new Vector3(0, 0, 0.8f), new Vector3(0, 0, -1.2f) })
        {
            Level.Block("ClosetWall", lowSpot.position.x + w.x, lowSpot.position.y, lowSpot.position.z + w.z, 0.2f).transform.localScale = w.x != 0 ? new Vector3(1, 15, 15) : new Vector3(15, 15, 1);
        }
    }

    // The vent effect, the PA, the terminal text and the empty scripts' objects.
    static void SmallParts(GameObject player)
    {
        GameObject vent = Level.Trigger("Prop_ThinVentJump", 0, 1, 80, 1, "FXJump");
        GameObject fx = Build.Obj("VentFX", vent.transform);
        fx.AddComponent<ParticleSystem>();
        fx.AddComponent<AudioSource>().clip = Build.Clip("ventRattle");
        Build.Add<FuckyouCoroutineThing>("WallTerminal").fuckyou = Build.Text("WallTerminalText");
        Build.Add<Light>("CeilingLight").gameObject.AddComponent<LightControl>();
        TeleportController tp = Build.Add<TeleportController>("TeleportController");
        tp.Triggers = new Collider[] { Level.Trigger("TeleportTrigger1", -40, -19, 0, 2).GetComponent<Collider>() };
        tp.Player = player.GetComponent<Collider>();
        tp.Monster = Level.Monster;
        Build.Add<TerminalPuzzleDriver>("TerminalPuzzleDriver").turners = new[] { Build.Text("Turner1"), Build.Text("Turner2") };
        // A world-space canvas on the WorldUI layer: a panel and, just before it, its label.
        Transform ws = Level.Spot("WorldUISpot", 100, 60);
        GameObject panel = Level.Hit("WorldCanvas", ws, 0, 1.6f, "Untagged", 9, 1f);
        panel.AddComponent<WorldUI>();
        Level.Hit("WorldLabel", ws, 0, 1f, "Untagged", 9, 0.1f).transform.SetParent(panel.transform, true);
    }
}
