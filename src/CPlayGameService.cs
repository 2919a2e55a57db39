/*
 * Wraps Google Play Games sign-in and achievement reporting in a MonoBehaviour. Callers name
 * achievements through the Achievements enum, and UnlockAchievement maps each one to a platform
 * identifier and reports it only after sign-in has succeeded. Sign-in starts lazily from
 * ShowAchievements, which subscribes a one-shot handler to AuthenticationResult so the
 * achievements screen opens when the callback arrives. Init and the resume handler rotate a start
 * timestamp through PlayerPrefs, so UnlockLevelAchievement can compare the previous start with
 * today.
 */
using System;
using System.Collections.Generic;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.SocialPlatforms;


public class CPlayGameService : MonoBehaviour
{
	/// <summary>
	/// Set only by a successful sign-in callback and never cleared, so once true, later unlock
	/// calls report directly.
	/// </summary>
	private bool authenticated = false;
	/// <summary>
	/// True while a sign-in request is outstanding; together with authenticated it makes repeated
	/// Authenticate calls no-ops.
	/// </summary>
	private bool authenticating = false;
	/// <summary>
	/// Time of the previous start or resume, not the current one; null on a first run or after the
	/// daily achievement has been handled.
	/// </summary>
	private DateTime? lastStart = null;

	/// <summary>
	/// Raised once per sign-in attempt with the final authenticated flag, on success or failure.
	/// </summary>
	public event Action<bool> AuthenticationResult;

	/// <summary>
	/// Enum values without an entry here are skipped silently by UnlockAchievement.
	/// </summary>
	private Dictionary<Achievements, string> AchievementIdentifiers = new Dictionary<Achievements, string> {
		{Achievements.LevelPack1, "ACHIEVEMENT_ID_LEVEL_PACK_1"},
		{Achievements.LevelPack2, "ACHIEVEMENT_ID_LEVEL_PACK_2"},
		{Achievements.LevelPack3, "ACHIEVEMENT_ID_LEVEL_PACK_3"},
		{Achievements.LevelPack4, "ACHIEVEMENT_ID_LEVEL_PACK_4"},
		{Achievements.LevelPack5, "ACHIEVEMENT_ID_LEVEL_PACK_5"},
		{Achievements.LevelPack6, "ACHIEVEMENT_ID_LEVEL_PACK_6"},
		{Achievements.LevelPack7, "ACHIEVEMENT_ID_LEVEL_PACK_7"},
		{Achievements.LevelPack8, "ACHIEVEMENT_ID_LEVEL_PACK_8"},
		{Achievements.LevelPack9, "ACHIEVEMENT_ID_LEVEL_PACK_9"},
		{Achievements.LevelPack10, "ACHIEVEMENT_ID_LEVEL_PACK_10"},
		{Achievements.LevelPack11, "ACHIEVEMENT_ID_LEVEL_PACK_11"},
		{Achievements.LevelPack12, "ACHIEVEMENT_ID_LEVEL_PACK_12"},
		{Achievements.LevelPack13, "ACHIEVEMENT_ID_LEVEL_PACK_13"},
		{Achievements.LevelPack14, "ACHIEVEMENT_ID_LEVEL_PACK_14"},
		{Achievements.LevelPack15, "ACHIEVEMENT_ID_LEVEL_PACK_15"},
		{Achievements.LevelPack16, "ACHIEVEMENT_ID_LEVEL_PACK_16"},
		{Achievements.LevelPack17, "ACHIEVEMENT_ID_LEVEL_PACK_17"},
		{Achievements.LevelPack18, "ACHIEVEMENT_ID_LEVEL_PACK_18"},
		{Achievements.LevelPack19, "ACHIEVEMENT_ID_LEVEL_PACK_19"},
		{Achievements.LevelPack20, "ACHIEVEMENT_ID_LEVEL_PACK_20"},
		{Achievements.LevelPack21, "ACHIEVEMENT_ID_LEVEL_PACK_21"},
		{Achievements.LevelPack22, "ACHIEVEMENT_ID_LEVEL_PACK_22"},
		{Achievements.LevelPack23, "ACHIEVEMENT_ID_LEVEL_PACK_23"},
		{Achievements.LevelPack24, "ACHIEVEMENT_ID_LEVEL_PACK_24"},
		{Achievements.LevelPack25, "ACHIEVEMENT_ID_LEVEL_PACK_25"},
		{Achievements.BabyStep, "ACHIEVEMENT_ID_BABY_STEP"},
		{Achievements.PopCultureExpert, "ACHIEVEMENT_ID_POP_CULTURE_EXPERT"},
		{Achievements.MeaningSolver, "ACHIEVEMENT_ID_MEANING_SOLVER"},
		{Achievements.VisualCracker, "ACHIEVEMENT_ID_VISUAL_CRACKER"},
		{Achievements.HungryForPuzzles, "ACHIEVEMENT_ID_HUNGRY_FOR_PUZZLES"},
		{Achievements.QuickJudgment, "ACHIEVEMENT_ID_QUICK_JUDGMENT"},
		{Achievements.AhaMoment, "ACHIEVEMENT_ID_AHA_MOMENT"},
		{Achievements.FreshHead, "ACHIEVEMENT_ID_FRESH_HEAD"},
		{Achievements.HintHelps, "ACHIEVEMENT_ID_HINT_HELPS"},
		{Achievements.AskAFriend, "ACHIEVEMENT_ID_ASK_A_FRIEND"},
		{Achievements.IconicEvangelist, "ACHIEVEMENT_ID_ICONIC_EVANGELIST"},
		{Achievements.IconicMissionary, "ACHIEVEMENT_ID_ICONIC_MISSIONARY"}
	};

