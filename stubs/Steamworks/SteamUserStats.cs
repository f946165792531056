// Stand-in for the Steamworks package: stats and achievements kept in memory for this
// process. Any name is accepted. Requests and stores answer through callbacks queued for
// SteamAPI.RunCallbacks.
using System.Collections.Generic;

namespace Steamworks
{
    public static class SteamUserStats
    {
        private static readonly Dictionary<string, int> stats = new Dictionary<string, int>();
        private static readonly HashSet<string> unlocked = new HashSet<string>();
        private static readonly List<string> unlockedSinceStore = new List<string>();

        private static ulong GameId
        {
            get { return (ulong)new CGameID(SteamUtils.GetAppID()); }
        }

        // Queues a UserStatsReceived_t (OK); false before SteamAPI.Init.
        public static bool RequestCurrentStats()
        {
            if (!SteamAPI.IsInitialized)
            {
                return false;
            }
            CallbackDispatcher.Queue(new UserStatsReceived_t { m_nGameID = GameId, m_eResult = EResult.k_EResultOK });
            return true;
        }

        // An unknown stat reads as 0.
        public static bool GetStat(string name, out int value)
        {
            stats.TryGetValue(name, out value);
            return true;
        }

        public static bool SetStat(string name, int value)
        {
            stats[name] = value;
            return true;
        }

        public static bool GetAchievement(string name, out bool achieved)
        {
            achieved = unlocked.Contains(name);
            return true;
        }

        // Unlocks the achievement; the first time, prints "Achievement unlocked: NAME".
        public static bool SetAchievement(string name)
        {
            if (unlocked.Add(name))
            {
                unlockedSinceStore.Add(name);
                // Through the engine's output (the console by default), so the host shows it and tests see it.
                UnityEngine.Engine.Print("Achievement unlocked: " + name);
            }
            return true;
        }

        // "name" gives the achievement's name; other attributes are empty.
        public static string GetAchievementDisplayAttribute(string name, string key)
        {
            return key == "name" ? name : "";
        }

        // Queues a UserStatsStored_t (OK) and a UserAchievementStored_t for each achievement
        // unlocked since the last store; false before SteamAPI.Init.
        public static bool StoreStats()
        {
            if (!SteamAPI.IsInitialized)
            {
                return false;
            }
            CallbackDispatcher.Queue(new UserStatsStored_t { m_nGameID = GameId, m_eResult = EResult.k_EResultOK });
            foreach (string name in unlockedSinceStore)
            {
                CallbackDispatcher.Queue(new UserAchievementStored_t { m_nGameID = GameId, m_rgchAchievementName = name });
            }
            unlockedSinceStore.Clear();
            return true;
        }

        // Forgets every stat and achievement (for tests and a fresh host run).
        public static void Clear()
        {
            stats.Clear();
            unlocked.Clear();
            unlockedSinceStore.Clear();
        }
    }
}
