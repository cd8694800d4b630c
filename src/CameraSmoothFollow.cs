/*
 * Follows a target only while SetCameraMovementStatus has switched movement on; that call also
 * enables the Camera, picks the mode and resets the follow values. In CP3 mode the camera eases
 * toward a point beside the target and drifts that side offset across to the other side. In the
 * other modes it only looks at the target. ChangeFOV gives a slow-motion zoom-out.
 */
using UnityEngine;

public class CameraSmoothFollow : MonoBehaviour {

	public enum eCameraMode{MoveCamera, CP3, RotationCamera};

	public static CameraSmoothFollow _instance;

	public eCameraMode mMode;
	public Transform target;
	
	public float smooth = 0.01f;
	
	private float yVelocity = 0.0F;
	public float height;

	private float updateSpeed = 7f;
	private float _fUpdateTime;
	public bool isFOVChange;
	private bool isCameraMovement;
	/// <summary>
	/// This is the sideways offset along the target's right axis. SetCameraMovementStatus starts it
	/// at the sign opposite to where FixedUpdate drifts it, so the camera swings across.
	/// </summary>
	private float _RightLeftMovementVal = -0.25f;
	
	void Awake () {
		_instance = this;
	}
	
	void OnEnable () {
	}


	void FixedUpdate(){
		if(!isCameraMovement)
			return;
		if(mMode == eCameraMode.CP3){
			Vector3 currentPosition = target.transform.position + target.transform.right * _RightLeftMovementVal;
			// The follow rate eases from 5 toward 30, so the camera closes in gently at first and
			// then tracks tightly.
			_fUpdateTime = Mathf.Lerp(_fUpdateTime, 30, Time.fixedDeltaTime * 5);
			transform.position = Vector3.Lerp(transform.position, currentPosition, Time.fixedDeltaTime * _fUpdateTime );
			transform.LookAt(target.transform.position);
			if(genericShooter.myScript.isRightplace){
				_RightLeftMovementVal = Mathf.Lerp(_RightLeftMovementVal, -0.25f, Time.fixedDeltaTime * 0.5f);
			}
			else{
				_RightLeftMovementVal = Mathf.Lerp(_RightLeftMovementVal, 0.25f, Time.fixedDeltaTime * 0.5f);
			}
		}
		else{
			if(target != null)
				transform.LookAt(target);

		}
	}

	void Update () {
		if(!isCameraMovement)
			return;
		if (target != null)
			transform.LookAt (target);
	}

	public void SetCameraMovementStatus(bool isMove, Transform _target, eCameraMode mCameraMode = eCameraMode.CP3){
		_fUpdateTime = 5;
		if(genericShooter.myScript.isRightplace){
			_RightLeftMovementVal = 0.25f;
		}
		else{
			_RightLeftMovementVal = -0.25f;
		}
		mMode = mCameraMode;	
		isCameraMovement = isMove;
		GetComponent<Camera>().enabled = isCameraMovement;
		target = _target;
	}

	public void ChangeFOV(){
		// At half speed, the 1-second Invoke below takes about 2 real seconds, since Invoke runs
		// on scaled time.
		Time.timeScale = 0.5f;
		iTween.ValueTo(gameObject, iTween.Hash(
			"from", 15,
			"to",60,
			"time", 0.2f,
			"Onupdate", "FOVChange",
			"easetype", iTween.EaseType.linear));
		
		iTween.MoveAdd(gameObject, iTween.Hash("Z", -15,"time", 1f, "easetype", iTween.EaseType.linear));
		Invoke("SetTime", 1);
	}

	void FOVChange(float _val){
		GetComponent<Camera>().fieldOfView = _val;
	}

	void SetTime(){
		Time.timeScale = 1;
	}

}
