// Stand-in for the Unity engine: scenes. The program registers how each scene is built, as the
// build settings list the scenes in a player.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }

        public GameObject[] GetRootGameObjects() => Engine.Roots.ConvertAll(t => t.gameObject).ToArray();
    }

    public static class SceneManager
    {
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static string pending;
        static Scene active;

        /// <summary>Stand-in only: names a scene and the code that builds its objects.</summary>
        public static void AddScene(string sceneName, Action build) => scenes[sceneName] = build;

        public static Scene GetActiveScene() => active;

        /// <summary>The current scene is replaced at the end of the frame.</summary>
        public static void LoadScene(string sceneName)
        {
            if (scenes.ContainsKey(sceneName)) pending = sceneName;
            else Debug.LogError($"Scene '{sceneName}' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
        }

        internal static void LoadPending()
        {
            if (pending is null) return;
            active = new Scene { name = pending };
            pending = null;
            Engine.Unload();
            Engine.Loading = true;
            try { scenes[active.name](); }
            finally { Engine.Loading = false; }
            foreach (var root in Engine.Roots.ToArray())
                if (root.gameObject.activeSelf) Engine.Activate(root.gameObject);
        }
    }
}
