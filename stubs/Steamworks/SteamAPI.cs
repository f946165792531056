// Stand-in for the Steamworks package: start-up, the callback pump and the app id. No client,
// no network and no checks: Init always succeeds.
namespace Steamworks
{
    public static class SteamAPI
    {
        public static bool IsInitialized { get; private set; }

        public static bool Init()
        {
            IsInitialized = true;
            return true;
        }

        // Delivers the queued results (stats received/stored, achievements stored) to the callbacks.
        public static void RunCallbacks()
        {
            CallbackDispatcher.Run();
        }

        // Drops the pending results and every registered callback.
        public static void Shutdown()
        {
            IsInitialized = false;
            CallbackDispatcher.Reset();
        }
    }

    public static class SteamUtils
    {
        public const uint AppId = 1;

        public static AppId_t GetAppID()
        {
            return new AppId_t(AppId);
        }
    }
}
