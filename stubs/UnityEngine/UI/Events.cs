// Stand-in for the Unity engine (not the real engine): UnityEvent and UnityAction, runtime listeners only.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    /// <summary>
    /// Listeners added from code. They are runtime state: a copy of the owning object (Instantiate) starts
    /// without them, as in the engine, where only inspector-wired calls are copied.
    /// </summary>
    [Serializable]
    public abstract class UnityEventBase
    {
        [NonSerialized] List<Delegate> calls;

        internal List<Delegate> Calls { get { return calls ?? (calls = new List<Delegate>()); } }

        internal void Add(Delegate call) { if (call != null) Calls.Add(call); }

        internal void Remove(Delegate call)
        {
            if (call == null || calls == null) return;
            // The engine removes every registration of the same target and method.
            calls.RemoveAll(d => d.Equals(call));
        }

        /// <summary>Listeners to call, taken before the call so that a listener may add or remove others.</summary>
        internal Delegate[] Snapshot() { return calls == null ? new Delegate[0] : calls.ToArray(); }

        public void RemoveAllListeners() { if (calls != null) calls.Clear(); }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { Add(call); }
        public void RemoveListener(UnityAction call) { Remove(call); }
        public void Invoke() { foreach (Delegate d in Snapshot()) ((UnityAction)d)(); }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { Add(call); }
        public void RemoveListener(UnityAction<T0> call) { Remove(call); }
        public void Invoke(T0 arg0) { foreach (Delegate d in Snapshot()) ((UnityAction<T0>)d)(arg0); }
    }

    [Serializable]
    public class UnityEvent<T0, T1> : UnityEventBase
    {
        public void AddListener(UnityAction<T0, T1> call) { Add(call); }
        public void RemoveListener(UnityAction<T0, T1> call) { Remove(call); }
        public void Invoke(T0 arg0, T1 arg1) { foreach (Delegate d in Snapshot()) ((UnityAction<T0, T1>)d)(arg0, arg1); }
    }
}
