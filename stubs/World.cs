// Stand-in for the rest of the Unity engine's API that the game's scripts use (UnityEngine): audio,
// animation, particles, camera, render settings, saved preferences, the application, the log and the
// inspector attributes. Sound, animation and drawing keep only their state; nothing is heard or drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class SerializeField : Attribute
    {
    }

    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip) { }
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    // A bit for each layer that it selects.
    public struct LayerMask
    {
        public int value { get; set; }

        public static implicit operator int(LayerMask mask) => mask.value;
    }

    public enum RuntimePlatform { OSXPlayer, WindowsPlayer, LinuxPlayer, Android }

    public static class Debug
    {
        /// <summary>
        /// Writes the message straight to the standard console here; Unity sends it to its own log
        /// and console window.
        /// </summary>
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1920 by 1080 in this stub, unlike Unity, where width and height give the
        /// current screen or window size in pixels.
        /// </summary>
        public static int width => 1920;
        public static int height => 1080;
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = (float)lengthSamples / frequency };
    }

    // isPlaying holds while a looping clip plays, or until a clip's length has passed.
    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool loop;
        bool playing;
        double clipEnd, oneShotEnd;

        public bool isPlaying => playing && clip != null && (loop || Engine.time < clipEnd) || Engine.time < oneShotEnd;

        public void Play()
        {
            playing = true;
            clipEnd = Engine.time + (clip?.length ?? 0);
        }

        public void Stop()
        {
            playing = false;
            oneShotEnd = 0;
        }

        public void PlayOneShot(AudioClip clip, float volumeScale) => oneShotEnd = Math.Max(oneShotEnd, Engine.time + clip.length);
    }

    public class Animator : Component
    {
        readonly Dictionary<string, bool> parameters = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) => parameters[name] = value;

        public void SetTrigger(string name) => parameters[name] = true;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;

        public void Stop() => isPlaying = false;
    }

    // A perspective camera of 60 degrees looking along +z from its position.
    public class Camera : Component
    {
        public static Camera main => Engine.objects.Where(g => g.tag == "MainCamera" && g.activeInHierarchy)
            .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float halfHeight = position.z * (float)Math.Tan(Math.PI / 6), halfWidth = halfHeight * Screen.width / Screen.height;
            return transform.position + new Vector3((position.x / Screen.width * 2 - 1) * halfWidth,
                (position.y / Screen.height * 2 - 1) * halfHeight, position.z);
        }
    }

    public class Material : Object
    {
    }

    public static class RenderSettings
    {
        public static Material skybox;
    }

    // Kept in memory for the run.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();

        public static bool HasKey(string key) => values.ContainsKey(key);

        public static int GetInt(string key) => values.TryGetValue(key, out int value) ? value : 0;

        public static void SetInt(string key, int value) => values[key] = value;

        public static void DeleteKey(string key) => values.Remove(key);
    }

    public static class Application
    {
        public static event Action quitting;

        public static RuntimePlatform platform => OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer
            : OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;

        /// <summary>
        /// Here Quit only raises quitting and the process keeps running, unlike a built Unity
        /// player, which raises quitting and then closes.
        /// </summary>
        public static void Quit() => quitting?.Invoke();

        public static bool CanStreamedLevelBeLoaded(int levelIndex) => levelIndex >= 0 && levelIndex < SceneManager.build.Count;

        public static bool CanStreamedLevelBeLoaded(string levelName) => SceneManager.IndexOf(levelName) >= 0;
    }
}
