using UnityEngine;

/// <summary>
/// Launches the player upward once when the level starts.
/// </summary>
public class LevelStartAnimation : MonoBehaviour
{
    // Store the force to be used to shoot the player upwards
    [Tooltip("Force to be applied")]
    [SerializeField] float force;
    // Store a reference to the player's game object to shoot them
    [Tooltip("Reference to the player object")]
    [SerializeField] GameObject player;

    // Shoot player function
    void ShootPlayer()
    {
        // Check for rigidbody reference first
        if (player.GetComponent<Rigidbody>() != null)
        {
            // Use add force with Impulse force mode
            player.GetComponent<Rigidbody>().AddForce(new Vector3(0, force, 0), ForceMode.Impulse);
        }
        
    }

    // Start is called before the first frame update
    void Start()
    {
        // A single impulse: the velocity change is force divided by mass, e.g. force 10 on mass 2
        // gives 5 units per second upward.
        ShootPlayer();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
