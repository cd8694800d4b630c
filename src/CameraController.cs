/*
 * Turns the camera from player input and eases its field of view toward a static target value.
 * Each Update runs only while time is not paused, the game is in GamePlay and the zoom slider is
 * not in use. It reads mouse drag, tilt or touch drag (GameVar.GameControlles 1, 2 or 3) into
 * rotationX and rotationY. It then lerps FinalRotWithLerp toward those values and writes the
 * result as local Euler angles. ZoomCamera and ExtraZoom set the target FOV, and drag speed scales
 * with it.
 */
using UnityEngine;

public class CameraController : MonoBehaviour {

	public static CameraController myScript;

	public float _minXAngle;
	public float _maxXAngle;
	public float _minYAngle;
	public float _maxYAngle;
	public float sensitivityX ;
	public float sensitivityY;

	private Camera _targetCamera = null;
	public static float _targetFieldOfView;
	public static float speed;

	public float rotationY  ;
	public float rotationX ;

	private Vector3 firstPoint ;
	private Vector3 secondPoint ;
	private Vector3 FinalRotWithLerp;
	public float extraXVal;
	public float extraYVal;
	
	public float xTemp ;
	public float yTemp;
	public float downTime;
	public float fingerId;

	
	
	public float scopeVal;
	public float tempRotationY;
	public float tempRotationX;
	bool zoomMode;

	public int _targetZoomVal;

	public GUITexture Btn_Zoom;
	public GUITexture Btn_ZoomSlider;
	public Texture Tex_Zoom1 ;
	public Texture Tex_Zoom2 ;
	void Awake ()
	{
		myScript = this;
	}
	void Start ()
	{
	


		// rotationY, negated, becomes pitch (Euler x) and rotationX becomes yaw (Euler y). Update
		// writes the transform with the same mapping.
		Vector3 relativePos = new Vector3 (-rotationY+extraXVal, rotationX+extraYVal, 0);

		transform.localEulerAngles = relativePos;

		//default fov
		CameraController._targetFieldOfView = 60f;
		CameraController.speed = 20f;

		_targetCamera = GetComponent<Camera> ();
	}
	
