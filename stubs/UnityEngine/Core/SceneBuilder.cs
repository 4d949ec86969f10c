// Stand-in for the Unity engine (not the real engine): builds a registered scene, playing the part of the scene file.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    internal static class SceneBuilder
    {
        sealed class SceneDef
        {
            public string name;
            public int index;
            public Type[] roots;
            public IDictionary<string, int> arraySizes;
        }

        static Filler current = new Filler(new Dictionary<string, int>());
        static readonly Dictionary<string, SceneDef> scenes = new Dictionary<string, SceneDef>();
        static Scene active;
        static string pendingName;
        static AsyncOperation pendingOp;

        internal static Scene ActiveScene { get { return active; } }

        internal static void Register(string name, Type[] roots, IDictionary<string, int> arraySizes)
        {
            SceneDef d = new SceneDef { name = name, roots = roots ?? new Type[0], arraySizes = arraySizes ?? new Dictionary<string, int>() };
            SceneDef old;
            d.index = scenes.TryGetValue(name, out old) ? old.index : scenes.Count;
            scenes[name] = d;
        }

        internal static bool Request(string name, AsyncOperation op)
        {
            if (name == null || !scenes.ContainsKey(name))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
                return false;
            }
            pendingName = name;
            pendingOp = op;
            return true;
        }

        internal static void Clear()
        {
            scenes.Clear();
            current = new Filler(new Dictionary<string, int>());
            active = new Scene();
            pendingName = null;
            pendingOp = null;
        }

        /// <summary>Start of a frame: a requested load happens (an async one once allowSceneActivation is true).</summary>
        internal static void ProcessPending()
        {
            if (pendingName == null) return;
            AsyncOperation op = pendingOp;
            if (op != null)
            {
                op.SetProgress(0.9f);
                if (!op.allowSceneActivation) return;
            }
            string name = pendingName;
            pendingName = null;
            pendingOp = null;
            Build(scenes[name]);
            if (op != null) op.SetDone();
        }

        static void Build(SceneDef def)
        {
            foreach (GameObject go in new List<GameObject>(Engine.LiveObjects()))
                if (!go.destroyed && ReferenceEquals(go.transform.parentTransform, null) && !go.keepOnLoad)
                    Engine.DestroyNow(go, true);
            Engine.Purge();
            active = new Scene { sceneName = def.name, index = def.index };

            Filler filler = new Filler(def.arraySizes);
            current = filler;
            List<KeyValuePair<Component, GameObject>> roots = new List<KeyValuePair<Component, GameObject>>();
            foreach (Type t in def.roots)
            {
                if (t == null || t.IsAbstract || !typeof(Component).IsAssignableFrom(t))
                {
                    Debug.LogError("Scene '" + def.name + "': cannot create root " + t);
                    continue;
                }
                GameObject go = new GameObject(t.Name);
                go.blank = true;
                Component c;
                try { c = go.AddComponentQuiet(t); }
                catch (Exception e)
                {
                    Debug.LogException(e is System.Reflection.TargetInvocationException && e.InnerException != null ? e.InnerException : e);
                    continue;
                }
                filler.cache[t] = c;
                filler.roots.Add(c);
                roots.Add(new KeyValuePair<Component, GameObject>(c, go));
            }
            foreach (KeyValuePair<Component, GameObject> r in roots) filler.Fill(r.Key, r.Value, 0);
            foreach (KeyValuePair<Component, GameObject> r in roots) Engine.ActivateHierarchy(r.Value);
            EngineHost.RaiseSceneBuilt(def.name);
        }

        internal static bool CanAddToBlank(Type t)
        {
            return typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && !t.ContainsGenericParameters && !Cloner.IsCoreType(t);
        }

        /// <summary>Adds the component a blank object is asked for, fills it as the scene builder does, then Awake/OnEnable.</summary>
        internal static Component AddToBlank(GameObject go, Type t)
        {
            Component c = go.AddComponentQuiet(t);
            if (t.Assembly != Engine.StandInAssembly) current.Fill(c, go, 1);
            if (c is Behaviour b) Engine.Wake(b);
            return c;
        }

        /// <summary>Gives unset serialized references blank objects.</summary>
        sealed class Filler
        {
            public readonly Dictionary<Type, Component> cache = new Dictionary<Type, Component>();
            public readonly List<Component> roots = new List<Component>();

            /// <summary>The one root of a type derived from t (a field of a base type is filled by it), else null.</summary>
            Component Derived(Type t)
            {
                List<Component> found = roots.FindAll(t.IsInstanceOfType);
                return found.Count == 1 ? found[0] : null;
            }
            readonly IDictionary<string, int> sizes;

            public Filler(IDictionary<string, int> sizes) { this.sizes = sizes; }

            static bool IsGameType(Type t) { return t.Assembly != Engine.StandInAssembly; }

            static bool IsEngineObject(Type t) { return typeof(Object).IsAssignableFrom(t); }

            static bool IsPlainSerializable(Type t)
            {
                return t.IsClass && !t.IsAbstract && IsGameType(t) && !IsEngineObject(t) && t.IsDefined(typeof(SerializableAttribute), false)
                    && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null;
            }

            /// <summary>The fields of a game object (component or plain serializable class) that the scene would set; their
            /// own blank objects go under the object that holds them (at), so each clone of a prefab carries its own.</summary>
            public void Fill(object target, GameObject root, int depth, GameObject at = null)
            {
                if (depth > 64) return;
                at = target is Component holder ? holder.gameObject : at ?? root;
                Type type = target.GetType();
                HashSet<Type> taken = new HashSet<Type>(); // a second field of the same game type on one object gets its own
                foreach (FieldInfo f in Cloner.Fields(type))
                {
                    if (!IsGameType(f.DeclaringType) || !Cloner.IsSerialized(f)) continue;
                    Type ft = f.FieldType;
                    object cur = f.GetValue(target);
                    int n;
                    bool sized = sizes.TryGetValue(type.Name + "." + f.Name, out n) || sizes.TryGetValue(f.DeclaringType.Name + "." + f.Name, out n);
                    if (ft.IsArray && ft.GetArrayRank() == 1)
                    {
                        Array a = cur as Array;
                        if (a == null || (sized && a.Length == 0))
                            f.SetValue(target, MakeArray(ft.GetElementType(), sized ? n : 0, f.Name, root, depth, at));
                    }
                    else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>))
                    {
                        IList l = cur as IList;
                        if (l == null) { l = (IList)Activator.CreateInstance(ft); f.SetValue(target, l); }
                        if (sized && l.Count == 0)
                            foreach (object e in MakeArray(ft.GetGenericArguments()[0], n, f.Name, root, depth, at)) l.Add(e);
                    }
                    else if (ft.IsValueType && IsGameType(ft) && ft.IsDefined(typeof(SerializableAttribute), false) && !ft.IsEnum)
                    {
                        Fill(cur, root, depth + 1, at); // a serializable struct is kept inline: filled in its box, then set back
                        f.SetValue(target, cur);
                    }
                    else if (cur != null && IsPlainSerializable(ft) && ft == cur.GetType())
                        Fill(cur, root, depth + 1, at); // set by its initializer: the scene still holds its content
                    else if (cur == null)
                    {
                        if (ft == typeof(string)) f.SetValue(target, "");
                        else if (IsEngineObject(ft))
                        {
                            Object blank = Blank(ft, f.Name, root, depth, taken.Add(ft), at);
                            if (!ReferenceEquals(blank, null)) f.SetValue(target, blank);
                            // A toggle group that the start sizes holds that many toggles, as its children.
                            if (blank is UI.ToggleGroup g && sized)
                                for (int i = 0; i < n; i++) ((UI.Toggle)Child(f.Name + "[" + i + "]", g.gameObject).AddComponentQuiet(typeof(UI.Toggle))).group = g;
                        }
                        else if (IsPlainSerializable(ft))
                        {
                            object inst = Activator.CreateInstance(ft, true);
                            f.SetValue(target, inst);
                            Fill(inst, root, depth + 1, at);
                        }
                    }
                }
            }

            Array MakeArray(Type et, int n, string fieldName, GameObject root, int depth, GameObject at)
            {
                Array a = Array.CreateInstance(et, n);
                for (int i = 0; i < n; i++)
                {
                    object e = null;
                    if (IsEngineObject(et)) e = Blank(et, fieldName + "[" + i + "]", root, depth, false, at);
                    else if (et == typeof(string)) e = "";
                    else if (IsPlainSerializable(et) || (et.IsValueType && !et.IsPrimitive && !et.IsEnum && IsGameType(et) && et.IsDefined(typeof(SerializableAttribute), false)))
                    { e = Activator.CreateInstance(et, true); Fill(e, root, depth + 1, at); }   // a struct is filled boxed, then stored
                    if (e != null) a.SetValue(e, i);
                }
                return a;
            }

            /// <summary>
            /// A blank object of the declared type, active. The game's own component types are made once per scene under
            /// the root that asked (shared: two components naming the same panel get the same one), except that a
            /// second field of the same type on one object gets its own; engine types (GameObject, Transform, UI
            /// controls, art) are made per field so that each field has its own object: these go under the holder (at).
            /// Abstract types get nothing.
            /// </summary>
            Object Blank(Type t, string fieldName, GameObject root, int depth, bool shared, GameObject at)
            {
                if (t == typeof(Transform) || t == typeof(RectTransform)) return Child(fieldName, at).transform;
                if (t.IsAbstract || t.IsInterface || Cloner.IsCoreType(t) || t.ContainsGenericParameters) return null;
                try
                {
                    if (t == typeof(GameObject)) return Child(fieldName, at);
                    if (typeof(Component).IsAssignableFrom(t))
                    {
                        bool game = IsGameType(t);
                        Component c;
                        if (game && shared && (cache.TryGetValue(t, out c) || (c = Derived(t)) != null)) return c;
                        GameObject go = game && shared ? Child(t.Name, root) : Child(fieldName, at);
                        c = go.AddComponentQuiet(t);
                        if (game)
                        {
                            if (shared) cache[t] = c;
                            Fill(c, root, depth + 1);
                        }
                        return c;
                    }
                    Object asset;
                    try { asset = (Object)Activator.CreateInstance(t, true); }
                    catch (MissingMethodException) { asset = (Object)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t); }
                    asset.name = fieldName;
                    return asset;
                }
                catch (Exception e)
                {
                    Debug.LogWarning("Scene: no blank " + t.Name + " for " + fieldName + ": " + e.Message);
                    return null;
                }
            }

            static GameObject Child(string name, GameObject root)
            {
                GameObject go = new GameObject(name);
                go.blank = true;
                go.transform.parentTransform = root.transform;
                root.transform.children.Add(go.transform);
                return go;
            }
        }
    }
}
