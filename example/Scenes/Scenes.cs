// The scene registry: every scene the scripts load, by name and build index, one builder each.
using UnityEngine;
using UnityEngine.PostProcessing;

public static partial class Scenes
{
    // Assets shared by the scenes, as project files would be.
    public static PostProcessingProfile ProfileMenu, ProfileGame;
    public static GameObject SteamPrefab, DataPrefab;

    public static void RegisterAll()
    {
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
            dm.puzzleComp = new[] { "empty", "empty", "empty", "empty" };
            return dm.gameObject;
        });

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

    /// <summary>A camera with its post-processing, as the menus and levels have.</summary>
    static Camera PostCamera(string name, Transform parent, bool main, PostProcessingProfile profile)
    {
        Camera cam = Build.Camera(name, parent, main);
        cam.gameObject.AddComponent<PostProcessingBehaviour>().profile = profile;
        return cam;
    }
}
