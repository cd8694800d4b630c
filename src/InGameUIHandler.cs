/*
 * Drives the in-game screens of a level: the objective page, the play HUD, the level-complete and
 * level-fail pages, the pause panel, the X-ray meter, shot labels and scratch overlays. Other
 * scripts start Show_UIObj as a coroutine with a game state and a delay. It tweens pages in or out
 * and, for LC and LF, schedules Show_LCProperties or Show_LFProperties through Invoke. Those
 * methods compute rewards, add them to StaticVariables.mi_TotalCoins and count the texts up
 * through iTween update callbacks. OnBtnClick routes each UI button, by its string name, to
 * GameManager, LevelManager, AdManager or a scene load.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

public class InGameUIHandler : MonoBehaviour
{
	/// <summary>
	/// Assigned in Awake. LevelInfo.Awake writes Text_TtlTargets through it, so this Awake has to
	/// run before that one.
	/// </summary>
	public static InGameUIHandler _instance;

	[Header ("UI Obj's")]
	public PageAnimHandler mg_Objective;
	public PageAnimHandler mg_PlayArea;
	public PageAnimHandler mg_LC;
	public PageAnimHandler mg_LF;
	public PageAnimHandler mg_Revive;
	public GameObject mg_Pause;
	public GameObject mg_BtnZoom;
	public GameObject mg_Slider;
	public Text Text_Objective;
	public Text Text_SuccessReward;
	public Text Text_DisplayName;
	public Text Text_ShotName;
	public Text Text_BulletCount;
	public GameObject mg_BtnUAL;
	public GameObject mg_BtnUAUp;

	public Image im_XRayFill;
	Color m_color;

	/// <summary>
	/// Indexed by StaticVariables.mi_CurrentLevel - 1, so level 1 reads element 0 and the array
	/// needs an entry for every level.
	/// </summary>
	public string[] ms_LvlObjmsgs;

	[Header ("LC_Properties")]
	public Text Text_Headshots;
	public Text Text_Lungshots;
	public Text Text_Brainshots;
	public Text Text_HeartShots;
	public Text Text_LevelRewards;
	public Text Text_TotalRewards;
	public GameObject mg_BtnDbleReward;

	[Header ("LF_Properties")]
	public Text Text_LFRewards;
	public Text Text_LFReason;
	public GameObject mg_WKPt;

	[Header ("HUD Details")]
	public Text Text_TtlTargets;
	public Text Text_CurrentTargets;
	public GameObject mg_TargetPanel;

	/// <summary>
	/// Filled by Show_LCProperties or Show_LFProperties, then rewritten by the iTween update
	/// callbacks while the counters animate up to their final values.
	/// </summary>
	int _iHeadshots, _iBrainshots, _iLungshots,_iHeartShots,_iLevelRewards,_iTotalRewards;

	[Header ("Scratch region ")]
	public Image im_Scratch;
	public Sprite[] spr_scratches;

	[Header ("Tutorial ")]
	public GameObject[] mg_Tuto;
	public GameObject mg_XRayTuto;

	void Awake ()
	{
		_instance = this;
	}

	/// <summary>
	/// Waits _delay seconds of scaled time, so it never advances while Time.timeScale is 0. Only
	/// Objective, GamePlay, LC and LF have a case; any other state does nothing.
	/// </summary>
	public IEnumerator Show_UIObj (GameManager.e_GameState m_UIState, float _delay)
	{
		yield return new WaitForSeconds (_delay);

		switch (m_UIState) {
		case GameManager.e_GameState.Objective:
			mg_Objective.Call_TweenIn ();
			// The shown reward is 150 per level number, e.g. level 4 shows 600, the same term
			// Show_LCProperties adds to the shot rewards.
			Text_Objective.text = "" + ms_LvlObjmsgs [StaticVariables.mi_CurrentLevel - 1];
			Text_SuccessReward.text = "" + (150 * StaticVariables.mi_CurrentLevel);
			break;
		case GameManager.e_GameState.GamePlay:
			mg_Objective.Call_TweenOut ();
			mg_PlayArea.Call_TweenIn ();
			Show_PlayArea ();
			break;
		case GameManager.e_GameState.LC:
			// Sound_Manager may be absent, so the sound calls are guarded while the page switch
			// still runs.
			if (Sound_Manager._instance) {
				Sound_Manager._instance.Stop_AllSounds ();
				Sound_Manager._instance.Sound_LevelcompleteAnim.Play ();
			}
			mg_Objective.Call_TweenOut ();
			mg_PlayArea.Call_TweenOut ();
			mg_LF.Call_TweenOut ();
			mg_LC.Call_TweenIn ();
			// The tally waits 1 s so the LC page has begun tweening in; Invoke also counts scaled
			// time.
			Invoke ("Show_LCProperties", 1f);
			break;
		case GameManager.e_GameState.LF:
			if (Sound_Manager._instance) {
				Sound_Manager._instance.Stop_AllSounds ();
				Sound_Manager._instance.Sound_LeveFail.Play ();
			}
			mg_Objective.Call_TweenOut ();
			mg_PlayArea.Call_TweenOut ();
			mg_LF.Call_TweenIn ();
			mg_LC.Call_TweenOut ();
			// Hidden here because Btn_PauseRetry reaches the fail page through this case while the
			// pause panel is open.
			mg_Pause.SetActive (false);
			Invoke ("Show_LFProperties", 0.5f);
			break;
		}
	}

	/// <summary>
	/// Gun type 1 shows the slider and hides the zoom button; any other type does the reverse.
	/// </summary>
	void Show_PlayArea ()
	{
		if (StaticVariables.mi_Guntype == 1) {
			mg_Slider.SetActive (true);
			mg_BtnZoom.SetActive (false);
		} else {
			mg_Slider.SetActive (false);
			mg_BtnZoom.SetActive (true);
		}
		m_color = Text_ShotName.color;
	}

	public void DisplayName (string _msg)
	{
		Text_DisplayName.text = "" + _msg;
	}

	public void OnBtnClick (string _str)
	{
		switch (_str) {
		case "Btn_Begin":
			GameManager._instance.Disable_Objective ();
			LevelManager._instance.Enable_Level ();
			// Started on this component, so the fade coroutine stops if this object is
			// deactivated.
			StartCoroutine (FadeInOut._instance.Call_Fade (0.01f));
			break;
		case "Btn_AssaultReload":
			GameManager._instance.Call_AssaultReload ();
			break;
		case "Btn_XRay":
			// The button acts only while the meter is over half full. Turning off calls
			// DisableXRay, which starts no refill at that fill level, then stops the drain so the
			// meter stays where it is. Turning on stops any refill and drains from the current
			// fill over 30 s.
			if (im_XRayFill.fillAmount > 0.5) {
				if (GameManager._instance.mb_XRayOn) {
					DisableXRay ();
					iTween.Stop (im_XRayFill.gameObject);
				} else if (!GameManager._instance.mb_XRayOn) {
					GameManager._instance.scr_LevelInfo.Call_XRayMode (true);
					iTween.Stop (im_XRayFill.gameObject);
					Fill_XRay (true, im_XRayFill.fillAmount);
					Camera.main.GetComponent<CameraFilterPack_Colors_Adjust_ColorRGB> ().enabled = true;
				}
			}

			// The tutorial closes on any press, even when the meter is too low to toggle.
			if (mg_XRayTuto.activeInHierarchy) {
				mg_XRayTuto.SetActive (false);
			}
			break;
		case "Btn_Pause":
			GameManager._instance.m_GameState = GameManager.e_GameState.Pause;
			mg_Pause.SetActive (true);
			// With timeScale 0, WaitForSeconds and Invoke stop advancing until Resume, PauseRetry
			// or Menu sets it back to 1.
			Time.timeScale = 0;
			break;
		case "Btn_Resume":
			Time.timeScale = 1;
			GameManager._instance.m_GameState = GameManager.e_GameState.GamePlay;
			mg_Pause.SetActive (false);
			break;
		case "Btn_PauseRetry":
			// Retrying from pause restores time and shows the fail page after 0.1 s, so the player
			// gets the LF reward and buttons before reloading.
			Time.timeScale = 1;
			mg_Pause.SetActive (false);
			GameManager._instance.m_GameState = GameManager.e_GameState.LF;
			StartCoroutine (Show_UIObj (GameManager.e_GameState.LF, 0.1f));
			break;
		case "Btn_LFRetry":
			// Scene changes go through LoadingScene, which is told the destination in
			// StaticVariables._sSceneToLoad first.
			StaticVariables._sSceneToLoad = "Upgrade";
			SceneManager.LoadScene ("LoadingScene");
			break;
		case "Btn_NextLevel":
			AdManager.instance.HideLCMoreGames ();
			StaticVariables.mb_ShowLevelsel = true;
			StaticVariables._sSceneToLoad = "0_Menu";
			SceneManager.LoadScene ("LoadingScene");
			break;
		case "Btn_Menu":
			Time.timeScale = 1;
			AdManager.instance.HideLCMoreGames ();
			StaticVariables._sSceneToLoad = "0_Menu";
			SceneManager.LoadScene ("LoadingScene");
			break;
		case "Btn_MG":
			AdManager.instance.ShowMoreGames ();
			break;
		case "Btn_FreeCash":
			AdManager.instance.ShowRewardVideo (1000, AdManager.RewardType.Coins);
			break;
		case "Btn_DbleReward":
			// _iLevelRewards is rewritten by IncScore during the count-up and holds the full
			// amount once it ends.
			AdManager.instance.ShowRewardVideo (_iLevelRewards, AdManager.RewardType.DoubleCoins);
			break;
		case "Btn_FreeGifts":
			ExternalInterfaceHandler.Instance.OnExternalCallFromGame (eBUTTON_CALL_STATE.GiftBox);
			break;
		case "Btn_SniperTuto":
			Show_Tuto (0, false);
			break;
		case "Btn_AssaultTuto":
			Show_Tuto (1, false);
			break;
		case "Btn_FShare":
			AdManager.instance.FacebookShare (0);
			break;
		}
	}

	/// <summary>
	/// Ad success callback. It hides the button so the bonus is offered once per page, adds the
	/// coins to both the level and total counts, and recounts both texts from 0. For example, a 900
	/// reward with 900 more shows 1800.
	/// </summary>
	public void Call_DbleRewardSuccess (int rewardCoins)
	{
		Debug.Log ("---- Success Dble Reward");
		mg_BtnDbleReward.SetActive (false);
		_iLevelRewards += rewardCoins;
		StaticVariables.mi_TotalCoins += rewardCoins;
		Update_RewardsText ();
	}

	public void Show_ShotName (string _str)
	{
		// Lifts the label 50 units over 0.8 s; SettoDefault clears it after 1 s and puts it back
		// at its local origin.
		iTween.MoveAdd (Text_ShotName.gameObject, iTween.Hash ("y", 50, "time", 0.8f, "easetype", iTween.EaseType.linear));
		Text_ShotName.text = "" + _str;
		Invoke ("SettoDefault", 1f);
	}

	void SettoDefault ()
	{
		Text_ShotName.text = "";
		Text_ShotName.transform.localPosition = Vector3.zero;
	}

	/// <summary>
	/// With _dec false, the meter refills from 0 to 1 over 10 s and _val is ignored. With _dec
	/// true, it drains linearly from _val to 0 over 30 s and calls DisableXRay at the end. The
	/// tween runs on the fill image, but onupdatetarget sends FillImage to this object.
	/// </summary>
	public void Fill_XRay (bool _dec, float _val)
	{
		if (!_dec)
			iTween.ValueTo (im_XRayFill.gameObject, iTween.Hash ("from", 0, "to", 1, "Time", 10f, "easetype", iTween.EaseType.linear, "OnUpdate", "FillImage", "OnCompleteTarget", gameObject, "onupdatetarget", gameObject));
		else {
			iTween.ValueTo (im_XRayFill.gameObject, iTween.Hash ("from", _val, "to", 0, "Time", 30f, "easetype", iTween.EaseType.linear, "OnUpdate", "FillImage", "OnComplete", "DisableXRay", "OnCompleteTarget", gameObject, "onupdatetarget", gameObject));
		}
	}

	/// <summary>
	/// Reached from the end of the drain and from the button. The refill starts only at a fill of
	/// 0.1 or less, which the finished drain (0) meets.
	/// </summary>
	void DisableXRay ()
	{
		GameManager._instance.scr_LevelInfo.Call_XRayMode (false);
		Camera.main.GetComponent<CameraFilterPack_Colors_Adjust_ColorRGB> ().enabled = false;
		if (im_XRayFill.fillAmount <= .1f) {
			Fill_XRay (false, 0);
		}
	}

	void FillImage (float _val)
	{
		im_XRayFill.fillAmount = _val;
	}

	public void Show_LFProperties ()
	{
		Check_UnlockInappBtns ();
		// A failed level always pays a flat 50, added to the total at once without a count-up.
		_iLevelRewards = 50;
		Text_LFRewards.text = "" + _iLevelRewards;
		StaticVariables.mi_TotalCoins += _iLevelRewards;

		AdManager.instance.RunActions (AdManager.PageType.LF, 1, 0);
	}

	void Check_UnlockInappBtns ()
	{
		// mg_BtnUAUp hides when both unlock strings equal their reference strings, and mg_BtnUAL
		// hides when the unlocked levels reach the total. Nothing here shows either again.
		if (StaticVariables.strUnlockedSnipers == StaticVariables.strUnlockedSniperRef && StaticVariables.strUnlockedAssaults == StaticVariables.strUnlockedAssaultRef) 
		{
			mg_BtnUAUp.SetActive (false);
		}
		if (StaticVariables.mi_UnlockedLevels == StaticVariables.mi_TotalLevels) 
		{
			mg_BtnUAL.SetActive (false);
		}
	}

	public void Show_LCProperties ()
	{
		// Unlocks the next level only when the finished level is the highest unlocked one and
		// below the cap; replaying an earlier level unlocks nothing. For example, with 5 of 20
		// unlocked, finishing level 5 makes it 6.
		if (StaticVariables.mi_UnlockedLevels < StaticVariables.mi_TotalLevels && StaticVariables.mi_CurrentLevel == StaticVariables.mi_UnlockedLevels) {
			StaticVariables.mi_UnlockedLevels++;
		}

		Check_UnlockInappBtns ();

		// Any gun type other than 1 or 2 leaves the counts from before.
		if (StaticVariables.mi_Guntype == 1) {
			_iHeadshots = raycastfire._instance.mi_HeadShots;
			_iBrainshots = raycastfire._instance.mi_BrainShots;
			_iLungshots = raycastfire._instance.mi_LungShots;
			_iHeartShots = raycastfire._instance.mi_HeartShots;
		} else if (StaticVariables.mi_Guntype == 2) {
			_iHeadshots = RayCastFire_Assault.myScript.mi_HeadShots;
			_iBrainshots = RayCastFire_Assault.myScript.mi_BrainShots;
			_iLungshots = RayCastFire_Assault.myScript.mi_LungShots;
			_iHeartShots = RayCastFire_Assault.myScript.mi_HeartShots;
		}
		// Example: 2 head, 1 brain, 0 lung and 1 heart shot on level 3 give 1000+300+0+150+450 =
		// 1900.
		_iLevelRewards = _iHeadshots*500+_iBrainshots*300+_iLungshots*150+_iHeartShots*150+150*StaticVariables.mi_CurrentLevel;
		StaticVariables.mi_TotalCoins += _iLevelRewards;
		_iTotalRewards = StaticVariables.mi_TotalCoins;

		// Each counter runs from 0 over 0.1 s; its callback stores and shows each step.
		iTween.ValueTo (Text_Headshots.gameObject, iTween.Hash ("from", 0, "to", _iHeadshots, "onupdate", "SetHeadshot", "Time", 0.1f, "easeType", iTween.EaseType.linear, "delay", 0, "onupdatetarget", gameObject));
		iTween.ValueTo (Text_Brainshots.gameObject, iTween.Hash ("from", 0, "to", _iBrainshots, "onupdate", "SetBrainshot", "Time", 0.1f, "easeType", iTween.EaseType.linear, "delay", 0, "onupdatetarget", gameObject));
		iTween.ValueTo (Text_Lungshots.gameObject, iTween.Hash ("from", 0, "to", _iLungshots, "onupdate", "SetLungshot", "Time", 0.1f, "easeType", iTween.EaseType.linear, "delay", 0, "onupdatetarget", gameObject));
		iTween.ValueTo (Text_HeartShots.gameObject, iTween.Hash ("from", 0, "to", _iHeartShots, "onupdate", "SetHeartshot", "Time", 0.1f, "easeType", iTween.EaseType.linear, "delay", 0, "onupdatetarget", gameObject));

		Update_RewardsText ();
		if (AdManager.instance) {
			AdManager.instance.RunActions (AdManager.PageType.LC, StaticVariables.mi_CurrentLevel, StaticVariables.mi_TotalCoins);
			AdManager.instance.ShowLCMoreGames ();
		}
	}

	void SetHeadshot (int _val)
	{
		_iHeadshots = _val;
		Text_Headshots.text = "" + _iHeadshots;
	}

	void SetBrainshot (int _val)
	{
		_iBrainshots = _val;
		Text_Brainshots.text = "" + _iBrainshots;
	}

	void SetLungshot (int _val)
	{
		_iLungshots = _val;
		Text_Lungshots.text = "" + _iLungshots;
	}

	void SetHeartshot (int _val)
	{
		_iHeartShots = _val;
		Text_HeartShots.text = "" + _iHeartShots;
	}

	/// <summary>
	/// Both count up from 0, the level reward over 1 s and the total over 1.2 s, with the total
	/// reaching StaticVariables.mi_TotalCoins.
	/// </summary>
	void Update_RewardsText ()
	{
		iTween.ValueTo (Text_LevelRewards.gameObject, iTween.Hash ("from", 0, "to", _iLevelRewards, "onupdate", "IncScore", "Time", 1f, "easeType", iTween.EaseType.linear, "delay", 0, "onupdatetarget", gameObject));
		iTween.ValueTo (Text_TotalRewards.gameObject, iTween.Hash ("from", 0, "to", StaticVariables.mi_TotalCoins, "onupdate", "IncTotalScore", "Time", 1.2f, "easeType", iTween.EaseType.linear, "delay", 0, "onupdatetarget", gameObject));
	}

	void IncScore (int _val)
	{
		_iLevelRewards = _val;
		Text_LevelRewards.text = "" + _iLevelRewards;
	}

	void IncTotalScore (int _val)
	{
		_iTotalRewards = _val;
		Text_TotalRewards.text = "" + _iTotalRewards;
	}

	public void Show_Scratch ()
	{
		// The integer Random.Range excludes its upper bound, so any sprite can be picked; the
		// array needs at least one.
		im_Scratch.sprite = spr_scratches [Random.Range (0, spr_scratches.Length)];
		iTween.ValueTo (im_Scratch.gameObject, iTween.Hash ("from", 0, "to", 1, "Time", .75f, "easetype", iTween.EaseType.linear, "OnUpdate", "FillScratch", "OnCompleteTarget", gameObject, "onupdatetarget", gameObject));
	}

	void FillScratch (float _val)
	{
		im_Scratch.fillAmount = _val;
	}

	/// <summary>
	/// The tutorial buttons pass index 0 or 1 with false, so they only close these panels.
	/// </summary>
	public void Show_Tuto (int _val, bool _isActive)
	{
		mg_Tuto [_val].SetActive (_isActive);
	}
}
