// Stand-in for UnityEngine.Events (UnityAction, UnityEvent, UnityEvent<T>): listeners kept and invoked in order.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public abstract class UnityEventBase
    {
        /// <summary>Listeners added from script (AddListener).</summary>
        private readonly List<Delegate> m_RuntimeCalls = new List<Delegate>();

        /// <summary>Inspector-wired calls (the view's on="event=Type.Method").</summary>
        private readonly List<Delegate> m_PersistentCalls = new List<Delegate>();

        protected void AddCall(Delegate d) { if (d != null) m_RuntimeCalls.Add(d); }

        /// <summary>Persistent calls first, then runtime ones, as a copy so listeners may change the lists.</summary>
        protected Delegate[] Calls() { return m_PersistentCalls.Concat(m_RuntimeCalls).ToArray(); }

        /// <summary>Removes the listeners added from script; inspector-wired calls stay, as in Unity.</summary>
        public void RemoveAllListeners() { m_RuntimeCalls.Clear(); }

        /// <summary>Wires a public method with no parameter or with the event's arguments (the view loader).</summary>
        internal void AddPersistentListener(object target, MethodInfo method)
        {
            m_PersistentCalls.Add(BindPersistent(method.IsStatic ? null : target, method));
        }

        protected abstract Delegate BindPersistent(object target, MethodInfo method);
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { AddCall(call); }

        public void Invoke()
        {
            foreach (Delegate d in Calls())
                ((UnityAction)d)();
        }

        protected override Delegate BindPersistent(object target, MethodInfo method)
        {
            return Delegate.CreateDelegate(typeof(UnityAction), target, method);
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { AddCall(call); }

        public void Invoke(T0 arg0)
        {
            foreach (Delegate d in Calls())
                ((UnityAction<T0>)d)(arg0);
        }

        protected override Delegate BindPersistent(object target, MethodInfo method)
        {
            if (method.GetParameters().Length > 0)
                return Delegate.CreateDelegate(typeof(UnityAction<T0>), target, method);
            UnityAction call = (UnityAction)Delegate.CreateDelegate(typeof(UnityAction), target, method);
            return (UnityAction<T0>)(arg0 => call());
        }
    }
}
