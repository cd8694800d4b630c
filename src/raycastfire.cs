/*
 * Casts the shooter's rays and resolves what they hit. Every frame, a ray from the main camera
 * labels a living animal or organ in the UI. fire() casts projectilecount rays from this transform
 * with random spread, and alerts the level on every shot. Vital hits (a tag containing _Head, or a
 * name containing Brain, Heart or Lungs) are counted, idle the animal, and go to
 * genericShooter.CreateBullet for the bullet-follow camera. Body and weak-point hits apply damage
 * directly, and hits on untagged surfaces leave an impact object.
 */
using UnityEngine;

public class raycastfire : MonoBehaviour {
    /// <summary>
    /// Static handle set in Awake to the most recently awakened instance.
    /// </summary>
    public static raycastfire _instance;
    public LayerMask mask;
    public GameObject impactnormal;
    public GameObject BloodPart;
    public GameObject BloodPart2;

  [Header("Upgrade Values ")]
    public float mf_Range;
    /// <summary>
    /// Running totals of vital hits, incremented in ShowBulletFire.
    /// </summary>
    public int mi_HeadShots;
    public int mi_LungShots;
    public int mi_BrainShots;
    public int mi_HeartShots;

    public float force = 500f;
    public float damage = 50f;
    public float range = 100f;
    public int projectilecount = 1;
    /// <summary>
    /// Overwritten by genericShooter before each shot with the current aim or hip spread.
    /// </summary>
    public float inaccuracy = 0.1f;
    /// <summary>
    /// Damage applied to body hits in general; deer body hits on level 1 use a fixed 60 instead.
    /// </summary>
    public float mf_DamgeVal = 50f;

    /// <summary>
    /// Last hit from fire (hit) and from the per-frame aim ray (Updatehit).
    /// </summary>
    public RaycastHit hit = new RaycastHit();
    public RaycastHit Updatehit = new RaycastHit();

    void Awake()
    {
        _instance = this;
    }
    void Start () 
	{
		
	}
	
	void Update ()
    {
        Debug.DrawRay(this.transform.position, this.transform.forward * 500, Color.red);

        // The direction's length does not matter to Physics.Raycast; the 1000 argument sets the
        // reach. The label is cleared first and only replaced when a match is found.
        if (Physics.Raycast(Camera.main.transform.position, Camera.main.transform.forward * 500, out Updatehit, 1000))
        {
            InGameUIHandler._instance.DisplayName("");
            // Branches are tested in order and the first matching tag wins. Organ names are only
            // checked when the tag matches none of the animal prefixes. Each label appears only
            // while the parent AnimalBehaviour's health is above 0.
            if (Updatehit.transform.tag.Contains("Deer_"))
            {
                if (Updatehit.transform.GetComponentInParent<AnimalBehaviour>().mf_HealthVal > 0)
                {
                    InGameUIHandler._instance.DisplayName("[Deer]");
                }
            }
            else if (Updatehit.transform.tag.Contains("Lion_"))
            {
                if (Updatehit.transform.GetComponentInParent<AnimalBehaviour>().mf_HealthVal > 0)
                {
                    InGameUIHandler._instance.DisplayName("[Lion]");
                }
            }
            else if (Updatehit.transform.tag.Contains("Rhino_"))
            {
                if (Updatehit.transform.GetComponentInParent<AnimalBehaviour>().mf_HealthVal > 0)
                {
                    InGameUIHandler._instance.DisplayName("[Rhinoceros]");
                }
            }
            else if (Updatehit.transform.tag.Contains("Hippo_"))
            {
                if (Updatehit.transform.GetComponentInParent<AnimalBehaviour>().mf_HealthVal > 0)
                {
                    InGameUIHandler._instance.DisplayName("[Hippopotamus]");
                }
            }
            else if (Updatehit.transform.tag.Contains("Cheetha_"))
            {
                if (Updatehit.transform.GetComponentInParent<AnimalBehaviour>().mf_HealthVal > 0)
                {
                    InGameUIHandler._instance.DisplayName("[Cheeteh]");
                }
            }
            else if (Updatehit.transform.tag.Contains("Giraffe_"))
            {
                if (Updatehit.transform.GetComponentInParent<AnimalBehaviour>().mf_HealthVal > 0)
                {
                    InGameUIHandler._instance.DisplayName("[Giraffe]");
                }
            }
            else if (Updatehit.transform.tag.Contains("Gorilla_"))
            {
                if (Updatehit.transform.GetComponentInParent<AnimalBehaviour>().mf_HealthVal > 0)
                {
                    InGameUIHandler._instance.DisplayName("[Gorilla]");
                }
            }
            else if (Updatehit.transform.tag.Contains("Hyena_"))
            {
                if (Updatehit.transform.GetComponentInParent<AnimalBehaviour>().mf_HealthVal > 0)
                {
                    InGameUIHandler._instance.DisplayName("[Hyena]");
                }
            }
            else if (Updatehit.transform.tag.Contains("Rhino_"))
            {
                if (Updatehit.transform.GetComponentInParent<AnimalBehaviour>().mf_HealthVal > 0)
                {
                    InGameUIHandler._instance.DisplayName("[Rhinoceros]");
                }
            }
            else if (Updatehit.transform.tag.Contains("Camel_"))
            {
                if (Updatehit.transform.GetComponentInParent<AnimalBehaviour>().mf_HealthVal > 0)
                {
                    InGameUIHandler._instance.DisplayName("[Camel]");
                }
            }
            else if (Updatehit.transform.tag.Contains("Zebra_"))
            {
                if (Updatehit.transform.GetComponentInParent<AnimalBehaviour>().mf_HealthVal > 0)
                {
                    InGameUIHandler._instance.DisplayName("[Zebra]");
                }
            }
            else if (Updatehit.transform.tag.Contains("Buffalo_"))
            {
                if (Updatehit.transform.GetComponentInParent<AnimalBehaviour>().mf_HealthVal > 0)
                {
                    InGameUIHandler._instance.DisplayName("[Buffalo]");
                }
            }
            else if (Updatehit.transform.tag.Contains("Crocodile_"))
            {
                if (Updatehit.transform.GetComponentInParent<AnimalBehaviour>().mf_HealthVal > 0)
                {
                    InGameUIHandler._instance.DisplayName("[Crocodile]");
                }
            }
            else if (Updatehit.transform.name.Contains("Brain"))
            {
                if (Updatehit.transform.GetComponentInParent<AnimalBehaviour>().mf_HealthVal > 0)
                {
                    InGameUIHandler._instance.DisplayName("[Brain]");
                }
            }
            else if (Updatehit.transform.name.Contains("Heart"))
            {
                if (Updatehit.transform.GetComponentInParent<AnimalBehaviour>().mf_HealthVal > 0)
                {
                    InGameUIHandler._instance.DisplayName("[Heart]");
                }
            }
            else if (Updatehit.transform.name.Contains("Lungs"))
            {
                if (Updatehit.transform.GetComponentInParent<AnimalBehaviour>().mf_HealthVal > 0)
                {
                    InGameUIHandler._instance.DisplayName("[Lungs]");
                }
            }
            else
            {
                InGameUIHandler._instance.DisplayName("");
            }
        }
        else
        {
            InGameUIHandler._instance.DisplayName("");
        }
    }

