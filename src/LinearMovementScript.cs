using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Moves the object at a constant velocity per axis with no end point.
/// </summary>
public class LinearMovementScript : MonoBehaviour
{
    // Store speed fields for public and private use
    [SerializeField] private float xSpeed;
    [SerializeField] private float ySpeed;
    [SerializeField] private float zSpeed;
    // Encapsulate x speed to be able to change it in MenuGeoController
    public float XSpeed
    {
        get { return xSpeed; }
        set { xSpeed = value; }
    }

    // Start is called before the first frame update
    void Start()
    {
        // The coroutine stops only when the object is disabled or destroyed.
        StartCoroutine("MoveGeometry");
    }

    IEnumerator MoveGeometry()
    {
        // Update rate for moving
        float updateRate = 0.01f;
        // Store wait time for update rate
        YieldInstruction waitTime = new WaitForSeconds(updateRate);

        while (true)
        {
            // Each step moves speed times the frame's deltaTime. The wait resumes on the first
            // frame after 0.01 s, so below 100 fps a step runs every frame and distance per second
            // matches the speed.
            transform.position = new Vector3(transform.position.x + (xSpeed * Time.deltaTime), transform.position.y + (ySpeed * Time.deltaTime), transform.position.z + (zSpeed * Time.deltaTime));

            yield return waitTime;
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
