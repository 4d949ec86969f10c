// Stand-in for the Unity engine (not the real engine): Instantiate, copying a hierarchy as the engine's serializer would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        internal static Object Instantiate(Object original, Transform parent)
        {
            if (ReferenceEquals(original, null) || original.destroyed)
                throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject;
            if (source == null && original is Component c) source = c.gameObject;
            if (source == null)
            {
                Object copy = original.ShallowCopy();
                copy.destroyPending = false;
                copy.name = original.name + "(Clone)";
                return copy;
            }

            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
            GameObject clone = CloneTree(source, map, pairs);
            clone.name = source.name + "(Clone)";
            foreach (KeyValuePair<Component, Component> p in pairs) CopyFields(p.Key, p.Value, map);
            if (parent != null) Link(clone.transform, parent);
            Engine.ActivateHierarchy(clone);
            return map[original];
        }

        static void Link(Transform child, Transform parent)
        {
            child.parentTransform = parent;
            parent.children.Add(child);
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            GameObject dst = new GameObject(src.name);
            dst.activeSelfFlag = src.activeSelfFlag;
            dst.blank = src.blank;
            dst.layer = src.layer;
            dst.tag = src.tag;
            map[src] = dst;
            RectTransform st = (RectTransform)src.transform, dt = (RectTransform)dst.transform;
            map[st] = dt;
            dt.localPosition = st.localPosition;
            dt.localScale = st.localScale;
            dt.localRotation = st.localRotation;
            dt.localEulerAngles = st.localEulerAngles;
            dt.sizeDelta = st.sizeDelta;
            dt.anchorMin = st.anchorMin;
            dt.anchorMax = st.anchorMax;
            dt.pivot = st.pivot;
            foreach (Component c in src.components.ToArray())
            {
                if (c is Transform || c.destroyed) continue;
                Component n = dst.AddComponentQuiet(c.GetType());
                if (c is Behaviour b) ((Behaviour)n).enabledFlag = b.enabledFlag;
                map[c] = n;
                pairs.Add(new KeyValuePair<Component, Component>(c, n));
            }
            foreach (Transform child in src.transform.children.ToArray())
            {
                if (child.owner.destroyed) continue;
                GameObject cc = CloneTree(child.owner, map, pairs);
                Link(cc.transform, dt);
            }
            return dst;
        }

        /// <summary>
        /// The game's own fields: the serialized ones (public or [SerializeField], not readonly or
        /// [NonSerialized]). The stand-in's own components (UI...): every instance field below the core base classes,
        /// since they hold what the engine would serialize.
        /// </summary>
        internal static bool IsSerialized(FieldInfo f)
        {
            if (f.IsStatic || f.IsLiteral) return false;
            if (f.DeclaringType.Assembly == Engine.StandInAssembly) return !f.IsDefined(typeof(NonSerializedAttribute), false);
            if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) return false;
            return f.IsPublic || f.IsDefined(typeof(SerializeField), true);
        }

        internal static bool IsCoreType(Type t)
        {
            return t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour)
                || t == typeof(Transform) || t == typeof(RectTransform) || t == typeof(object);
        }

        internal static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (Type t = type; t != null && !IsCoreType(t); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    yield return f;
        }

        static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in Fields(src.GetType()))
            {
                if (!IsSerialized(f)) continue;
                object v = f.GetValue(src);
                object copy;
                if (TryCopy(v, f.FieldType, map, 0, out copy)) f.SetValue(dst, copy);
            }
        }

        static bool IsLibrary(Assembly a)
        {
            string n = a.GetName().Name;
            return a == typeof(object).Assembly || n.StartsWith("System") || n.StartsWith("Microsoft") || n.StartsWith("Newtonsoft") || n == "netstandard" || n == "mscorlib";
        }

        static bool IsPlain(Type t) { return t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal) || t.IsValueType; }

        /// <summary>The value as the clone gets it; false when the engine would not copy it (the clone keeps its own).</summary>
        static bool TryCopy(object v, Type declared, Dictionary<Object, Object> map, int depth, out object copy)
        {
            copy = null;
            // A null field stays null in the clone; Unity's serializer gives a field of a
            // [Serializable] class a new instance instead.
            if (v == null) return true;
            if (v is Object o)
            {
                Object mapped;
                copy = map.TryGetValue(o, out mapped) ? mapped : o;
                return true;
            }
            Type t = v.GetType();
            if (IsPlain(t)) { copy = v; return true; }
            if (v is Delegate || depth > 16) return false;
            // Arrays of arrays and lists of lists are copied here too, though Unity's serializer
            // leaves them out.
            if (v is Array arr)
            {
                Type et = t.GetElementType();
                Array na = Array.CreateInstance(et, arr.Length);
                for (int i = 0; i < arr.Length; i++)
                {
                    object e;
                    if (TryCopy(arr.GetValue(i), et, map, depth + 1, out e)) na.SetValue(e, i);
                }
                copy = na;
                return true;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList nl = (IList)Activator.CreateInstance(t);
                Type et = t.GetGenericArguments()[0];
                foreach (object item in (IList)v)
                {
                    if (item is Delegate) continue;
                    object e;
                    if (TryCopy(item, et, map, depth + 1, out e)) nl.Add(e);
                }
                copy = nl;
                return true;
            }
            // plain classes of the game ([Serializable]) or of the stand-in are copied deeply; library objects are not
            bool serializable = t.Assembly == Engine.StandInAssembly
                || (t.IsDefined(typeof(SerializableAttribute), false) && !IsLibrary(t.Assembly));
            if (!serializable || t.IsAbstract) return false;
            object inst;
            // Builds the value's runtime type. Without [SerializeReference], Unity's serializer
            // builds the field's declared type, so a subclass value would lose its extra fields
            // there.
            try { inst = Activator.CreateInstance(t, true); }
            catch { return false; }
            CopyFields(v, inst, map, depth + 1);
            copy = inst;
            return true;
        }

        static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth)
        {
            for (Type t = src.GetType(); t != null && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!IsSerialized(f)) continue;
                    object copy;
                    if (TryCopy(f.GetValue(src), f.FieldType, map, depth, out copy)) f.SetValue(dst, copy);
                }
        }
    }
}
