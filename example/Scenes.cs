// The engine's part of the start: the scenes of the build list, built in code as Unity would load them
// from the scene files, with their fields set as the inspector sets them.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    // The objects of the scene last loaded, by name, for the host to find them.
    public static readonly Dictionary<string, GameObject> Objects = new Dictionary<string, GameObject>();
    // Assets shared by the scenes.
    public static readonly AudioMixer Mixer = new AudioMixer();
    public static readonly Material Sky = new Material { name = "Sky" };
    // The layer that the player stands on.
    const int Ground = 8;

    static Scenes()
    {
        Mixer.SetFloat("MasterVolume", 0);
        Mixer.SetFloat("MusicVolume", -10);
        Mixer.SetFloat("SFXVolume", -20);
        SceneManager.AddToBuild("MainMenu", MainMenu);
        SceneManager.AddToBuild("Level1", Level1);
        SceneManager.AddToBuild("Level2", Level2);
    }

    public static void Load(int index) => SceneManager.LoadScene(index);

    static AudioClip Clip(string name, float seconds) => AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);

    static GameObject Make(string name, float x, float y, Transform parent = null, string tag = "Untagged")
    {
        var obj = new GameObject(name) { tag = tag };
        obj.transform.parent = parent;
        obj.transform.localPosition = new Vector3(x, y, 0);
        Objects[name] = obj;
        return obj;
    }

    static GameObject Box(GameObject obj, float width, float height, bool trigger = false)
    {
        BoxCollider box = obj.AddComponent<BoxCollider>();
        box.size = new Vector3(width, height, 2);
        box.isTrigger = trigger;
        return obj;
    }

    // Inactive options menu: its mixer, three sliders wired to the volume setters, three texts.
    static GameObject OptionsMenu(Transform parent)
    {
        GameObject menu = Make("OptionsMenu", 0, 0, parent);
        OptionsMenu options = menu.AddComponent<OptionsMenu>().Set("m_audioMixer", Mixer);
        foreach (string part in new[] { "Master", "Music", "SFX" })
        {
            Slider slider = Make(part + "Slider", 0, 0, menu.transform).AddComponent<Slider>();
            options.Set("m_" + part.ToLower() + "Slider", slider).Set("m_" + part.ToLower() + "Text", Make(part + "Text", 0, 0, menu.transform).AddComponent<Text>());
            slider.onValueChanged.AddListener(_ => typeof(OptionsMenu).GetMethod("Set" + part + "Volume").Invoke(options, null));
        }
        menu.SetActive(false);
        return menu;
    }

    static void MainMenu()
    {
        Objects.Clear();
        Make("Camera", 0, 1, tag: "MainCamera").AddComponent<Camera>();
        GameObject menu = Make("Menu", 0, 0);
        menu.AddComponent<AudioSource>();
        menu.AddComponent<MainMenuController>().Set("mouseOverSound", Clip("Hover", 0.1f)).Set("mouseClickSound", Clip("Click", 0.2f))
            .Set("optionsButton", Make("OptionsButton", 0, 0, menu.transform))
            .Set("continueButton", Make("ContinueButton", 0, 0, menu.transform))
            .Set("optionsMenu", OptionsMenu(menu.transform));
        Objects["ContinueButton"].SetActive(false);
        GameObject piece = Make("MenuGeo", 4, 0, tag: "MenuGeo");
        piece.AddComponent<LinearMovementScript>().Set("xSpeed", -2);
        piece.AddComponent<MenuGeoController>().Set("posToSpawn", 0).Set("posToDestroy", -4).Set("length", 8).geo = piece;
        Make("Mover", 0, 3).AddComponent<MoveLinear>();
    }

    // What every level has: ground, start, player, following camera and HUD.
    static GameObject Level()
    {
        Objects.Clear();
        Box(Make("Ground", 10, -0.5f), 60, 1).layer = Ground;
        Make("StartLevel", 0, 0.5f, tag: "StartLevel");
        GameObject player = Make("Player", 0, 0.5f, tag: "Player");
        player.AddComponent<Rigidbody>();
        Box(player, 1, 1);
        player.AddComponent<AudioSource>();
        Make("Sphere", 0, 0, player.transform);
        GameObject boximon = Make("Boximon", 0, 0, player.transform);
        boximon.AddComponent<Animator>();
        boximon.AddComponent<ParticleSystem>();
        Transform[] feet = { Make("FootLeft", -0.4f, -0.6f, player.transform).transform, Make("FootRight", 0.4f, -0.6f, player.transform).transform };
        PlayerController controller = player.AddComponent<PlayerController>().Set("jumpSound", Clip("Jump", 0.3f))
            .Set("walkSound", Clip("Walk", 1)).Set("victorySound", Clip("Victory", 2)).Set("boxObject", boximon).Set("groundCheckTransformList", feet)
            .Set("ground", new LayerMask { value = 1 << Ground });
        controller.acceleration = 100;
        controller.jumpSpeed = 12;
        controller.maxSpeed = 8;
        GameObject camera = Make("Camera", 0, 2.5f, tag: "MainCamera");
        camera.AddComponent<Camera>();
        camera.AddComponent<FollowPlayerScript>().Set("target", player.transform).Set("m_offset", new Vector3(0, 2, -10))
            .Set("maxCameraHeight", 5).Set("minCameraHeight", 1);
        GameObject hud = Make("HUD", 0, 0);
        hud.AddComponent<AudioSource>();
        hud.AddComponent<HUDMenuController>().Set("optionsMenu", OptionsMenu(hud.transform));
        return player;
    }

    static void Level1()
    {
        GameObject player = Level();
        Objects["Camera"].AddComponent<ChangeSkyboxMaterial>().Set("skyMaterial", Sky);
        Make("LevelStart", 0, 0).AddComponent<LevelStartAnimation>().Set("force", 8).Set("player", player);
        Make("Music", 0, 0).AddComponent<LevelMusicController>().Set("indexToDestroy", 0);
        GameObject hint = Box(Make("Hint", 4, 2), 1, 4, true);
        hint.AddComponent<DisableOnCollisionScript>().Set("tutorialText", hint.AddComponent<Text>()).Set("fadeTime", 0.5f);
        Box(Make("Gate", 8, 2), 0.5f, 4).AddComponent<EnableColliderOnExitScript>().Set("delay", 0.5f);
        // The particle prefab waits under an inactive holder, as an asset outside the scene would.
        GameObject prefabs = Make("Prefabs", 0, -50);
        prefabs.SetActive(false);
        Make("DeathParticles", 0, 0, prefabs.transform, "DeathParticles").AddComponent<ParticleSystem>();
        GameObject hazard = Box(Make("Hazard", -6, 0.5f), 1, 1);
        hazard.AddComponent<AudioSource>();
        hazard.AddComponent<HazardControllerScript>().Set("deathSFX", Clip("Death", 0.5f)).Set("particleObject", Objects["DeathParticles"]);
        GameObject platform = Box(Make("Platform", 30, 1), 3, 0.5f);
        platform.layer = Ground;
        platform.AddComponent<Rigidbody>().isKinematic = true;
        platform.AddComponent<MovePlatformScript>().Set("pos1", Make("PlatformTop", 30, 4).transform)
            .Set("pos2", Make("PlatformBottom", 30, 1).transform).speed = 5;
        Box(Make("Exit", 14, 1, tag: "ExitLevel"), 1, 2, true);
        Box(Make("NextLevel", 14, 9), 6, 3).AddComponent<LoadSceneOnCollision>().Set("indexOfLevelToLoad", 2);
        Make("TouchButtons", 0, 0).AddComponent<PlatformDependentSwitch>().Set("platformList",
            new List<RuntimePlatform> { RuntimePlatform.WindowsPlayer, RuntimePlatform.OSXPlayer, RuntimePlatform.LinuxPlayer });
        Make("Marker", 0, 0).AddComponent<PlaceInScreenSpace>().Set("xRatio", 4).Set("yRatio", 2).Set("zDist", 10);
    }

    static void Level2()
    {
        Level();
    }
}
