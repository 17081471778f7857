/*
 * Static helpers for a tolerance float comparison and for loading a scene by build index or name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Utilities
{
    public static bool Approx(float a, float b, float tolerance)
    {
        // The comparison is strict: Approx(9.95f, 10f, 0.1f) is true.
        return (Mathf.Abs(a-b) < tolerance);
    }

    public static void LoadLevel(int index)
    {
        // A scene that can't be loaded is skipped without error or log.
        if (Application.CanStreamedLevelBeLoaded(index))
        {
            SceneManager.LoadScene(index);
        }
    }

    public static void LoadLevel(string levelName)
    {
        if (Application.CanStreamedLevelBeLoaded(levelName))
        {
            SceneManager.LoadScene(levelName);
        }
    }
}
