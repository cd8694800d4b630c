/*
 * Drives a first-person assault weapon each frame: it eases the main and weapon cameras' field of
 * view and the weapon's local position toward aim, hip or retract targets, gates firing on
 * running, retracting, reloading and the Animator's AnimCount, and tracks magazine and reserve
 * ammo. A shot hands the current spread to the RayCastFire_Assault on rayfirer and messages it,
 * emits muzzle particles, plays sound and ejects a shell, then timed Invokes step AnimCount back
 * to 0 and re-arm. Reload runs on coroutines and Invokes that walk AnimCount through 2 and 3 while
 * isreloading and canaim are held. Zoom and fire input arrive through SetZoom and CheckFire, and
 * the ammo count is written to InGameUIHandler's text.
 */
using UnityEngine;
using System.Collections;

public class GenericShooter_Assault : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so it points at the most recently awakened instance.
    /// </summary>
    public static GenericShooter_Assault myScript;
    public Vector3 normalposition;
    public Vector3 aimposition;

    public float speed;
    public float aimFOV = 45;
    public float normalFOV = 65;
    public float weaponnormalFOV = 32;
    public float weaponaimFOV = 20;

    /// <summary>
    /// Field-of-view targets that Update eases the two cameras toward, picked each frame from aim
    /// state or retract.
    /// </summary>
    private float nextField;
    private float weaponnextfield;
    private bool retract = false;
    private bool isreloading = false;

    public Transform player;
    public Transform weaponRoot;
    public bool twohanded = false;

    public AudioSource myAudioSource;
    public AudioSource fireAudioSource;
    public AudioClip emptySound;
    public AudioClip fireSound;
    public AudioClip readySound;
    public AudioClip reloadSound;

    public LayerMask mask;

    public int ammoToReload = 20;
    public AnimationClip fireAnim;
    public AnimationClip reloadAnim;
    public AnimationClip reloadClip;
    public AnimationClip readyAnim;

    public GameObject shell;
    public Transform shellPos;
    public float shellejectdelay;
    public Transform muzzle;
    public GameObject SniperBullet;

    public Transform rayfirer;

    public Transform clipShell;

    public Vector3 retractPos;

    public int projectilecount = 1;
    public float inaccuracy = 0.02f;
    public float spreadNormal = 0.08f;
    public float spreadAim = 0.02f;
    public float force = 500;
    public float damage = 50;
    public float range = 100;
    public float smoothdamping = 2;

    private float frame;
    public float fireAnimSpeed = 1.1f;

    public int ammo = 200;
    public int currentammo = 20;

    private float audioTime;
    private bool canaim = true;
    private bool canfire = true;
    private bool canreload = true;

    public bool Is_Fire;
    public bool Is_ReadyShoot;
    /// <summary>
    /// Seconds after a shot before OnShoot sets Is_ReadyShoot again, which paces held fire.
    /// </summary>
    public float DelayForShoot;

    public Camera	weaponcamera;

    public GameObject Gun;
    public GameObject Scope;
    public GameObject Hands;
    public GameObject[] GunMesh;
    public bool Is_ZoomMode;

    public float ZoomMiltiplier;

    public GameObject PointerOnScreen;

    public bool Is_ReadyToFire;

    void Awake()
    {
        myScript = this;
    }

    void Start()
    {       
        // Shows the magazine count against ammoToReload, e.g. "20 / 20" at start.
        InGameUIHandler._instance.Text_BulletCount.text = "" + currentammo + " / " + ammoToReload;
        GetComponent<Animator>().SetInteger("AnimCount", 0);
        onstart();
        MakeReady();
    }

    void Update()
    {
		// Sampled before anything in this frame restarts the clip, so a resumed reload can
		// continue from this offset.
		audioTime = myAudioSource.time;
		
		float step = speed * Time.deltaTime;
		
		// Lerp with factor 5·dt closes that share of the remaining gap each frame, so the view
		// eases in; at 60 fps the main camera moves about 8% of the way per frame.
		float fieldofView = Mathf.Lerp (Camera.main.fieldOfView, nextField, Time.deltaTime * 5.0f);
		float weaponfieldofView = Mathf.Lerp (weaponcamera.fieldOfView, weaponnextfield, Time.deltaTime * 2.0f);
		
		Camera.main.fieldOfView = fieldofView;
		weaponcamera.fieldOfView = weaponfieldofView;

		playercontroller playscript = player.GetComponent<playercontroller>();
		
		bool run = playscript.running;
		
		// canfire is rebuilt every frame: running clears it, and retract and an empty magazine
		// with no reserve clear it again below.
		if (run == true)
		{
			print("RUN CONTROL");
			canfire = false;
		}
		else
		{
			canfire = true;
		}
		
		if (retract == true)
		{
			canfire = false;
			transform.localPosition = Vector3.MoveTowards(transform.localPosition, retractPos, 5.0f * Time.deltaTime);
			weaponnextfield = weaponnormalFOV;
			nextField = normalFOV;
		}
		
		weaponSway st_weaponSway = GetComponent<weaponSway>();
		
        // setreload clears canaim, so during a reload the weapon returns to hip position even
        // while zoom is held.
        if (Is_ZoomMode && canaim)
        { 
            inaccuracy = spreadAim;
			st_weaponSway.doaim = true;
			
			transform.localPosition = Vector3.MoveTowards(transform.localPosition, aimposition, step * 2.0f);
            // A new coroutine starts every frame and applies its state 0.05 s later; aiming hides
            // the gun meshes and the on-screen pointer, hip view shows them.
            StartCoroutine(CamSwitching(false,true));
			weaponnextfield = weaponaimFOV;
			nextField = aimFOV;
			
			playscript.canrun = false;
        }
		else
		{
            inaccuracy = spreadNormal;
			st_weaponSway.doaim = false;
			
			transform.localPosition = Vector3.MoveTowards(transform.localPosition, normalposition, step);
            StartCoroutine(CamSwitching(true,false));
			weaponnextfield = weaponnormalFOV;
			nextField = normalFOV;
			
			playscript.canrun = true;
		}

		// With no reserve, shooting stays blocked and a Fire1 press only plays the empty click;
		// otherwise reload refills the magazine at once.
		if (currentammo == 0 || currentammo <= 0)
		{
			if (ammo <= 0)
			{
				canfire = false;
				canreload = false;
				
				if (Input.GetButtonDown("Fire1"))
				{
					myAudioSource.PlayOneShot(emptySound);
				}
				else
					canreload = true;
			}
			else
				reload();
		}

        // The F key does not wait for Is_ReadyShoot; fire still refuses while AnimCount is not 0.
        if ((Input.GetKey("f")) && canfire && isreloading == false)
        {
            fire();
        }

        // Held fire set through CheckFire is paced by Is_ReadyShoot, which fire clears and OnShoot
        // restores after DelayForShoot.
        if(Is_Fire && Is_ReadyShoot && canfire && isreloading == false)
        {
            fire();
        }
    }

    public IEnumerator CamSwitching(bool Is_CamState, bool Is_ScopeState)
    {
        yield return new WaitForSeconds(0.05f);
        for (int i = 0; i < GunMesh.Length; i++)
        {
            if(GunMesh[i].GetComponent<MeshRenderer>() != null)
            {
                GunMesh[i].GetComponent<MeshRenderer>().enabled = Is_CamState;
            }
        }

        PointerOnScreen.gameObject.SetActive(Is_CamState);
    }

    private void OnShoot()
    {
        Is_ReadyShoot = true;
    }
	
	public void SetZoom(bool Is_ZoomState)
	{
		Is_ZoomMode = Is_ZoomState;
	}
	
    void onstart()
	{
		myAudioSource.Stop();
		fireAudioSource.Stop();
		
		retract = false;
        
        Animator anim = weaponRoot.GetComponent<Animator>();
		
		anim.SetBool("twohanded", twohanded);
		
		RayCastFire_Assault ray = rayfirer.GetComponent<RayCastFire_Assault>();
		// These values reach the ray here; fire passes on the spread that Update sets.
		ray.inaccuracy = inaccuracy;
		ray.damage = damage;
		ray.range = range;
		ray.force = force;
		ray.projectilecount = projectilecount;
		
		GetComponent<Animator>().SetInteger("AnimCount", 0);
		
		// If a reload is in progress, reload resumes it without taking another magazine.
		if (isreloading == true)
		{
			reload();
		}
		else
		{
			clipShell.gameObject.SetActive(true);
			
			myAudioSource.time = 0;
			myAudioSource.clip = readySound;
			myAudioSource.loop = false;
			myAudioSource.volume = 1;
			myAudioSource.Play();
			
			canfire = true;
		}
	}
	
	/// <summary>
	/// While firing is blocked or a reload runs, input is ignored and Is_Fire keeps its last value.
	/// </summary>
	public void CheckFire(bool Is_FireInput)
	{
		if(canfire && isreloading == false)
		{
			Is_Fire = Is_FireInput;
		}
	}
    public void MakeReady()
    {
        Is_ReadyToFire = true;
    }

    public void fire()
	{
		// AnimCount 0 means idle; a shot sets 1 and reload sets 2 then 3, so this check holds off
		// shots until the count is back to 0.
		if (GetComponent<Animator>().GetInteger("AnimCount") == 0)
        {
            Is_ReadyToFire = false;
            Is_ReadyShoot = false;
            Invoke("OnShoot", DelayForShoot);
			
			ParticleSystem[] systems = muzzle.GetComponentsInChildren<ParticleSystem>();
			
			foreach (ParticleSystem system in systems)
			{
				system.Emit (1);
			}

			RayCastFire_Assault ray = rayfirer.GetComponent<RayCastFire_Assault>();
			ray.inaccuracy = inaccuracy;

            ray.SendMessage("fire", SendMessageOptions.DontRequireReceiver);
			
			fireAudioSource.clip = fireSound;
			// Pitch varies between 0.98 and 1.08 per shot.
			fireAudioSource.pitch = 0.98f + (0.1f * Random.value);
			fireAudioSource.Play();
			
			GetComponent<Animator>().SetInteger("AnimCount", 1);
			currentammo--;
            InGameUIHandler._instance.Text_BulletCount.text = "" + currentammo + " / " + ammoToReload;
            StartCoroutine(ejectshell(shellejectdelay));
			// The last round starts the reload at once and drops held fire, so firing needs a
			// fresh input afterwards.
			if (currentammo <= 0)
			{
                Is_Fire = false;
                reload();
				print("Reloading Here");
			}
			else
			{
                // The next shot is possible once AnimExit resets AnimCount after 0.1 s and
                // Is_ReadyShoot is back.
                Invoke("AnimExit", 0.1f);
                Invoke("MakeReady", 0.2f);
			}
		}
	}
	
    public void AnimExit()
    {
        GetComponent<Animator>().SetInteger("AnimCount", 0);
    }

    public void reload()
	{
		// A reload already under way resumes its sound at the offset sampled at the start of
		// Update; its rounds are already in.
		bool resume = isreloading;
		float audioPos = audioTime;
		// From here, isreloading and canaim are held for 1.35 s, the clip mesh is hidden for 1.5
		// s, AnimCount is 2 now and 3 at 0.75 s, and it returns to 0 at 1.75 s, so firing resumes
		// only then.
		StartCoroutine(setreload(1.35f));
		StartCoroutine(deactivateShell(1.5f));
		
		myAudioSource.clip = reloadSound;
		myAudioSource.loop = false;
		myAudioSource.volume = 1;
		myAudioSource.time = resume ? audioPos : 0;
		myAudioSource.Play();
		
		GetComponent<Animator>().SetInteger("AnimCount", 2);
        Invoke("ReloadClip", 0.75f);
		if (resume)
			return;
		// With ammo 200 and ammoToReload 20 this stays 20, leaving ammo 180 and a magazine of 20;
		// with 12 in reserve Unity's Clamp gives 12, which is stored back into ammoToReload, so
		// later reloads and the counter use 12.
		ammoToReload = Mathf.Clamp (ammoToReload, ammoToReload, ammo);
		ammo = ammo - ammoToReload;
		
		// The magazine is set to the reloaded count outright; rounds it still held are not added
		// back to ammo.
		if (currentammo != ammoToReload)
		{
			currentammo = ammoToReload;
		}
		InGameUIHandler._instance.Text_BulletCount.text = "" + currentammo + " / " + ammoToReload;
    }

    /// <summary>
    /// Runs 0.75 s into a reload and switches to the clip animation; AnimExit and MakeReady follow
    /// a second later.
    /// </summary>
    public void ReloadClip()
    {
        GetComponent<Animator>().SetInteger("AnimCount", 3);
        Invoke("AnimExit", 1f);
        Invoke("MakeReady", 1f);
    }

    void doRetract()
	{
		retract = true;
	}
	
	/// <summary>
	/// Ends a retract and reruns onstart, which either resumes an interrupted reload or plays the
	/// ready sound.
	/// </summary>
	void doNormal()
	{
		retract = false;
		onstart();
	}
    IEnumerator ejectshell(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        // The shell prefab needs a Rigidbody; force and torque act along the shell's own axes.
        GameObject shellInstance = Instantiate(shell, shellPos.transform.position, shellPos.transform.rotation);

        shellInstance.GetComponent<Rigidbody>().AddRelativeForce(20, 80, 0);
        shellInstance.GetComponent<Rigidbody>().AddRelativeTorque(35, 45, 0);
    }

    IEnumerator deactivateShell(float waitTime)
    {
        // The magazine mesh is hidden while the reload animation swaps it.
        clipShell.gameObject.SetActive(false);
        yield return new WaitForSeconds(waitTime);
        clipShell.gameObject.SetActive(true);
    }
    IEnumerator setreload(float waitTime)
	{
		// canaim false makes Update keep the weapon at hip position until the wait ends.
		isreloading = true;
		canaim = false;
		yield return new WaitForSeconds(waitTime);
		isreloading = false;
		canaim = true;
	}
		
}