	void Update ()
	{


		if((Time.timeScale == 0)||(GameManager._instance.m_GameState != GameManager.e_GameState.GamePlay))
			return;

		SetFieldOfView();

		// The input handling, the smoothing and the transform write all sit inside this check, so
		// the view holds its last angles while the slider is held.
		if(!ZoomSlider.myScript.Is_AtSlider)
		{

			if (Input.GetKeyDown (KeyCode.Z))
				{
					ZoomCamera();
				}

		if(GameVar.GameControlles==1)
		{


			if (Input.GetMouseButton (0)) {

					if (Input.GetMouseButtonDown(0))
					{
						// The drag is measured from the press point against the angles saved at
						// the press. The view therefore follows the total drag rather than adding
						// up per-frame deltas.
						firstPoint = Input.mousePosition;
						xTemp=rotationX;
						yTemp=rotationY;


					}


					if (Input.GetMouseButton (0))
					{
						secondPoint = Input.mousePosition;
						float distFact=80f;
						// A full-width drag turns 180 degrees times FOV/80. For example, 100 px on
						// a 1000 px screen at FOV 40 gives 100*180/1000*0.5 = 9 degrees.
						float x = xTemp + (secondPoint.x - firstPoint.x) * 180 / Screen.width*(_targetFieldOfView/distFact);
						float y = yTemp +(secondPoint.y - firstPoint.y) * 90 / Screen.height*(_targetFieldOfView/distFact);
						rotationX =  Mathf.Clamp(x, _minXAngle+_targetFieldOfView/distFact, _maxXAngle+_targetFieldOfView/distFact);
						rotationY = Mathf.Clamp(y, _minYAngle+_targetFieldOfView/distFact, _maxYAngle+_targetFieldOfView/distFact);
					}



						

					}
			}
		else if(GameVar.GameControlles==2)
		{
			sensitivityX=5*_targetFieldOfView/40;
			sensitivityY=5*_targetFieldOfView/40;

			// Each frame adds acceleration times FOV/40. The +0.35 keeps the pitch still when
			// acceleration.y is -0.35. The limits shift by FOV/20.
			rotationX +=Input.acceleration.x *sensitivityX/5;
			rotationY +=(Input.acceleration.y+0.35f) *sensitivityY/5;
			
			rotationX = Mathf.Clamp(rotationX, _minXAngle+_targetFieldOfView/20, _maxXAngle+_targetFieldOfView/20);
			rotationY = Mathf.Clamp(rotationY, _minYAngle+_targetFieldOfView/20, _maxYAngle+_targetFieldOfView/20);

		}
		else
		{
			if(!ZoomSlider.myScript.Is_AtSlider)
				{
						if (Input.touchCount != 0) {

					if (Input.GetTouch (0).phase == TouchPhase.Began) {
						fingerId = Input.GetTouch (0).fingerId;

						firstPoint = Input.GetTouch (0).position;
						xTemp = rotationX;
						yTemp = rotationY;

					}



					//Finger movement based rotation
					if (Input.GetTouch (0).phase == TouchPhase.Moved) {

		
						// Moves are applied only while touch 0 still has the fingerId recorded at
						// Began.
						if (fingerId == Input.GetTouch (0).fingerId) {

							secondPoint = Input.GetTouch (0).position;

							float x = xTemp + (secondPoint.x - firstPoint.x) * 180 / Screen.width*(_targetFieldOfView/40);
							float y = yTemp + (secondPoint.y - firstPoint.y) * 90 / Screen.height*(_targetFieldOfView/40);
							rotationX =  x;
							// In touch mode the yaw is unclamped. The lower pitch limit shifts by
							// FOV/40 and the upper one by FOV/20.
							rotationY = Mathf.Clamp (y, _minYAngle+_targetFieldOfView/40, _maxYAngle+_targetFieldOfView/20);


						}




					}
					
		
				

				} }
		}

	extraXVal=Mathf.Sin(Time.time)/100;
	extraYVal=Mathf.Cos(Time.time)/100;
	// Each frame closes 2×deltaTime of the gap to the target angles, about 3% at 60 fps. The sine
	// and cosine terms add a sway of at most 0.01 degree.
	FinalRotWithLerp.x = Mathf.Lerp(FinalRotWithLerp.x,rotationX,Time.deltaTime*2);
	FinalRotWithLerp.y = Mathf.Lerp(FinalRotWithLerp.y,rotationY,Time.deltaTime*2);
	FinalRotWithLerp.z=0;


		if(GameVar.GameControlles==3)
		{
		Vector3 relativePos = new Vector3 (-FinalRotWithLerp.y+extraXVal, FinalRotWithLerp.x+extraYVal, 0);
		
		transform.localEulerAngles = relativePos;
		
		}
	if(GameVar.GameControlles==1 || GameVar.GameControlles==2)
		{
			Vector3 relativePos = new Vector3 (-FinalRotWithLerp.y+extraXVal, FinalRotWithLerp.x+extraYVal, 0);
			
			transform.localEulerAngles = relativePos;
			
		}
		}
	}

	void ButtonEventDown(Vector3 Pos)
	{
		if( Btn_Zoom.GetScreenRect().Contains(Pos))
		{
			if(Btn_Zoom.texture == Tex_Zoom1)
			{
				Btn_Zoom.texture = Tex_Zoom2;
			}else{
				Btn_Zoom.texture = Tex_Zoom1;
			}

			ZoomCamera();
		
		}
	}

	public void SetTouchPosition ()
	{
		if (Input.touchCount == 1) {
			firstPoint = Input.GetTouch (0).position;
			xTemp = rotationX;
			yTemp = rotationY;
			// Re-anchors a drag at the current touch and the current angles, and only when exactly
			// one finger is down.
			downTime = Time.time;
		
		}
	}

	//this function will do a smooth interpolation between current fov and target fov
	private void SetFieldOfView()
	{
		if (_targetFieldOfView != _targetCamera.fieldOfView)
		{
			// Steps at speed (20 per second, set in Start) until the FOV is within 1 degree of the
			// target, then snaps to it. For example, going from 60 to 40 takes about one second.
			if (_targetCamera.fieldOfView > _targetFieldOfView + 1.0f)
			{
				_targetCamera.fieldOfView -= Time.deltaTime * speed;
			}
			else if (_targetCamera.fieldOfView < _targetFieldOfView - 1.0f)
			{
				_targetCamera.fieldOfView += Time.deltaTime * speed;
			}
			else
			{
				_targetCamera.fieldOfView = _targetFieldOfView;
			}
		}
	}

	public void ZoomCamera()
	{

			// Entering zoom targets _targetZoomVal minus ZoomScript's ZoomValue. Leaving zoom
			// targets 40, not the 60 set in Start.
			if (zoomMode ==false) {
			zoomMode =true;
							_targetFieldOfView=_targetZoomVal-ZoomScript.myScript.ZoomValue; ;
						} else {
			zoomMode =false;
							_targetFieldOfView=40; 
						}
	}


	public void ExtraZoom()
	{
		_targetFieldOfView=_targetZoomVal-ZoomScript.myScript.ZoomValue; 

	}



}
