/* Stand-in for UnityEngine.BoxCollider (engine): world box = position + center +- size/2 (rotation ignored). */
namespace UnityEngine
{
    public class BoxCollider : Collider
    {
        public Vector3 center;

        public Vector3 size = new Vector3(1f, 1f, 1f);

        internal override void GetBox(out Vector3 min, out Vector3 max)
        {
            var middle = transform.position + center;
            min = middle - size / 2f;
            max = middle + size / 2f;
        }
    }
}
