// Stand-in for the Steamworks package's SteamManager component: starts the API in Awake,
// survives scene loads and delivers the queued callbacks every frame.
using Steamworks;
using UnityEngine;

public class SteamManager : MonoBehaviour
{
    // True once a SteamManager's Awake ran (components read it before using the API).
    public static bool Initialized;

    private void Awake()
    {
        Initialized = SteamAPI.Init();
        DontDestroyOnLoad(gameObject);
    }

    private void Update()
    {
        SteamAPI.RunCallbacks();
    }
}
