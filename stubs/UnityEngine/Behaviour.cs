/* Stand-in for UnityEngine.Behaviour (engine): enabled, and the messages (Awake, Start, Update, ...) found by reflection. */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Behaviour : Component
    {
        private static readonly Dictionary<(Type, string), MethodInfo> _messages = new Dictionary<(Type, string), MethodInfo>();
        internal bool Awoken;
        internal bool Started;

        /// <summary>
        /// Setting enabled here sends no OnEnable or OnDisable message, and Awaken sends only
        /// Awake; Unity sends OnEnable after Awake and on each enable.
        /// </summary>
        public bool enabled { get; set; } = true;

        internal void Awaken()
        {
            Awoken = true;
            Send("Awake");
        }

        internal void Send(string message, object arg = null)
        {
            var method = FindMessage(GetType(), message, arg == null ? 0 : 1);
            if (method == null)
            {
                return;
            }
            try
            {
                method.Invoke(this, arg == null ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        private static MethodInfo FindMessage(Type type, string message, int parameterCount)
        {
            if (_messages.TryGetValue((type, message), out var cached))
            {
                return cached;
            }
            MethodInfo found = null;
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (var t = type; found == null && t != typeof(Behaviour); t = t.BaseType)
            {
                found = Array.Find(t.GetMethods(flags), m => m.Name == message && m.GetParameters().Length == parameterCount);
            }
            return _messages[(type, message)] = found;
        }
    }
}
