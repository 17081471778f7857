using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fades a tutorial hint out when the player enters this trigger; nothing here fades it back in, so
/// it stays hidden for the rest of the scene.
/// </summary>
public class DisableOnCollisionScript : MonoBehaviour
{
    // Store tutorial text
    [Tooltip("Reference to the text to be disabled")]
    [SerializeField] Text tutorialText;
    // trnasition time of fading out
    [Tooltip("Duration to fade out")]
    [SerializeField] float fadeTime;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    //check for player collision (we only need triggr enter, no exit)
    void OnTriggerEnter(Collider collision)
    {
        // if it is the player, fade out the text
        if (collision.transform.tag == "Player")
        {
            // The final true makes the fade ignore Time.timeScale, so it still runs while the game
            // is paused.
            tutorialText.CrossFadeAlpha(0.0f, fadeTime, true);
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
