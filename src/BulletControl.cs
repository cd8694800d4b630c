/*
 * Moves a fired bullet toward a stored point, spins its mesh, and turns either arrival or a
 * trigger contact into a single hit. The hit hides the bullet and has the camera follow it
 * closely. It applies damage to an AnimalBehaviour chosen by the struck collider's tag, then plays
 * blood and sound and starts a fade. After 1.5 seconds the camera returns to CP3 mode and the
 * bullet is removed.
 */
using UnityEngine;
using System;


public class BulletControl : MonoBehaviour {

	public float _speed = 50f;
	public Vector3 _posToMove;
	public float _BulletHitValue;
	public bool isMoveBullet;
	private float _OriginalMovementSpeed;
	public Transform _bulletMesh;
	public GameObject mg_BldParticle;

	/// <summary>
	/// This is set by the first hit, so later arrivals or trigger contacts do nothing.
	/// </summary>
	private bool onHit;

	void OnEnable()
	{
		mg_BldParticle.SetActive (false);
	}

	void FixedUpdate(){
		if(isMoveBullet){
			// Speed eases from its current value toward _speed. Starting from 0 with _speed 50 and
			// a 0.02 step, it runs 1, then 1.98, and so on.
			_OriginalMovementSpeed = Mathf.Lerp(_OriginalMovementSpeed, _speed, Time.deltaTime);
			Vector3 _vecToMove = (_posToMove - transform.position).normalized;
			transform.position += _vecToMove * Time.fixedDeltaTime * _OriginalMovementSpeed;
			transform.LookAt(_posToMove);
			_bulletMesh.Rotate(0, 1000 * Time.fixedDeltaTime, 0,Space.Self);

			float _distance = Vector3.Distance(transform.position, _posToMove);

			// Within one unit of the target, the hit uses the collider stored in
			// raycastfire._instance.hit rather than a physical contact.
			if(_distance < 1){
				if(!onHit){
					OnHitWithAI(raycastfire._instance.hit.collider);
				}
			}
		}
	}

	void OnHitWithAI(Collider _col){
		if (onHit)
			return;
		onHit = true;
		isMoveBullet = false;
		// Time scale returns to 1 here, before OnHitTarget calls ChangeFOV, which slows it again
		// to 0.5.
		Time.timeScale = 1;
		DisableMeshRenderer();
		if(CameraSmoothFollow._instance){
			CameraSmoothFollow._instance.SetCameraMovementStatus(true, transform, CameraSmoothFollow.eCameraMode.MoveCamera);
			
		}
		OnHitTarget(_col);
		StartCoroutine(FadeInOut._instance.Call_Fade(0.8f));
		Invoke("DestroyAfterDelay", 1.5f);
	}

	void OnTriggerEnter(Collider _col)
	{
		if (onHit)
			return;
		OnHitWithAI(_col);
	}

	void DisableMeshRenderer(){
		GetComponent<MeshRenderer>().enabled = false;
		_bulletMesh.gameObject.SetActive(false);
	}

	void DestroyAfterDelay(){
		if(CameraSmoothFollow._instance){
			CameraSmoothFollow._instance.SetCameraMovementStatus(false, null, CameraSmoothFollow.eCameraMode.CP3);

		}
		Destroy(gameObject, 0.1f);
	}

	void OnHitTarget(Collider _obj){
		if(CameraSmoothFollow._instance){
			CameraSmoothFollow._instance.ChangeFOV();
		}
		mg_BldParticle.SetActive(true);
		if(_obj.transform.GetComponentInParent<AnimalBehaviour>()){
			_obj.transform.GetComponentInParent<Animator>().enabled = true;
			// Tags are tested with Contains and not as exclusive cases, so a tag holding several
			// part names applies damage once for each.
			if(_obj.transform.tag.Contains("_Head")){
				_obj.transform.GetComponentInParent<AnimalBehaviour>().Apply_Damage(100, (int)PartType.HEAD);
			}
			if(_obj.transform.tag.Contains("Brain")){
				_obj.transform.GetComponentInParent<AnimalBehaviour>().Apply_Damage(100, (int)PartType.BRAIN);
			}
			if(_obj.transform.tag.Contains("Heart")){
				_obj.transform.GetComponentInParent<AnimalBehaviour>().Apply_Damage(100, (int)PartType.HEART_);
			}
			if(_obj.transform.tag.Contains("Lungs")){
				_obj.transform.GetComponentInParent<AnimalBehaviour>().Apply_Damage(100, (int)PartType.LUNGS);
			}
		}
		Debug.Log("On Hit");
		if(Sound_Manager._instance){
			Sound_Manager._instance.Sound_BloodSplit.Play();
		}
		genericShooter.myScript.OnShoot();
		if(GameManager._instance.scr_LevelInfo.m_LevelType == LevelInfo.e_LevelType.Safari){
			GameManager._instance.scr_LevelInfo.mg_SafariVehicle.GetComponent<VehicleHandler>().MoveVehicle();
		}
	}

}