    /// <summary>
    /// Casts one independent ray per projectile; a count of zero or less fires nothing. Each ray
    /// can start its own bullet-follow sequence.
    /// </summary>
    void fire()
    {

        for (int i = 0; i < projectilecount; i++)
        {
            firebullet();
        }

    }

    void firebullet()
    {
        Vector3 forward = transform.forward;
        Vector3 up = transform.up;
        Vector3 right = transform.right;

        Vector3 direction = forward;
        // Adds a random offset along up and right, each in [-inaccuracy, inaccuracy], without
        // normalizing. With 0.02 on both axes, the worst case is an offset of about 0.028, roughly
        // 1.6 degrees off-axis.
        direction += Random.Range(-inaccuracy, inaccuracy) * up + Random.Range(-inaccuracy, inaccuracy) * right;

        Debug.DrawRay(transform.position, direction, Color.red);

        Ray ray = new Ray(transform.position, direction);

        // The alert is raised for every ray, whether or not it hits anything.
        GameManager._instance.scr_LevelInfo.Make_AllDinoAlert();

        if (Physics.Raycast(ray, out hit, 500))
        {
            // Vital checks run first and have side effects, so a vital hit never also takes body
            // damage here; its outcome is left to the bullet-follow sequence.
            if (ShowBulletFire(hit))
            {
                BulletFired(hit.point);
            }
            else if (hit.transform.tag.Contains("Deer_Body") && (StaticVariables.mi_CurrentLevel == 1))
            {
                hit.transform.GetComponentInParent<AnimalBehaviour>().Activate_BloodProjector(hit);
                hit.transform.GetComponentInParent<AnimalBehaviour>().Apply_Damage(60f, (int)PartType.BODY);
            }
            else if (hit.transform.tag.Contains("_Body"))
            {
                hit.transform.GetComponentInParent<AnimalBehaviour>().Activate_BloodProjector(hit);
                hit.transform.GetComponentInParent<AnimalBehaviour>().Apply_Damage(mf_DamgeVal, (int)PartType.BODY);
            }
            else if (hit.transform.name.Contains("WK_"))
            {
                hit.transform.GetComponentInParent<AnimalBehaviour>().Activate_BloodProjector(hit);
                hit.transform.GetComponentInParent<AnimalBehaviour>().Apply_Damage(30, (int)PartType.BODY);
                hit.transform.GetComponentInParent<AnimalBehaviour>().mg_Wkpts.Remove(hit.transform.gameObject);
                hit.transform.GetComponentInParent<AnimalBehaviour>().Set_Wkpt();
                Destroy(hit.transform.gameObject, 0.2f);
            }
            else if (hit.transform.tag == "Untagged")
            {
                // The impact object is rotated so its up axis matches the surface normal, and is
                // parented to the hit object so it moves with it.
                GameObject impactobject = Instantiate(impactnormal, hit.point, Quaternion.FromToRotation(Vector3.up, hit.normal));
                impactobject.transform.parent = hit.transform;
                impactobject.name = "BulletShot";
            }
        }
    }
    private void BulletFired(Vector3 posToMove)
    {
        genericShooter.myScript.CreateBullet(posToMove);
    }
    /// <summary>
    /// Returns true for a vital hit after idling the animal and counting the shot. The head tag is
    /// tested before the organ names, so each hit is counted once.
    /// </summary>
    bool ShowBulletFire(RaycastHit _hit)
    {
        if (_hit.transform.tag.Contains("_Head"))
        {
            _hit.transform.GetComponentInParent<AnimalBehaviour>().Make_Idle();
            mi_HeadShots++;
            return true;
        }
        if (_hit.transform.name.Contains("Brain"))
        {
            _hit.transform.GetComponentInParent<AnimalBehaviour>().Make_Idle();
            mi_BrainShots++;
            return true;
        }
        if (_hit.transform.name.Contains("Heart"))
        {
            _hit.transform.GetComponentInParent<AnimalBehaviour>().Make_Idle();
            mi_HeartShots++;
            return true;
        }
        if (_hit.transform.name.Contains("Lungs"))
        {
            _hit.transform.GetComponentInParent<AnimalBehaviour>().Make_Idle();
            mi_LungShots++;
            return true;
        }
        return false;
    }
}