	public enum Achievements {
		LevelPack1, LevelPack2, LevelPack3, LevelPack4, LevelPack5, LevelPack6, LevelPack7, LevelPack8, LevelPack9,
		LevelPack10, LevelPack11, LevelPack12, LevelPack13, LevelPack14, LevelPack15, LevelPack16, LevelPack17,
		LevelPack18, LevelPack19, LevelPack20, LevelPack21, LevelPack22, LevelPack23, LevelPack24, LevelPack25,
		BabyStep, PopCultureExpert, MeaningSolver, VisualCracker, HungryForPuzzles, QuickJudgment, AhaMoment,
		FreshHead, HintHelps, AskAFriend, IconicEvangelist, IconicMissionary
	}

	/// <summary>
	/// Ordered so index n-1 holds pack n, which UnlockLevelAchievement relies on.
	/// </summary>
	List<Achievements> levelPacks = new List<Achievements> {
		Achievements.LevelPack1, Achievements.LevelPack2, Achievements.LevelPack3, Achievements.LevelPack4, Achievements.LevelPack5, Achievements.LevelPack6, Achievements.LevelPack7, Achievements.LevelPack8, Achievements.LevelPack9,
		Achievements.LevelPack10, Achievements.LevelPack11, Achievements.LevelPack12, Achievements.LevelPack13, Achievements.LevelPack14, Achievements.LevelPack15, Achievements.LevelPack16, Achievements.LevelPack17,
		Achievements.LevelPack18, Achievements.LevelPack19, Achievements.LevelPack20, Achievements.LevelPack21, Achievements.LevelPack22, Achievements.LevelPack23, Achievements.LevelPack24, Achievements.LevelPack25
	};

	/// <summary>
	/// Reads the timestamp stored by the previous run before overwriting it with now, so lastStart
	/// ends up one start behind.
	/// </summary>
	public void Init() {
		if(UnityEngine.Debug.isDebugBuild) {
			PlayGamesPlatform.DebugLogEnabled = true;
		}
		if(PlayerPrefs.HasKey("lastStart")) {
			lastStart = DateTime.Parse(PlayerPrefs.GetString("lastStart"));
		}
		PlayerPrefs.SetString("lastStart", DateTime.Now.ToString());
	}

	/// <summary>
	/// Unity calls this with false on resume; a resume counts as a new start and rotates the stored
	/// timestamp the same way Init does.
	/// </summary>
	private void OnApplicationPause(bool paused) {
		if(!paused) {
			if(PlayerPrefs.HasKey("lastStart")) {
				lastStart = DateTime.Parse(PlayerPrefs.GetString("lastStart"));
			}
			PlayerPrefs.SetString("lastStart", DateTime.Now.ToString());
		}
	}

