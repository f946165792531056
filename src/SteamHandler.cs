/*
 * Bridges game events to Steam stats and achievements through one persistent instance reachable
 * via Ins. Gameplay code calls ChangeAchievementState with a numeric key, which only raises a
 * matching int flag from 0 to 1; nothing is sent to Steam at that point. Each frame, Update
 * requests the current stats once, and waits until OnUserStatsReceived has loaded Steam's values
 * into the flags and the achievement table. From then on it unlocks every pending entry whose flag
 * is set. Any unlock makes Update write all twenty stats and call StoreStats, retrying on later
 * frames while storing fails.
 */
using UnityEngine;

public class SteamHandler : MonoBehaviour
{
    /// <summary>
    /// Points to the most recently awakened instance; gameplay code reaches ChangeAchievementState
    /// through it.
    /// </summary>
    public static SteamHandler Ins;
	/// <summary>
	/// App id of the running game, cached in OnEnable; each of the three callbacks compares it to
	/// the game id in the result and ignores results that differ.
	/// </summary>
	private Steamworks.CGameID	m_GameID;

	/// <summary>
	/// Takes the return value of RequestCurrentStats, so the request is repeated each frame until
	/// it succeeds and then not again until OnEnable resets it.
	/// </summary>
	private bool			m_bRequestedStats;
	/// <summary>
	/// Set only by a successful OnUserStatsReceived; until then Update may request stats but
	/// neither unlocks nor stores anything.
	/// </summary>
	private bool			m_bStatsValid;
	/// <summary>
	/// Raised by UnlockAchievement and cleared by Update only when StoreStats succeeds, so a failed
	/// store is attempted again on the next frame.
	/// </summary>
	private bool			m_bStoreStats;

	/// <summary>
	/// Each of these ints is used as a 0/1 flag: ChangeAchievementState raises it to 1,
	/// OnUserStatsReceived overwrites it with the Steam stat of the matching name, and Update
	/// writes it back under that name; m_eedev is paired with TS_EGG1.
	/// </summary>
	private int m_flashLightFound;
	private int m_turboButton;
	private int m_hide;
	private int m_turnOn;
	private int m_tutorial;
	private int m_die;
	private int m_beatGame;
	private int m_cardCollect;
	private int m_hideDie;
	private int m_shurin;
	private int m_amada;
	private int m_wilrem;
	private int m_ark;
	private int m_stayDown;
	private int m_eedev;
	private int m_noCharge;
	private int m_cleanRun;
	private int m_pButtons;
	private int m_noSee;
	private int m_cheat;

	/// <summary>
	/// Member names double as Steam API names, because UnlockAchievement and OnUserStatsReceived
	/// pass ToString() of the value, so renaming a member changes which achievement is addressed.
	/// The numeric values are not the keys ChangeAchievementState takes: key 2 leads to
	/// TS_TURBOBUTTON, whose value is 3.
	/// </summary>
	private enum Achievement : int
	{
		TS_FLASHLIGHT = 0,
		TS_HIDE = 1,
		TS_LIGHTOFMINE = 2,
		TS_TURBOBUTTON = 3,
		TS_TUTORIAL = 4,
		TS_DIE = 5,
		TS_ENDGAME = 6,
		TS_CARD = 7,
		TS_FLDIE = 8,
		TS_ROOM1 = 9,
		TS_ROOM2 = 10,
		TS_ROOM3 = 11,
		TS_ROOM4 = 12,
		TS_STAY = 13,
		TS_EGG1 = 14,
		TS_DARK = 15,
		TS_NOSAVE = 16,
		TS_PBUTTONS = 17,
		TS_NOSEE = 18,
		TS_CHEAT = 19,
	};

