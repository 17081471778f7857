using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The continue button is shown only when a saved level above 1 exists, so no resume point is
/// offered for the first level.
/// </summary>
public class MainMenuController : MenuController
{
    // Store the options button to disable that button when options menu is open
    [Tooltip("The options button GUI object")]
    [SerializeField] GameObject optionsButton;
    // Store the continue/load button to reenable it if playerprefs key exists
    [Tooltip("The continue button GUI object")]
    [SerializeField] GameObject continueButton;

    // Start is called before the first frame update
    void Start()
    {
        // check if the playerprefs key for the current level exists
        if (PlayerPrefs.HasKey("CurrentLevel"))
        {
            // Check to see if this level is not the initial level
            if (PlayerPrefs.GetInt("CurrentLevel") > 1)
            {
                // turn on the continue gui button
                continueButton.SetActive(true);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }



    // Turn back on optionsButtonGUI
    public void OptionsButtonGUIOn()
    {
        // Called by the menu UI to show the button again once the options menu closes.
        optionsButton.SetActive(true);
    }

    // Turn off options button gui
    public void OptionsButtonGUIOff()
    {
        optionsButton.SetActive(false);
    }



    // Stores what level the player is in so they can continue where they left off
    public void LoadContinue()
    {
        // Check if playerprefs key exists
        if (PlayerPrefs.HasKey("CurrentLevel"))
        {
            // Load the level at the playerprefs key index
            Utilities.LoadLevel(PlayerPrefs.GetInt("CurrentLevel"));
        }     
    }
}
