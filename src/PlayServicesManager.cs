/*
 * Static front for Google Play Games: posts the score to one leaderboard, adds one step to an
 * achievement per call, completes the AR achievement and opens the leaderboard or achievements
 * screens. Every call goes through PlayGamesPlatform.Instance with a null callback, so success or
 * failure is never seen here.
 */
using UnityEngine;
using GooglePlayGames;

public class PlayServicesManager : MonoBehaviour {
	private const string LEADERBOARD = "leaderboard_best_score";
	private const string ACH_FLAK = "achievement_flak";
	private const string ACH_M45 = "achievement_m45";
	private const string ACH_VR_PLAYER = "achievement_vr_player";
	private const string ACH_NON_VR_PLAYER = "achievement_non_vr_player";
	private const string ACH_JOYSTICK = "achievement_joystick";
	private const string ACH_AUTOFIRE = "achievement_autofire";
	private const string ACH_AR_PLAYER = "achievement_ar_player";

	public static void PostScore (int score) {
		PlayGamesPlatform.Instance.ReportScore(score, LEADERBOARD, null);
	}

	public static void AchFlakInc () {
		Increment(ACH_FLAK);
	}

	public static void AchM45Inc () {
		Increment(ACH_M45);
	}

	public static void AchVRPlayerInc () {
		Increment(ACH_VR_PLAYER);
	}

	public static void AchNonVRPlayerInc () {
		Increment(ACH_NON_VR_PLAYER);
	}

	public static void AchJoystickInc () {
		Increment(ACH_JOYSTICK);
	}

	public static void AchAutofireInc () {
		Increment(ACH_AUTOFIRE);
	}

	/// <summary>
	/// Reports 100 percent progress, completing the achievement in one call instead of stepping it
	/// like the others.
	/// </summary>
	public static void AchARPlayer () {
		PlayGamesPlatform.Instance.ReportProgress(ACH_AR_PLAYER, 100.0, null);
	}

	public static void ShowLeaderboard () {
		PlayGamesPlatform.Instance.ShowLeaderboardUI();
	}

	public static void ShowAchievements () {
		PlayGamesPlatform.Instance.ShowAchievementsUI();
	}

	static void Increment (string id) {
		PlayGamesPlatform.Instance.IncrementAchievement(id, 1, null);
	}
}