	// Use this to initialise Play Game Services
	private void Authenticate() {
		if(authenticated || authenticating) {
			UnityEngine.Debug.LogWarning("Ignoring repeated call to Authenticate().");
			return;
		}
		// Enable debugging output
		PlayGamesPlatform.DebugLogEnabled = true;
		// Activate the Play Games platform. This will make it the default
		// implementation of Social.Active
		PlayGamesPlatform.Activate();

		// Set before the request so a second call made before the callback fires is rejected by
		// the guard above.
		authenticating = true;
		Social.localUser.Authenticate((bool success) => {
			authenticating = false;
			if (success) {
				UnityEngine.Debug.LogWarning("Play Game Services successfully authenticated!");
				authenticated = true;
			} else {
				UnityEngine.Debug.LogWarning("Failed to sign in with Google Play Games.");
			}
			// Listeners see authenticated rather than success, so an earlier successful sign-in
			// would still report true.
			if(AuthenticationResult != null)
				AuthenticationResult(authenticated);
		});
	}

	public bool isAuthenticated() {
		return authenticated;
	}

	/// <summary>
	/// Does nothing before sign-in; the unlock is not queued for later. Reporting 100.0 progress
	/// marks the achievement fully unlocked.
	/// </summary>
	public void UnlockAchievement (Achievements achievement) {
		if(authenticated) {
			string identifier = null;
			UnityEngine.Debug.Log("CPlayGameService: Unlocking achievement: "+achievement);
			if(AchievementIdentifiers.TryGetValue(achievement, out identifier)) {
				Social.ReportProgress(identifier, 100.0, (bool success) => {
					UnityEngine.Debug.Log("CPlayGameService: Tried unlocking achievement: " + achievement +" Result:"+success);
				});
			}
		}
	}

	/// <summary>
	/// Level is the number of the level just finished; one call can unlock a milestone, a pack and
	/// the daily achievement together.
	/// </summary>
	public void UnlockLevelAchievement(int level) {
		UnityEngine.Debug.Log("CPlayGameService: Unlocking level achievement: "+level);
		switch(level) {
		case 2:
			UnlockAchievement(Achievements.BabyStep);
			break;
		case 4:
			UnlockAchievement(Achievements.PopCultureExpert);
			break;
		case 200:
			UnlockAchievement(Achievements.MeaningSolver);
			break;
		case 245:
			UnlockAchievement(Achievements.VisualCracker);
			break;
		}
		// Each tenth level closes a pack: level 30 gives pack 3, which unlocks levelPacks[2].
		// Level 260 gives pack 26, beyond the 25 entries, so nothing is unlocked.
		if(level % 10 == 0) {
			int pack = level / 10;
			if(levelPacks.Count >= pack) {
				UnlockAchievement(levelPacks[pack-1]);
			}
		}
		// The previous start must fall on yesterday's date: a start at 23:50 plus one day lands on
		// today. Clearing lastStart stops further checks until the next resume or Init reloads it.
		if(lastStart.HasValue && lastStart.Value.AddDays(1).Date == DateTime.Today) { //ignore if this is the first start
			UnlockAchievement(Achievements.FreshHead);
			lastStart = null;
		}
	}

	public void ShowAchievements() {
		if(authenticated) {
			Social.ShowAchievementsUI();
		} else {
			// The handler opens the achievements screen only after sign-in succeeds; on failure
			// nothing is shown. It is added once however often this is called, and removed when it runs.
			AuthenticationResult -= OnAuthenticationShowAchievements;
			AuthenticationResult += OnAuthenticationShowAchievements;
			Authenticate();
		}
	}

	/// <summary>
	/// Unsubscribes first so the handler runs for one sign-in result only.
	/// </summary>
	private void OnAuthenticationShowAchievements(bool done) {
		AuthenticationResult -= OnAuthenticationShowAchievements;
		if(done) {
			Social.ShowAchievementsUI();
		}
	}
}