	/// <summary>
	/// Update walks this array in order to decide unlocks. The names and descriptions are local
	/// defaults that OnUserStatsReceived replaces with Steam's display attributes whenever
	/// GetAchievement succeeds for that entry.
	/// </summary>
	private Achievement_t[] m_Achievements = new Achievement_t[]
	{
		new Achievement_t(Achievement.TS_FLASHLIGHT, "This Little Light Of Mine", "Find the flashlight"),
		new Achievement_t(Achievement.TS_HIDE, "10/10 would hide again", "Successfully hide while monster passes your hiding spot"),
		new Achievement_t(Achievement.TS_LIGHTOFMINE, "I'm Gonna Let It Shine", "Turn on the flashlight"),
		new Achievement_t(Achievement.TS_TURBOBUTTON, "Switch it into turbo!", "It does nothing..."),
		new Achievement_t(Achievement.TS_TUTORIAL, "Next subject please.", "Finish the tutorial sequence"),
		new Achievement_t(Achievement.TS_DIE, "It was bound to happen", "Die"),
		new Achievement_t(Achievement.TS_ENDGAME, "Maze Bright", "Beat the game"),
		new Achievement_t(Achievement.TS_CARD, "All Access", "Collect all card compenents"),
		new Achievement_t(Achievement.TS_FLDIE, "I'm right here!", "Die while hiding."),
		new Achievement_t(Achievement.TS_ROOM1, "Shurin Complete", "Solve testing room Shurin"),
		new Achievement_t(Achievement.TS_ROOM2, "Amada Complete", "Solve testing room Amada"),
		new Achievement_t(Achievement.TS_ROOM3, "Wilrem Complete", "Solve testing room Wilrem"),
		new Achievement_t(Achievement.TS_ROOM4, "Ark Complete", "Solve testing room Ark"),
		new Achievement_t(Achievement.TS_STAY, "Stay Down Here", "Try to leave end area"),
		new Achievement_t(Achievement.TS_EGG1, "The Secret is Real", "Find an easter egg"),
		new Achievement_t(Achievement.TS_DARK, "Out in the Black", "Beat the game without charging the flashlight"),
		new Achievement_t(Achievement.TS_NOSAVE, "Clean Run", "Beat the game without saving"),
		new Achievement_t(Achievement.TS_PBUTTONS, "I've Clicked Everything", "Press all placebo buttons"),
		new Achievement_t(Achievement.TS_NOSEE, "I'm Invisible!", "Beat the game without being seen"),
		new Achievement_t( Achievement.TS_CHEAT, "Game Genie", "Enter a cheat code"),
	};

	/// <summary>
	/// Mutable record per achievement; m_bAchieved is what makes Update skip an entry, and it is
	/// filled from Steam on load and set by UnlockAchievement.
	/// </summary>
	private class Achievement_t
	{
		public Achievement m_eAchievementID;
		public string m_strName;
		public string m_strDescription;
		public bool m_bAchieved;

		/// <summary>
		/// Creates an Achievement. You must also mirror the data provided here in https://partner.steamgames.com/apps/achievements/yourappid
		/// </summary>
		/// <param name="achievementID">The "API Name Progress Stat" used to uniquely identify the achievement.</param>
		/// <param name="name">The "Display Name" that will be shown to players in game and on the Steam Community.</param>
		/// <param name="desc">The "Description" that will be shown to players in game and on the Steam Community.</param>
		public Achievement_t(Achievement achievementID, string name, string desc)
		{
			m_eAchievementID = achievementID;
			m_strName = name;
			m_strDescription = desc;
			m_bAchieved = false;
		}
	}

	/// <summary>
	/// Kept in fields so the registrations made in OnEnable stay referenced for as long as the
	/// component lives.
	/// </summary>
	protected Steamworks.Callback<Steamworks.UserStatsReceived_t>			m_UserStatsReceived;
	protected Steamworks.Callback<Steamworks.UserStatsStored_t>				m_UserStatsStored;
	protected Steamworks.Callback<Steamworks.UserAchievementStored_t>		m_UserAchievementStored;

	/// <summary>
	/// Keeps this object across scene loads and publishes it as Ins; an instance that awakens later
	/// replaces Ins.
	/// </summary>
	private void Awake() {
        DontDestroyOnLoad(this);
        Ins = this;
    }

