// The start: loads the build list's scenes on the engine stand-in and plays one short scripted
// session, as a person at the keys and the menu buttons would, printing what happens.
using System;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;

public static class Program
{
    static GameObject Player => GameObject.FindWithTag("Player");

    // Holds a key until the condition holds, for at most the given seconds.
    static void Hold(string key, Func<bool> until, float seconds = 10)
    {
        Keyboard.current.Press(key);
        for (float t = 0; t < seconds && !until(); t += Time.deltaTime) Engine.Run(Time.deltaTime);
        Keyboard.current.Release(key);
    }

    public static void Main()
    {
        Application.quitting += () => Console.WriteLine("Quit: the game closes");
        Scenes.Load(0);
        Console.WriteLine($"Main menu: continue shown: {Scenes.Objects["ContinueButton"].activeSelf}");
        Scenes.Objects["Menu"].GetComponent<MainMenuController>().LoadScene(1);
        Console.WriteLine($"New game: {SceneManager.GetActiveScene().name} loaded");
        Engine.Run(1.5f);
        Console.WriteLine($"Player landed after the level-start launch at {Player.transform.position}");
        Hold("d", () => false, 0.5f);
        Console.WriteLine($"Ran right to {Player.transform.position}, speed {Player.GetComponent<Rigidbody>().velocity.x:0.0}");
        Engine.Run(0.5f);
        Keyboard.current.Press("space");
        Engine.Run(0.2f);
        Keyboard.current.Release("space");
        Console.WriteLine($"Jumped: {Player.transform.position}");
        Engine.Run(1);
        PlayerController controller = Player.GetComponent<PlayerController>();
        Hold("a", () => !controller.Controllable);
        Console.WriteLine($"Died on the hazard at {Player.transform.position}; sphere shown: {Player.transform.GetChild(0).gameObject.activeSelf}");
        Engine.Run(1);
        Console.WriteLine($"Respawned at the start: {Player.transform.position}; control back: {controller.Controllable}");
        Hold("d", () => !controller.Controllable);
        Console.WriteLine($"Walked into the exit at {Player.transform.position}");
        for (int i = 0; i < 500 && SceneManager.GetActiveScene().buildIndex != 2; i++) Engine.Run(Time.deltaTime);
        Console.WriteLine($"Launched into {SceneManager.GetActiveScene().name}; CurrentLevel saved: {PlayerPrefs.GetInt("CurrentLevel")}");
        Engine.Run(1);
        Scenes.Objects["HUD"].GetComponent<HUDMenuController>().LoadScene(0);
        Engine.Run(0.1f);
        Console.WriteLine($"Back to the main menu: continue shown: {Scenes.Objects["ContinueButton"].activeSelf}");
        Scenes.Objects["Menu"].GetComponent<MainMenuController>().QuitGame();
    }
}
