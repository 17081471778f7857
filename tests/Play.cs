// What every test shares: a fresh start on the main menu with no keys held and no save, and ways to drive the frames.
using System;
using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play
{
    protected Play()
    {
        foreach (string key in new[] { "a", "d", "space", "leftArrow", "rightArrow" }) Keyboard.current.Release(key);
        PlayerPrefs.DeleteKey("CurrentLevel");
        // A frame on the main menu ends what the last test left, such as its level music.
        Scenes.Load(0);
        Engine.Run(Time.deltaTime);
    }

    protected static GameObject O(string name) => Scenes.Objects[name];

    protected static GameObject Player => O("Player");

    protected static T Of<T>(string name) => O(name).GetComponent<T>();

    // Runs frames until done holds or the seconds pass; gives the time taken.
    protected static float RunUntil(Func<bool> done, float seconds = 10)
    {
        float time = 0;
        for (; time < seconds && !done(); time += Time.deltaTime) Engine.Run(Time.deltaTime);
        return time;
    }

    protected static void Hold(string key, float seconds)
    {
        Keyboard.current.Press(key);
        Engine.Run(seconds);
        Keyboard.current.Release(key);
    }

    // Level1 loaded, with the player landed after the level-start launch.
    protected static GameObject Level1()
    {
        Scenes.Load(1);
        Engine.Run(1.5f);
        return Player;
    }
}
