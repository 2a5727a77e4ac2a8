/* Stand-in for UnityEngine.SceneManagement.SceneManager and LoadSceneMode (engine): scenes built by registered builders; scenes own their root objects. */
using System;
using System.Collections.Generic;
using Reflex.Core;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        private static readonly Dictionary<string, Action<Scene>> _builders = new Dictionary<string, Action<Scene>>();
        private static readonly List<SceneData> _loaded = new List<SceneData>();
        private static readonly Stack<SceneData> _building = new Stack<SceneData>();
        private static SceneData _active;
        private static SceneData _dontDestroy;

        internal static SceneData DontDestroyScene => _dontDestroy ??= new SceneData(false);

        public static void RegisterScene(string path, Action<Scene> build) => _builders[path] = build;

        public static bool HasScene(string path) => _builders.ContainsKey(path);

        /// <summary>
        /// The scene and its objects are built at once, unlike Unity, whose LoadScene finishes
        /// loading in the next frame.
        /// </summary>
        public static Scene LoadScene(string path, LoadSceneMode mode)
        {
            if (!_builders.TryGetValue(path, out var build))
            {
                // An unknown path throws here, where Unity logs an error instead.
                throw new ArgumentException($"Scene '{path}' is not registered.");
            }
            if (mode == LoadSceneMode.Single)
            {
                foreach (var loaded in _loaded.ToArray())
                {
                    Unload(loaded);
                }
                _loaded.Clear();
            }
            var data = new SceneData(false);
            _loaded.Add(data);
            if (_active == null || _active.Untitled)
            {
                _active = data;
            }
            var scene = new Scene(data);
            _building.Push(data);
            try
            {
                build(scene);
            }
            finally
            {
                _building.Pop();
            }
            ContainerScope.BuildSceneContainer(scene);
            return scene;
        }

        public static void UnloadScene(Scene scene)
        {
            Unload(scene.Data);
            _loaded.Remove(scene.Data);
        }

        public static bool SetActiveScene(Scene scene)
        {
            if (!scene.IsValid() || scene.Data == _dontDestroy)
            {
                return false;
            }
            _active = scene.Data;
            return true;
        }

        internal static SceneData TargetScene()
        {
            if (_building.Count > 0)
            {
                return _building.Peek();
            }
            if (_active == null)
            {
                _active = new SceneData(true);
                _loaded.Add(_active);
            }
            return _active;
        }

        internal static void Reset()
        {
            foreach (var loaded in _loaded.ToArray())
            {
                Unload(loaded);
            }
            _loaded.Clear();
            if (_dontDestroy != null)
            {
                Unload(_dontDestroy);
                _dontDestroy = null;
            }
            _building.Clear();
            _builders.Clear();
            _active = null;
        }

        private static void Unload(SceneData data)
        {
            foreach (var root in new Scene(data).GetRootGameObjects())
            {
                root.DestroyTree();
            }
            data.Loaded = false;
            if (_active == data)
            {
                _active = _loaded.Find(s => s.Loaded && s != data);
            }
        }
    }

    public enum LoadSceneMode
    {
        Single,
        Additive
    }
}
