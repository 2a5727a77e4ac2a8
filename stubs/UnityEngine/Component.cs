/* Stand-in for UnityEngine.Component (engine): the base of everything attached to a GameObject. */

namespace UnityEngine
{
    /// <summary>
    /// Name, transform and component lookups forward to Owner; DestroyComponent sends OnDestroy
    /// only to an awoken Behaviour, then detaches.
    /// </summary>
    public class Component : Object
    {
        internal GameObject Owner;

        public GameObject gameObject => Owner;

        public Transform transform => Owner.transform;

        public override string name
        {
            get => Owner.name;
            set => Owner.name = value;
        }

        public T GetComponent<T>() => Owner.GetComponent<T>();

        public bool TryGetComponent<T>(out T component) => Owner.TryGetComponent(out component);

        internal void DestroyComponent()
        {
            if (Destroyed)
            {
                return;
            }
            if (this is Behaviour behaviour && behaviour.Awoken)
            {
                behaviour.Send("OnDestroy");
            }
            Owner.Components.Remove(this);
            MarkDestroyed();
        }
    }
}
