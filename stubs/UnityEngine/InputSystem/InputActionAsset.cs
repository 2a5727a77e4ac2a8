/* Stand-in for UnityEngine.InputSystem.InputActionAsset (Input System): action maps by index. */
using System.Collections.Generic;

namespace UnityEngine.InputSystem
{
    /// <summary>
    /// Reading actionMaps links each map, and its actions, to this asset.
    /// </summary>
    public class InputActionAsset : ScriptableObject
    {
        [SerializeField] private InputActionMap[] _maps = new InputActionMap[0];

        public IReadOnlyList<InputActionMap> actionMaps
        {
            get
            {
                foreach (InputActionMap map in _maps)
                    map.Attach(this);
                return _maps;
            }
        }
    }
}
