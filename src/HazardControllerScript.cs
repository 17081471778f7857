using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// On player contact, plays effects, hides and freezes the player, then moves it to the level start
/// one second later. Awake needs an object tagged StartLevel in the scene.
/// </summary>
public class HazardControllerScript : MonoBehaviour
{
    // Store player reference for later use
    GameObject player;
    // Store start position for obvious purposes
    Vector3 startPosition;
    // The start scale of the player that will be reassigned
    Vector3 startScale = new Vector3(1, 1, 1);
    // Store the audio source component
    AudioSource m_audioSource;
    // Death sound effect
    [Tooltip("Sound to be played when the player collides with this hazard")]
    [SerializeField] AudioClip deathSFX;
    // Particle to be played
    [Tooltip("Particle to be played when the player collides with this hazard")]
    [SerializeField] GameObject particleObject;

    // Awake will always be called before start
    void Awake()
    {
        // Assign audio source component
        m_audioSource = GetComponent<AudioSource>();
        // Assign the start position by finding it from the start position in the levels
        startPosition = GameObject.FindWithTag("StartLevel").GetComponent<Transform>().position;
    }





    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    // Silghtly different method than learning suite as to allow the grid visual object the SphereController
    // script puts on it to keep existing while the player respawns
    void OnCollisionEnter(Collision collision)
    {
        // Check collision with the player
        if (collision.transform.tag == "Player")
        {
            // Get the first contact point of the collision
            ContactPoint contact = collision.contacts[0];
            // Get the rotation of the collision
            Quaternion rotation = Quaternion.FromToRotation(Vector3.up, contact.normal);
            // Get the point where the collision occurs
            Vector3 position = contact.point;
            // Instantiate the particle with the position and rotation of the collision
            if (particleObject!= null) { Instantiate(particleObject, position, rotation); }
            // Play death sfx for additional persuasion
            if (deathSFX != null) { m_audioSource.PlayOneShot(deathSFX, 1.0f); }
            // Store the player reference
            player = collision.gameObject;
            // Turn off the sphere so the player doesn't stay visible after respawning
            player.transform.GetChild(0).gameObject.SetActive(false);
            // Disable the player from controlling the player temporarily
            player.GetComponent<PlayerController>().Controllable = false;
            // Invoke the SpawnPlayer function after short delay; 
            Invoke("SpawnPlayer", 1);

        }
    }

    // Function to respawn the player after dying
    void SpawnPlayer()
    {
        // Player stays null until the first collision. Each hit schedules its own respawn, so
        // several hits within the second respawn several times. Scale is reset to the (1,1,1) held
        // in startScale.
        if (player != null)
        {
            // Set the player position to the start position
            player.transform.position = startPosition;
            // Set initial player vaklues
            player.transform.localScale = startScale;
            // Activate the visual sphere again
            player.transform.GetChild(0).gameObject.SetActive(true);
            // Enable the player to control the player again
            player.GetComponent<PlayerController>().Controllable = true;
        }
    }
}
