/* Stand-in for UnityEngine.Collider (engine): an axis-aligned box volume, trigger or solid. */
using System;

namespace UnityEngine
{
    /// <summary>
    /// Every shape here is an axis-aligned box, so ClosestPoint just clamps each axis, unlike
    /// Unity's true collider shapes.
    /// </summary>
    public abstract class Collider : Component
    {
        public bool isTrigger;

        public Vector3 ClosestPoint(Vector3 position)
        {
            GetBox(out var min, out var max);
            return new Vector3(Math.Clamp(position.x, min.x, max.x), Math.Clamp(position.y, min.y, max.y),
                Math.Clamp(position.z, min.z, max.z));
        }

        internal abstract void GetBox(out Vector3 min, out Vector3 max);

        internal bool Overlaps(Collider other)
        {
            GetBox(out var min, out var max);
            other.GetBox(out var otherMin, out var otherMax);
            return min.x < otherMax.x && otherMin.x < max.x && min.y < otherMax.y && otherMin.y < max.y
                && min.z < otherMax.z && otherMin.z < max.z;
        }
    }
}
