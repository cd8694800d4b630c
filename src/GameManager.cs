/*
 * Per-scene game controller, reached through _instance. Awake collects the direct children of the
 * sniper and assault containers as the selectable weapons. Start shows the current level's
 * objective, sets the volume and plays a theme chosen by scene name. Set_InitialProperties
 * activates the chosen weapon at the level's start point and configures the HUD. CheckFire,
 * Call_AssaultReload and Call_LF route input and failure to the active weapon and the UI.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

public class GameManager : MonoBehaviour {


	public enum e_GameState{
		None,
		Objective,
		GamePlay,
		Pause,
		LC,
		LF,
		Revive
	}

	public e_GameState m_GameState;

	public static GameManager _instance;

	public GameObject mg_SniperObj;
	public GameObject mg_AssaultObj;

	[Header ("Sniper and Assault's List")]
	public List<GameObject> mlist_Snipers;
	public List<GameObject> mlist_Assaults;


	public GameObject[] mg_SniperGuns;
	public GameObject[] mg_AssaultGuns;

	[Header ("Level Pos ")]
	public List <Transform> mt_LevelPos;

	[Header ("Objectives")]
	public List <GameObject> mlist_LevelObjectives;


	[Header ("Extra ")]
	public int mi_SelectedGun;
	public bool Is_Assault;
	public GameObject mg_BtnReload;
	public GameObject mg_BtnXRay;
	public LevelInfo scr_LevelInfo;
	public GameObject mg_MiniMap;
	public Image im_Scope;
	public Sprite[] spr_Scopes;
	public bool mb_XRayOn;
	
	void Awake ()
	{
		_instance = this;

		if(mg_SniperObj){
			for(int i = 0; i < mg_SniperObj.transform.childCount; i++){
				mlist_Snipers.Add(mg_SniperObj.transform.GetChild(i).transform.gameObject);
			}
		}
		if(mg_AssaultObj){
			for(int i = 0; i < mg_AssaultObj.transform.childCount; i++){
				mlist_Assaults.Add(mg_AssaultObj.transform.GetChild(i).transform.gameObject);
			}
		}
	}

	void OnEnable () {
		// Awake already sets the instance. Re-enabling restores it only if OnDisable cleared it,
		// so a disabled manager does not stay reachable.
		if(_instance == null){
			_instance = this;
		}
	}
	
	void OnDisable () {
		if(_instance){
			_instance = null;
		}
	}

	void Start ()
	{
		Show_Objective ();
		AudioListener.volume = StaticVariables.iSoundStatus;
		if(Sound_Manager._instance){
			Sound_Manager._instance.Stop_AllSounds();
			if(SceneManager.GetActiveScene().name.Contains("Forest")){
				Sound_Manager._instance.Sound_ForestTheme.Play();
			}
			else if(SceneManager.GetActiveScene().name.Contains("Safari")){
				Sound_Manager._instance.Sound_Snow.Play();
			}
			else if(SceneManager.GetActiveScene().name.Contains("Desert")){
				Sound_Manager._instance.Sound_DesertTheme.Play();
			}
		}
		AdManager.instance.RunActions(AdManager.PageType.InGame, 1, 0);
	}

	public void Show_Objective(){
		m_GameState = e_GameState.Objective;
		// Levels are 1-based: mi_CurrentLevel 3 activates mlist_LevelObjectives[2].
		mlist_LevelObjectives[StaticVariables.mi_CurrentLevel - 1].SetActive(true);
		StartCoroutine(InGameUIHandler._instance.Show_UIObj(m_GameState, 0.001f));
	}

	public void Disable_Objective(){
		for(int i = 0; i < mlist_LevelObjectives.Count; i++){
			// Null entries are skipped, so destroyed or unassigned slots are passed over.
			if(mlist_LevelObjectives[i] != null){
				mlist_LevelObjectives[i].SetActive(false);
			}
		}
	}

	public void Set_InitialProperties(){
		if(Sound_Manager._instance){
			Sound_Manager._instance.Sound_PlayBG.Play();
		}
		// Guntype 1 takes the sniper path, and any other value takes the assault path. Gun and
		// level numbers are 1-based, so level 3 with sniper 2 activates mlist_Snipers[1] and moves
		// it to mt_LevelPos[2].
		if(StaticVariables.mi_Guntype == 1){
			mi_SelectedGun = StaticVariables.mi_Selected_Sniper;
			mlist_Snipers[mi_SelectedGun - 1].SetActive(true);
			mlist_Snipers[mi_SelectedGun - 1].transform.position = mt_LevelPos[StaticVariables.mi_CurrentLevel - 1].transform.position;
			mlist_Snipers[mi_SelectedGun - 1].transform.rotation = mt_LevelPos[StaticVariables.mi_CurrentLevel - 1].transform.rotation;
			// scr_LevelInfo must be set here, because the Safari check and the XRay check at the
			// end both read it.
			scr_LevelInfo = LevelManager._instance.mg_Levels[StaticVariables.mi_CurrentLevel - 1].GetComponent<LevelInfo>();
			scr_LevelInfo.AssignPlayer();

			Is_Assault = false;
			mg_BtnReload.SetActive(false);
			mg_MiniMap.SetActive(true);
			MapCanvasController.Instance.playerTransform = Camera.main.transform;
			im_Scope.sprite = spr_Scopes[mi_SelectedGun - 1];
			if(StaticVariables.mi_CurrentLevel == 1){
				InGameUIHandler._instance.Show_Tuto(0, true);
			}
			// The XRay tutorial shows only on level 4 with sniper 2 or higher.
			if(StaticVariables.mi_CurrentLevel == 4 && StaticVariables.mi_Selected_Sniper >= 2){
				Debug.Log("---- XRAY");
				InGameUIHandler._instance.mg_XRayTuto.SetActive(true);
			}
			// On Safari levels the gun is parented to the vehicle, so it rides along when the
			// vehicle moves.
			if(scr_LevelInfo.m_LevelType == LevelInfo.e_LevelType.Safari){
				mlist_Snipers[mi_SelectedGun - 1].transform.SetParent(scr_LevelInfo.mg_SafariVehicle.transform);
			}
		}
		else{
			mi_SelectedGun = StaticVariables.mi_Selected_Assault;
			mlist_Assaults[mi_SelectedGun - 1].SetActive(true);
			mlist_Assaults[mi_SelectedGun - 1].transform.position = mt_LevelPos[StaticVariables.mi_CurrentLevel - 1].transform.position;
			mlist_Assaults[mi_SelectedGun - 1].transform.rotation = mt_LevelPos[StaticVariables.mi_CurrentLevel - 1].transform.rotation;
			Is_Assault = true;
			scr_LevelInfo = LevelManager._instance.mg_Levels[StaticVariables.mi_CurrentLevel - 1].GetComponent<LevelInfo>();
			scr_LevelInfo.AssignPlayer();
			AssaultMovement._instance.mg_CurrentPlayer = mlist_Assaults[mi_SelectedGun - 1].gameObject;

			mg_BtnReload.SetActive(true);
			mg_MiniMap.SetActive(true);
			MapCanvasController.Instance.playerTransform = Camera.main.transform;
			if(StaticVariables.mi_CurrentLevel == 2){
				InGameUIHandler._instance.Show_Tuto(1, true);
			}
			if(scr_LevelInfo.m_LevelType == LevelInfo.e_LevelType.Safari){
				mlist_Assaults[mi_SelectedGun - 1].transform.SetParent(scr_LevelInfo.mg_SafariVehicle.transform);
			}
		}
		// The XRay button shows only when the level allows XRay mode and the sniper number is at
		// least 2. If XRay is allowed but the number is lower, the button keeps its current state.
		if(scr_LevelInfo.SniperInfo.mb_XRayMode){
			if(StaticVariables.mi_Selected_Sniper >= 2){
				mg_BtnXRay.SetActive(true);
			}
		}
		else{
			mg_BtnXRay.SetActive(false);
		}
	}

	public void CheckFire(bool Fire){
		// The weapon's tutorial is cleared first: tutorial 1 for assault, 0 for sniper. The fire
		// flag then goes to the gun at the same 1-based index in mg_AssaultGuns or mg_SniperGuns.
		if(Is_Assault){
			if(InGameUIHandler._instance.mg_Tuto[1].activeInHierarchy){
				InGameUIHandler._instance.Show_Tuto(1, false);
			}
			mg_AssaultGuns[mi_SelectedGun - 1].GetComponent<GenericShooter_Assault>().CheckFire(Fire);	
		}
		else{
			if(InGameUIHandler._instance.mg_Tuto[0].activeInHierarchy){
				InGameUIHandler._instance.Show_Tuto(0, false);
			}
			mg_SniperGuns[mi_SelectedGun - 1].GetComponent<genericShooter>().CheckFire(Fire);
		}
	}

	public void Call_AssaultReload(){
		mg_AssaultGuns[mi_SelectedGun - 1].GetComponent<GenericShooter_Assault>().reload();
	}

	public void Call_LF(){
		// Failure is accepted only during GamePlay or Pause. Repeated calls, or calls from any
		// other state, do nothing.
		if(m_GameState != e_GameState.GamePlay && m_GameState != e_GameState.Pause)
			return;
		m_GameState = e_GameState.LF;
		StartCoroutine(InGameUIHandler._instance.Show_UIObj(e_GameState.LF, 1));
	}

}
