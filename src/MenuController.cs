using UnityEngine;
using UnityEngine.SceneManagement;

// This class provides a basic function set that should be used as a base class for all of the specific
// MenuControllers
public class MenuController : MonoBehaviour
{
    // Store the audio source for sound effects at any given time
    AudioSource audioSource;
    // Sounds to be played based on what the player does
    [SerializeField] protected AudioClip mouseOverSound;
    [SerializeField] protected AudioClip mouseClickSound;
    // Store options menu
    [SerializeField] protected GameObject optionsMenu;

    // Awake is called before start. All initialization should be done here
    void Awake()
    {
        // store this game object's audio source component to be able to play sounds
        audioSource = GetComponent<AudioSource>();
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    
    // Make a virtual function in case someone wants to make special behavior for a specific subclass
    
    // Opens the Options Menu
    public virtual void OptionsMenuOpen()
    {
        // only invoke if the options menu is assigned
        if (optionsMenu != null)
        {
            // only play the activation if it's not already active
            if (optionsMenu.activeSelf == false)
            {
                // Guarded so repeated calls don't reactivate an already open menu.
                optionsMenu.SetActive(true);
            }
        }

        
    }

    // Closes the Options Menu
    public virtual void OptionsMenuClose()
    {
        // only invoke if the options menu is assigned
        if (optionsMenu != null)
        {
            // only play the deactivation is it's active
            if (optionsMenu.activeSelf == true)
            {
                // Guarded so repeated calls don't deactivate an already closed menu.
                optionsMenu.SetActive(false);
            }
        }
        
    }

    // Quits the game
    public void QuitGame()
    {
        // main menu relies on the existence of the CurrentLevel playerprefs key to resume the game, if the player quites,
        // this key should be deleted because it's not guaranteed to be up to date, especially if they start a new game
        // after loading a previous session
        PlayerPrefs.DeleteKey("CurrentLevel");
        
        // Quit the game
        Application.Quit();
    }
    
    // Play audio for different things the player does
    
    public virtual void PlayMouseOverSound()
    {
        // only atempt to play the sound if it's there (often forgotten)
        if (mouseOverSound != null)
        {
            // audioSource is taken from this object in Awake, so an AudioSource must sit on the
            // same object.
            audioSource.PlayOneShot(mouseOverSound, 1.0f);
        }
        
    }
    
    public virtual void PlayMouseClickSound()
    {
        // only atempt to play the sound if it's there (often forgotten)
        if (mouseClickSound != null)
        {
            // Same AudioSource as the hover sound; PlayOneShot lets both overlap.
            audioSource.PlayOneShot(mouseClickSound, 1.0f);
        }
        
    }
    
    // Loads a level with the given index
    public virtual void LoadScene(int index)
    {
        // pass the index to the Utilities class
        Utilities.LoadLevel(index);
    }
}
