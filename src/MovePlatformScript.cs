using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Moves a Rigidbody platform between pos1 and pos2, pausing half a second at each end.
/// </summary>
public class MovePlatformScript : MonoBehaviour
{
    // Store the target destination
    Transform currentDestination;
    // Store Rigidbody
    Rigidbody m_rigidBody;
    // Speed to move at
    [Tooltip("Speed of the platform")]
    [Range(0f, 20f)]
    public float speed;
    // Store pos1 and pos2 as transform objects to use them as target destinations
    [Tooltip("Position of the top/bottom of the motion of the platform")]
    [SerializeField] Transform pos1;
    [Tooltip("Position of the top/bottom of the motion of the platform")]
    [SerializeField] Transform pos2;
    // Store offset in order to use it to move the transform with the MovePosition function
    Vector3 m_Offset;

    // Property to change destination
    public Transform CurrentDestination 
    {
        get { return currentDestination; }
        set 
        {
            // Only set the destination if it's a not null value
            if (value != null)
            {
                currentDestination = value;
                // Also start the MovePlatform Coroutine again
                StopCoroutine("MovePlatform");
                // Restarting makes a new destination take effect at once instead of after the
                // current leg.
                StartCoroutine("MovePlatform");
            }
            
        }
    }

    // Awake is called before start.
    void Awake()
    {
        // Assign Rigidbody component
        m_rigidBody = GetComponent<Rigidbody>();
    }

    // Function to change the platforms position in a linear way from two set positions
    // Learned after looking at several examples from unity's documentation and unity answers by users
    IEnumerator MovePlatform()
    {
        // Update rate for moving
        float updateRate = 0.01f;
        // Store wait time for update rate
        YieldInstruction waitTime = new WaitForSeconds(updateRate);


        // Each tick moves speed times 0.01, or the rest of the way when that is shorter: speed 10
        // gives 0.1 units per step, and the leg ends within 0.05 of the destination.
        while (Vector3.Distance(transform.position, currentDestination.position) > 0.05f)
        {
            // Store new position as unit vector to make sure speed is the same, no matter how far the new position is
            Vector3 difference = Vector3.Normalize(currentDestination.position - transform.position);
            // Store offset to eventually do a rigidbody.moveposition
            float step = Mathf.Min(speed * updateRate, Vector3.Distance(transform.position, currentDestination.position));
            m_Offset.Set(difference.x * step, difference.y * step, difference.z * step);
            // Change position using rigidbody for better collision detection to keep moving platform at fairly high speed
            m_rigidBody.MovePosition(transform.position + m_Offset);
            // Wait for update rate to apply everything
            yield return waitTime;
        }

        // Once destination position is reached, invoke another coroutine to switch destination
        StartCoroutine("SwitchDestination"); 

        // instead of moving towards starting position after finishing loop, we start another corountine switching
        // the order of the positions. This is still workign based on the example from unity's documentation, the original
        // code snippet can be found at: 
        // https://answers.unity.com/questions/1344903/how-to-make-something-move-back-and-forth-on-the-s.html
    }

    IEnumerator SwitchDestination()
    {
        // With either end unassigned the platform stops once it reaches its destination.
        if (pos1 != null && pos2 != null)
        {
            // If the target destination is repos1, we now set it to pos2
            if (currentDestination.position == pos1.position)
            {
                // Wait before continuing
                yield return new WaitForSeconds(0.5f);
                // Assigning through the property restarts MovePlatform toward the other end.
                CurrentDestination = pos2;
            }
            // If the target destination if pos2, we now set it to pos1
            else if (currentDestination.position == pos2.position)
            {
                // Wait before continuing
                yield return new WaitForSeconds(0.5f);
                CurrentDestination = pos1;
            }
        }
        

        yield return null;
    }

    // Start is called before the first frame update
    void Start()
    {
        // Set the destination to pos1 as the first one
        CurrentDestination = pos1;
    }
    

    // Update is called once per frame
    void Update()
    {
        
    }
}
