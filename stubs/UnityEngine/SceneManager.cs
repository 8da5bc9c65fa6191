// Stand-in for the Unity engine (not Unity's code): scenes are built by name by the builders that
// the host registers; loads and unloads wait for the end of the frame.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public static class SceneManager
    {
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly List<string> loaded = new List<string>();
        static readonly List<(string scene, bool load, LoadSceneMode mode)> queued = new List<(string, bool, LoadSceneMode)>();
        static string active;
        static string building;

        /// <summary>Host side: the loaded scenes, in load order.</summary>
        public static IReadOnlyList<string> LoadedScenes => loaded;

        /// <summary>Host side: what builds the scene's objects, in place of its scene file.</summary>
        public static void Register(string sceneName, Action build) => builders[sceneName] = build;

        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) => queued.Add((sceneName, true, mode));

        public static void UnloadSceneAsync(string sceneName) => queued.Add((sceneName, false, LoadSceneMode.Additive));

        /// <summary>The scene being built, else the active one; null (an asset) while none is loaded.</summary>
        internal static string SceneForNewObjects => building ?? (loaded.Count > 0 ? active : null);

        internal static void RunQueued()
        {
            List<(string scene, bool load, LoadSceneMode mode)> now = queued.ToList();
            queued.Clear();
            foreach ((string scene, bool load, LoadSceneMode mode) in now)
            {
                if (!load)
                {
                    Unload(scene);
                    continue;
                }
                if (mode == LoadSceneMode.Single)
                {
                    loaded.ToList().ForEach(Unload);
                    active = scene;
                }
                loaded.Add(scene);
                Console.WriteLine("Loaded scene " + scene);
                if (!builders.TryGetValue(scene, out Action build))
                {
                    Console.WriteLine("Scene " + scene + " has no builder");
                    continue;
                }
                building = scene;
                try
                {
                    build();
                }
                finally
                {
                    building = null;
                }
            }
        }

        internal static void Reset()
        {
            builders.Clear();
            loaded.Clear();
            queued.Clear();
            active = null;
        }

        static void Unload(string scene)
        {
            if (!loaded.Remove(scene))
            {
                return;
            }
            Engine.objects.Where(go => go.scene == scene).ToList().ForEach(Engine.Remove);
            if (active == scene)
            {
                active = loaded.FirstOrDefault();
            }
            Console.WriteLine("Unloaded scene " + scene);
        }
    }
}
