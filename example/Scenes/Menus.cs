// The logo, title, loader and credits scenes, built as their scene files would be.
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static partial class Scenes
{
    static void Managers()
    {
        ManagerLoader loader = Build.Add<ManagerLoader>("ManagerLoader");
        loader.steamManager = SteamPrefab;
        loader.dataManager = DataPrefab;
    }

    /// <summary>
    /// Only the logo scene adds StaticDataManager, KeyBinding and FPSlimiter; the title, loader and
    /// credits scenes build their own objects instead.
    /// </summary>
    static void Logo()
    {
        Build.Camera("Main Camera", null, true);
        Managers();
        Build.Add<StaticDataManager>("StaticDataManager");
        Build.Add<KeyBinding>("KeyBinding");
        Build.Add<FPSlimiter>("FPSlimiter");
        GameObject logo = Build.Obj("Logo");
        logo.AddComponent<AudioSource>().clip = Build.Clip("logoSound");
        logo.AddComponent<LogoHandler>();
    }

    /// <summary>
    /// Both title cameras use the menu post-processing profile. The main camera is also handed to
    /// the options controls, while the render camera goes straight to options.renderCam.
    /// </summary>
    static void Title()
    {
        Camera mainCam = PostCamera("Main Camera", null, true, ProfileMenu);
        Camera renderCam = PostCamera("RenderCamera", null, false, ProfileMenu);
        Build.Add<EventSystem>("EventSystem");
        Managers();
        SaveGame save = Build.Add<SaveGame>("SaveLoad");

        GameObject menu = Build.Obj("MainMenu");
        MainMenuNav nav = menu.AddComponent<MainMenuNav>();
        OptionsManager options = menu.AddComponent<OptionsManager>();
        NewGame newGame = menu.AddComponent<NewGame>();

        GameObject mainCanvas = Build.Obj("MainCanvas", menu.transform);
        GameObject optionsCanvas = Build.Obj("OptionsCanvas", menu.transform);
        // The options canvas starts inactive, so the title opens on the main canvas; nav holds
        // both canvases, and its OptionsSwitch is the Options button's handler.
        optionsCanvas.SetActive(false);

        nav.mainCanvas = mainCanvas;
        nav.optionsCanvas = optionsCanvas;
        nav.buildVersion = "1.0";
        nav.gamma = Build.Source("GammaSound", menu.transform, "gamma");
        nav.code = Build.Source("CodeSound", menu.transform, "code");
        nav.version = Build.Text("Version", mainCanvas.transform);
        nav.codePost = new[] { Build.Text("CodePost", mainCanvas.transform), Build.Text("CodePostShadow", mainCanvas.transform) };
        nav.blocker = Build.Image("Blocker", mainCanvas.transform);
        nav.ship = Build.Obj("Ship");
        nav.ship.AddComponent<Animator>();
        MainMenuBackGroundController background = Build.Add<MainMenuBackGroundController>("Background");
        background.ship = Build.Obj("BackgroundShip");

        // The first three buttons are also kept on nav; Quit is wired to nav.QuitGame but kept
        // nowhere else.
        nav.NewGame = Build.Button("NewGame", mainCanvas.transform, newGame.NewGameCheck);
        nav.load = Build.Button("Load", mainCanvas.transform, save.LoadScene);
        nav.Options = Build.Button("Options", mainCanvas.transform, nav.OptionsSwitch);
        Build.Button("Quit", mainCanvas.transform, nav.QuitGame);

        // The warning panel sits under the main canvas and starts hidden. newGame receives the
        // panel and both the NewGame and Confirm buttons, and Cancel is wired to its CancelPanel.
        GameObject panel = Build.Obj("WarningPanel", mainCanvas.transform);
        panel.SetActive(false);
        Build.Set(newGame, "panel", panel);
        newGame.NewGameButton = nav.NewGame;
        newGame.newWarning = Build.Button("Confirm", panel.transform, newGame.NewWarnGame);
        Build.Button("Cancel", panel.transform, newGame.CancelPanel);

        Transform o = optionsCanvas.transform;
        OptionsControls(options, o, mainCam);
        options.renderCam = renderCam;
        options.tutorial = Build.Button("ResetTutorial", o);

        keyBindUI keys = Build.Add<keyBindUI>("KeyBindings", o);
        // The order matters: the first seven names fill buttonText and the eighth, joyRun, alone
        // fills joyText, so a new keyboard key must go before joyRun and the slice bounds must
        // follow.
        string[] names = { "forward", "back", "left", "right", "run", "crouch", "flashlightKey", "joyRun" };
        var texts = new Text[names.Length];
        for (int i = 0; i < names.Length; i++)
        {
            // The name and the label are copied into per-iteration locals because the lambdas
            // capture variables, not values. Capturing i directly would leave every listener
            // seeing its final value, 8.
            string keyName = names[i];
            Button b = Build.Button("Bind-" + keyName, keys.transform);
            Text label = texts[i] = Build.Text("Key-" + keyName, b.transform);
            // Each binding button first passes its own label to SendText, then starts assigning
            // its key name; the listeners run in the order they were added.
            b.onClick.AddListener(() => keys.SendText(label));
            b.onClick.AddListener(() => keys.StartAssign(keyName));
        }
        Build.Set(keys, "buttonText", texts[..7]);
        Build.Set(keys, "joyText", new[] { texts[7] });
    }

    static Slider Slider(string name, Transform parent, float min, float max)
    {
        Slider s = Build.Add<Slider>(name, parent);
        s.minValue = min;
        s.maxValue = max;
        return s;
    }

    /// <summary>
    /// Options are appended in the order given, so each one's index is its position. For example,
    /// Quality's "Very Low" is 0 and "Ultra" is 5, and ShaderQuality's "Off" is 0 and "High" is 2.
    /// </summary>
    static Dropdown Dropdown(string name, Transform parent, params string[] options)
    {
        Dropdown d = Build.Add<Dropdown>(name, parent);
        foreach (string option in options) d.options.Add(new Dropdown.OptionData(option));
        return d;
    }

    /// <summary>
    /// The scene argument is the build index to load next; the registry passes 2, 3 and 4 for the
    /// tutorial, main and end scenes.
    /// </summary>
    static void Loader(int scene)
    {
        Build.Camera("Main Camera", null, true);
        LoadingScript loading = Build.Add<LoadingScript>("Loader");
        Build.Set(loading, "scene", scene);
        Build.Set(loading, "Spin", Build.Image("Spinner"));
        Build.Set(loading, "loadMess", Build.Text("LoadMessage"));
    }

    static void Credits()
    {
        Build.Camera("Main Camera", null, true);
        Credits credits = Build.Add<Credits>("Credits");
        credits.credits = Build.Obj("CreditRoll").transform;
        credits.scrollTime = 20f;
        credits.title = Build.Image("Title");
        credits.devName = Build.Text("DevName");
        credits.devName.text = "Developer";
        // The developer name starts as fully transparent white, so it is invisible until its alpha
        // is raised.
        credits.devName.color = new Color(1, 1, 1, 0);
    }
}