	private void OnEnable() {
		// Without Steam, no callbacks are registered and m_GameID keeps its default, so this
		// component never receives stats.
		if(!SteamManager.Initialized)
			return;

		// Cache the GameID for use in the Callbacks
		m_GameID = new Steamworks.CGameID(Steamworks.SteamUtils.GetAppID());

		m_UserStatsReceived = Steamworks.Callback<Steamworks.UserStatsReceived_t>.Create(OnUserStatsReceived);
		m_UserStatsStored = Steamworks.Callback<Steamworks.UserStatsStored_t>.Create(OnUserStatsStored);
		m_UserAchievementStored = Steamworks.Callback<Steamworks.UserAchievementStored_t>.Create(OnAchievementStored);
		// these need to be reset to get the stats upon an Assembly reload in the editor.
		m_bRequestedStats = false;
		m_bStatsValid = false;

		// Logs the cached id to the Unity console.
		print(m_GameID);
	}
	/// <summary>
	/// Maps a gameplay key from 1 to 20 to one flag and raises it to 1 if it is still 0; other keys
	/// are ignored and repeated calls change nothing. Example: ChangeAchievementState(2) sets
	/// m_turboButton to 1, and the next Update with valid stats unlocks TS_TURBOBUTTON and stores.
	/// Key 20 sets m_eedev, which unlocks TS_EGG1. A flag raised before stats arrive is overwritten
	/// with the Steam value in OnUserStatsReceived.
	/// </summary>
	public void ChangeAchievementState(int key)
	{
		// Returns before touching any flag when Steam is not running, so events from such a
		// session are not recorded.
		if (!SteamManager.Initialized)
			return;

		switch (key)
		{
			case 1:
				if (m_flashLightFound == 0)
				{
					m_flashLightFound = 1;
				}
				break;
			case 2:
				if (m_turboButton == 0)
				{
					m_turboButton = 1;
				}
				break;
			case 3:
				if (m_hide == 0)
				{
					m_hide = 1;
				}
				break;
			case 4:
				if (m_turnOn == 0)
				{
					m_turnOn = 1;
				}
				break;
			case 5:
				if (m_tutorial == 0)
				{
					m_tutorial = 1;
				}
				break;
			case 6:
				if (m_die == 0)
				{
					m_die = 1;
				}
				break;
			case 7:
				if (m_beatGame == 0)
				{
					m_beatGame = 1;
				}
				break;
			case 8:
				if (m_cardCollect == 0)
				{
					m_cardCollect = 1;
				}
				break;
			case 9:
				if (m_hideDie == 0)
				{
					m_hideDie = 1;
				}
				break;
			case 10:
				if (m_shurin == 0)
				{
					m_shurin = 1;
				}
				break;
			case 11:
				if (m_amada == 0)
				{
					m_amada = 1;
				}
				break;
			case 12:
				if (m_wilrem == 0)
				{
					m_wilrem = 1;
				}
				break;
			case 13:
				if (m_ark == 0)
				{
					m_ark = 1;
				}
				break;
			case 14:
				if (m_stayDown == 0)
				{
					m_stayDown = 1;
				}
				break;
			case 15:
				if (m_noCharge == 0)
				{
					m_noCharge = 1;
				}
				break;
			case 16:
				if (m_cleanRun == 0)
				{
					m_cleanRun = 1;
				}
				break;
			case 17:
				if (m_pButtons == 0)
				{
					m_pButtons = 1;
				}
				break;
			case 18:
				if (m_noSee == 0)
				{
					m_noSee = 1;
				}
				break;
			case 19:
				if (m_cheat == 0)
				{
					m_cheat = 1;
				}
				break;
			case 20:
				if (m_eedev == 0)
				{
					m_eedev = 1;
				}
				break;

			default:
				break;
		}
	}

