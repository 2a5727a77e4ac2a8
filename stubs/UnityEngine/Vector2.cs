/* Stand-in for UnityEngine.Vector2 (engine): a 2D value. */

namespace UnityEngine
{
    /// <summary>
    /// Equals compares exactly; this stub defines no == operator.
    /// </summary>
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero => new Vector2(0f, 0f);

        public override bool Equals(object other) => other is Vector2 v && x == v.x && y == v.y;

        public override int GetHashCode() => (x, y).GetHashCode();
    }
}
