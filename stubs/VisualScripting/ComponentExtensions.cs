/* Stand-in for Unity.VisualScripting's component helper (Visual Scripting): add a component beside one. */
using UnityEngine;

namespace Unity.VisualScripting
{
    public static class ComponentExtensions
    {
        public static T AddComponent<T>(this Component component) where T : Component =>
            component.gameObject.AddComponent<T>();
    }
}
