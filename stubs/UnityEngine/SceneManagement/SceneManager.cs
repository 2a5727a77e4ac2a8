/* Stand-in for UnityEngine.SceneManagement.SceneManager and LoadSceneMode (engine): scenes built by registered builders; scenes own their root objects. */
using System;
using System.Collections.Generic;
using Reflex.Core;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        private static readonly Dictionary<string, Action<Scene>> s_builders = new Dictionary<string, Action<Scene>>();
        private static readonly List<SceneData> s_loaded = new List<SceneData>();
        private static readonly Stack<SceneData> s_building = new Stack<SceneData>();
        private static SceneData s_active;
        private static SceneData s_dontDestroy;

        internal static SceneData DontDestroyScene => s_dontDestroy ??= new SceneData("DontDestroyOnLoad", false);

        public static void RegisterScene(string path, Action<Scene> build) => s_builders[path] = build;

        public static bool HasScene(string path) => s_builders.ContainsKey(path);

        public static Scene LoadScene(string path, LoadSceneMode mode)
        {
            if (!s_builders.TryGetValue(path, out var build))
            {
                throw new ArgumentException($"Scene '{path}' is not registered.");
            }
            if (mode == LoadSceneMode.Single)
            {
                foreach (var loaded in s_loaded.ToArray())
                {
                    Unload(loaded);
                }
                s_loaded.Clear();
            }
            var data = new SceneData(path, false);
            s_loaded.Add(data);
            if (s_active == null || s_active.Untitled)
            {
                s_active = data;
            }
            var scene = new Scene(data);
            s_building.Push(data);
            try
            {
                build(scene);
            }
            finally
            {
                s_building.Pop();
            }
            ContainerScope.BuildSceneContainer(scene);
            return scene;
        }

        public static void UnloadScene(Scene scene)
        {
            Unload(scene.Data);
            s_loaded.Remove(scene.Data);
        }

        public static bool SetActiveScene(Scene scene)
        {
            if (!scene.IsValid() || scene.Data == s_dontDestroy)
            {
                return false;
            }
            s_active = scene.Data;
            return true;
        }

        public static Scene GetActiveScene() => new Scene(s_active);

        internal static SceneData TargetScene()
        {
            if (s_building.Count > 0)
            {
                return s_building.Peek();
            }
            if (s_active == null)
            {
                s_active = new SceneData("Untitled", true);
                s_loaded.Add(s_active);
            }
            return s_active;
        }

        internal static void Reset()
        {
            foreach (var loaded in s_loaded.ToArray())
            {
                Unload(loaded);
            }
            s_loaded.Clear();
            if (s_dontDestroy != null)
            {
                Unload(s_dontDestroy);
                s_dontDestroy = null;
            }
            s_building.Clear();
            s_builders.Clear();
            s_active = null;
        }

        private static void Unload(SceneData data)
        {
            foreach (var root in new Scene(data).GetRootGameObjects())
            {
                root.DestroyTree();
            }
            data.Loaded = false;
            if (s_active == data)
            {
                s_active = s_loaded.Find(s => s.Loaded && s != data);
            }
        }
    }

    public enum LoadSceneMode
    {
        Single,
        Additive
    }
}
