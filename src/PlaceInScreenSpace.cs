/*
 * Moves the object once at start to the world point under a screen position, set by dividing the
 * screen size by two ratios.
 */
using UnityEngine;

public class PlaceInScreenSpace : MonoBehaviour
{
    Camera cam;

    [Tooltip("Screen width / this value = x position")]
    [SerializeField] float xRatio;
    [Tooltip("Screen width / this value = y position")]
    [SerializeField] float yRatio;
    [Tooltip("Distance from camera")]
    [SerializeField] float zDist;

    void Awake()
    {
        cam = Camera.main;
    }

    void Start()
    {
        // E.g. a 1920x1080 screen with ratios 2 and 4 gives screen point (960, 270) at depth
        // zDist.
        Vector3 placement = new Vector3(Screen.width / xRatio, Screen.height / yRatio, zDist);
        transform.localPosition = cam.ScreenToWorldPoint(placement);
    }

    void Update()
    {

    }
}
