/* Stand-in for Reflex.Injectors.GameObjectInjector (Reflex DI): fills [Inject] members of an object tree. */
using Reflex.Core;
using UnityEngine;

namespace Reflex.Injectors
{
    public static class GameObjectInjector
    {
        public static void InjectRecursive(GameObject gameObject, Container container)
        {
            foreach (MonoBehaviour behaviour in gameObject.GetComponentsInChildren<MonoBehaviour>())
                container.Inject(behaviour);
        }
    }
}
