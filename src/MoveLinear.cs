using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Moves the object along x and keeps it on the z = 0 plane.
/// </summary>
public class MoveLinear : MonoBehaviour
{
    // Speed to move along the x-axis
    float speed = -2f;

    // Start is called before the first frame update
    void Start()
    {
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
            // Subtracting a speed of -2 moves +2 units per second on x; z is forced to 0 every
            // step.
            transform.position = new Vector3(transform.position.x - (speed * Time.deltaTime), transform.position.y, 0f);

            yield return waitTime;
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
