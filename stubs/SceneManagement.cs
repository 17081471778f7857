// Stand-in for Unity's scene manager (UnityEngine.SceneManagement). The build list holds code that
// builds each scene, as the engine would load it from a scene file (host side: AddToBuild).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single }

    public struct Scene
    {
        public int buildIndex { get; internal set; }
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        internal static readonly List<(string name, Action build)> build = new List<(string, Action)>();
        internal static int? pending;
        static Scene active;

        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static void AddToBuild(string name, Action buildScene) => build.Add((name, buildScene));

        public static Scene GetActiveScene() => active;

        internal static int IndexOf(string name) => build.FindIndex(s => s.name == name);

        public static void LoadScene(string sceneName) => LoadScene(IndexOf(sceneName));

        // At the end of the current frame, or at once when no frame runs.
        public static void LoadScene(int sceneBuildIndex)
        {
            pending = sceneBuildIndex;
            if (!Engine.running) Load();
        }

        internal static void Load()
        {
            int index = pending.Value;
            pending = null;
            (string name, Action buildScene) = build[index];
            active = new Scene { buildIndex = index, name = name };
            foreach (GameObject obj in Engine.objects.Where(g => g.transform.parent is null && !g.kept).ToList()) Engine.Kill(obj);
            int first = Engine.objects.Count;
            Engine.loading = true;
            buildScene();
            Engine.loading = false;
            foreach (GameObject obj in Engine.objects.Skip(first).Where(g => g.transform.parent is null).ToList()) obj.Wake();
            sceneLoaded?.Invoke(active, LoadSceneMode.Single);
        }
    }
}
