/*
 * Drives a physics character that moves only along x from two input sources: the Controls action
 * map and on-screen buttons feeding MoveWithTouch. Update merges them into moveValue and from it
 * sets animator flags, the looping walk sound, particles and the in-air acceleration. FixedUpdate
 * then turns moveValue into horizontal impulses with a speed clamp, or damps the body when idle.
 * Jumps come from the Jump action and need a linecast ground hit. Entering an ExitLevel trigger
 * clears Controllable and starts a coroutine that walks the body to the exit and launches it
 * upward.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    AudioSource audioSource;

    [Tooltip("Sound effect played when you begin to jump")]
    [SerializeField] private AudioClip jumpSound;
    [Tooltip("Sound effect played when finish the level")]
    [SerializeField] private AudioClip victorySound;
    [Tooltip("Sound effect played while running")]
    [SerializeField] private AudioClip walkSound;
    /// <summary>
    /// True while the walk clip loops on the shared AudioSource; the jump, exit and airborne paths
    /// turn the loop off and reset this flag.
    /// </summary>
    private bool walkSoundOn = false;

    private ParticleSystem particles;

    [Tooltip("The object with the animation component (boximon)")]
    [SerializeField] private GameObject boxObject;
    Animator animator;

    Controls controls;

    private bool controllable = true;

    [Tooltip("Determines time taken to get to max velocity")]
    [Range(0, 200)] public float acceleration;
    /// <summary>
    /// Grounded acceleration captured in Start; Update swaps in 20 while airborne and restores this
    /// value on grounded frames with input.
    /// </summary>
    float startAccel;

    [Tooltip("Determines jump height")]
    [Range(0, 20)] public float jumpSpeed;

    Rigidbody rb;

    [Tooltip("Maximum horizontal speed")]
    [Range(5, 20)] public float maxSpeed;
    // Buffer for horizontal movement from Input scripts
    float moveValue;
    // Held value of the on-screen buttons, kept until MoveWithTouch(0)
    float touchValue;

    [Tooltip("The layer to check if grounded against")]
    [SerializeField] private LayerMask ground;
    [Tooltip("Gameobjects that raycasts are drawn to check for the 'ground' layer")]
    [SerializeField] private Transform[] groundCheckTransformList;

    /// <summary>
    /// Cleared by the exit trigger; Update, FixedUpdate and JumpOn check it before acting on input.
    /// </summary>
    public bool Controllable
    { 
        get { return controllable; } 
        set { controllable = value; } 
    }

    /// <summary>
    /// The value sticks until the button releases with 0, and Update uses it only in frames where
    /// the key action reads 0.
    /// </summary>
    public void MoveWithTouch(int moveVal)
    {
        touchValue = moveVal;
    }

    void Awake()
    {
        animator = boxObject.GetComponent<Animator>();
        audioSource = GetComponent<AudioSource>();

        rb = GetComponent<Rigidbody>();

        particles = boxObject.GetComponent<ParticleSystem>();

        // Built here because Unity calls OnEnable right after Awake, and OnEnable calls
        // controls.Enable.
        controls = new Controls();
        controls.Enable();
    }

    void Start()
    {
        // JumpOn does its own ground and control checks, so the action can fire at any time.
        controls.Player.Jump.performed += _ => JumpOn();
        // Physics.gravity is global, so this changes the fall speed of every rigidbody in the
        // scene.
        Physics.gravity = new Vector3(0, -29, 0);

        startAccel = acceleration;

        particles.Stop();
    }

    bool IsGrounded()
    {
        // The loop variable hides the component's transform, hence gameObject.transform; only a
        // collider on the ground layer between body and probe counts as ground.
        foreach(Transform transform in groundCheckTransformList)
        {
            if (Physics.Linecast(gameObject.transform.position, transform.position, ground))
            {
                return true;
            }
        }
        return false;
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "ExitLevel")
        {
            animator.SetBool("ExitLevel", true);

            if (walkSoundOn)
            {
                audioSource.loop = false;
                audioSource.Stop();
                walkSoundOn = false;
            }

            // Since a walk loop was stopped just above, only a still-sounding one-shot such as a
            // jump can suppress the victory clip.
            if (!audioSource.isPlaying && victorySound != null)
            {
                audioSource.PlayOneShot(victorySound, 1);
            }

            Controllable = false;

            // Passed to the coroutine as the numerator that sets how fast the body turns toward
            // the exit's rotation.
            Vector3 initialDist = other.transform.position - gameObject.transform.position;

            StartCoroutine(MoveToExit(other.transform, initialDist));
        }
    }

    IEnumerator MoveToExit(Transform dest, Vector3 initDist)
    {
        Vector3 dir = dest.position - gameObject.transform.position;
        // Negating only y: for a turn about Y alone this is the same angle the other way, used
        // while facing left (scale x -1).
        Quaternion revDest = new Quaternion(dest.rotation.x, -dest.rotation.y, dest.rotation.z, dest.rotation.w);

        float speed = 2f;
        float updateRate = 0.01f;
        YieldInstruction waitTime = new WaitForSeconds(updateRate);

        // After the first pass dir is normalized, so the walk ends once the horizontal offset is
        // under 1% of the remaining distance to the exit.
        while (dir.x > 0.01f || dir.x < -0.01f)
        {
            dir = Vector3.Normalize(dest.position - gameObject.transform.position);
            
            // Each step moves at most 0.02 units; WaitForSeconds resumes on a later frame, so at
            // 60 fps that is about 1.2 units per second.
            Vector3 translate = new Vector3(dir.x * speed * updateRate, 0f, 0f);

            // FixedUpdate only writes 1 or -1 to scale x, so exact comparison picks the facing.
            if (gameObject.transform.localScale.x == 1f)
            {
                // t grows as dir.x shrinks: initDist.x 3 with dir.x 1 gives 0.03, with dir.x 0.1
                // gives 0.3; Quaternion.Lerp clamps t to the 0 to 1 range.
                gameObject.transform.rotation = Quaternion.Lerp(gameObject.transform.rotation, dest.rotation, initDist.x/dir.x  * updateRate);
            }
            else if (gameObject.transform.localScale.x == -1f)
            {
                gameObject.transform.rotation = Quaternion.Lerp(gameObject.transform.rotation, revDest, initDist.x / dir.x * updateRate);
            }

            rb.MovePosition(gameObject.transform.position + translate);

            yield return waitTime;
        }

        animator.SetBool("ExitLevel", false);
        Camera.main.GetComponent<FollowPlayerScript>().MaxCameraHeight = 6.5f;
        // Runs once the loop ends with Controllable still false, so FixedUpdate's idle branch
        // keeps damping x velocity afterwards.
        rb.AddForce(new Vector3(0, 100, 0), ForceMode.Impulse);
    }

    public void JumpOn()
    {
        if (IsGrounded() && Controllable == true) {
            animator.SetTrigger("JumpPressed");

            if (walkSoundOn)
            {
                audioSource.loop = false;
                audioSource.Stop();
                walkSoundOn = false;
            }

            if (!audioSource.isPlaying)
            {
                audioSource.PlayOneShot(jumpSound, 1);
            }

            // An impulse changes velocity by jumpSpeed divided by the rigidbody's mass.
            rb.AddForce(new Vector3(0, jumpSpeed, 0), ForceMode.Impulse);
        }
        
    }

    // Update is called once per frame
    void Update()
    {
        // A held key wins; without one, the held on-screen button's value is used.
        moveValue = controls.Player.Move.ReadValue<float>();
        if (moveValue == 0) moveValue = touchValue;

        if (moveValue != 0 && controllable == true)
        {
            if (IsGrounded())
            {
                animator.SetBool("Moving", true);
                
                if (!walkSoundOn && walkSound != null)
                {
                    audioSource.clip = walkSound;
                    audioSource.loop = true;
                    audioSource.Play();
                    walkSoundOn = true;
                }
            }
            else
            {
                // Clearing the clip and flag means the next grounded frame with input sets the
                // clip again and restarts it.
                if (walkSoundOn)
                {
                    audioSource.loop = false;
                    audioSource.clip = null;
                    walkSoundOn = false;
                }
            }
        }
        else
        {
            if (walkSoundOn)
            {
                audioSource.loop = false;
                audioSource.Stop();
                walkSoundOn = false;
            }

            animator.SetBool("Moving", false);
        }

        if (!IsGrounded())
        {
            animator.SetBool("InAir", true);

            // Air acceleration is a fixed 20 regardless of the inspector value; it is restored
            // only on a grounded frame with input.
            acceleration = 20f;
        }
        else if (IsGrounded() && moveValue != 0)
        {
            animator.SetBool("InAir", false);

            // Particles start while speed is more than 0.1 from maxSpeed: with maxSpeed 10, a
            // speed of 6 starts them, 9.95 does not.
            if (!Utilities.Approx(Mathf.Abs(rb.velocity.x), maxSpeed, 0.1f) && !particles.isPlaying)
            {
                particles.Play();
            }

            acceleration = startAccel;
        }

        if (particles.isPlaying)
        {
            // Reaching top speed doesn't stop them; only leaving the ground or releasing input
            // does.
            if (!IsGrounded() || moveValue == 0)
            {
                particles.Stop();
            }
        }
    }

    private void FixedUpdate()
    {
        if (moveValue != 0 && controllable == true)
        {
            // Any other nonzero value, including fractions, faces right.
            if (moveValue == -1)
            {
                gameObject.transform.localScale = new Vector3(-1, gameObject.transform.localScale.y, gameObject.transform.localScale.z);
            }
            else
            {
                gameObject.transform.localScale = new Vector3(1, gameObject.transform.localScale.y, gameObject.transform.localScale.z);
            }

            // In FixedUpdate Time.deltaTime is the fixed step, so acceleration 100 at 0.02 s adds
            // an impulse of 2 per step.
            rb.AddForce(new Vector3(moveValue * acceleration * Time.deltaTime, 0, 0), ForceMode.Impulse);

            // The clamp also zeroes z velocity, keeping movement in the x-y plane.
            if (rb.velocity.x > maxSpeed)
            {
                rb.velocity = new Vector3(maxSpeed, rb.velocity.y, 0);
            }
            else if (rb.velocity.x < -maxSpeed)
            {
                rb.velocity = new Vector3(-maxSpeed, rb.velocity.y, 0);
            }
        }
        else
        {
            // With no input or no control, x velocity keeps 80% per physics step, 10 then 8 then
            // 6.4, and z is zeroed.
            rb.velocity = new Vector3(rb.velocity.x * 0.8f, rb.velocity.y, 0f);
        }
    }

    private void OnEnable()
    {
        // Pairs with OnDisable so input stops while the component or object is disabled.
        controls.Enable();
    }

    private void OnDisable()
    {
        controls.Disable();
    }
}
