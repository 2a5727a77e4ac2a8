/* Stand-in for UnityEngine.LayerMask (engine): a layer number per name ("Default" is 0, each new name the next). */
using System.Collections.Generic;

namespace UnityEngine
{
    public struct LayerMask
    {
        private static readonly List<string> _names = new List<string> { "Default" };

        public static int NameToLayer(string layerName)
        {
            int layer = _names.IndexOf(layerName);
            if (layer < 0)
            {
                _names.Add(layerName);
                layer = _names.Count - 1;
            }
            return layer;
        }

        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (var layerName in layerNames)
            {
                mask |= 1 << NameToLayer(layerName);
            }
            return mask;
        }
    }
}
