/*
 * A level-select button compares its 1-based mi_LevelNum with StaticVariables.mi_UnlockedLevels to
 * show a locked or unlocked sprite on its parent. The highest unlocked level animates on Start,
 * opens the mission panel and becomes the current level with its gun type. SelectLevel does the
 * same for a tapped unlocked level, and Check_Lock refreshes the sprite after unlocks change.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class LevelDetails : MonoBehaviour
{
	public int mi_LevelNum;
	public Sprite spr_Locked;
	public Sprite spr_Unlocked;
	public GameObject mg_Level;
	public GameObject mg_MissionPanel;
	public Text Text_LevelNum;
	public Text Text_ReqFireRate;
	public Text Text_Difficulty;
	public Text Text_Rewards;

	public int mi_FireRate;
	public int mi_Rewards;
	public string ms_Difficulty;
	public Color clr_Sniper;
	public Color clr_Assault;

	void Start ()
	{
		// The Image that changes is on the parent object, not on this one.
		mg_Level = transform.parent.gameObject;

		if (mi_LevelNum > StaticVariables.mi_UnlockedLevels) 
		{
			mg_Level.GetComponent<Image> ().sprite = spr_Locked;
		} 
		else 
		{
			mg_Level.GetComponent<Image> ().sprite = spr_Unlocked;
		}

		if (mi_LevelNum == StaticVariables.mi_UnlockedLevels) 
		{ 
			GetComponent<Animator> ().enabled = true;
			Call_DetailsPanel ();
		}

		// For example, with 3 unlocked, levels 1 to 3 show as unlocked and level 3 is preselected.
		if (mi_LevelNum == StaticVariables.mi_UnlockedLevels) {
			StaticVariables.mi_CurrentLevel = mi_LevelNum;
			// Both lists are checked in turn, so a level found in both ends as type 2.
			if (StaticVariables._iSniperLevels.Contains (mi_LevelNum)) {
				StaticVariables.mi_Guntype = 1;
			}
			if (StaticVariables._iAssaultLevels.Contains (mi_LevelNum)) {
				StaticVariables.mi_Guntype = 2;
			}
		}
	}

	public void Check_Lock ()
	{
		if (mi_LevelNum > StaticVariables.mi_UnlockedLevels) 
		{
			mg_Level.GetComponent<Image> ().sprite = spr_Locked;
		} 
		else 
		{
			mg_Level.GetComponent<Image> ().sprite = spr_Unlocked;
		}
	}

	public void SelectLevel ()
	{
		if (mi_LevelNum <= StaticVariables.mi_UnlockedLevels) 
		{
			StaticVariables.mi_CurrentLevel = mi_LevelNum;
			Call_DetailsPanel ();

			// Every menu animator is turned off first so only the chosen level keeps animating.
			for (int i = 0; i < MenuHandler._instance.animators.Count; i++) 
			{
				MenuHandler._instance.animators [i].enabled = false;
			}
			GetComponent<Animator> ().enabled = true;
		} 
		else 
		{
			Debug.Log ("---- Call Inapp");
			return;
		}
		// A level in neither list keeps the previous type.
		if (StaticVariables._iSniperLevels.Contains (mi_LevelNum)) {
			StaticVariables.mi_Guntype = 1;
		}
		if (StaticVariables._iAssaultLevels.Contains (mi_LevelNum)) {
			StaticVariables.mi_Guntype = 2;
		}
	}

	void Call_DetailsPanel ()
	{
		// Any level not in the sniper list gets the assault colour, even if it is in neither list.
		if (StaticVariables._iSniperLevels.Contains (mi_LevelNum)) {
			mg_MissionPanel.GetComponent<Image> ().color = clr_Sniper;
		} else {
			mg_MissionPanel.GetComponent<Image> ().color = clr_Assault;
		}
		// Fades the panel's CanvasGroup alpha from 0 to 1 over 1 s through SpriteFade, so the
		// panel needs a CanvasGroup.
		iTween.ValueTo (mg_MissionPanel.gameObject, iTween.Hash ("from", 0, "to", 1, "Time", 1f, "easetype", iTween.EaseType.linear, "OnUpdate", "SpriteFade", "OnComplete", "OnFadeComplete", "OnCompleteTarget", gameObject, "onupdatetarget", gameObject));

		Text_LevelNum.text = "Mission " + mi_LevelNum;
		Text_ReqFireRate.text = "" + mi_FireRate + " %";
		Text_Rewards.text = "" + mi_Rewards + " %";
		// Any other difficulty string keeps the text's previous colour.
		if (ms_Difficulty == "Basic") {
			Text_Difficulty.color = Color.green;
		} else if (ms_Difficulty == "Medium") {
			Text_Difficulty.color = Color.yellow;
		} else if (ms_Difficulty == "Hard") {
			Text_Difficulty.color = Color.red;
		}
		Text_Difficulty.text = "" + ms_Difficulty;
	}

	void SpriteFade (float _val)
	{
		mg_MissionPanel.gameObject.GetComponent<CanvasGroup> ().alpha = _val;
	}
}
