using UnityEngine;

/// <summary>
/// Walks the assault player to the next wave's position; mb_Reached is true while the player stands
/// at the current wave.
/// </summary>
public class AssaultMovement : MonoBehaviour
{
	public static AssaultMovement _instance;
	public GameObject mg_CurrentPlayer;
	public bool mb_Reached = true;
	public Transform mt_MovetoPos;
	public float mf_MoveTime = 3f;

	void Awake ()
	{
		_instance = this;
	}

	public void MovetoNextWavePos ()
	{
		iTween.MoveTo (mg_CurrentPlayer, iTween.Hash ("position", mt_MovetoPos.position, "time", mf_MoveTime, "easetype", iTween.EaseType.linear, "oncomplete", "OnReached", "oncompletetarget", gameObject));
	}

	void OnReached ()
	{
		mb_Reached = true;
		InGameUIHandler._instance.mg_PlayArea.Call_TweenIn ();
	}
}
