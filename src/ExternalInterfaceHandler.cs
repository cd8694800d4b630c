/*
 * Acts as a lazily created, scene-persistent bridge for ads, purchases, sharing and sign-in
 * requests; its virtual methods only log and, for some requests, answer at once. A caller passes a
 * request state and, optionally, a callback. The state is kept in mButtonState and the callback in
 * OnInterfaceCallback. OnReturn or OnVideoAdsViewSuccess invokes the callback once and then clears
 * it. The query methods return fixed texts and on/off states for buttons and pop-ups.
 */
using UnityEngine;


public class ExternalInterfaceHandler : MonoBehaviour
{
	public delegate void ExternalInterfaceCallBack (eBUTTON_CALL_STATE _btnState);
	/// <summary>
	/// Only one callback is held at a time, and any non-null callback passed in replaces it.
	/// </summary>
	public ExternalInterfaceCallBack OnInterfaceCallback;
	protected eBUTTON_CALL_STATE mButtonState;

	private string _status = string.Empty;

	private static ExternalInterfaceHandler mInstance = null;
	public static ExternalInterfaceHandler Instance {
		get {
			// The first access creates a GameObject named ExternalInterfaceHandler, keeps it
			// across scene loads and turns off screen sleep. Later accesses return that same
			// component.
			if (mInstance == null) {
				GameObject _mGo = new GameObject ();
				_mGo.name = "ExternalInterfaceHandler";
				DontDestroyOnLoad (_mGo);

				mInstance = _mGo.AddComponent<ExternalInterfaceHandler> ();
				Screen.sleepTimeout = SleepTimeout.NeverSleep;
			}
			return mInstance;
		}
	}

	public virtual void OnAdsRelatedCalls (eADS_STATE mAdsState, int levelNo, ExternalInterfaceCallBack onCallBack = null)
	{
		Debug.Log ("Ads State::" + mAdsState);
		mButtonState = eBUTTON_CALL_STATE.AdsState;
		if (onCallBack != null)
			OnInterfaceCallback = onCallBack;

		switch (mAdsState) {
		case eADS_STATE.GamePlay:
			Debug.Log ("************* GAME PLAY Ads Success:");
			break;

		case eADS_STATE.LevelComplete:
			Debug.Log ("************* LEVEL COMPLETE Ads Success:");
			break;

		case eADS_STATE.LevelFailed:
			Debug.Log ("************* LEVEL FAIL Ads Success:");
			break;

		case eADS_STATE.Menu:
			Debug.Log ("************* MENU Ads Success:");
			break;

		case eADS_STATE.ResumePage:
			Debug.Log ("************* Resume Page Ads Success:");
			break;

		case eADS_STATE.LevelSelection:
			Debug.Log ("************* Level Selection Ads Success:");
			break;

		case eADS_STATE.Pause:
			Debug.Log ("************* Pause Ads Success:");
			break;
		}
	}

	public virtual void OnExternalCallFromGame (eBUTTON_CALL_STATE _touchState, ExternalInterfaceCallBack onCallBack = null)
	{
		Debug.Log ("::" + _touchState);
		mButtonState = _touchState;
		if (onCallBack != null)
			OnInterfaceCallback = onCallBack;

		// ResumeVideoAds, Discount, NoAds, the three unlock states, FBShare and Rate report back
		// at once through OnReturn. PromoCode, CoinVideoAds, MoreGames, GiftBox and
		// YouTubeSubscribe leave the callback pending.
		switch (_touchState) {
		case eBUTTON_CALL_STATE.PromoCode:
			Debug.Log ("************* PROMO CODE Success:");
			break;
	
		case eBUTTON_CALL_STATE.ResumeVideoAds:
			Debug.Log ("************* RESUME VIDEO Success:");
			OnReturn ();
			break;

		case eBUTTON_CALL_STATE.CoinVideoAds:
			Debug.Log ("************* COIN VIDEO Success:");
			break;

		case eBUTTON_CALL_STATE.Discount:
			Debug.Log ("************* DISCOUNT Success:");
			OnReturn ();
			break;

		case eBUTTON_CALL_STATE.NoAds:
			Debug.Log ("************* NO ADS Success:");
			OnReturn ();
			break;
	
		case eBUTTON_CALL_STATE.UnlockAllLevels:
			Debug.Log ("************* UNLOCK ALL LEVELS Success:");
			OnReturn ();
			break;

		case eBUTTON_CALL_STATE.UnlockAllUpgrades:
			Debug.Log ("************* UNLOCK ALL UPGRADES Success:");
			OnReturn ();
			break;
		
		case eBUTTON_CALL_STATE.UnlockAllLevelsAndUpgrades:
			Debug.Log ("************* UNLOCK ALL LEVELS AND UPGRADES Success:");
			OnReturn ();
			break;
	
		case eBUTTON_CALL_STATE.MoreGames:
			Debug.Log ("************* MORE GAMES Success:");
			break;

		case eBUTTON_CALL_STATE.FBShare:
			Debug.Log ("************* FBSHARE Success:");
			OnReturn ();
			break;

		case eBUTTON_CALL_STATE.Rate:
			Debug.Log ("************* Rate Success:");
			OnReturn ();
			break;

		case eBUTTON_CALL_STATE.GiftBox:
			Debug.Log ("************* Gift Box Success:");
			break;

		case eBUTTON_CALL_STATE.YouTubeSubscribe:
			Debug.Log ("************* Subscribe Success:");
			break;
		}
	}

