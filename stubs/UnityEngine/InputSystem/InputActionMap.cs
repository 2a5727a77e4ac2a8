/* Stand-in for UnityEngine.InputSystem.InputActionMap (Input System): named actions, enabled or disabled together. */
using System;
using System.Collections.Generic;

namespace UnityEngine.InputSystem
{
    /// <summary>
    /// Enable and Disable only flip a flag that Feed checks; no devices are read.
    /// </summary>
    [Serializable]
    public class InputActionMap
    {
        [SerializeField] private string _name;
        [SerializeField] private InputAction[] _actions = new InputAction[0];
        private InputActionAsset _asset;
        private bool _enabled;

        public IReadOnlyList<InputAction> actions => _actions;

        internal bool IsLive => _enabled;

        public void Enable()
        {
            _enabled = true;
        }

        public void Disable()
        {
            _enabled = false;
        }

        internal void Attach(InputActionAsset asset)
        {
            if (_asset is not null)
                return;
            _asset = asset;
            foreach (InputAction action in _actions)
                action.Attach(this);
        }
    }
}
