// Stand-in for the Unity engine: Coroutine, the yield instructions, AsyncOperation and the coroutine scheduler.
//
// For the other stand-in parts: a type that a coroutine should wait on either derives from
// CustomYieldInstruction (keepWaiting is polled once a frame after Update; WWW does this) or from
// AsyncOperation (UnityWebRequestAsyncOperation, ResourceRequest, ...): call the internal SetDone() from the
// engine's thread when the work has finished (or override isDone / progress), and set progress with
// SetProgress(). A coroutine waiting on it resumes in the first coroutine pass after isDone turns true.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public virtual void Reset() { }
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        float m_WaitUntilTime = -1f;
        public float waitTime { get; set; }
        public WaitForSecondsRealtime(float time) { waitTime = time; }
        public override bool keepWaiting
        {
            get
            {
                if (m_WaitUntilTime < 0f) m_WaitUntilTime = Time.realtimeSinceStartup + waitTime;
                bool wait = Time.realtimeSinceStartup < m_WaitUntilTime;
                if (!wait) m_WaitUntilTime = -1f;
                return wait;
            }
        }
        public override void Reset() { m_WaitUntilTime = -1f; }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> m_Predicate;
        public WaitUntil(Func<bool> predicate) { m_Predicate = predicate; }
        public override bool keepWaiting { get { return !m_Predicate(); } }
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> m_Predicate;
        public WaitWhile(Func<bool> predicate) { m_Predicate = predicate; }
        public override bool keepWaiting { get { return m_Predicate(); } }
    }

    public class AsyncOperation : YieldInstruction
    {
        bool m_IsDone;
        float m_Progress;
        Action<AsyncOperation> m_Completed;

        public virtual bool isDone { get { return m_IsDone; } }
        public virtual float progress { get { return m_Progress; } }
        /// <summary>
        /// Only stored and returned: Coroutines never reads priority, while Unity uses it to order
        /// pending asynchronous operations.
        /// </summary>
        public int priority { get; set; }
        /// <summary>
        /// Only stored as well: SetDone completes the operation whatever this holds, while in Unity
        /// a scene load with this false stops at 0.9 progress and is not done until it turns true.
        /// </summary>
        public bool allowSceneActivation { get; set; } = true;

        public event Action<AsyncOperation> completed
        {
            add
            {
                if (isDone) value(this);
                else m_Completed += value;
            }
            remove { m_Completed -= value; }
        }

        internal void SetProgress(float value) { m_Progress = value; }
        internal void SetDone()
        {
            if (m_IsDone) return;
            m_Progress = 1f;
            m_IsDone = true;
            Action<AsyncOperation> handler = m_Completed;
            m_Completed = null;
            if (handler != null)
            {
                try { handler(this); }
                catch (Exception e) { Debug.LogException(e); }
            }
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal enum WaitKind { None, NextFrame, Seconds, FixedUpdate, EndOfFrame, Custom, Routine, Async }

        internal readonly MonoBehaviour m_Owner;
        internal readonly IEnumerator m_Root;
        internal readonly string m_MethodName;
        internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal WaitKind m_Wait;
        internal int m_WaitFrame;
        internal int m_WaitFixedStep;
        internal float m_WaitUntil;
        internal CustomYieldInstruction m_WaitCustom;
        internal Coroutine m_WaitRoutine;
        internal AsyncOperation m_WaitAsync;
        internal bool m_Done;
        internal List<Coroutine> m_Waiters;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            m_Owner = owner;
            m_Root = routine;
            m_MethodName = methodName;
            m_Stack.Push(routine);
        }
    }

    // Runs coroutines: each frame pass resumes those whose wait is over, in start order.
    internal static class Coroutines
    {
        internal enum Phase { Fixed, Update, EndOfFrame }

        static readonly List<Coroutine> s_Running = new List<Coroutine>();

        internal static void Clear() { s_Running.Clear(); }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (!owner)
                throw new MissingReferenceException("The object of type '" + owner.GetType().Name + "' has been destroyed but you are still trying to access it.");
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine(owner, routine, methodName);
            s_Running.Add(co);
            Advance(co);
            return co;
        }

        // Steps the coroutine's innermost routine until it yields something that waits.
        static void Advance(Coroutine co)
        {
            co.m_Wait = Coroutine.WaitKind.None;
            while (!co.m_Done)
            {
                IEnumerator top = co.m_Stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Finish(co);
                    return;
                }
                if (co.m_Done) return;
                if (!more)
                {
                    co.m_Stack.Pop();
                    if (co.m_Stack.Count == 0) { Finish(co); return; }
                    continue;
                }
                if (top is CustomYieldInstruction)
                {
                    // MoveNext returned keepWaiting == true: poll it again next frame.
                    co.m_Wait = Coroutine.WaitKind.NextFrame;
                    co.m_WaitFrame = Time.frameCount;
                    return;
                }
                if (SetWait(co, top.Current)) return;
            }
        }

        // Returns false when the coroutine can go on at once (a nested routine was pushed).
        static bool SetWait(Coroutine co, object current)
        {
            if (current == null)
            {
                co.m_Wait = Coroutine.WaitKind.NextFrame;
                co.m_WaitFrame = Time.frameCount;
                return true;
            }
            if (current is WaitForSeconds wfs)
            {
                co.m_Wait = Coroutine.WaitKind.Seconds;
                co.m_WaitUntil = Time.time + wfs.m_Seconds;
                co.m_WaitFrame = Time.frameCount;
                return true;
            }
            if (current is WaitForFixedUpdate)
            {
                co.m_Wait = Coroutine.WaitKind.FixedUpdate;
                co.m_WaitFixedStep = Engine.s_FixedStepCount;
                return true;
            }
            if (current is WaitForEndOfFrame)
            {
                co.m_Wait = Coroutine.WaitKind.EndOfFrame;
                co.m_WaitFrame = Engine.s_InEndOfFrame ? Time.frameCount : Time.frameCount - 1;
                return true;
            }
            if (current is Coroutine target)
            {
                co.m_Wait = Coroutine.WaitKind.Routine;
                co.m_WaitRoutine = target;
                co.m_WaitFrame = Time.frameCount;
                if (!target.m_Done)
                {
                    if (target.m_Waiters == null) target.m_Waiters = new List<Coroutine>();
                    target.m_Waiters.Add(co);
                }
                return true;
            }
            if (current is AsyncOperation op)
            {
                co.m_Wait = Coroutine.WaitKind.Async;
                co.m_WaitAsync = op;
                return true;
            }
            if (current is IEnumerator nested)
            {
                co.m_Stack.Push(nested);
                return false;
            }
            co.m_Wait = Coroutine.WaitKind.NextFrame;
            co.m_WaitFrame = Time.frameCount;
            return true;
        }

        static void Finish(Coroutine co)
        {
            if (co.m_Done) return;
            co.m_Done = true;
            co.m_Stack.Clear();
            co.m_Wait = Coroutine.WaitKind.None;
            List<Coroutine> waiters = co.m_Waiters;
            co.m_Waiters = null;
            if (waiters == null) return;
            foreach (Coroutine w in waiters)
            {
                if (!w.m_Done && w.m_Wait == Coroutine.WaitKind.Routine && w.m_WaitRoutine == co && w.m_Owner)
                    Advance(w);
            }
        }

        static bool Ready(Coroutine co, Phase phase)
        {
            switch (co.m_Wait)
            {
                case Coroutine.WaitKind.NextFrame:
                    return phase == Phase.Update && Time.frameCount > co.m_WaitFrame;
                case Coroutine.WaitKind.Seconds:
                    return phase == Phase.Update && Time.frameCount > co.m_WaitFrame && Time.time >= co.m_WaitUntil;
                case Coroutine.WaitKind.FixedUpdate:
                    return phase == Phase.Fixed && Engine.s_FixedStepCount > co.m_WaitFixedStep;
                case Coroutine.WaitKind.EndOfFrame:
                    return phase == Phase.EndOfFrame && Time.frameCount > co.m_WaitFrame;
                case Coroutine.WaitKind.Routine:
                    return phase == Phase.Update && co.m_WaitRoutine.m_Done && Time.frameCount > co.m_WaitFrame;
                case Coroutine.WaitKind.Async:
                    return phase == Phase.Update && co.m_WaitAsync.isDone;
                default:
                    return false;
            }
        }

        internal static void Run(Phase phase)
        {
            if (s_Running.Count == 0) return;
            Coroutine[] snapshot = s_Running.ToArray();
            foreach (Coroutine co in snapshot)
            {
                if (co.m_Done) continue;
                if (!co.m_Owner) { Finish(co); continue; }
                if (Ready(co, phase)) Advance(co);
            }
            s_Running.RemoveAll(c => c.m_Done);
        }

        internal static void Stop(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) return;
            foreach (Coroutine co in s_Running.ToArray())
                if (!co.m_Done && co.m_Owner == owner && co.m_Root == routine) Finish(co);
        }
        internal static void Stop(MonoBehaviour owner, Coroutine routine)
        {
            if (routine == null) return;
            if (!routine.m_Done && routine.m_Owner == owner) Finish(routine);
        }
        internal static void Stop(MonoBehaviour owner, string methodName)
        {
            foreach (Coroutine co in s_Running.ToArray())
                if (!co.m_Done && co.m_Owner == owner && co.m_MethodName == methodName) Finish(co);
        }
        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (Coroutine co in s_Running.ToArray())
                if (!co.m_Done && ReferenceEquals(co.m_Owner, owner)) Finish(co);
        }
    }

    // Invoke / InvokeRepeating timers, run once a frame after Update.
    internal static class Invoker
    {
        sealed class Entry
        {
            public MonoBehaviour target;
            public string method;
            public float time;
            public float repeat;
            public bool cancelled;
        }

        static readonly List<Entry> s_Entries = new List<Entry>();

        internal static void Clear() { s_Entries.Clear(); }

        internal static void Add(MonoBehaviour target, string methodName, float delay, float repeatRate)
        {
            s_Entries.Add(new Entry { target = target, method = methodName, time = Time.time + Math.Max(0f, delay), repeat = repeatRate });
        }

        internal static void Cancel(MonoBehaviour target, string methodName)
        {
            foreach (Entry e in s_Entries)
                if (ReferenceEquals(e.target, target) && (methodName == null || e.method == methodName)) e.cancelled = true;
            s_Entries.RemoveAll(e => e.cancelled);
        }

        internal static bool IsInvoking(MonoBehaviour target, string methodName)
        {
            foreach (Entry e in s_Entries)
                if (!e.cancelled && ReferenceEquals(e.target, target) && (methodName == null || e.method == methodName)) return true;
            return false;
        }

        internal static void Run()
        {
            if (s_Entries.Count == 0) return;
            Entry[] snapshot = s_Entries.ToArray();
            foreach (Entry e in snapshot)
            {
                if (e.cancelled) continue;
                if (!e.target) { e.cancelled = true; continue; }
                if (Time.time < e.time) continue;
                if (e.repeat > 0f) e.time += e.repeat;
                else e.cancelled = true;
                if (!Engine.InvokeByName(e.target, e.method))
                    Debug.LogError("Trying to Invoke method: " + e.target.GetType().Name + "." + e.method + " couldn't be called.");
            }
            s_Entries.RemoveAll(e => e.cancelled);
        }
    }
}
