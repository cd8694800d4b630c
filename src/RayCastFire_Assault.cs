/*
 * Each frame, a ray from the main camera sets the in-game name label from the tag or name of
 * whatever it hits. fire casts projectilecount rays from this object's forward axis, each with
 * random spread. When a ray's tag or name matches a body part, the damage and part type go to the
 * AnimalBehaviour above the hit collider, that animal's blood projector starts, and the matching
 * shot counter goes up. Awake publishes this instance through a static field for other scripts.
 */
using System;
using UnityEngine;

public class RayCastFire_Assault : MonoBehaviour
{

	/// <summary>
	/// Set in Awake, so it holds the most recently woken instance.
	/// </summary>
	public static RayCastFire_Assault myScript;


	[Header("Upgrade Values ")]
	public float mf_Range;
	/// <summary>
	/// firebullet increments this on each head hit; the lung, brain and heart counters work the
	/// same way for their parts.
	/// </summary>
	public int mi_HeadShots;
	public int mi_LungShots;
	public int mi_BrainShots;
	public int mi_HeartShots;


	public float force = 500f;
	public float damage = 50f;
	public float range = 100f;
	public LayerMask mask;
	/// <summary>
	/// Number of separate rays fire casts per call, each with its own random spread.
	/// </summary>
	public int projectilecount = 1;
	/// <summary>
	/// Largest offset added along up and right to the unit forward vector. Ray normalizes the
	/// result, so 0.1 on both axes tilts a shot by about 8 degrees.
	/// </summary>
	public float inaccuracy = 0.1f;


	/// <summary>
	/// Damage for body hits; head, brain, heart and lung hits pass a fixed 100 instead.
	/// </summary>
	public float mf_DamgeVal = 20;



	[Header("Effect Region")]
	public GameObject impactnormal;

	public GameObject impactBlood;
	public GameObject BloodPart;
	public GameObject BloodPart2;

	private RaycastHit hit = new RaycastHit();

	/// <summary>
	/// Public so other scripts can read the latest camera hit found in Update.
	/// </summary>
	public RaycastHit Updatehit = new RaycastHit();

	private LayerMask _mlayer = 11;


	void Awake()
	{
		myScript = this;
	}


	void Update()
	{
		Debug.DrawRay(this.transform.position, this.transform.forward * 500, Color.red);


		// Scaling the direction by 500 does not change the ray; the reach is the 1000-unit
		// distance. No layer mask is passed, so any collider can be hit.
		if (Physics.Raycast(Camera.main.transform.position, Camera.main.transform.forward * 500, out Updatehit, 1000))
		{

			#region Targeting Animal Name Display
			// Cleared first, so the label stays empty when a matched animal is dead and no name is
			// set.
			InGameUIHandler._instance.DisplayName(string.Empty);

			// Tag checks run before the name checks, so an organ collider whose tag has a species
			// prefix shows the species, not the organ.
			if (Updatehit.transform.tag.Contains("Deer_"))
			{
				// The name is shown only while the parent AnimalBehaviour has health above zero,
				// so a dead animal shows none.
				if (Updatehit.transform.GetComponentInParent<AnimalBehaviour>().mf_HealthVal > 0)
					InGameUIHandler._instance.DisplayName("[Deer]");
			}
			else if (Updatehit.transform.tag.Contains("Lion_"))
			{
				if (Updatehit.transform.GetComponentInParent<AnimalBehaviour>().mf_HealthVal > 0)
					InGameUIHandler._instance.DisplayName("[Lion]");
			}
			else if (Updatehit.transform.tag.Contains("Rhino_"))
			{
				if (Updatehit.transform.GetComponentInParent<AnimalBehaviour>().mf_HealthVal > 0)
					InGameUIHandler._instance.DisplayName("[Rhinoceros]");
			}
			else if (Updatehit.transform.tag.Contains("Hippo_"))
			{
				if (Updatehit.transform.GetComponentInParent<AnimalBehaviour>().mf_HealthVal > 0)
					InGameUIHandler._instance.DisplayName("[Hippopotamus]");
			}
			else if (Updatehit.transform.tag.Contains("Cheetha_"))
			{
				if (Updatehit.transform.GetComponentInParent<AnimalBehaviour>().mf_HealthVal > 0)
					InGameUIHandler._instance.DisplayName("[Cheeteh]");
			}
			else if (Updatehit.transform.tag.Contains("Giraffe_"))
			{
				if (Updatehit.transform.GetComponentInParent<AnimalBehaviour>().mf_HealthVal > 0)
					InGameUIHandler._instance.DisplayName("[Giraffe]");
			}
			else if (Updatehit.transform.tag.Contains("Gorilla_"))
			{
				if (Updatehit.transform.GetComponentInParent<AnimalBehaviour>().mf_HealthVal > 0)
					InGameUIHandler._instance.DisplayName("[Gorilla]");
			}
			else if (Updatehit.transform.tag.Contains("Hyena_"))
			{
				if (Updatehit.transform.GetComponentInParent<AnimalBehaviour>().mf_HealthVal > 0)
					InGameUIHandler._instance.DisplayName("[Hyena]");
			}
			else if (Updatehit.transform.tag.Contains("Rhino_"))
			{
				if (Updatehit.transform.GetComponentInParent<AnimalBehaviour>().mf_HealthVal > 0)
					InGameUIHandler._instance.DisplayName("[Rhinoceros]");
			}
			else if (Updatehit.transform.tag.Contains("Camel_"))
			{
				if (Updatehit.transform.GetComponentInParent<AnimalBehaviour>().mf_HealthVal > 0)
					InGameUIHandler._instance.DisplayName("[Camel]");
			}
			else if (Updatehit.transform.tag.Contains("Zebra_"))
			{
				if (Updatehit.transform.GetComponentInParent<AnimalBehaviour>().mf_HealthVal > 0)
					InGameUIHandler._instance.DisplayName("[Zebra]");
			}
			else if (Updatehit.transform.tag.Contains("Buffalo_"))
			{
				if (Updatehit.transform.GetComponentInParent<AnimalBehaviour>().mf_HealthVal > 0)
					InGameUIHandler._instance.DisplayName("[Buffalo]");
			}
			else if (Updatehit.transform.tag.Contains("Crocodile_"))
			{
				if (Updatehit.transform.GetComponentInParent<AnimalBehaviour>().mf_HealthVal > 0)
					InGameUIHandler._instance.DisplayName("[Crocodile]");
			}

			else if (Updatehit.transform.name.Contains("_Brain"))
			{
				if (Updatehit.transform.GetComponentInParent<AnimalBehaviour>().mf_HealthVal > 0)
					InGameUIHandler._instance.DisplayName("[Brain]");
			}
			else if (Updatehit.transform.name.Contains("Heart"))
			{
				if (Updatehit.transform.GetComponentInParent<AnimalBehaviour>().mf_HealthVal > 0)
					InGameUIHandler._instance.DisplayName("[Heart]");
			}
			else if (Updatehit.transform.name.Contains("Lungs"))
			{
				if (Updatehit.transform.GetComponentInParent<AnimalBehaviour>().mf_HealthVal > 0)
					InGameUIHandler._instance.DisplayName("[Lungs]");
			}

			else
			{
				InGameUIHandler._instance.DisplayName(string.Empty);
			}
			#endregion

		}
		else
		{
			// Nothing is under the camera ray, so the label is cleared.
			InGameUIHandler._instance.DisplayName(string.Empty);
		}


	}




