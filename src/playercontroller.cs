/*
 * Moves a CharacterController across the ground relative to the camera's yaw, applies jumping and
 * gravity on its vertical axis, and drives an Animator on weaponRoot along with randomized
 * footstep audio. Each FixedUpdate builds level forward and right vectors from a yaw-only helper
 * transform and reads raw input axes. It then runs the input-driven branch when isenabled is set,
 * or, with mb_AutoMove, ramps a walk speed for animation and footsteps. moveDirection persists
 * between steps, so vertical speed accumulates across frames.
 */
using UnityEngine;

public class playercontroller : MonoBehaviour
{
    public float jumpHeight = 2f;


    public Transform mycamera;
    private Transform reference;
    private float stepinterval;
    public AudioClip[] footSounds;

    private float moveAmount;
    private Vector3 right;
    public Transform weaponRoot;
    private float movespeed;

    public float jumpinterval = 1.5f;
    public bool running = false;

    private float nextjump = 1.2f;
    public float hitpoints = 100f;
    public AudioSource myAudioSource;

    public bool mb_AutoMove;

    private float nextstep = 1f;
    public float gravity = 20f;
	public float rotatespeed = 4f;

	public float speed = 4f;
    public float runspeed = 8f;
	private Vector3 forward = Vector3.forward; // camera's forward vector

	private Animator animator;
    public float dampTime = 2f;

    public float smoothSpeed = 2f;

    private Vector3 moveDirection = Vector3.zero;


    public bool canrun = true;

    public bool isenabled = true;

    private float _walkspeed = 6f;

	void Awake()
	{
		// Helper transform created once; FixedUpdate writes only the camera's yaw into it, so its
		// forward vector stays level.
		reference = new GameObject().transform;
	}


    void FixedUpdate()
    {
	    reference.eulerAngles = new Vector3(0, mycamera.eulerAngles.y, 0); // forward of reference = camera forward (but tilt is removed)
	    forward = reference.forward;
	    // For forward (0,0,1) this gives right (1,0,0); for forward (1,0,0) it gives (0,0,-1).
	    right = new Vector3(forward.z, 0, -forward.x); // cross product of forward with Vector3.right

	    // get the left/right and forward/back input data
	    var horizontal = Input.GetAxisRaw("Horizontal");
	    var vertical = Input.GetAxisRaw("Vertical");

        animator = weaponRoot.GetComponent<Animator>();        
        Vector3 leftRight = horizontal * right;

		Vector3 forwardBack = vertical * forward;
		var thisCharacterController = GetComponent<CharacterController>();

		//dead
        if (hitpoints <= 0)        
            Destroy(this.gameObject);
        

        // stateMachine
        if (isenabled)
        {
            thisCharacterController.enabled = true;            

            Vector3 walkingvelocity = thisCharacterController.velocity;

            Vector3 walkingvelocityXZMag = new Vector3(walkingvelocity.x, 0f, walkingvelocity.z);

            float Magnitude = walkingvelocityXZMag.magnitude;
            animator.SetBool("grounded", thisCharacterController.isGrounded);            
            // Seconds between footsteps shrink as speed rises: at 6 units per second, steps come
            // every 0.5 s. The value is only used when Magnitude is at least 0.5.
            stepinterval =  3.0f / Magnitude;
            animator.SetFloat("speed", Magnitude, dampTime, 0.2f);
            Vector3 speedVector = leftRight + forwardBack;

            if (thisCharacterController.isGrounded)
            {                            
               // nextjump acts as a cooldown. Airborne frames keep pushing it forward, so a new
               // jump opens only jumpinterval seconds after landing.
               if (Input.GetButton("Jump") && (Time.time > nextjump))
                {
                    nextjump = Time.time + jumpinterval;
                    // jumpHeight serves as an initial upward speed, which the airborne branch then
                    // reduces by gravity every step.
                    moveDirection.y = jumpHeight;
                    animator.SetBool("jump", true);
                }
	            else // Otherwise the animator.jump is not assigned false
	            {
	                animator.SetBool("jump", false);
	            }
               
                
	            if (Magnitude >= 0.5f  && !myAudioSource.isPlaying  && Time.time > nextstep)
                {
                    nextstep = Time.time + stepinterval;
                    myAudioSource.clip = footSounds[Random.Range(0, footSounds.Length)];
                    // Pitch lands between 0.98 and 1.08, so repeated clips sound slightly
                    // different.
                    myAudioSource.pitch = 0.98f + 0.1f * Random.value;
                    myAudioSource.Play();
                }
            }
            else
            {
	            moveDirection.y -= gravity * Time.deltaTime;
                nextjump = Time.time + jumpinterval;
            }

            speedVector *= speed;
            running = false;
            // Only x and z are overwritten, so the vertical speed from jumping and gravity carries
            // over to the next step.
            moveDirection.z = speedVector.z;
            moveDirection.x = speedVector.x;

            if(thisCharacterController.enabled)
                thisCharacterController.Move(moveDirection * Time.deltaTime);
        }

        if (mb_AutoMove)
        {
            thisCharacterController.enabled = true;

            // Starting from 6, the walk speed climbs 4.5 per second and stops once it reaches 8 or
            // more, about 0.44 s later. This branch feeds animation and footsteps but never calls
            // Move.
            if (_walkspeed < 8)
            {
                _walkspeed += 4.5f * Time.deltaTime;
            }

            animator.SetFloat("speed", _walkspeed, dampTime, 0.2f);
            if (_walkspeed >= 0.5f && !myAudioSource.isPlaying && Time.time > nextstep)
            {
                stepinterval = 3.0f / _walkspeed;
                nextstep = Time.time + stepinterval;
                myAudioSource.clip = footSounds[Random.Range(0, footSounds.Length)];
                myAudioSource.pitch = 0.98f + 0.1f * Random.value;
                myAudioSource.Play();
            }
        }
        else if (!isenabled)
            thisCharacterController.enabled = false; 

    }



    void Damage(float damage)
    {
        // FixedUpdate destroys the object once hitpoints reach zero or below.
        hitpoints -= damage;
    }

    

}
