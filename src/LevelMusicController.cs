using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using System.Linq;

/// <summary>
/// Music object that survives scene loads until the scene with build index indexToDestroy is
/// loaded.
/// </summary>
public class LevelMusicController : MonoBehaviour
{
    // Store scene to delete this object
    [Tooltip("Index of the scene to delete this object")]
    [SerializeField] private int indexToDestroy;
    // Store instance as serialized in order to review it in the inspector and debug things
    [SerializeField] private static LevelMusicController instance;
    public static LevelMusicController Instance { get { return instance; } }
    
    /// <summary>
    /// Keeps one instance across scenes; a later copy, such as one from reloading the scene that
    /// made it, destroys itself so the music isn't doubled.
    /// </summary>
    void Awake()
    {
        // Store this instance once
        if ((instance != null) && (instance != this))
        {
            DestroyThis();
        }
        else
        {
            // Store the instance
            instance = this;
            // Make sure it doesn't get destroyed upon loading the next scene
            DontDestroyOnLoad(gameObject);
        }
    }

    // Subscribe the OnSceneLoaded method to the scene manager
    void OnEnable()
    {
        SceneManager.sceneLoaded += OnSceneLoaded;
    }

    // Invoked when a new scene is loaded, used as a broadcast
    void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        // If the loaded scene is the one assigned, destroy this instance
        if (scene.buildIndex == indexToDestroy)
        {
            // Compares build index, so reordering the build settings changes which scene ends the
            // music.
            DestroyThis();
        }
    }

    // Method to destroy this object
    void DestroyThis()
    {
        Destroy(gameObject);
    }

    // Unsubscribe method from scene manager
    void OnDisable()
    {
        // Unsubscribing keeps a destroyed instance from being called on later scene loads.
        SceneManager.sceneLoaded -= OnSceneLoaded;
    }
}
