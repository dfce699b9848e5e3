/// <summary>
/// The screens SettingsManager switches between.
/// </summary>
public enum UIState {
	Tutorial,
	MainMenu,
	ChooseWeapon,
	GameOver,
	GamePlay,
	GamePause,
	GamePlayScreenShot,
	GameExit,
	Leaderboard,
	Achievements,
	RewardVideo,
	NoAds,
	MergeCtrlAlert,
	InputSettings,
	VR_ADS
}
