// Stand-in for the Unity engine (not the real engine): coroutine handles and the things a coroutine can wait on.
using System;
using System.Collections;

namespace UnityEngine
{
    public class YieldInstruction { }

    /// <summary>Handle of a running coroutine (returned by StartCoroutine).</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal Coroutine() { }
        internal MonoBehaviour owner;
        internal IEnumerator root;
        internal readonly System.Collections.Generic.Stack<IEnumerator> stack = new System.Collections.Generic.Stack<IEnumerator>();
        internal object waitingOn;
        internal float resumeAt;
        internal int resumeFrame;
        internal bool done;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        float until = -1f;
        public float waitTime { get; set; }
        public WaitForSecondsRealtime(float time) { waitTime = time; }
        public override bool keepWaiting
        {
            get
            {
                if (until < 0f) until = Time.realtimeSinceStartup + waitTime;
                if (Time.realtimeSinceStartup < until) return true;
                until = -1f;
                return false;
            }
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public virtual void Reset() { }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting { get { return !predicate(); } }
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting { get { return predicate(); } }
    }

    /// <summary>
    /// A background operation a coroutine can wait on. Subclasses (web requests...) override isDone/progress
    /// or call SetDone; the scene loader drives the scene-load kind.
    /// </summary>
    public class AsyncOperation : YieldInstruction
    {
        bool doneFlag;
        float progressValue;
        Action<AsyncOperation> completedHandlers;

        public virtual bool isDone { get { return doneFlag; } }
        public virtual float progress { get { return doneFlag ? 1f : progressValue; } }
        public bool allowSceneActivation { get; set; } = true;
        public int priority { get; set; }

        /// <summary>Raised when the operation finishes (at once if it already has).</summary>
        public event Action<AsyncOperation> completed
        {
            add { if (isDone) value(this); else completedHandlers += value; }
            remove { completedHandlers -= value; }
        }

        protected internal void SetProgress(float value) { progressValue = value; }

        /// <summary>Marks the operation finished and raises completed.</summary>
        protected internal void SetDone()
        {
            if (doneFlag) return;
            doneFlag = true;
            progressValue = 1f;
            Action<AsyncOperation> h = completedHandlers;
            completedHandlers = null;
            if (h != null)
            {
                try { h(this); } catch (Exception e) { Debug.LogException(e); }
            }
        }
    }
}
