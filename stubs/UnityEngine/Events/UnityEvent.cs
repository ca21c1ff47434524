// Stand-in for the Unity engine (UI): UnityEngine.Events, the UnityAction delegates and the UnityEvent family.
// Invoke calls the persistent calls that a prefab's saved data gives a UnityEvent (EngineHost.CallInPrefab: a
// public method by name on a component, with no argument, one string or one int), then the runtime listeners present
// when it starts, in the order they were added.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
    public delegate void UnityAction<T0, T1, T2>(T0 arg0, T1 arg1, T2 arg2);
    public delegate void UnityAction<T0, T1, T2, T3>(T0 arg0, T1 arg1, T2 arg2, T3 arg3);

    [Serializable]
    public abstract class UnityEventBase
    {
        readonly List<Delegate> m_Calls = new List<Delegate>();

        [Serializable]
        internal sealed class PersistentCall
        {
            public Object target;
            public string method;
            public string argument;
            public bool intArgument;   // the argument is an int, kept as its text
        }

        [SerializeField] List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();

        protected UnityEventBase() { }

        public int GetPersistentEventCount() { return m_PersistentCalls.Count; }

        internal void AddPersistentCall(Object target, string method, object argument)
        {
            m_PersistentCalls.Add(new PersistentCall { target = target, method = method, argument = argument?.ToString(), intArgument = argument is int });
        }

        protected void InvokePersistent()
        {
            foreach (PersistentCall call in m_PersistentCalls.ToArray())
            {
                if (!call.target) continue;
                Type[] args = call.argument == null ? Type.EmptyTypes : new[] { call.intArgument ? typeof(int) : typeof(string) };
                call.target.GetType().GetMethod(call.method, args).Invoke(call.target, call.argument == null ? null : new object[] { call.intArgument ? int.Parse(call.argument) : call.argument });
            }
        }

        public void RemoveAllListeners() { m_Calls.Clear(); }

        protected void AddCall(Delegate call)
        {
            if (call != null) m_Calls.Add(call);
        }

        // Unity removes every runtime listener with the same target and method.
        protected void RemoveCall(Delegate call)
        {
            if (call == null) return;
            m_Calls.RemoveAll(d => d.Target == call.Target && d.Method == call.Method);
        }

        // The listeners present when Invoke starts; one added or removed by a listener counts from the next Invoke.
        protected List<Delegate> PrepareInvoke() { return new List<Delegate>(m_Calls); }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public UnityEvent() { }

        public void AddListener(UnityAction call) { AddCall(call); }

        public void RemoveListener(UnityAction call) { RemoveCall(call); }

        public void Invoke()
        {
            InvokePersistent();
            foreach (Delegate d in PrepareInvoke()) ((UnityAction)d)();
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public UnityEvent() { }

        public void AddListener(UnityAction<T0> call) { AddCall(call); }

        public void RemoveListener(UnityAction<T0> call) { RemoveCall(call); }

        public void Invoke(T0 arg0)
        {
            foreach (Delegate d in PrepareInvoke()) ((UnityAction<T0>)d)(arg0);
        }
    }

    [Serializable]
    public class UnityEvent<T0, T1> : UnityEventBase
    {
        public UnityEvent() { }

        public void AddListener(UnityAction<T0, T1> call) { AddCall(call); }

        public void RemoveListener(UnityAction<T0, T1> call) { RemoveCall(call); }

        public void Invoke(T0 arg0, T1 arg1)
        {
            foreach (Delegate d in PrepareInvoke()) ((UnityAction<T0, T1>)d)(arg0, arg1);
        }
    }

    [Serializable]
    public class UnityEvent<T0, T1, T2> : UnityEventBase
    {
        public UnityEvent() { }

        public void AddListener(UnityAction<T0, T1, T2> call) { AddCall(call); }

        public void RemoveListener(UnityAction<T0, T1, T2> call) { RemoveCall(call); }

        public void Invoke(T0 arg0, T1 arg1, T2 arg2)
        {
            foreach (Delegate d in PrepareInvoke()) ((UnityAction<T0, T1, T2>)d)(arg0, arg1, arg2);
        }
    }

    [Serializable]
    public class UnityEvent<T0, T1, T2, T3> : UnityEventBase
    {
        public UnityEvent() { }

        public void AddListener(UnityAction<T0, T1, T2, T3> call) { AddCall(call); }

        public void RemoveListener(UnityAction<T0, T1, T2, T3> call) { RemoveCall(call); }

        public void Invoke(T0 arg0, T1 arg1, T2 arg2, T3 arg3)
        {
            foreach (Delegate d in PrepareInvoke()) ((UnityAction<T0, T1, T2, T3>)d)(arg0, arg1, arg2, arg3);
        }
    }
}
