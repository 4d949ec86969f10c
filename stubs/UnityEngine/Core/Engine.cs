// Stand-in for the Unity engine (not the real engine): the object registry, life-cycle messages and destruction.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    internal static class Engine
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Behaviour> behaviours = new List<Behaviour>();
        static readonly List<Behaviour> startQueue = new List<Behaviour>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static readonly List<KeyValuePair<Object, float>> timedDestroy = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methodCache = new Dictionary<(Type, string, int), MethodInfo>();
        internal static int mainThreadId = Thread.CurrentThread.ManagedThreadId;
        internal static bool quitRequested;

        internal static readonly Assembly StandInAssembly = typeof(Engine).Assembly;

        internal static bool IsMainThread { get { return Thread.CurrentThread.ManagedThreadId == mainThreadId; } }

        internal static void Register(GameObject go) { objects.Add(go); }

        internal static void RegisterComponent(Component c)
        {
            if (c is Behaviour b) behaviours.Add(b);
        }

        internal static IEnumerable<GameObject> LiveObjects()
        {
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed) yield return go;
        }

        internal static List<Behaviour> Behaviours { get { return behaviours; } }

        // ---- messages ---------------------------------------------------------------------------------------------

        /// <summary>The message method (any visibility, declared on the type or a base type), or null.</summary>
        internal static MethodInfo FindMethod(Type type, string name, Type[] args)
        {
            MethodInfo mi;
            lock (methodCache)
            {
                if (methodCache.TryGetValue((type, name, args.Length), out mi)) return mi;
                for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
                {
                    mi = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, args, null);
                    if (mi != null) break;
                }
                methodCache[(type, name, args.Length)] = mi;
            }
            return mi;
        }

        internal static bool HasMessage(Behaviour b, string name)
        {
            return b is MonoBehaviour && FindMethod(b.GetType(), name, Type.EmptyTypes) != null;
        }

        /// <summary>Calls a message if the behaviour has it; exceptions are logged, as the engine does.</summary>
        internal static object Send(Behaviour b, string name)
        {
            if (!(b is MonoBehaviour)) return null;
            MethodInfo mi = FindMethod(b.GetType(), name, Type.EmptyTypes);
            if (mi == null) return null;
            return Invoke(b, mi, null);
        }

        internal static object Send(Behaviour b, string name, object arg, Type argType)
        {
            if (!(b is MonoBehaviour)) return null;
            MethodInfo mi = FindMethod(b.GetType(), name, new[] { argType });
            if (mi == null) return null;
            return Invoke(b, mi, new[] { arg });
        }

        internal static object Invoke(object target, MethodInfo mi, object[] args)
        {
            try { return mi.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            catch (Exception e) { Debug.LogException(e); }
            return null;
        }

        /// <summary>Calls a parameterless method by name (Invoke, SendMessage); a missing name is logged, not thrown.</summary>
        internal static object CallByName(MonoBehaviour mb, string methodName, bool logMissing)
        {
            // logMissing is never read in this stub, so a missing or null method name always logs
            // this Invoke-style error, even for SendMessage; Unity's SendMessage with
            // SendMessageOptions.DontRequireReceiver logs nothing for a missing receiver.
            MethodInfo mi = methodName == null ? null : FindMethod(mb.GetType(), methodName, Type.EmptyTypes);
            if (mi == null)
            {
                Debug.LogError("Trying to Invoke method: " + mb.GetType().Name + "." + methodName + " couldn't be called.");
                return null;
            }
            return Invoke(mb, mi, null);
        }

        // ---- life cycle -----------------------------------------------------------------------------------------

        /// <summary>Awake (first time) then OnEnable, when the behaviour is enabled on an active object.</summary>
        internal static void Wake(Behaviour b)
        {
            if (b.destroyed || b.owner == null || !b.owner.activeInHierarchy) return;
            if (!b.awoken)
            {
                b.awoken = true;
                Send(b, "Awake");
            }
            if (b.enabledFlag && !b.enabledCalled && !b.destroyed && b.owner.activeInHierarchy)
            {
                b.enabledCalled = true;
                Send(b, "OnEnable");
                if (!b.started) startQueue.Add(b);
            }
        }

        internal static void Sleep(Behaviour b)
        {
            if (!b.enabledCalled) return;
            b.enabledCalled = false;
            Send(b, "OnDisable");
        }

        static void CollectActive(GameObject go, List<Behaviour> into)
        {
            if (go.destroyed || !go.activeSelfFlag) return;
            foreach (Component c in go.components)
                if (c is Behaviour b && !b.destroyed) into.Add(b);
            foreach (Transform child in go.transform.children.ToArray())
                CollectActive(child.owner, into);
        }

        internal static void ActivateHierarchy(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            List<Behaviour> list = new List<Behaviour>();
            CollectActive(go, list);
            foreach (Behaviour b in list) Wake(b);
        }

        /// <summary>Called while the object is still active: OnDisable and coroutines stopped on the whole subtree.</summary>
        internal static void DeactivateHierarchy(GameObject go)
        {
            List<Behaviour> list = new List<Behaviour>();
            CollectActive(go, list);
            foreach (Behaviour b in list)
            {
                if (b is MonoBehaviour mb) Scheduler.StopAll(mb);
                Sleep(b);
            }
        }

        internal static void RunStarts()
        {
            for (int guard = 0; guard < 100 && startQueue.Count > 0; guard++)
            {
                Behaviour[] batch = startQueue.ToArray();
                startQueue.Clear();
                foreach (Behaviour b in batch)
                {
                    if (b.destroyed || b.started || !b.enabledCalled) continue;
                    b.started = true;
                    object r = Send(b, "Start");
                    if (r is System.Collections.IEnumerator e && b is MonoBehaviour mb && mb.owner.activeInHierarchy)
                        Scheduler.Start(mb, e);
                }
            }
        }

        /// <summary>Update, FixedUpdate or LateUpdate on every started, enabled behaviour of an active object.</summary>
        internal static void RunUpdate(string message)
        {
            // The same loop serves FixedUpdate, so this stub calls FixedUpdate exactly once per
            // stepped frame, while Unity runs it on its fixed timestep, zero or several times in
            // one frame.
            foreach (Behaviour b in behaviours.ToArray())
            {
                if (b.destroyed || !b.started || !b.enabledCalled) continue;
                Send(b, message);
            }
        }

        internal static void Broadcast(string message, object arg, Type argType)
        {
            foreach (Behaviour b in behaviours.ToArray())
            {
                if (b.destroyed || !b.awoken) continue;
                if (argType == null) Send(b, message);
                else Send(b, message, arg, argType);
            }
        }

        internal static void Quit()
        {
            if (quitRequested) return;
            quitRequested = true;
            Broadcast("OnApplicationQuit", null, null);
        }

        // ---- destruction ----------------------------------------------------------------------------------------

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            if (delay > 0f) { timedDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + delay)); return; }
            if (obj.destroyPending) return;
            obj.destroyPending = true;
            destroyQueue.Add(obj);
        }

        /// <summary>End of frame: the objects given to Destroy go away.</summary>
        internal static void FlushDestroys()
        {
            for (int i = timedDestroy.Count - 1; i >= 0; i--)
            {
                if (Time.time + 1e-4f >= timedDestroy[i].Value)
                {
                    Object o = timedDestroy[i].Key;
                    timedDestroy.RemoveAt(i);
                    if (!o.destroyed && !o.destroyPending) { o.destroyPending = true; destroyQueue.Add(o); }
                }
            }
            for (int guard = 0; guard < 100 && destroyQueue.Count > 0; guard++)
            {
                Object[] batch = destroyQueue.ToArray();
                destroyQueue.Clear();
                foreach (Object o in batch) DestroyNow(o, true);
            }
            Purge();
        }

        internal static void Purge()
        {
            objects.RemoveAll(g => g.destroyed);
            behaviours.RemoveAll(b => b.destroyed);
        }

        static void CollectAll(GameObject go, List<GameObject> into)
        {
            into.Add(go);
            foreach (Transform child in go.transform.children.ToArray()) CollectAll(child.owner, into);
        }

        internal static void DestroyNow(Object obj, bool callbacks)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                List<GameObject> tree = new List<GameObject>();
                CollectAll(go, tree);
                if (callbacks)
                {
                    foreach (GameObject g in tree)
                        foreach (Component c in g.components.ToArray())
                            if (c is Behaviour b && !b.destroyed)
                            {
                                if (b is MonoBehaviour mb) { Scheduler.StopAll(mb); Scheduler.CancelInvoke(mb, null); }
                                Sleep(b);
                            }
                    foreach (GameObject g in tree)
                        foreach (Component c in g.components.ToArray())
                            if (c is Behaviour b && b.awoken && !b.destroyed) Send(b, "OnDestroy");
                }
                foreach (GameObject g in tree)
                {
                    foreach (Component c in g.components) c.destroyed = true;
                    g.destroyed = true;
                }
                Transform parent = go.transform.parentTransform;
                if (!ReferenceEquals(parent, null)) parent.children.Remove(go.transform);
                go.transform.parentTransform = null;
                return;
            }
            if (obj is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
                return;
            }
            if (obj is Component comp)
            {
                if (callbacks && comp is Behaviour b)
                {
                    if (b is MonoBehaviour mb) { Scheduler.StopAll(mb); Scheduler.CancelInvoke(mb, null); }
                    Sleep(b);
                    if (b.awoken) Send(b, "OnDestroy");
                }
                comp.destroyed = true;
                if (!ReferenceEquals(comp.owner, null)) comp.owner.components.Remove(comp);
                return;
            }
            obj.destroyed = true;
        }

        /// <summary>Host reset: every object goes away without callbacks.</summary>
        internal static void ResetAll()
        {
            foreach (GameObject go in objects)
            {
                foreach (Component c in go.components) c.destroyed = true;
                go.destroyed = true;
            }
            objects.Clear();
            behaviours.Clear();
            startQueue.Clear();
            destroyQueue.Clear();
            timedDestroy.Clear();
            quitRequested = false;
            mainThreadId = Thread.CurrentThread.ManagedThreadId;
        }
    }
}
