/* Stand-in for UnityEngine.InputSystem.InputSystem (Input System): the host's input feed to every live action by name. */
using System;
using System.Collections.Generic;

namespace UnityEngine.InputSystem
{
    /// <summary>
    /// Feed stands in for devices: it raises the value on each live, still-referenced registered
    /// action with that name.
    /// </summary>
    public static class InputSystem
    {
        private static readonly List<WeakReference<InputAction>> Actions = new List<WeakReference<InputAction>>();

        public static void Feed(string actionName, Vector2 value)
        {
            Actions.RemoveAll(reference => !reference.TryGetTarget(out _));
            List<InputAction> targets = new List<InputAction>();
            foreach (WeakReference<InputAction> reference in Actions)
            {
                if (reference.TryGetTarget(out InputAction action) && action.name == actionName && action.IsLive)
                    targets.Add(action);
            }
            foreach (InputAction action in targets)
                action.Raise(value);
        }

        internal static void Register(InputAction action)
        {
            Actions.Add(new WeakReference<InputAction>(action));
        }
    }
}
