// A stand-in for the Unity engine: scenes, built by builders the host registers.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    public struct Scene
    {
        internal string name;

        /// <summary>True only while the scene is loaded.</summary>
        public bool IsValid() => name != null && SceneManager.loaded.Contains(name);
    }

    public static class SceneManager
    {
        static readonly Dictionary<string, Action> Builders = new Dictionary<string, Action>();
        internal static readonly List<string> loaded = new List<string>();
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static string building;

        /// <summary>The host's call: the builder makes the scene's objects, as Unity loads a scene file.</summary>
        public static void Register(string name, Action builder) => Builders[name] = builder;

        /// <summary>Single unloads the loaded scenes first. Awake runs once the whole scene is built.</summary>
        public static void LoadScene(string name, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Single)
            {
                foreach (string scene in loaded.ToArray())
                    Unload(scene);
            }
            loaded.Add(name);
            building = name;
            Builders[name]();
            building = null;
            foreach (GameObject root in roots.ToArray())
            {
                if (root.scene == name)
                    root.Wake();
            }
        }

        public static Scene GetSceneByName(string name) => new Scene { name = name };

        /// <summary>Takes the scene's objects out at once.</summary>
        public static AsyncOperation UnloadSceneAsync(Scene scene)
        {
            Unload(scene.name);
            return new AsyncOperation();
        }

        static void Unload(string name)
        {
            loaded.Remove(name);
            foreach (GameObject root in roots.ToArray())
            {
                if (root.scene == name)
                    Object.Destroy(root);
            }
        }
    }
}
