/*
 * Sets the static input mode that the camera controllers read. It is 3 (touch) on Android or when
 * Is_Test is set, and 1 (mouse) otherwise.
 */
using UnityEngine;

public class GameVar : MonoBehaviour {

	public static GameVar myScript;
	public static int GameControlles;
	public bool Is_Test;
	// Use this for initialization
	void Awake () {
		myScript = this;
	
	}
	
	void Start () {

		if(Application.platform == RuntimePlatform.Android)
		{
			GameControlles = 3;
		}else{
		
			GameControlles = 1;
		}

		if(Is_Test)
			GameControlles=3;

	}
}
