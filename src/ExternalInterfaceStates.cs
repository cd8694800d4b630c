/// <summary>
/// Three enums name external requests: button calls, ad placement by screen, and video-ad purposes.
/// AdManager maps its page types onto eADS_STATE.
/// </summary>
public enum eBUTTON_CALL_STATE
{
	None,
	AdsState,
	PromoCode,
	ResumeVideoAds,
	CoinVideoAds,
	Discount,
	NoAds,
	UnlockAllLevels,
	UnlockAllUpgrades,
	UnlockAllLevelsAndUpgrades,
	MoreGames,
	FBShare,
	Rate,
	GiftBox,
	YouTubeSubscribe,
	SignIn,
	ShowAchievement,
	ShowLeaderboard,
	SubmitScore,
	SubmitAchievement
}

public enum eADS_STATE
{
	None,
	GamePlay,
	LevelComplete,
	LevelFailed,
	Menu,
	ResumePage,
	LevelSelection,
	Pause
}

public enum eVIDEO_ADS_STATE
{
	None,
	ResumeGame
}
