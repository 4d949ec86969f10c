// Stand-in for the Unity engine (not the real engine): base object with the engine's "destroyed equals null" rule.
using System;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        internal bool destroyPending;
        string objectName;

        public Object() { }

        /// <summary>A component's name is its GameObject's name (as in the engine).</summary>
        public string name
        {
            get
            {
                if (this is Component c && !ReferenceEquals(c.owner, null)) return c.owner.name;
                return objectName ?? "";
            }
            set
            {
                if (this is Component c && !ReferenceEquals(c.owner, null)) c.owner.name = value;
                else objectName = value;
            }
        }

        internal Object ShallowCopy() { return (Object)MemberwiseClone(); }

        /// <summary>
        /// The identity hash code can repeat between live objects, while Unity's instance IDs are
        /// unique among loaded objects.
        /// </summary>
        public int GetInstanceID() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

        static bool IsAlive(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

        public static bool operator ==(Object x, Object y)
        {
            bool xNull = ReferenceEquals(x, null), yNull = ReferenceEquals(y, null);
            if (xNull && yNull) return true;
            if (xNull) return !IsAlive(y);
            if (yNull) return !IsAlive(x);
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y) { return !(x == y); }

        public static implicit operator bool(Object exists) { return IsAlive(exists); }

        public override bool Equals(object other)
        {
            if (other == null) return !IsAlive(this);
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode() { return GetInstanceID(); }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        /// <summary>Destroys at the end of the current frame.</summary>
        public static void Destroy(Object obj)
        {
            if (!IsAlive(obj)) return;
            Engine.ScheduleDestroy(obj, 0f);
        }

        public static void Destroy(Object obj, float t)
        {
            if (!IsAlive(obj)) return;
            Engine.ScheduleDestroy(obj, t);
        }

        public static void DestroyImmediate(Object obj)
        {
            if (!IsAlive(obj)) return;
            Engine.DestroyNow(obj, true);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            if (go == null && target is Component c) go = c.gameObject;
            if (go == null) return;
            // This stub marks the root of a child's tree, while Unity acts only on root objects
            // and warns for a child.
            go.transform.root.gameObject.keepOnLoad = true;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Cloner.Instantiate(original, null);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)Cloner.Instantiate(original, parent);
        }

        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
        {
            // worldPositionStays is ignored here; in Unity, false keeps the local position under
            // the new parent.
            return (T)Cloner.Instantiate(original, parent);
        }

        public static Object Instantiate(Object original)
        {
            return Cloner.Instantiate(original, null);
        }
    }
}
