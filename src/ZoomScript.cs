/*
 * While Touch_Enable is set, follows the pointer's viewport height inside the Height_Min to
 * Height_Max band. It moves SliderObj there, derives ZoomValue from the slider height and passes
 * it on through CameraController's ExtraZoom. Releasing the mouse button ends the tracking.
 */
using UnityEngine;

public class ZoomScript : MonoBehaviour {
	public static ZoomScript myScript;
	public GameObject SliderObj;
	public float Height_Min;
	public float Height_Max;
	float Height_Total;
	public bool Touch_Enable;
	Vector2 Pos_Touch;
	public int ZoomValue;


	void Awake ()
	{
		myScript = this;

	}
	void Start ()
	{
		Input.multiTouchEnabled = true;
		Height_Total = Height_Max - Height_Min;
	}
	void Update ()
	{
		if(Touch_Enable)
		{

			Pos_Touch = Camera.main.ScreenToViewportPoint(Input.mousePosition);

			if((Pos_Touch.y<= Height_Max)&&(Pos_Touch.y >= Height_Min))
			{

				// Uses the slider position from before this frame's move. For example, with min
				// 0.2, max 0.8 and the slider at 0.5: (0.3/0.6)*0.8*20 = 8.
				ZoomValue= (int)((((SliderObj.transform.position.y-Height_Min)/Height_Total)*Height_Max)*20);
				CameraController.myScript.ExtraZoom();
				SliderObj.transform.position = new Vector3(SliderObj.transform.position.x ,Pos_Touch.y , 10);
			}


			if(Input.GetMouseButtonUp(0))
			{
				Touch_Enable = false;
			}
		
		}
	}
	void OnGUI()
	{

	}
}
