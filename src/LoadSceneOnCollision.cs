using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadSceneOnCollision : MonoBehaviour
{
    // store the level index to load
    [Tooltip("Index of level to load")]
    [SerializeField] int indexOfLevelToLoad;

    /// <summary>
    /// Entering the next level also records it as the resume point for the main menu.
    /// </summary>
    void OnCollisionEnter(Collision collision)
    {
        // if the player's collider collides with this object, load level specified
        if (collision.transform.tag == "Player")
        {
            // The index is saved even though the load is requested first; the key holds the level
            // being entered.
            Utilities.LoadLevel(indexOfLevelToLoad);

            // store the level index at this point in order to continue if player wants to later
            PlayerPrefs.SetInt("CurrentLevel", indexOfLevelToLoad);
            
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