	private void Update() {
		if(!SteamManager.Initialized)
			return;

		// Get info from Steam
		if(!m_bRequestedStats) {
			// Is Steam Loaded?
			if (!SteamManager.Initialized) {
				m_bRequestedStats = true;
				return;
			}
			
			// If yes, request our info
			bool bSuccess = Steamworks.SteamUserStats.RequestCurrentStats();
			// This function should only return false if we weren't logged in, and we already checked that.
			// But handle it being false again anyway, just ask again later.
			m_bRequestedStats = bSuccess;
		}

		// Unlocking waits for the first successful stats callback, so the local flags are compared
		// only after Steam's stored values have been loaded into them.
		if (!m_bStatsValid)
			return;

		// Get info from sources
		foreach(var ach in m_Achievements) {
			if(ach.m_bAchieved)
				continue;

			switch(ach.m_eAchievementID) {

				case Achievement.TS_FLASHLIGHT:
					if(m_flashLightFound != 0) {
						UnlockAchievement(ach);
					}
					break;
				case Achievement.TS_TURBOBUTTON:
					if(m_turboButton != 0) {
						UnlockAchievement(ach);
					}
					break;
				case Achievement.TS_HIDE:
					if(m_hide != 0) {
						UnlockAchievement(ach);
					}
					break;
				case Achievement.TS_TUTORIAL:
					if(m_tutorial != 0) {
						UnlockAchievement(ach);
					}
					break;
				case Achievement.TS_LIGHTOFMINE:
					if(m_turnOn != 0) {
						UnlockAchievement(ach);
					}
					break;
				case Achievement.TS_DIE:
					if(m_die != 0) {
						UnlockAchievement(ach);
					}
					break;
				case Achievement.TS_ENDGAME:
					if(m_beatGame != 0) {
						UnlockAchievement(ach);
					}
					break;
				case Achievement.TS_CARD:
					if(m_cardCollect != 0) {
						UnlockAchievement(ach);
					}
					break;
				case Achievement.TS_FLDIE:
					if(m_hideDie != 0) {
						UnlockAchievement(ach);
					}
					break;
				case Achievement.TS_ROOM1:
					if(m_shurin != 0) {
						UnlockAchievement(ach);
					}
					break;
				case Achievement.TS_ROOM2:
					if(m_amada != 0) {
						UnlockAchievement(ach);
					}
					break;
				case Achievement.TS_ROOM3:
					if(m_wilrem != 0) {
						UnlockAchievement(ach);
					}
					break;
				case Achievement.TS_ROOM4:
					if(m_ark != 0) {
						UnlockAchievement(ach);
					}
					break;
				case Achievement.TS_STAY:
					if(m_stayDown != 0) {
						UnlockAchievement(ach);
					}
					break;
				case Achievement.TS_DARK:
					if(m_noCharge != 0) {
						UnlockAchievement(ach);
					}
					break;
				case Achievement.TS_NOSAVE:
					if(m_cleanRun != 0) {
						UnlockAchievement(ach);
					}
					break;
				case Achievement.TS_PBUTTONS:
					if(m_pButtons != 0) {
						UnlockAchievement(ach);
					}
					break;
				case Achievement.TS_NOSEE:
					if(m_noSee != 0) {
						UnlockAchievement(ach);
					}
					break;
				case Achievement.TS_CHEAT:
					if(m_cheat != 0) {
						UnlockAchievement(ach);
					}
					break;
				case Achievement.TS_EGG1:
					if(m_eedev != 0) {
						UnlockAchievement(ach);
					}
					break;

			}
		}

		// Store stats in the Steam database if necessary
		if (m_bStoreStats)
		{
			// already set any achievements in UnlockAchievement

			// set stats
			Steamworks.SteamUserStats.SetStat("TS_FLASHLIGHT", m_flashLightFound);
			Steamworks.SteamUserStats.SetStat("TS_TURBOBUTTON", m_turboButton);
			Steamworks.SteamUserStats.SetStat("TS_HIDE", m_hide);
			Steamworks.SteamUserStats.SetStat("TS_TUTORIAL", m_tutorial);
			Steamworks.SteamUserStats.SetStat("TS_LIGHTOFMINE", m_turnOn);
			Steamworks.SteamUserStats.SetStat("TS_DIE", m_die);
			Steamworks.SteamUserStats.SetStat("TS_ENDGAME", m_beatGame);
			Steamworks.SteamUserStats.SetStat("TS_CARD", m_cardCollect);
			Steamworks.SteamUserStats.SetStat("TS_FLDIE", m_hideDie);
			Steamworks.SteamUserStats.SetStat("TS_ROOM1", m_shurin);
			Steamworks.SteamUserStats.SetStat("TS_ROOM2", m_amada);
			Steamworks.SteamUserStats.SetStat("TS_ROOM3", m_wilrem);
			Steamworks.SteamUserStats.SetStat("TS_ROOM4", m_ark);
			Steamworks.SteamUserStats.SetStat("TS_STAY", m_stayDown);
			Steamworks.SteamUserStats.SetStat("TS_EGG1", m_eedev);
			Steamworks.SteamUserStats.SetStat("TS_DARK", m_noCharge);
			Steamworks.SteamUserStats.SetStat("TS_NOSAVE", m_cleanRun);
			Steamworks.SteamUserStats.SetStat("TS_PBUTTONS", m_pButtons);
			Steamworks.SteamUserStats.SetStat("TS_NOSEE", m_noSee);
			Steamworks.SteamUserStats.SetStat("TS_CHEAT", m_cheat);

			// All twenty stats are written just before this call, whichever flag changed;
			// StoreStats then uploads them together with the achievements set in
			// UnlockAchievement.
			bool bSuccess = Steamworks.SteamUserStats.StoreStats();
			// If this failed, we never sent anything to the server, try
			// again later.
			m_bStoreStats = !bSuccess;
		}
	}

