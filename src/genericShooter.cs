/*
 * Drives a first-person hunting rifle: aiming, zoom, fire rate, ammo, reloading, shell ejection,
 * and a slow-motion bullet-follow camera. Update runs every frame. It eases both cameras' field of
 * view toward target values and decides whether firing is allowed from running, retract and ammo
 * state. It moves the weapon between its hip and aim positions and reloads automatically when the
 * magazine is empty. fire() passes the current spread to the raycastfire component and triggers
 * the ray. When that ray hits a vital spot, it calls CreateBullet, which spawns a visible bullet
 * and hands the camera to CameraSmoothFollow. Legacy Animation playback gates both firing and
 * reloading: neither starts while any clip is playing.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class genericShooter : MonoBehaviour
{
    /// <summary>
    /// Static handle to the most recently awakened shooter; raycastfire reaches CreateBullet
    /// through it.
    /// </summary>
    public static genericShooter myScript;
    public Vector3 normalposition;
    public Vector3 aimposition;
    public float speed;
    public Transform player;
    public Transform weaponRoot;
    public bool twohanded;

    public AudioSource myAudioSource;
    public AudioSource fireAudioSource;
    public AudioClip emptySound;
    public AudioClip fireSound;
    public AudioClip readySound;
    public AudioClip reloadSound;
    public LayerMask mask;

    public AnimationClip fireAnim;
    public AnimationClip reloadAnim;
    public AnimationClip readyAnim;

    public GameObject shell;
    public Transform shellPos;
    public float shellejectdelay;
    public Transform muzzle;
    public GameObject SniperBullet;

    public Transform clipShell;

    public Vector3 retractPos;

    public Camera weaponcamera;

    /// <summary>
    /// Target field of view for the main camera and the weapon camera; Update eases toward these
    /// each frame.
    /// </summary>
    private float nextField;
    private float weaponnextfield;

    private bool retract;
    private bool isreloading;

    public Transform rayfirer;

    /// <summary>
    /// Snapshots taken each Update: the reload clip's normalized time and the reload audio
    /// position, used by reload() to resume mid-way.
    /// </summary>
    private float frame;
    private float audioTime;

    //-------------------------- Bullet Follow Properties-----------

    [Header("Bullet Follow Properties")]
    public GameObject Bullet;
    public Transform BulletPosition;
    public Transform[] CameraPosition;
    /// <summary>
    /// True from CreateBullet until OnShoot; while set, the scope stays hidden and auto-reload is
    /// held back.
    /// </summary>
    private bool isBulletMoving = false;
    public bool isRightplace = false;
    private GameObject obj_BullettoFollow;

    public bool Is_Fire = false;
    public bool Is_ReadyShoot = false;
    public float DelayForShoot;
    public GameObject Gun;
    public GameObject Scope;
    public GameObject Hands;
    public GameObject[] GunMesh;
    public bool Is_ZoomMode = false;
    public float ZoomMiltiplier;

    public float aimFOV = 45f;
    public float normalFOV = 65f;
    public float weaponnormalFOV = 32f;
    public float weaponaimFOV = 20f;

    public int ammoToReload = 20;
    public int projectilecount = 1;
    public float inaccuracy = 0.02f;
    public float spreadNormal = 0.08f;
    public float spreadAim = 0.02f;

    public float force = 500f;
    public float damage = 50f;
    public float range = 100f;

    public float smoothdamping = 2f;

    public float fireAnimSpeed = 1.1f;

    public int ammo = 200;
    public int currentammo = 20;

    private bool canaim = true;
    private bool canfire = true;
    private bool canreload = true;

    /// <summary>
    /// Assigned in Awake so that other components can use it from their own Start or later.
    /// </summary>
    void Awake()
    {
        myScript = this;
    }

    void Start()
    {
        GetComponent<Animation>().Stop();

        onstart();

    }

    void Update()

    {
        // Captured before any reload() call this frame, so a resumed reload can restart its sound
        // from this position.
        audioTime = myAudioSource.time;

        frame = GetComponent<Animation>()[reloadAnim.name].normalizedTime;

        float step = speed * Time.deltaTime;

        // Lerping from the current value each frame gives an exponential ease, and its speed
        // depends on frame time. For example, at 60 fps the main camera closes about 8% of the
        // remaining gap per frame (5/60), while the weapon camera closes about 3% (2/60).
        float nextFOVLerp = Mathf.Lerp(Camera.main.fieldOfView, nextField, Time.deltaTime * 5);
        float weaponnextFOVLerp = Mathf.Lerp(weaponcamera.fieldOfView, weaponnextfield, Time.deltaTime * 2);

        Camera.main.fieldOfView = nextFOVLerp;
        weaponcamera.fieldOfView = weaponnextFOVLerp;

        playercontroller script = player.GetComponent<playercontroller>();

        bool running = script.running;

        // Order matters: running sets canfire first, then retract and an empty reserve can force
        // it back to false later in this method.
        if (running)
        {
            canfire = false;
        }
        else
        {
            canfire = true;
        }

        if (retract == true)
        {
            canfire = false;
            transform.localPosition = Vector3.MoveTowards(transform.localPosition, retractPos, 5 * Time.deltaTime);
            weaponnextfield = weaponnormalFOV;
            nextField = normalFOV;
        }

        weaponSway sway = GetComponent<weaponSway>();

        // Zoom mode is read from the UI slider every frame, so it overrides any value set through
        // SetZoom on the next Update.
        if (ZoomSlider.myScript.MySlider.gameObject.GetComponent<Slider>().value >= 1)
        {
            Is_ZoomMode = true;
        }
        else
        {
            Is_ZoomMode = false;
        }

        if (Is_ZoomMode == true && canaim == true)
        {
            inaccuracy = spreadAim;
            sway.doaim = true;
            transform.localPosition = Vector3.MoveTowards(transform.localPosition, aimposition, step);
            // A new CamSwitching coroutine starts every frame; each one applies its visibility
            // state after 0.05 s, so the latest branch taken wins.
            if (!isBulletMoving)
            {
                StartCoroutine(CamSwitching(false, true));
            }
            else
            {
                StartCoroutine(CamSwitching(true, false));
            }
            weaponnextfield = weaponaimFOV;
            nextField = aimFOV;
            // Aiming blocks running; leaving aim re-enables it.
            script.canrun = false;
        }
        else
        {
            inaccuracy = spreadNormal;
            sway.doaim = false;
            transform.localPosition = Vector3.MoveTowards(transform.localPosition, normalposition, step);
            StartCoroutine(CamSwitching(true, false));
            weaponnextfield = weaponnormalFOV;
            nextField = normalFOV;
            script.canrun = true;
        }

        // Empty magazine: with no reserve, firing and reloading are locked and a Fire1 press only
        // clicks. Otherwise a reload starts unless a bullet-follow shot is still flying.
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
                {
                    canreload = true;
                }
            }
            else
            {
                // reload() is called every frame while empty, but it only acts when no clip is
                // playing and canreload is true, so it starts once.
                if (!isBulletMoving)
                    reload();
            }
        }

        if (Input.GetKeyDown(KeyCode.F) && canfire && !isreloading)
        {
            fire();
        }

        // Held fire input repeats shots while firing is allowed. Each shot is gated by
        // Is_ReadyShoot, which OnShoot restores after DelayForShoot.
        if (Is_Fire == true && Is_ReadyShoot == true && canfire && !isreloading)
        {
            fire();
        }
    }

    /// <summary>
    /// Toggles between the scoped view (gun meshes and hands hidden, scope shown) and the normal
    /// view. Only GunMesh entries that have a MeshRenderer are touched.
    /// </summary>
    public IEnumerator CamSwitching(bool Is_CamState, bool Is_ScopeState)
    {
        yield return new WaitForSeconds(0.05f);

        for (int i = 0; i < GunMesh.Length; i++)
        {
            if (GunMesh[i].GetComponent<MeshRenderer>() != null)
            {
                GunMesh[i].GetComponent<MeshRenderer>().enabled = Is_CamState;
            }
        }
        Scope.SetActive(Is_ScopeState);
        Hands.GetComponent<SkinnedMeshRenderer>().enabled = Is_CamState;
    }


    /// <summary>
    /// Invoked DelayForShoot seconds after a shot, or by other code, to re-arm held fire and end
    /// the bullet-follow state.
    /// </summary>
    public void OnShoot()
    {
        Is_ReadyShoot = true;
        isBulletMoving = false;
    }

    public void SetZoom(bool Is_ZoomState)
    {
        Is_ZoomMode = Is_ZoomState;
    }
    /// <summary>
    /// Readies the weapon: stops sounds, sets the Animator's twohanded flag, and copies the base
    /// ballistic values into raycastfire. If a reload was interrupted, it resumes that reload;
    /// otherwise it plays the ready clip and sound.
    /// </summary>
    void onstart()

    {
        myAudioSource.Stop();
        fireAudioSource.Stop();
        retract = false;

        Animator anim = weaponRoot.GetComponent<Animator>();

        anim.SetBool("twohanded", twohanded);

        raycastfire rfire = rayfirer.GetComponent<raycastfire>();

        // These values are copied once per onstart; fire passes on the spread that aiming sets.
        rfire.inaccuracy = inaccuracy;
        rfire.damage = damage;
        rfire.range = range;
        rfire.force = force;
        rfire.projectilecount = projectilecount;

        GetComponent<Animation>().Stop();

        if (isreloading)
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

            GetComponent<Animation>().Play(readyAnim.name);
            canfire = true;
        }
    }

    /// <summary>
    /// Held-fire input is only accepted while firing is allowed and no reload is running; a release
    /// during a reload is ignored as well.
    /// </summary>
    public void CheckFire(bool Is_FireInput)
    {
        if (canfire && !isreloading)
        {
            Is_Fire = Is_FireInput;
        }
    }

    /// <summary>
    /// Fires only when no legacy clip is playing, so the ready, reload and fire clips all block
    /// shots. Held fire is additionally paced by Is_ReadyShoot. Each successful call uses one round
    /// and emits one particle per muzzle particle system.
    /// </summary>
    public void fire()

    {
        if (!GetComponent<Animation>().isPlaying)
        {
            Is_ReadyShoot = false;

            Invoke("OnShoot", DelayForShoot);

            // shooting animation + audio

            ParticleSystem[] particles = muzzle.GetComponentsInChildren<ParticleSystem>();

            foreach (ParticleSystem ps in particles)

            {
                ps.Emit(1);

            }

            raycastfire ray = rayfirer.GetComponent<raycastfire>();
            // The spread chosen by aim state in Update is pushed right before the ray, so hip and
            // aim spread take effect per shot.
            ray.inaccuracy = inaccuracy;
            ray.SendMessage("fire", SendMessageOptions.DontRequireReceiver);


            fireAudioSource.clip = fireSound;
            // Random pitch between 0.98 and 1.08 so repeated shots do not sound identical.
            fireAudioSource.pitch = 0.98f + UnityEngine.Random.value * 0.1f;
            fireAudioSource.Play();

            GetComponent<Animation>()[fireAnim.name].speed = fireAnimSpeed;
            GetComponent<Animation>().Play(fireAnim.name);

            currentammo--;


            // shell ejection

            StartCoroutine(ejectshell(shellejectdelay));

            // Emptying the magazine stops held fire and tries to reload straight away.
            if (currentammo <= 0)
            {
                Is_Fire = false;
                reload();
            }
        }
    }

    /// <summary>
    /// Starts or resumes the reload clip. waitTime is how far the clip had already progressed; for
    /// example, a 2 s clip at normalized time 0.25 gives waitTime 0.5. The reload flags then last
    /// 1.5 s, and the clip shell reappears after 0.5 s, at the clip's midpoint. For a fresh reload
    /// with frame 0, waitTime is 0.
    /// </summary>
    void reload()

    {

        if (!GetComponent<Animation>().isPlaying && canreload)

        {
            // A reload already under way resumes its sound; its rounds are already in.
            bool resume = isreloading;
            float audiotimer = audioTime;

            float waitTime = GetComponent<Animation>()[reloadAnim.name].length * frame;

            // reload
            StartCoroutine(setreload(GetComponent<Animation>()[reloadAnim.name].length - waitTime));

            // hide clip shell

            StartCoroutine(deactivateShell((GetComponent<Animation>()[reloadAnim.name].length * 0.5f) - waitTime));

            // reload anim and audio

            myAudioSource.clip = reloadSound;
            myAudioSource.loop = false;
            myAudioSource.volume = 1;
            myAudioSource.time = resume ? audiotimer : 0;
            myAudioSource.Play();

            GetComponent<Animation>()[reloadAnim.name].time = waitTime;

            GetComponent<Animation>().Play(reloadAnim.name);

            // A resumed reload must not transfer ammo again.
            if (resume)
                return;

            // ammos

            ammoToReload = Mathf.Clamp(ammoToReload, ammoToReload, ammo);

            ammo -= ammoToReload;

            currentammo += ammoToReload;



        }

    }



    void doRetract()

    {

        retract = true;



    }



    /// <summary>
    /// Leaves the retracted pose and re-runs onstart, which either plays the ready sequence or
    /// resumes a pending reload.
    /// </summary>
    void doNormal()

    {

        retract = false;

        onstart();



    }



    /// <summary>
    /// After the delay, spawns an ejected shell at shellPos and kicks it with a fixed relative
    /// force and spin; the shell prefab needs a Rigidbody.
    /// </summary>
    IEnumerator ejectshell(float waitTime)

    {

        yield return new WaitForSeconds(waitTime);


        GameObject shellInstance = Instantiate(this.shell, shellPos.transform.position, shellPos.transform.rotation);
        shellInstance.GetComponent<Rigidbody>().AddRelativeForce(20, 80, 0);
        shellInstance.GetComponent<Rigidbody>().AddRelativeTorque(35, 45, 0);

    }



    /// <summary>
    /// Hides the clip shell at once and shows it again after waitTime.
    /// </summary>
    IEnumerator deactivateShell(float waitTime)

    {



        clipShell.gameObject.SetActive(false);
        yield return new WaitForSeconds(waitTime);
        clipShell.gameObject.SetActive(true);



    }



    /// <summary>
    /// For waitTime seconds, blocks firing through isreloading and blocks aiming through canaim.
    /// </summary>
    IEnumerator setreload(float waitTime)

    {

        isreloading = true;

        canaim = false;

        yield return new WaitForSeconds(waitTime);

        isreloading = false;

        canaim = true;



    }

    /// <summary>
    /// Called for vital hits: spawns a slow bullet under BulletPosition's parent that travels to
    /// posToMove, then hands the camera to CameraSmoothFollow. Cancelling the pending OnShoot keeps
    /// Is_ReadyShoot false and isBulletMoving true until OnShoot is next called.
    /// </summary>
    public void CreateBullet(Vector3 posToMove)
    {
        if (GameManager._instance.scr_LevelInfo.m_LevelType == LevelInfo.e_LevelType.Safari)
        {
            iTween.Stop(GameManager._instance.scr_LevelInfo.mg_SafariVehicle);
        }
        isBulletMoving = true;

        GameObject Bullet_ = Instantiate(Bullet, BulletPosition.position, Quaternion.identity);
        Bullet_.GetComponent<BulletControl>()._posToMove = posToMove;
        Bullet_.transform.parent = BulletPosition.transform.parent;
        Bullet_.GetComponent<BulletControl>()._BulletHitValue = 25;
        Bullet_.GetComponent<BulletControl>().isMoveBullet = true;
        Bullet_.GetComponent<BulletControl>()._speed = 3f;
        Bullet_.SetActive(true);

        CancelInvoke("OnShoot");

        //Set Camera Position.
        int index = UnityEngine.Random.Range(0, CameraPosition.Length);
        if (index == 0)
        {
            isRightplace = false;
        }
        else
        {
            isRightplace = true;
        }
        CameraSmoothFollow._instance.transform.position = CameraPosition[index].position;
        CameraSmoothFollow._instance.transform.rotation = CameraPosition[index].rotation;
        CameraSmoothFollow._instance.transform.GetComponent<Camera>().fieldOfView = 15;

        obj_BullettoFollow = Bullet_;

        if (CameraSmoothFollow._instance)
        {
            CameraSmoothFollow._instance.SetCameraMovementStatus(true, Bullet_.transform, CameraSmoothFollow.eCameraMode.MoveCamera);
        }

        if (Sound_Manager._instance)
        {
            Sound_Manager._instance.Stop_AllSounds();
            Sound_Manager._instance.Sound_BulletMove.Play();
        }
        // After 0.75 s the bullet is released and accelerated, and the camera switches mode.
        Invoke("SetToMoveCamera", 0.75f);
    }
    /// <summary>
    /// Detaches the bullet from the gun's hierarchy so it flies in world space, raises its speed
    /// from 3 to 60, and switches the follow camera to CP3.
    /// </summary>
    void SetToMoveCamera()
    {
        obj_BullettoFollow.transform.parent = null;
        obj_BullettoFollow.GetComponent<BulletControl>()._speed = 60f;

        if (CameraSmoothFollow._instance)
        {
            CameraSmoothFollow._instance.SetCameraMovementStatus(true, obj_BullettoFollow.transform, CameraSmoothFollow.eCameraMode.CP3);
        }
    }
}
