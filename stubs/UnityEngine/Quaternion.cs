/* Stand-in for UnityEngine.Quaternion (engine): rotations. */
using System;

namespace UnityEngine
{
    /// <summary>
    /// Euler turns degrees into half-angle radians and multiplies qy*qx*qz, Unity's Z-then-X-then-Y
    /// order, with the Hamilton product.
    /// </summary>
    public struct Quaternion
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity => new Quaternion(0f, 0f, 0f, 1f);

        public static Quaternion Euler(Vector3 euler)
        {
            const float half = MathF.PI / 360f;
            var qx = new Quaternion(MathF.Sin(euler.x * half), 0f, 0f, MathF.Cos(euler.x * half));
            var qy = new Quaternion(0f, MathF.Sin(euler.y * half), 0f, MathF.Cos(euler.y * half));
            var qz = new Quaternion(0f, 0f, MathF.Sin(euler.z * half), MathF.Cos(euler.z * half));
            return qy * qx * qz;
        }

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

    }
}