	//-----------------------------------------------------------------------------
	// Purpose: Unlock this achievement
	//-----------------------------------------------------------------------------
	private void UnlockAchievement(Achievement_t achievement) {
		// Marks the local record first, so Update does not pick this entry again on later frames
		// even before Steam confirms the store.
		achievement.m_bAchieved = true;

		// mark it down
		Steamworks.SteamUserStats.SetAchievement(achievement.m_eAchievementID.ToString());

		// Store stats end of frame
		m_bStoreStats = true;
	}
	
	//-----------------------------------------------------------------------------
	// Purpose: We have stats data from Steam. It is authoritative, so update
	//			our data with those results now.
	//-----------------------------------------------------------------------------
	private void OnUserStatsReceived (Steamworks.UserStatsReceived_t pCallback) {
		// Also reached directly from OnUserStatsStored with a synthesized callback, which passes
		// the id check because it carries m_GameID.
		if(!SteamManager.Initialized)
			return;

		// we may get callbacks for other games' stats arriving, ignore them
		if ((ulong)m_GameID == pCallback.m_nGameID) {
			if (Steamworks.EResult.k_EResultOK == pCallback.m_eResult) {
				UnityEngine.Debug.Log("Received stats and achievements from Steam\n");

				m_bStatsValid = true;
				
				// load achievements
				foreach (Achievement_t ach in m_Achievements) {
					// GetAchievement writes Steam's unlocked state straight into m_bAchieved, so
					// achievements already earned are skipped by Update from here on.
					bool ret = Steamworks.SteamUserStats.GetAchievement(ach.m_eAchievementID.ToString(), out ach.m_bAchieved);
					if (ret) {
						ach.m_strName = Steamworks.SteamUserStats.GetAchievementDisplayAttribute(ach.m_eAchievementID.ToString(), "name");
						ach.m_strDescription = Steamworks.SteamUserStats.GetAchievementDisplayAttribute(ach.m_eAchievementID.ToString(), "desc");
					} else {
						UnityEngine.Debug.LogWarning("SteamUserStats.GetAchievement failed for Achievement " + ach.m_eAchievementID + "\nIs it registered in the Steam Partner site?");
					}
				}

				//get stats
				Steamworks.SteamUserStats.GetStat("TS_FLASHLIGHT", out m_flashLightFound);
				// Each field is passed as an out argument, so it always takes the value GetStat
				// supplies, replacing any flag raised locally before this callback.
				Steamworks.SteamUserStats.GetStat("TS_TURBOBUTTON", out m_turboButton);
				Steamworks.SteamUserStats.GetStat("TS_HIDE", out m_hide);
				Steamworks.SteamUserStats.GetStat("TS_TUTORIAL", out m_tutorial);
				Steamworks.SteamUserStats.GetStat("TS_LIGHTOFMINE", out m_turnOn);
				Steamworks.SteamUserStats.GetStat("TS_DIE", out m_die);
				Steamworks.SteamUserStats.GetStat("TS_ENDGAME", out m_beatGame);
				Steamworks.SteamUserStats.GetStat("TS_CARD", out m_cardCollect);
				Steamworks.SteamUserStats.GetStat("TS_FLDIE", out m_hideDie);
				Steamworks.SteamUserStats.GetStat("TS_ROOM1", out m_shurin);
				Steamworks.SteamUserStats.GetStat("TS_ROOM2", out m_amada);
				Steamworks.SteamUserStats.GetStat("TS_ROOM3", out m_wilrem);
				Steamworks.SteamUserStats.GetStat("TS_ROOM4", out m_ark);
				Steamworks.SteamUserStats.GetStat("TS_STAY", out m_stayDown);
				Steamworks.SteamUserStats.GetStat("TS_EGG1", out m_eedev);
				Steamworks.SteamUserStats.GetStat("TS_DARK", out m_noCharge);
				Steamworks.SteamUserStats.GetStat("TS_NOSAVE", out m_cleanRun);
				Steamworks.SteamUserStats.GetStat("TS_PBUTTONS", out m_pButtons);
				Steamworks.SteamUserStats.GetStat("TS_NOSEE", out m_noSee);
				Steamworks.SteamUserStats.GetStat("TS_CHEAT", out m_cheat);
			} else {
				// m_bStatsValid stays false here, so Update keeps waiting; m_bRequestedStats is
				// already true, so no new request is made until OnEnable runs again.
				UnityEngine.Debug.Log("RequestStats - failed, " + pCallback.m_eResult);
			}
		}
	}
	
