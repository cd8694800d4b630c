/*
 * Plays one of eight camera-shake patterns on TargetPlayer through iTween, picked by a number, and
 * lets at most one pattern start per second. CallEffect runs the chosen pattern, clears
 * Is_ReadyToShake and schedules MakeReady one second later. Calls that arrive before then are
 * ignored. Awake stores the instance in the static myScript so other scripts can reach it.
 */
using UnityEngine;

public class CamShakeEffect : MonoBehaviour
{
		public static CamShakeEffect myScript;
		public GameObject TargetPlayer;
		[HideInInspector]
		public bool Is_ReadyToShake;
		void Awake ()
		{
				myScript = this;
				Is_ReadyToShake = true;
		}
		/// <summary>
		/// Count 1 to 8 selects a pattern. Any other value plays nothing but still starts the
		/// one-second cooldown, because the flag is cleared after the switch whichever case
		/// matched.
		/// </summary>
		public void CallEffect (int Count)
		{
				if (Is_ReadyToShake) {
						switch (Count) {
						case 1:
								ShakeEffect1 ();
								break;
		
						case 2:
								ShakeEffect2 ();
								break;
		
						case 3:
								ShakeEffect3 ();
								break;
		
						case 4:
								ShakeEffect4 ();
								break;
		
						case 5:
								ShakeEffect5 ();
								break;
		
						case 6:
								ShakeEffect6 ();
								break;
		
						case 7:
								ShakeEffect7 ();
								break;
		
						case 8:
								ShakeEffect8 ();
								break;
			
				}
			
				Is_ReadyToShake = false;
				// Invoke finds the method by its name string, so renaming MakeReady would leave
				// Is_ReadyToShake false and block every later shake.
				Invoke ("MakeReady", 1f);
			
		}
	
		}
		void MakeReady ()
		{
				Is_ReadyToShake = true;
		}

		void ShakeEffect1 ()
		{
				// Offsets are in TargetPlayer's local space (islocal). Patterns 1, 2, 7 and 8
				// shake one axis by 2.5 for 0.3 s. Patterns 3 to 6 shake x and y together by 2.5
				// with different sign pairs for 0.2 s.
				iTween.ShakePosition (TargetPlayer.gameObject, iTween.Hash ("x",2.5, "y", 0, "z", 0, "time", 0.3, "delay", 0, "islocal", true, "easetype", iTween.EaseType.easeInOutElastic)); 
	
		}
		void ShakeEffect2 ()
		{
				iTween.ShakePosition (TargetPlayer.gameObject, iTween.Hash ("x",0f, "y", 2.5, "z", 0, "time", 0.3, "delay", 0, "islocal", true, "easetype", iTween.EaseType.easeInOutElastic)); 
	
		}
		void ShakeEffect3 ()
		{
				iTween.ShakePosition (TargetPlayer.gameObject, iTween.Hash ("x",2.5, "y", 2.5, "z", 0, "time", 0.2, "delay", 0, "islocal", true, "easetype", iTween.EaseType.easeInOutElastic)); 
	
		}	void ShakeEffect4 ()
		{
				iTween.ShakePosition (TargetPlayer.gameObject, iTween.Hash ("x",2.5, "y", -2.5, "z", 0, "time", 0.2, "delay", 0, "islocal", true, "easetype", iTween.EaseType.easeInOutElastic)); 
	
		}	void ShakeEffect5 ()
		{
				iTween.ShakePosition (TargetPlayer.gameObject, iTween.Hash ("x",-2.5, "y", -2.5, "z", 0, "time", 0.2, "delay", 0, "islocal", true, "easetype", iTween.EaseType.easeInOutElastic)); 
	
		}	void ShakeEffect6 ()
		{
				iTween.ShakePosition (TargetPlayer.gameObject, iTween.Hash ("x",-2.5, "y", 2.5, "z", 0, "time", 0.2, "delay", 0, "islocal", true, "easetype", iTween.EaseType.easeInOutElastic)); 
	
		}	void ShakeEffect7 ()
		{
				iTween.ShakePosition (TargetPlayer.gameObject, iTween.Hash ("x",-2.5, "y", 0, "z", 0, "time", 0.3, "delay", 0, "islocal", true, "easetype", iTween.EaseType.easeInOutElastic)); 
	
		}	void ShakeEffect8 ()
		{
				iTween.ShakePosition (TargetPlayer.gameObject, iTween.Hash ("x",0, "y", -2.5, "z", 0, "time", 0.3, "delay", 0, "islocal", true, "easetype", iTween.EaseType.easeInOutElastic)); 
	
		}
}
