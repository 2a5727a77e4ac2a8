/* Stand-in for UnityEngine.Physics and QueryTriggerInteraction (engine): sphere queries over box colliders, solid overlaps, and trigger enter/exit messages. */
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Physics
    {
        private static HashSet<(Collider, Collider)> _touching = new HashSet<(Collider, Collider)>();

        public static int OverlapSphereNonAlloc(Vector3 position, float radius, Collider[] results, int layerMask,
            QueryTriggerInteraction queryTriggerInteraction)
        {
            int count = 0;
            foreach (var collider in Query(position, radius, layerMask))
            {
                if (count == results.Length)
                {
                    break;
                }
                results[count++] = collider;
            }
            return count;
        }

        public static bool CheckSphere(Vector3 position, float radius, int layerMask, QueryTriggerInteraction queryTriggerInteraction) =>
            Query(position, radius, layerMask).Any();

        internal static void SendTriggerMessages()
        {
            var colliders = Active();
            var now = new HashSet<(Collider, Collider)>();
            // Every solid is paired with each overlapping trigger on another object, and no
            // Rigidbody is needed, unlike Unity, which sends trigger messages only when one of the
            // pair has a Rigidbody.
            foreach (var solid in colliders.Where(c => !c.isTrigger))
            {
                foreach (var trigger in colliders.Where(c => c.isTrigger && c.gameObject != solid.gameObject && c.Overlaps(solid)))
                {
                    now.Add((solid, trigger));
                }
            }
            var before = _touching;
            _touching = now;
            foreach (var pair in now.Where(p => !before.Contains(p)))
            {
                Notify("OnTriggerEnter", pair.Item1, pair.Item2);
            }
            foreach (var pair in before.Where(p => !now.Contains(p) && p.Item1 && p.Item2))
            {
                Notify("OnTriggerExit", pair.Item1, pair.Item2);
            }
        }

        internal static void Reset() => _touching.Clear();

        internal static List<Collider> SolidsOverlapping(Collider collider) =>
            Active().Where(c => !c.isTrigger && c.gameObject != collider.gameObject && c.Overlaps(collider)).ToList();

        private static List<Collider> Active() =>
            Object.Live.OfType<Collider>().Where(c => c.gameObject.InLoadedScene).ToList();

        private static IEnumerable<Collider> Query(Vector3 position, float radius, int layerMask) =>
            Active().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0
                && (c.ClosestPoint(position) - position).sqrMagnitude <= radius * radius);

        private static void Notify(string message, Collider solid, Collider trigger)
        {
            SendTo(solid.gameObject, message, trigger);
            SendTo(trigger.gameObject, message, solid);
        }

        private static void SendTo(GameObject target, string message, Collider other)
        {
            foreach (var component in target.Components.ToArray())
            {
                // Disabled behaviours are skipped, unlike Unity, which sends trigger messages to
                // disabled MonoBehaviours as well.
                if (component is Behaviour behaviour && behaviour.enabled && behaviour.Awoken && !behaviour.Destroyed)
                {
                    behaviour.Send(message, other);
                }
            }
        }
    }

    public enum QueryTriggerInteraction
    {
        Collide
    }
}
