// Stand-in for the Unity engine (not the real engine): coroutine and Invoke scheduling on the frame clock.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    internal static class Scheduler
    {
        const float Epsilon = 1e-4f;
        static readonly List<Coroutine> running = new List<Coroutine>();
        static readonly object EndOfFrameMark = new object();

        sealed class InvokeEntry
        {
            public MonoBehaviour owner;
            public string method;
            public float due;
            public float repeat;
            public bool cancelled;
        }

        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();

        // ---- coroutines ---------------------------------------------------------------------------------------

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine co = new Coroutine();
            co.owner = owner;
            co.root = routine;
            co.stack.Push(routine);
            running.Add(co);
            Advance(co);
            return co;
        }

        internal static void Stop(Coroutine co) { co.done = true; }

        internal static void Stop(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (Coroutine co in running)
                if (ReferenceEquals(co.owner, owner) && ReferenceEquals(co.root, routine)) co.done = true;
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (Coroutine co in running)
                if (ReferenceEquals(co.owner, owner)) co.done = true;
        }

        /// <summary>Runs the coroutine until it yields something it has to wait for.</summary>
        static void Advance(Coroutine co)
        {
            while (!co.done)
            {
                IEnumerator top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    co.done = true;
                    return;
                }
                if (co.done) return;
                if (!more)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) { co.done = true; return; }
                    continue;
                }
                object y = top.Current;
                co.waitingOn = y;
                if (y == null)
                {
                    co.resumeFrame = Time.frameCount + 1;
                    return;
                }
                if (y is WaitForSeconds w)
                {
                    co.resumeAt = Time.time + w.seconds;
                    co.resumeFrame = Time.frameCount + 1;
                    return;
                }
                if (y is WaitForEndOfFrame)
                {
                    co.waitingOn = EndOfFrameMark;
                    return;
                }
                if (y is Coroutine other)
                {
                    if (other.done) continue;
                    return;
                }
                if (y is AsyncOperation) return;
                if (y is IEnumerator nested)
                {
                    co.stack.Push(nested);
                    continue;
                }
                // anything else (WaitForFixedUpdate, an unknown object) waits one frame
                co.waitingOn = null;
                co.resumeFrame = Time.frameCount + 1;
                return;
            }
        }

        static bool Ready(Coroutine co)
        {
            object w = co.waitingOn;
            if (w == null) return Time.frameCount >= co.resumeFrame;
            if (w is WaitForSeconds) return Time.frameCount >= co.resumeFrame && Time.time + Epsilon >= co.resumeAt;
            if (w is Coroutine other) return other.done;
            if (w is AsyncOperation op) return op.isDone;
            return false;
        }

        /// <summary>After Update: resume coroutines whose wait is over.</summary>
        internal static void RunCoroutines(bool endOfFrame)
        {
            Coroutine[] batch = running.ToArray();
            foreach (Coroutine co in batch)
            {
                if (co.done) continue;
                if (co.owner == null || !co.owner.gameObject.activeInHierarchy) { co.done = true; continue; }
                bool ready = endOfFrame ? ReferenceEquals(co.waitingOn, EndOfFrameMark) : (!ReferenceEquals(co.waitingOn, EndOfFrameMark) && Ready(co));
                if (ready) Advance(co);
            }
            running.RemoveAll(c => c.done);
        }

        // ---- Invoke by name -----------------------------------------------------------------------------------

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
        {
            // Unity also rejects positive repeat rates up to 0.00001; this stub accepts any
            // positive rate.
            if (repeat == 0f || (repeat < 0f && repeat != -1f))
            {
                Debug.LogError("Invoke repeat rate has to be larger than 0.00001F");
                return;
            }
            invokes.Add(new InvokeEntry { owner = owner, method = method, due = Time.time + Math.Max(0f, time), repeat = repeat });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            foreach (InvokeEntry e in invokes)
                if (ReferenceEquals(e.owner, owner) && (method == null || e.method == method)) e.cancelled = true;
        }

        internal static bool IsInvoking(MonoBehaviour owner, string method)
        {
            foreach (InvokeEntry e in invokes)
                if (!e.cancelled && ReferenceEquals(e.owner, owner) && (method == null || e.method == method)) return true;
            return false;
        }

        internal static void RunInvokes()
        {
            foreach (InvokeEntry e in invokes.ToArray())
            {
                if (e.cancelled) continue;
                if (e.owner == null) { e.cancelled = true; continue; }
                if (Time.time + Epsilon < e.due) continue;
                if (e.repeat > 0f) e.due += e.repeat;
                else e.cancelled = true;
                if (Engine.FindMethod(e.owner.GetType(), e.method ?? "", Type.EmptyTypes) == null) e.cancelled = true;
                Engine.CallByName(e.owner, e.method, true);
            }
            invokes.RemoveAll(x => x.cancelled);
        }

        internal static void Clear()
        {
            foreach (Coroutine co in running) co.done = true;
            running.Clear();
            invokes.Clear();
        }
    }
}