	void fire()
	{
		for (int i = 0; i < projectilecount; i++)
		{
			firebullet();
		}
	}
	void firebullet()
	{
		Vector3 tempDir = transform.forward;

		Vector3 up = transform.up;
		Vector3 right = transform.right;

		Vector3 forward = tempDir;
		// Each axis gets its own random value in [-inaccuracy, inaccuracy]. For example, 0.05 up
		// and -0.1 right with forward (0,0,1) gives (-0.1,0.05,1) in a world-aligned frame.
		forward += UnityEngine.Random.Range(-inaccuracy, inaccuracy) * up + UnityEngine.Random.Range(-inaccuracy, inaccuracy) * right;

		Debug.DrawRay(this.transform.position, forward, Color.red);
		Ray ray = new Ray(this.transform.position, forward);
		// This runs before the raycast, so the alert also happens on a miss.
		if (AssaultMovement._instance.mb_Reached)
		{
			GameManager._instance.scr_LevelInfo.Make_AllDinoAlert();
		}

		// No layer mask is used here either; shots reach 500 units.
		if (Physics.Raycast(ray, out hit, 500f))
		{
			// The first match wins: body tag, then head tag, then brain, heart and lung names.
			// GetComponentInParent searches the hit object and then its parents.
			if (hit.transform.tag.Contains("_Body"))
			{
				// The part type is cast to int for Apply_Damage, and the same hit is passed on so
				// the blood projector can use its point and normal.
				hit.transform.GetComponentInParent<AnimalBehaviour>().Apply_Damage(mf_DamgeVal,(int) PartType.BODY);
				hit.transform.GetComponentInParent<AnimalBehaviour>().Activate_BloodProjector(hit);

			}
			else if (hit.transform.tag.Contains("_Head"))
			{
				mi_HeadShots++;
				hit.transform.GetComponentInParent<AnimalBehaviour>().Apply_Damage(100,(int) PartType.HEAD);
				hit.transform.GetComponentInParent<AnimalBehaviour>().Activate_BloodProjector(hit);

			}
			else if (hit.transform.name.Contains("_Brain"))
			{
				mi_BrainShots++;
				hit.transform.GetComponentInParent<AnimalBehaviour>().Apply_Damage(100,(int) PartType.BRAIN);
				hit.transform.GetComponentInParent<AnimalBehaviour>().Activate_BloodProjector(hit);

			}
			else if (hit.transform.name.Contains("Heart"))
			{
				mi_HeartShots++;
				hit.transform.GetComponentInParent<AnimalBehaviour>().Apply_Damage(100,(int) PartType.HEART_);
				hit.transform.GetComponentInParent<AnimalBehaviour>().Activate_BloodProjector(hit);

			}
			else if (hit.transform.name.Contains("Lungs"))
			{
				mi_LungShots++;
				hit.transform.GetComponentInParent<AnimalBehaviour>().Apply_Damage(100,(int) PartType.LUNGS);
				hit.transform.GetComponentInParent<AnimalBehaviour>().Activate_BloodProjector(hit);

			}
			else if (hit.transform.tag == "Untagged")
			{
            }

		}
	}


	private void BulletFired(Vector3 posToMove)
	{
		
	}

}
