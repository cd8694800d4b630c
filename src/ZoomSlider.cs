/*
 * Holds the Is_AtSlider flag that both camera controllers check before reading look input. It also
 * sets the shooters' aimFOV from a UI slider or a zoom toggle.
 */
using UnityEngine;

public class ZoomSlider : MonoBehaviour { 
	public static ZoomSlider myScript;
	public GameObject MySlider;
	public bool Is_AtSlider;
	// Use this for initialization

	void Awake()
	{
		myScript = this;
	}
	public void SliderState(bool Is_SliderState)
	{
		Is_AtSlider = Is_SliderState;
		// For example, slider value 2 with multiplier 5 gives an aimFOV of 45 - 10 = 35.
		genericShooter.myScript.aimFOV = 45-(MySlider.gameObject.GetComponent<UnityEngine.UI.Slider>().value*genericShooter.myScript.ZoomMiltiplier);
	}
	public void Btn_Zoom()
	{


		if(GenericShooter_Assault.myScript.Is_ZoomMode)
		{
			GenericShooter_Assault.myScript.Is_ZoomMode = false;
		}else{
			GenericShooter_Assault.myScript.Is_ZoomMode = true;
			// Entering zoom sets aimFOV as if the slider value were 10. Leaving zoom only clears
			// the flag.
			GenericShooter_Assault.myScript.aimFOV = 45-(10*GenericShooter_Assault.myScript.ZoomMiltiplier);
		}

	}


}
