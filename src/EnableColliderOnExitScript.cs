using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Starts as a pass-through trigger and turns solid a short while after the player leaves, so the
/// player cannot come back through it. Needs a BoxCollider on the same object.
/// </summary>
public class EnableColliderOnExitScript : MonoBehaviour
{
    // Stroe box collider
    private BoxCollider m_boxCollider;
    // Store the time delay
    [Tooltip("Time delay to wait to turn on the box collider")]
    [SerializeField] float delay;

    // Awake will always be called before start
    void Awake()
    {
        // Assign box collider on wake up
        m_boxCollider = GetComponent<BoxCollider>();
        // turn box collider to trigger
        m_boxCollider.isTrigger = true;
    }

    // check if player exit collider
    void OnTriggerExit(Collider collision)
    {
        // if it is the player, start turning on box collider
        if (collision.transform.tag == "Player")
        {
            // Every exit starts another wait; repeated exits just set isTrigger to false again.
            StartCoroutine("TurnOnCollider");
        }
    }

    IEnumerator TurnOnCollider()
    {
        // wait for the delay
        yield return new WaitForSeconds(delay);
        // change box collider's attribute to obstruction
        if (m_boxCollider != null)
        {
            // A collider destroyed during the wait compares equal to null in Unity, so this guards
            // the late access.
            m_boxCollider.isTrigger = false;
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
