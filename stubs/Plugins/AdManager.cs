// Stand-in for the ad, billing and social services plug-in: it hands requests to ExternalInterfaceHandler and sells nothing.
using UnityEngine;

public class AdManager : MonoBehaviour
{
	public enum PageType { Menu, LvlSelection, InGame, LC, LF }
	public enum RewardType { Coins, DoubleCoins }

	public static AdManager instance;
	public static int LevelsUnlocked;
	// Only a test's own call may set this; nothing in the game or its start does.
	public static bool mb_TestPaid = false;

	void Awake ()
	{
		instance = this;
		DontDestroyOnLoad (gameObject);
	}

	public void RunActions (PageType page, int levelNo, int score)
	{
		ExternalInterfaceHandler.Instance.OnAdsRelatedCalls (AdsState (page), levelNo);
	}

	static eADS_STATE AdsState (PageType page)
	{
		switch (page) {
		case PageType.LvlSelection: return eADS_STATE.LevelSelection;
		case PageType.InGame: return eADS_STATE.GamePlay;
		case PageType.LC: return eADS_STATE.LevelComplete;
		case PageType.LF: return eADS_STATE.LevelFailed;
		default: return eADS_STATE.Menu;
		}
	}

	public void ShowMoreGames ()
	{
		ExternalInterfaceHandler.Instance.OnExternalCallFromGame (eBUTTON_CALL_STATE.MoreGames);
	}

	public void FacebookShare (int score)
	{
		ExternalInterfaceHandler.Instance.OnExternalCallFromGame (eBUTTON_CALL_STATE.FBShare);
	}

	public void ShowLeaderBoards ()
	{
		ExternalInterfaceHandler.Instance.OnPGSRelatedCalls (eBUTTON_CALL_STATE.ShowLeaderboard);
	}

	public void ShowAchievements ()
	{
		ExternalInterfaceHandler.Instance.OnPGSRelatedCalls (eBUTTON_CALL_STATE.ShowAchievement);
	}

	public void ShowSocialBtns () { Debug.Log ("AdManager: show social buttons"); }
	public void HideSocialBtns () { Debug.Log ("AdManager: hide social buttons"); }
	public void ShowLCMoreGames () { Debug.Log ("AdManager: show level-complete more games"); }
	public void HideLCMoreGames () { Debug.Log ("AdManager: hide level-complete more games"); }

	public void ShowRewardVideo (int amount, RewardType type)
	{
		Debug.Log ("AdManager: no video service here, " + type + " reward of " + amount + " not granted");
	}

	public void BuyItem (int item, bool isNonConsumable)
	{
		if (!mb_TestPaid) {
			Debug.Log ("AdManager: purchase of item " + item + " not paid, nothing unlocked");
			return;
		}
		Debug.Log ("AdManager: purchase of item " + item + " paid (test)");
		if (item == 2)
			LevelSelectionHandler.UnlockAllLvls ();
	}
}
