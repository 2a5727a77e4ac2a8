/* Stand-in for Reflex's scene container setup (Reflex DI): builds a container per loaded scene. */
using System;
using System.Collections.Generic;
using Reflex.Injectors;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Reflex.Core
{
    public static class ContainerScope
    {
        private static readonly Dictionary<Scene, Container> _sceneContainers = new();
        private static Container _root;

        public static event Action<Scene, ContainerBuilder> OnSceneContainerBuilding;

        internal static void BuildSceneContainer(Scene scene)
        {
            var builder = new ContainerBuilder();
            OnSceneContainerBuilding?.Invoke(scene, builder);
            GameObject[] roots = scene.GetRootGameObjects();
            foreach (GameObject root in roots)
            {
                foreach (MonoBehaviour behaviour in root.GetComponentsInChildren<MonoBehaviour>())
                {
                    if (behaviour is IInstaller installer)
                        installer.InstallBindings(builder);
                }
            }

            Container container = builder.Build(_root);
            // In this stub, the first scene container built becomes the parent of later ones;
            // Reflex parents scene containers to a project-wide root container instead.
            _root ??= container;
            _sceneContainers[scene] = container;
            foreach (GameObject root in roots)
                GameObjectInjector.InjectRecursive(root, container);
        }

        internal static Container Get(Scene scene) =>
            _sceneContainers.TryGetValue(scene, out Container container) ? container : null;

        internal static void Clear()
        {
            _sceneContainers.Clear();
            _root = null;
            OnSceneContainerBuilding = null;
        }
    }
}