	/// <summary>
	/// Handles the result of StoreStats: success and other failures are only logged, while an
	/// invalid-parameter result reloads all values from Steam.
	/// </summary>
	private void OnUserStatsStored(Steamworks.UserStatsStored_t pCallback) {
		// we may get callbacks for other games' stats arriving, ignore them
		if ((ulong)m_GameID == pCallback.m_nGameID) {
			if (Steamworks.EResult.k_EResultOK == pCallback.m_eResult) {
				UnityEngine.Debug.Log("StoreStats - success");
			} else if (Steamworks.EResult.k_EResultInvalidParam == pCallback.m_eResult) {
				// One or more stats we set broke a constraint. They've been reverted,
				// and we should re-iterate the values now to keep in sync.
				UnityEngine.Debug.Log("StoreStats - some failed to validate");
				// Fake up a callback here so that we re-load the values.
				Steamworks.UserStatsReceived_t callback = new Steamworks.UserStatsReceived_t();
				// Marked OK and given this game's id so OnUserStatsReceived accepts it and
				// re-reads the values Steam kept.
				callback.m_eResult = Steamworks.EResult.k_EResultOK;
				callback.m_nGameID = (ulong)m_GameID;
				OnUserStatsReceived(callback);
			} else {
				UnityEngine.Debug.Log("StoreStats - failed, " + pCallback.m_eResult);
			}
		}
	}

	//-----------------------------------------------------------------------------
	// Purpose: An achievement was stored
	//-----------------------------------------------------------------------------
	private void OnAchievementStored (Steamworks.UserAchievementStored_t pCallback) {
		// We may get callbacks for other games' stats arriving, ignore them
		if ((ulong)m_GameID == pCallback.m_nGameID) {
			// A zero maximum progress is logged as a full unlock; any other value is logged as
			// progress with its current and maximum counts.
			if (0 == pCallback.m_nMaxProgress) {
				UnityEngine.Debug.Log("Achievement '" + pCallback.m_rgchAchievementName + "' unlocked!");
			} else {
				UnityEngine.Debug.Log("Achievement '" + pCallback.m_rgchAchievementName + "' progress callback, (" + pCallback.m_nCurProgress + "," + pCallback.m_nMaxProgress + ")");
			}
		}
	}
}
