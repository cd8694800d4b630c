/*
 * Holds a level's targets and counts kills toward completion. Awake picks sniper or assault play
 * from StaticVariables.mi_Guntype. Sniper play gathers every child of mg_AnimalsObj into one list
 * and target count; assault play totals the children of all waves and loads wave 0.
 * Check_LevelTargets is called once per kill and decrements the sniper count or the current wave's
 * count. At zero it sets the GameManager state to LC and starts the LC page, or for a non-final
 * wave loads the next wave and moves the player there.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LevelInfo : MonoBehaviour
{
	public static LevelInfo _instance;
	public enum e_LevelType
	{
		Normal,
		Safari
	}

	public enum e_PlayerType
	{
		None,
		Sniper,
		Assault
	}

	public e_LevelType m_LevelType;
	public e_PlayerType m_PlayerType;

	public bool mb_DinosAlert = false;

	public SniperLevelInfo SniperInfo;
	public AssaultLevelInfo AssaultInfo;
	/// <summary>
	/// Filled only for assault levels: the sum of child counts over all waves, shown as the HUD
	/// total.
	/// </summary>
	int _iTotalTargets;

	public GameObject mg_SafariVehicle;

	/// <summary>
	/// _iWavenum indexes AssaultInfo.m_Waves and only increases; _iKilledCount counts kills across
	/// every wave for the HUD.
	/// </summary>
	int _iWavenum, _iKilledCount;

	void Awake ()
	{
		_instance = this;
		if (StaticVariables.mi_Guntype == 1) {
			m_PlayerType = e_PlayerType.Sniper;
			for (int i = 0; i < SniperInfo.mg_AnimalsObj.transform.childCount; i++) {
				// Appended to whatever the list already holds, and the target count is the final
				// list size.
				SniperInfo.mlist_Animals.Add (SniperInfo.mg_AnimalsObj.transform.GetChild (i).transform.gameObject.GetComponent<AnimalBehaviour> ());
			}
			SniperInfo.mi_LevelTarget = SniperInfo.mlist_Animals.Count;
			InGameUIHandler._instance.Text_TtlTargets.text = "" + SniperInfo.mi_LevelTarget;
		} else if (StaticVariables.mi_Guntype == 2) {
			m_PlayerType = e_PlayerType.Assault;
			for (int i = 0; i < AssaultInfo.m_Waves.Length; i++) {
				_iTotalTargets += AssaultInfo.m_Waves [i].mg_AnimalsObj.transform.childCount;
			}
			InGameUIHandler._instance.Text_TtlTargets.text = "" + _iTotalTargets;
			// _iWavenum is still 0 here, so this loads the first wave.
			Set_Target ();
		}

		if (m_LevelType == e_LevelType.Safari) {
			mg_SafariVehicle.SetActive (true);
		}

	}

	void Start ()
	{
		// Wave-based sniper levels hold every animal, then after 2 s free the living ones one by
		// one at 4 to 5 s apart (int Random.Range excludes 6).
		if (SniperInfo.mb_WaveBased) {
			for (int i = 0; i < SniperInfo.mlist_Animals.Count; i++) {
				SniperInfo.mlist_Animals [i].mb_CanMove = false;
			}
			StartCoroutine (Call_SniperWaveBase (2f));
		}
	}

	IEnumerator Call_SniperWaveBase (float _delay)
	{
		yield return new WaitForSeconds (_delay);
		for (int i = 0; i < SniperInfo.mlist_Animals.Count; i++) {
			// Dead animals are skipped without any wait.
			if (SniperInfo.mlist_Animals [i].mf_HealthVal <= 0)
				continue;
			SniperInfo.mlist_Animals [i].mb_CanMove = true;
			SniperInfo.mlist_Animals [i].m_AnimalState = AnimalBehaviour.e_AnimalState.Run;
			yield return new WaitForSeconds (Random.Range (4, 6));
		}
	}

	public void Set_Target ()
	{
		// Activates the wave and appends its animals to mlist_Dinos; the wave's count is the
		// resulting list size.
		AssaultInfo.m_Waves [_iWavenum].mg_WaveObj.SetActive (true);
		for (int i = 0; i < AssaultInfo.m_Waves [_iWavenum].mg_AnimalsObj.transform.childCount; i++) {
			AssaultInfo.m_Waves [_iWavenum].mlist_Dinos.Add (AssaultInfo.m_Waves [_iWavenum].mg_AnimalsObj.transform.GetChild (i).transform.gameObject.GetComponent<AnimalBehaviour> ());
		}
		AssaultInfo.m_Waves [_iWavenum].mi_TargetsinWaves = AssaultInfo.m_Waves [_iWavenum].mlist_Dinos.Count;
	}

	public void Check_LevelTargets ()
	{
		if (m_PlayerType == e_PlayerType.Sniper) {
			SniperInfo.mi_LevelTarget -= 1;
			_iKilledCount += 1;
			InGameUIHandler._instance.Text_CurrentTargets.text = "" + _iKilledCount;
			iTween.PunchScale (InGameUIHandler._instance.mg_TargetPanel.gameObject, iTween.Hash ("x", 0.5f, "y", 0.5f, "time", 0.5f));
			// Using <= 0 still ends the level if kills exceed the count.
			if (SniperInfo.mi_LevelTarget <= 0) {
				// The state check makes the LC trigger fire once and never after a fail.
				if (GameManager._instance.m_GameState != GameManager.e_GameState.LC && GameManager._instance.m_GameState != GameManager.e_GameState.LF) {
					Debug.Log ("----  Sniper Level Tareget Done :::: LC");
					if (GameManager._instance.scr_LevelInfo.m_LevelType == LevelInfo.e_LevelType.Safari) {
						iTween.Stop (GameManager._instance.scr_LevelInfo.mg_SafariVehicle);
					}
					GameManager._instance.m_GameState = GameManager.e_GameState.LC;
					// The win sound plays at once, while the LC page waits 4 s.
					StartCoroutine (InGameUIHandler._instance.Show_UIObj (GameManager.e_GameState.LC, 4f));
					if (Sound_Manager._instance) {
						Sound_Manager._instance.Stop_AllSounds ();
						Sound_Manager._instance.Sound_Levelcomplete.Play ();
					}
				}
			}
		} else {
			// Kills reported after the wave count reaches 0 change nothing.
			if (AssaultInfo.m_Waves [_iWavenum].mi_TargetsinWaves > 0) {
				AssaultInfo.m_Waves [_iWavenum].mi_TargetsinWaves -= 1;
				_iKilledCount += 1;
				InGameUIHandler._instance.Text_CurrentTargets.text = "" + _iKilledCount;
				iTween.PunchScale (InGameUIHandler._instance.mg_TargetPanel.gameObject, iTween.Hash ("x", 0.5f, "y", 0.5f, "time", 0.5f));
				if (AssaultInfo.m_Waves [_iWavenum].mi_TargetsinWaves == 0) 
				{
					// A wave is the last when _iWavenum + 1 equals the wave count, e.g. index 2 of
					// 3.
					if (AssaultInfo.m_Waves.Length == _iWavenum + 1) 
					{
						if (GameManager._instance.m_GameState != GameManager.e_GameState.LC && GameManager._instance.m_GameState != GameManager.e_GameState.LF) {
							Debug.Log ("----  Assault Level Tareget Done :::: LC");
							if (GameManager._instance.scr_LevelInfo.m_LevelType == LevelInfo.e_LevelType.Safari) {
								iTween.Stop (GameManager._instance.scr_LevelInfo.mg_SafariVehicle);
							}
							GameManager._instance.m_GameState = GameManager.e_GameState.LC;
							StartCoroutine (InGameUIHandler._instance.Show_UIObj (GameManager.e_GameState.LC, 3f));
						}
					}
					else 
					{
						// The next wave is loaded and given its player before its mt_PlayerPos is
						// read, and the move starts 2 s later.
						StartCoroutine (FadeInOut._instance.Call_Fade (0.1f));
						InGameUIHandler._instance.mg_PlayArea.Invoke ("Call_TweenOut", 0.2f);
						AssaultMovement._instance.mb_Reached = false;
						_iWavenum++;
						Set_Target ();
						AssignPlayer ();
						Debug.Log ("---- Activate Next Wave :::: "+_iWavenum);

						AssaultMovement._instance.mt_MovetoPos = AssaultInfo.m_Waves [_iWavenum].mt_PlayerPos;
						AssaultMovement._instance.Invoke ("MovetoNextWavePos",2f);
					}
				}
			}
		}
	}

	public void Make_AllDinoAlert ()
	{
		// Alerting happens once until AssignPlayer clears the flag for a new assault wave. The
		// Safari vehicle is told to move on every call.
		if (!mb_DinosAlert) {
			mb_DinosAlert = true;
			if (StaticVariables.mi_Guntype == 1) {
				for (int i = 0; i < SniperInfo.mlist_Animals.Count; i++) {
					SniperInfo.mlist_Animals [i].Alert ();
					if (SniperInfo.mb_WeakpointDino) {
						SniperInfo.mlist_Animals [i].Set_Wkpt ();
					}
				}
			} else {
				// If the player has not reached the wave position, the flag is still set, so these
				// dinos stay unalerted until AssignPlayer resets it.
				if (AssaultMovement._instance.mb_Reached) {
					for (int i = 0; i < AssaultInfo.m_Waves [_iWavenum].mlist_Dinos.Count; i++) {
						AssaultInfo.m_Waves [_iWavenum].mlist_Dinos [i].Alert ();
					}
				}
			}
		}
		if (m_LevelType == e_LevelType.Safari) {
			mg_SafariVehicle.GetComponent<VehicleHandler> ().MoveVehicle ();
		}
	}

	public void AssignPlayer ()
	{
		if (StaticVariables.mi_Guntype == 1) {
			for (int i = 0; i < SniperInfo.mlist_Animals.Count; i++) {
				// Selection is 1-based: mi_Selected_Sniper 1 uses mlist_Snipers[0].
				SniperInfo.mlist_Animals [i].mg_Player = GameManager._instance.mlist_Snipers [StaticVariables.mi_Selected_Sniper - 1].gameObject;
			}
		} else if (StaticVariables.mi_Guntype == 2) {
			mb_DinosAlert = false;
			for (int i = 0; i < AssaultInfo.m_Waves [_iWavenum].mlist_Dinos.Count; i++) {
				AssaultInfo.m_Waves [_iWavenum].mlist_Dinos [i].mg_Player = GameManager._instance.mlist_Assaults [StaticVariables.mi_Selected_Assault - 1].gameObject;
			}
		}
	}

	public void Call_XRayMode (bool _isActive)
	{
		// Sets GameManager.mb_XRayOn either way, but changes shaders only on sniper animals.
		if (_isActive) {
			GameManager._instance.mb_XRayOn = true;
			for (int i = 0; i < SniperInfo.mlist_Animals.Count; i++) {
				SniperInfo.mlist_Animals [i].Set_TransparancyShader ();
			}
		} else {
			GameManager._instance.mb_XRayOn = false;
			for (int i = 0; i < SniperInfo.mlist_Animals.Count; i++) {
				SniperInfo.mlist_Animals [i].Set_NormalShader ();
			}
		}
	}

	/// <summary>
	/// Inspector data for sniper levels. Awake overwrites mi_LevelTarget with the list size, and it
	/// then counts down once per kill.
	/// </summary>
	[System.Serializable]
	public class SniperLevelInfo
	{
		public bool mb_XRayMode = false;

		public bool mb_WaveBased;

		public bool mb_WeakpointDino;

		public GameObject mg_AnimalsObj;

		public List<AnimalBehaviour> mlist_Animals;

		public int mi_LevelTarget;
	}

	[System.Serializable]
	public class AssaultLevelInfo
	{
		public Waves[] m_Waves;
	}

	/// <summary>
	/// One assault wave. Its animals are children of mg_AnimalsObj, mt_PlayerPos is where the
	/// player moves for it, and mi_TargetsinWaves counts down to 0 as they die.
	/// </summary>
	[System.Serializable]
	public class Waves
	{
		public GameObject mg_WaveObj;

		public GameObject mg_AnimalsObj;

		public List<AnimalBehaviour> mlist_Dinos;

		public Transform mt_PlayerPos;

		public int mi_TargetsinWaves;
	}
}