	public virtual void ShowToastMsg (string	description)
	{
		Debug.Log ("SHOW TOAST SUCCESS :: " + description);
	}
	
	public bool isSignedIn = false;
	
	public virtual void OnPGSRelatedCalls (eBUTTON_CALL_STATE _touchState, int ScoreVal = 0)
	{
		switch (_touchState) {
		case eBUTTON_CALL_STATE.SignIn:
			Debug.Log ("SIGN IN :: SUCCESS");
			// Each SignIn call flips the flag, so repeated calls alternate between the signed-in
			// and signed-out responses passed on to MenuHandler.
			isSignedIn = !isSignedIn;
			if (isSignedIn)
				OnSignedInResponse ();
			else
				OnSignedOutResponse ();
			break;
		
		case eBUTTON_CALL_STATE.ShowAchievement:
			Debug.Log ("************* Show Achievement Success:");
			break;
		
		case eBUTTON_CALL_STATE.ShowLeaderboard:
			Debug.Log ("************* Show Leaderboard Success:");
			break;

		case eBUTTON_CALL_STATE.SubmitScore:
			Debug.Log ("************* Submit Score Success:" + ScoreVal);
			break;
		
		case eBUTTON_CALL_STATE.SubmitAchievement:
			Debug.Log ("************* Show Achievement Success:" + ScoreVal);
			break;
		}
	}

	public void OnReturn (eBUTTON_CALL_STATE mState = eBUTTON_CALL_STATE.None, string _status = "")
	{
		if (mState == eBUTTON_CALL_STATE.None)
			mState = mButtonState;
		
		if (OnInterfaceCallback != null)
			OnInterfaceCallback (mState);
		OnInterfaceCallback = null;
	}


	public void OnSignedInResponse ()
	{
		if (MenuHandler._instance)
			MenuHandler._instance.OnSignedInResponse ();
	}

	public void OnSignedOutResponse ()
	{
		if (MenuHandler._instance)
			MenuHandler._instance.OnSignedOutResponse ();
	}

	public void OnVideoAdsViewSuccess (eVIDEO_ADS_STATE mRewardType)
	{
		Debug.Log ("TYPE ::" + mRewardType);
		if (mRewardType == eVIDEO_ADS_STATE.ResumeGame) {
			if (OnInterfaceCallback != null)
				OnInterfaceCallback (eBUTTON_CALL_STATE.ResumeVideoAds);
		}

		OnInterfaceCallback = null;
	}

	public virtual string getStringForBuyButtons (int buttonId)
	{
		return "Buy";
	}

	public virtual string getStringForPopUps (eBUTTON_CALL_STATE buttonId)
	{
		string _description = "Buy";
		// Rate, FBShare and Discount get prompt texts. MoreGames gets a random digit from 1 to 4
		// as text, because the integer Random.Range excludes 5. Any other state reads Buy.
		if (buttonId == eBUTTON_CALL_STATE.Rate) {
			_description = "Like Playing " + Application.productName + " Please Rate Us!!";
		} else if (buttonId == eBUTTON_CALL_STATE.FBShare) {
			_description = "Like Playing " + Application.productName + " Please Share your happiness!!";
		} else if (buttonId == eBUTTON_CALL_STATE.Discount) {
			_description = "Get Special Discount of 50% OFF!!";
		}else if (buttonId == eBUTTON_CALL_STATE.MoreGames) {
			_description = "" + UnityEngine.Random.Range(1,5);
		}
		
		return _description;
	}

	public virtual bool getSocialButtonStatus (eBUTTON_CALL_STATE mState)
	{
		bool _mOn = false;
		
		switch (mState) {
		case eBUTTON_CALL_STATE.Discount:
			_mOn = false;
			break;

		case eBUTTON_CALL_STATE.Rate:
			_mOn = false;
			break;

		case eBUTTON_CALL_STATE.SignIn:
			_mOn = true;
			break;
			
		case eBUTTON_CALL_STATE.FBShare:
			_mOn = false;
			break;
		}
		
		return _mOn;
	}

	public virtual bool getRateShareStatus (eBUTTON_CALL_STATE mState, int levelNo)
	{
		bool _mOn = false;
		
		switch (mState) {
		case eBUTTON_CALL_STATE.Rate:
			if (levelNo == 2){
				_mOn = true;
			}
			break;
			
		case eBUTTON_CALL_STATE.FBShare:
			if (levelNo == 5){
				_mOn = true;
			}
			break;
		}
		
		return _mOn;
	}
}
