using UnityEngine;

/// <summary>
/// Camera keeps a fixed offset from the target, with only the height clamped. E.g. target y 25,
/// offset y 3, max 20 gives camera y 20.
/// </summary>
public class FollowPlayerScript : MonoBehaviour
{
    // Store reference to the player object
    [Tooltip("Target for the camera to follow (player)")]
    [SerializeField] Transform target;
    // Store offset, will be changed by player depending on velocity
    [Tooltip("Offset of the camera from the 'target'")]
    [SerializeField] Vector3 m_offset;
    // store the new position
    Vector3 new_pos;
    // store max and min camera height
    [Tooltip("Camera won't follow the player above this value on the y-axis")]
    [SerializeField] float maxCameraHeight;
    [Tooltip("Camera won't follow the player below this value on the y-axis")]
    [SerializeField] float minCameraHeight;

    // Property to set the target reference at runtime
    public Transform Target
    {
        get 
        {
            if (target != null)
            {
                return target;
            }
            else
            {
                return null;
            }
        }
        set
        {
            // If the value is not null, set the target transform reference
            if (value != null)
            {
                // A null value is ignored, so the target can't be cleared through this property.
                target = value;
            }
        }
    }

    // Property to set the max camera height at runtime
    public float MaxCameraHeight
    {
        get { return maxCameraHeight; }
        // Values outside the open range 0 to 21 are dropped silently and the old height is kept.
        set
        {
            // if the value is a positive value within the game's range, set the data member
            if (value > 0 && value < 21)
            {
                maxCameraHeight = value;
            }
        }
    }

    // Property to set the min camera height at runtime
    public float MinCameraHeight
    {
        get { return minCameraHeight; }
        // Values outside the open range -6 to 11 are dropped silently and the old height is kept.
        set
        {
            // if the value is a positive value within the game's range, set the data member
            if (value > -6 && value < 11)
            {
                minCameraHeight = value;
            }
        }
    }

    void Awake()
    {
        
    }

    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // if there's a reference the target transform...
        if (target != null)
        {
            // ...set a new position for the camera based on the offset and clamping within a range on the y-axis
            new_pos.Set(target.position.x + m_offset.x, Mathf.Clamp(target.position.y + m_offset.y, 
                minCameraHeight, maxCameraHeight), target.position.z + m_offset.z);
            // ...move the transform to the new position
            transform.position = new_pos;
        }
    }
}
