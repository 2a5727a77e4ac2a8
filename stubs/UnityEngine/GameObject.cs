/* Stand-in for UnityEngine.GameObject (engine): components, layer, transform, scene membership and prefab assets. */
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> Components = new List<Component>();
        internal SceneData OwnerScene;
        private readonly Transform _transform;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, SceneManager.TargetScene())
        {
        }

        private GameObject(string name, SceneData scene)
        {
            this.name = name;
            OwnerScene = scene;
            _transform = new Transform();
            _transform.Owner = this;
            Components.Add(_transform);
        }

        /// <summary>
        /// Any int is accepted, unlike Unity, which rejects a layer outside 0 to 31.
        /// </summary>
        public int layer { get; set; }

        public Transform transform => _transform;

        internal bool InLoadedScene => !Destroyed && _transform.Root.gameObject.OwnerScene is { Loaded: true };

        internal static GameObject CreateAsset(string name) => new GameObject(name, null);

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type componentType)
        {
            var component = (Component)Activator.CreateInstance(componentType, true);
            component.Owner = this;
            Components.Add(component);
            if (component is Behaviour behaviour && InLoadedScene)
            {
                behaviour.Awaken();
            }
            return component;
        }

        public T GetComponent<T>()
        {
            TryGetComponent(out T found);
            return found;
        }

        public bool TryGetComponent<T>(out T component)
        {
            foreach (var c in Components)
            {
                if (c is T found)
                {
                    component = found;
                    return true;
                }
            }
            component = default;
            return false;
        }

        public T GetComponentInChildren<T>()
        {
            if (TryGetComponent(out T found))
            {
                return found;
            }
            foreach (var child in _transform.Children)
            {
                found = child.gameObject.GetComponentInChildren<T>();
                if (found != null)
                {
                    return found;
                }
            }
            return default;
        }

        private void Collect<T>(List<T> found)
        {
            foreach (var c in Components)
            {
                if (c is T match)
                {
                    found.Add(match);
                }
            }
            foreach (var child in _transform.Children)
            {
                child.gameObject.Collect(found);
            }
        }

        public T[] GetComponentsInChildren<T>()
        {
            var found = new List<T>();
            Collect(found);
            return found.ToArray();
        }

        internal void DestroyTree()
        {
            if (Destroyed)
            {
                return;
            }
            foreach (var child in _transform.Children.ToArray())
            {
                child.gameObject.DestroyTree();
            }
            _transform.SetParent(null, false);
            foreach (var component in Components.ToArray())
            {
                component.DestroyComponent();
            }
            MarkDestroyed();
        }
    }
}
