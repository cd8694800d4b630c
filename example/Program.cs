/*
 * Plays mission 1 end to end with no input. A sceneLoaded handler builds the scene through
 * MissionScene.Build when LoadScene fires. Main then presses Begin, calls CheckFire(true) until
 * one round leaves the gun, and lets ten more seconds pass. Finally it prints the HUD's result
 * texts and StaticVariables.mi_UnlockedLevels.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The start: loads the sniper scene of mission 1 and plays it through as a player would.
/// </summary>
public static class Program
{
	static void Show (string label, object value)
	{
		Console.WriteLine ("== " + label + ": " + value);
	}

	public static void Main ()
	{
		Host.Reset ();
		// A fixed seed makes UnityEngine.Random return the same sequence on each run.
		UnityEngine.Random.InitState (1);
		SceneManager.sceneLoaded += (scene, mode) => MissionScene.Build ();
		SceneManager.LoadScene ("Sniper_Forest");
		Host.Run (0.5f);
		InGameUIHandler hud = InGameUIHandler._instance;
		Show ("Objective", hud.Text_Objective.text);
		Show ("Reward", hud.Text_SuccessReward.text);

		hud.OnBtnClick ("Btn_Begin");
		Host.Run (1f);
		genericShooter gun = genericShooter.myScript;
		Show ("Aim", hud.Text_DisplayName.text);
		Show ("Rounds", gun.currentammo + " / " + gun.ammo);
		Show ("Targets", hud.Text_TtlTargets.text);

		GameManager._instance.CheckFire (true);
		int rounds = gun.currentammo;
		// Frames are stepped until the round count changes, so fire is released right after the
		// first shot.
		while (gun.currentammo == rounds)
			Host.Frame ();
		GameManager._instance.CheckFire (false);
		Show ("Rounds left", gun.currentammo);
		Show ("Following the bullet", CameraSmoothFollow._instance.GetComponent<Camera> ().enabled);

		Host.Run (10f);
		Show ("State", GameManager._instance.m_GameState);
		Show ("Targets down", hud.Text_CurrentTargets.text + " of " + hud.Text_TtlTargets.text);
		Show ("Head shots", hud.Text_Headshots.text);
		Show ("Level reward", hud.Text_LevelRewards.text);
		Show ("Total coins", hud.Text_TotalRewards.text);
		Show ("Unlocked levels", StaticVariables.mi_UnlockedLevels);
	}
}
