using UnityEngine;

/// <summary>
/// Scrolling menu piece that spawns one copy a length ahead once it reaches posToSpawn and removes
/// itself at posToDestroy.
/// </summary>
public class MenuGeoController : MonoBehaviour
{
    // position at which to instantiate another menu boombox
    [Tooltip("The position to instantiate the geo on the x-axis")]
    [SerializeField] float posToSpawn;
    // position at which to destory this 
    [Tooltip("The position to destroy the geo on the x-axis")]
    [SerializeField] float posToDestroy;
    // Store menu boombox prefab
    [Tooltip("The geo to spawn")]
    public GameObject geo;
    // Store length of the prefab to set the position to spawn the new geo
    [Tooltip("The x-axis length of the prefab")]
    [SerializeField] float length;
    // Store vector with the x length of the prefab
    Vector3 geoLengthVector;
    // Flag variable to make sure the geo hsa already spawned
    bool spawned = false; 

    // Start is called before the first frame update
    void Start()
    {
        // Initialize geo length vector
        geoLengthVector.Set(length, 0, 0);
    }

    // Update is called once per frame
    void Update()
    {
        // Check to see if this game object has reached position to spawn new boombox
        if (Utilities.Approx(transform.position.x, posToSpawn, 0.05f) && spawned == false)
        {
            // Instantiate the prefab on the cirrect position and get its LinearMovemetScript component and set its speed
            Object.Instantiate(geo, transform.position + geoLengthVector, transform.rotation).GetComponent<LinearMovementScript>().
                XSpeed = GetComponent<LinearMovementScript>().XSpeed;
            // The 0.05 tolerance can match on several frames; the flag limits this piece to one
            // spawned copy.
            spawned = true;
        }

        // Check to see if the position to destroy has been reached
        if (Utilities.Approx(transform.position.x, posToDestroy, 0.1f))
        {
            // Destroy this instance
            Destroy(gameObject);
        }
    }
}
