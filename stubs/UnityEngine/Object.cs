/* Stand-in for UnityEngine.Object (engine): name, false once destroyed, Instantiate, Destroy, DontDestroyOnLoad, FindAnyObjectByType. */
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        internal static readonly List<Object> Live = new List<Object>();
        internal bool Destroyed;
        private string _name = "";

        public Object()
        {
            Live.Add(this);
        }

        public virtual string name
        {
            get => _name;
            set => _name = value;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = !a;
            bool bNull = !b;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object obj) => (object)obj != null && !obj.Destroyed;

        public override bool Equals(object other) => ReferenceEquals(this, other);

        public override int GetHashCode() => base.GetHashCode();

        public static T Instantiate<T>(T original) where T : Object => Instantiate(original, null);

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            var go = original as GameObject ?? ((Component)(Object)original).gameObject;
            return (T)Cloner.Clone(go, parent)[original];
        }

        public static void Destroy(Object obj)
        {
            if (!obj)
            {
                return;
            }
            // A GameObject and its children are destroyed at once and a component is ignored,
            // unlike Unity, which removes a destroyed component and defers both until the end of
            // the frame.
            if (obj is GameObject go)
            {
                go.DestroyTree();
            }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? ((Component)target).gameObject;
            go.transform.Root.gameObject.OwnerScene = SceneManager.DontDestroyScene;
        }

        public static T FindAnyObjectByType<T>() where T : Object
        {
            foreach (var obj in Live)
            {
                if (obj is T found && obj is Component c && c.gameObject.InLoadedScene)
                {
                    return found;
                }
            }
            return null;
        }

        internal void MarkDestroyed()
        {
            Destroyed = true;
            Live.Remove(this);
        }
    }
}
