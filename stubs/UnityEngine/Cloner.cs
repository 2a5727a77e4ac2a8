/* Part of the UnityEngine stand-in: Instantiate's copy of a GameObject tree, remapping references to the copy. */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    internal static class Cloner
    {
        internal static Dictionary<Object, Object> Clone(GameObject original, Transform parent)
        {
            var map = new Dictionary<Object, Object>();
            var pairs = new List<(Component, Component)>();
            var root = CloneTree(original, map, pairs);
            root.name = original.name + "(Clone)";
            foreach (var (from, to) in pairs)
            {
                CopyFields(from, to, map);
            }
            root.OwnerScene = parent == null ? SceneManager.TargetScene() : null;
            root.transform.SetParent(parent, false);
            if (root.InLoadedScene)
            {
                foreach (var (_, to) in pairs)
                {
                    if (to is Behaviour behaviour && !to.Destroyed)
                    {
                        behaviour.Awaken();
                    }
                }
            }
            return map;
        }

        private static GameObject CloneTree(GameObject original, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
        {
            var clone = GameObject.CreateAsset(original.name);
            clone.layer = original.layer;
            clone.transform.CopyLocal(original.transform);
            map[original] = clone;
            map[original.transform] = clone.transform;
            foreach (var component in original.Components)
            {
                if (component is Transform)
                {
                    continue;
                }
                var copy = clone.AddComponent(component.GetType());
                map[component] = copy;
                pairs.Add((component, copy));
            }
            foreach (var child in original.transform.Children)
            {
                CloneTree(child.gameObject, map, pairs).transform.SetParent(clone.transform, false);
            }
            return clone;
        }

        private static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            // Every instance field is copied, serialized or not, whereas Unity's Instantiate
            // copies only serialized fields and leaves the rest as the new component was
            // constructed.
            for (var t = from.GetType(); t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (var field in t.GetFields(flags))
                {
                    field.SetValue(to, Remap(field.GetValue(from), map));
                }
            }
            if (from is Behaviour behaviour)
            {
                ((Behaviour)to).enabled = behaviour.enabled;
            }
        }

        /// <summary>
        /// Only a direct Object reference is remapped; arrays, lists and nested objects keep the
        /// same instance as the original, where Unity's Instantiate deep-copies serialized data and
        /// remaps references inside it.
        /// </summary>
        private static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object obj)
            {
                return map.TryGetValue(obj, out var mapped) ? mapped : obj;
            }
            return value;
        }
    }
}
