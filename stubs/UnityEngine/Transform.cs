/* Stand-in for UnityEngine.Transform (engine): world position (kept as an offset from the parent), rotation, parent and children. */
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal readonly List<Transform> Children = new List<Transform>();
        private Transform _parent;
        private Vector3 _localPosition;
        private Quaternion _rotation = Quaternion.identity;

        internal Transform()
        {
        }

        public Vector3 position
        {
            // Only the parent's position is added, ignoring its rotation, unlike Unity, where the
            // parent's rotation and scale also move the child.
            get => _parent == null ? _localPosition : _parent.position + _localPosition;
            set => _localPosition = _parent == null ? value : value - _parent.position;
        }

        public Quaternion rotation
        {
            get => _rotation;
            set => _rotation = value;
        }

        public Transform parent => _parent;

        internal Transform Root => _parent == null ? this : _parent.Root;

        public void SetParent(Transform parent) => SetParent(parent, true);

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            var world = position;
            if (_parent != null)
            {
                if (parent == null)
                {
                    gameObject.OwnerScene = Root.gameObject.OwnerScene;
                }
                _parent.Children.Remove(this);
            }
            _parent = parent;
            parent?.Children.Add(this);
            if (worldPositionStays)
            {
                position = world;
            }
        }

        public void SetPositionAndRotation(Vector3 position, Quaternion rotation)
        {
            this.position = position;
            _rotation = rotation;
        }

        internal void CopyLocal(Transform other)
        {
            _localPosition = other._localPosition;
            _rotation = other._rotation;
        }
    }
}
