// The scene registry: every scene the scripts load, by name and build index, one builder each.
using UnityEngine;
using UnityEngine.PostProcessing;
using UnityEngine.UI;

public static partial class Scenes
{
    // Assets shared by the scenes, as project files would be.
    public static PostProcessingProfile ProfileMenu, ProfileGame;
    /// <summary>
    /// These are set once by RegisterAll. The scene builders read them, so they must be in place
    /// before any builder runs.
    /// </summary>
    public static GameObject SteamPrefab, DataPrefab;

    public static void RegisterAll()
    {
        // Layer 8 is the one the room builders give to clickable blocks and switches.
        LayerMask.names[8] = "Interact";
        LayerMask.names[9] = "WorldUI";
        ProfileMenu = new PostProcessingProfile { name = "profileMenu" };
        ProfileGame = new PostProcessingProfile { name = "profileGame" };
        SteamPrefab = Engine.Prefab(() =>
        {
            GameObject go = Build.Obj("SteamManager");
            go.AddComponent<SteamManager>();
            go.AddComponent<SteamHandler>();
            return go;
        });
        DataPrefab = Engine.Prefab(() =>
        {
            DataManager dm = Build.Add<DataManager>("DataManager");
            // The data manager starts with four puzzle entries, all "empty".
            dm.puzzleComp = new[] { "empty", "empty", "empty", "empty" };
            return dm.gameObject;
        });

        // Build indices run from 0 to 8 without gaps. The three loader scenes each wrap Loader
        // with their target's index, so LoadMain (6) loads main (3).
        Engine.RegisterScene("logo", 0, Logo);
        Engine.RegisterScene("title", 1, Title);
        Engine.RegisterScene("tutorial", 2, Tutorial);
        Engine.RegisterScene("main", 3, MainLevel);
        Engine.RegisterScene("end", 4, End);
        Engine.RegisterScene("LoadTut", 5, () => Loader(2));
        Engine.RegisterScene("LoadMain", 6, () => Loader(3));
        Engine.RegisterScene("LoadEnd", 7, () => Loader(4));
        Engine.RegisterScene("Credits", 8, Credits);
    }

    /// <summary>The AudioManager with its sources and every clip library, as large as the indices used.</summary>
    static AudioManager Audio(int sources)
    {
        // The sources are named Audio0 to Audio(n-1); for example, Audio(3) makes Audio0, Audio1
        // and Audio2, plus the two PA sources.
        AudioManager a = Build.Add<AudioManager>("AudioManager");
        a.audioSources = new AudioSource[sources];
        for (int i = 0; i < sources; i++) a.audioSources[i] = Build.Source("Audio" + i, a.transform);
        a.PAsystem = new[] { Build.Source("PA1", a.transform), Build.Source("PA2", a.transform) };
        // Every clip library holds 25 clips.
        a.generic = Build.Clips("generic", 25);
        a.puzzleRooms = Build.Clips("puzzleRooms", 25);
        a.eventClips = Build.Clips("eventClips", 25);
        a.allBound = Build.Clips("allBound", 25);
        a.numberStation = Build.Clips("numberStation", 25);
        a.Monster = Build.Clips("Monster", 25);
        a.pa = Build.Clips("pa", 25);
        a.mechanical = Build.Clips("mechanical", 25);
        return a;
    }

    /// <summary>The options controls, the title's OptionsManager and the levels' InGameOptionsManager alike.</summary>
    static void OptionsControls(MonoBehaviour manager, Transform o, Camera mainCam)
    {
        // The manager is typed as MonoBehaviour and filled by field name, so the title's
        // OptionsManager and the levels' manager share one builder; each needs fields with these
        // names.
        Build.Set(manager, "mainCam", mainCam);
        Build.Set(manager, "profileMenu", ProfileMenu);
        Build.Set(manager, "profileGame", ProfileGame);
        Build.Set(manager, "resetGamma", Build.Button("ResetGamma", o));
        Build.Set(manager, "screenSpaceReflectionToggle", Build.Add<Toggle>("Reflections", o));
        Build.Set(manager, "bloomToggle", Build.Add<Toggle>("Bloom", o));
        Build.Set(manager, "fullScreenToggle", Build.Add<Toggle>("FullScreen", o));
        Build.Set(manager, "vSyncToggle", Build.Add<Toggle>("VSync", o));
        Build.Set(manager, "invertY", Build.Add<Toggle>("InvertY", o));
        Build.Set(manager, "invertX", Build.Add<Toggle>("InvertX", o));
        Build.Set(manager, "aaToggle", Build.Add<Toggle>("AntiAliasing", o));
        // The slider ranges are 0.1 to 10 for look sensitivity, -1 to 1 for gamma, and 0 to 1 for
        // volume.
        Build.Set(manager, "lookSensitivity", Slider("LookSensitivity", o, 0.1f, 10f));
        Build.Set(manager, "gammaSlider", Slider("Gamma", o, -1f, 1f));
        Build.Set(manager, "soundVolumeSlider", Slider("Volume", o, 0f, 1f));
        // Unlike Quality and ShaderQuality, the Resolution dropdown is added without options here.
        Build.Set(manager, "resolutionDropdown", Build.Add<Dropdown>("Resolution", o));
        Build.Set(manager, "qualitySettings", Dropdown("Quality", o, "Very Low", "Low", "Medium", "High", "Very High", "Ultra"));
        Build.Set(manager, "shaderQuality", Dropdown("ShaderQuality", o, "Off", "Mid", "High"));
        Build.Set(manager, "cancel", Build.Button("CancelOptions", o));
        Build.Set(manager, "applyButton", Build.Button("Apply", o));
    }

    /// <summary>A camera with its post-processing, as the menus and levels have.</summary>
    static Camera PostCamera(string name, Transform parent, bool main, PostProcessingProfile profile)
    {
        // The profile is attached to the camera's own object, so each camera created this way
        // carries its own PostProcessingBehaviour.
        Camera cam = Build.Camera(name, parent, main);
        cam.gameObject.AddComponent<PostProcessingBehaviour>().profile = profile;
        return cam;
    }
}
