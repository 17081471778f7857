using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Keeps a reference to the tagged player and freezes its control while the options menu is open.
/// </summary>
public class HUDMenuController : MenuController
{
    // Store reference to player game object
    GameObject player;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Always check for player
        if (player == null)
        {
            // Searches by tag every frame until a player is found; once found the reference is
            // kept.
            player = LookForPlayer();
            // if the options menu is open, make sure player doesn't move while options menu is open
            if (optionsMenu.activeSelf && player != null)
            {
                // A player found while the menu is already open is frozen at once, matching what
                // opening the menu does.
                player.GetComponent<PlayerController>().Controllable = false;
            }
        }
        
    }

    // Function to look for player (for immediate reference after player dies)
    GameObject LookForPlayer()
    {
        // Initialize player object to returnn
        GameObject playerToReturn = GameObject.FindWithTag("Player");
        // If there's no player, we return a null reference
        if (playerToReturn == null)
        {
            return null;
        }
        // If there is a player...
        else
        {
            // ...we return the player's game object
            return playerToReturn;
        }
    }

    // This is a version of Options Menu Open that closes it if its already open, and opens 
    // it if it's closed, to be used for the HUD's OptionsMenu
    public void OptionsMenuOpenClose()
    {
        // Only invoke the functions if the options menu is assigned (it's often forgotten)
        if (optionsMenu != null)
        {
            // close the menu if it is already open
            if (optionsMenu.activeSelf)
            {
                // If there's a player reference...
                if (player != null)
                {
                    // ...reallow the player to control the player
                    player.GetComponent<PlayerController>().Controllable = true;
                }
                
                // ...close the options menu
                optionsMenu.SetActive(false);
            }
            // Open the menu if it is already closed
            else
            {
                // If there's a player reference...
                if (player != null)
                {
                    // ...disallow the player from controlling the rocket while navigating through option's menu
                    player.GetComponent<PlayerController>().Controllable = false;
                }
                // ...then open the options menu
                optionsMenu.SetActive(true);
            }
        }
    }
}
