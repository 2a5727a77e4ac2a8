/* Stand-in for UnityEngine.InputSystem.InputAction (Input System): performed/canceled events, raised only while its map is enabled. */
using System;

namespace UnityEngine.InputSystem
{
    [Serializable]
    public class InputAction
    {
        public struct CallbackContext
        {
            private readonly object _value;

            internal CallbackContext(object value)
            {
                _value = value;
            }

            public TValue ReadValue<TValue>() where TValue : struct
            {
                // A stored value of another type gives default here, where the Input System throws
                // InvalidOperationException.
                return _value is TValue value ? value : default;
            }
        }

        [SerializeField] private string _name;
        private InputActionMap _map;

        public string name => _name;

        public event Action<CallbackContext> performed;
        public event Action<CallbackContext> canceled;

        internal bool IsLive => _map != null && _map.IsLive;

        internal void Attach(InputActionMap map)
        {
            _map = map;
            InputSystem.Register(this);
        }

        internal void Raise(Vector2 value)
        {
            if (value.x != 0f || value.y != 0f)
                performed?.Invoke(new CallbackContext(value));
            else
                canceled?.Invoke(new CallbackContext(value));
        }
    }
}
