// Part of the stand-in for the Unity engine: coroutines, yield instructions, Invoke, AsyncOperation.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_owner;
        internal IEnumerator m_routine;
        internal bool m_done;
        internal Scheduler.Wait m_kind;
        internal float m_until;
        internal int m_frame;
        internal object m_wait;
        internal List<Coroutine> m_waiters;

        internal Coroutine() { }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;

        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public virtual void Reset() { }
    }

    /// <summary>
    /// Unlike Unity's AsyncOperation, this one has no isDone, progress or completed event. Yielding
    /// it takes the default branch in Scheduler.Advance, so the coroutine resumes on the next frame
    /// instead of waiting for the operation.
    /// </summary>
    public class AsyncOperation : YieldInstruction
    {
    }
}

namespace UnityEngine.StandIn
{
    /// <summary>Runs coroutines and Invoke timers for the frame loop.</summary>
    internal static class Scheduler
    {
        internal enum Wait { Frame, Time, Coroutine, Custom }

        private sealed class InvokeCall
        {
            public MonoBehaviour Owner;
            public string Method;
            public float Due;
            public int Frame;
            public bool Cancelled;
        }

        private static readonly List<Coroutine> s_running = new List<Coroutine>();
        private static readonly List<InvokeCall> s_invokes = new List<InvokeCall>();

        internal static void Clear()
        {
            foreach (Coroutine c in s_running)
                c.m_done = true;
            s_running.Clear();
            s_invokes.Clear();
        }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine co = new Coroutine { m_owner = owner, m_routine = routine };
            s_running.Add(co);
            Advance(co);
            return co;
        }

        /// <summary>Runs the coroutine to its next yield and records what it waits for.</summary>
        private static void Advance(Coroutine co)
        {
            if (co.m_done)
                return;
            bool more;
            try
            {
                more = co.m_routine.MoveNext();
            }
            catch (Exception e)
            {
                more = false;
                co.m_done = true;
                Finish(co);
                Host.Report(e);
                return;
            }
            if (co.m_done)
                return;
            if (!more)
            {
                Finish(co);
                return;
            }
            object y = co.m_routine.Current;
            co.m_frame = Time.frameCount;
            co.m_wait = null;
            co.m_kind = Wait.Frame;
            switch (y)
            {
                case WaitForSeconds w:
                    co.m_kind = Wait.Time;
                    co.m_until = Time.time + w.m_Seconds;
                    break;
                case Coroutine c:
                    WaitOn(co, c);
                    break;
                case CustomYieldInstruction custom:
                    co.m_kind = Wait.Custom;
                    co.m_wait = custom;
                    break;
                case IEnumerator nested:
                    WaitOn(co, Start(co.m_owner, nested));
                    break;
            }
        }

        private static void WaitOn(Coroutine co, Coroutine child)
        {
            if (child == null || child.m_done)
                return;
            co.m_kind = Wait.Coroutine;
            co.m_wait = child;
            (child.m_waiters ?? (child.m_waiters = new List<Coroutine>())).Add(co);
        }

        /// <summary>A finished coroutine resumes those waiting on it in the same frame.</summary>
        private static void Finish(Coroutine co)
        {
            co.m_done = true;
            if (co.m_waiters == null)
                return;
            foreach (Coroutine w in co.m_waiters.ToArray())
                if (!w.m_done && w.m_kind == Wait.Coroutine && ReferenceEquals(w.m_wait, co) && Object.Alive(w.m_owner) && w.m_owner.m_go.activeInHierarchy)
                    Advance(w);
        }

        private static bool Ready(Coroutine co)
        {
            switch (co.m_kind)
            {
                case Wait.Frame: return Time.frameCount > co.m_frame;
                case Wait.Time: return Time.frameCount > co.m_frame && Time.time >= co.m_until - 1e-5f;
                case Wait.Coroutine: return ((Coroutine)co.m_wait).m_done;
                case Wait.Custom: return Time.frameCount > co.m_frame && !((CustomYieldInstruction)co.m_wait).keepWaiting;
                default: return false;
            }
        }

        internal static void RunCoroutines()
        {
            foreach (Coroutine co in s_running.ToArray())
            {
                if (co.m_done)
                    continue;
                if (!Object.Alive(co.m_owner) || !co.m_owner.m_go.activeInHierarchy)
                    co.m_done = true;
                else if (Ready(co))
                    Advance(co);
            }
            s_running.RemoveAll(c => c.m_done);
        }

        internal static void Stop(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (Coroutine co in s_running)
                if (ReferenceEquals(co.m_owner, owner) && ReferenceEquals(co.m_routine, routine))
                    co.m_done = true;
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (Coroutine co in s_running)
                if (ReferenceEquals(co.m_owner, owner))
                    co.m_done = true;
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time)
        {
            s_invokes.Add(new InvokeCall { Owner = owner, Method = method, Due = Time.time + time, Frame = Time.frameCount });
        }

        /// <summary>The owner's pending invokes of that method, or all of them for null.</summary>
        internal static void CancelInvoke(MonoBehaviour owner, string method = null)
        {
            foreach (InvokeCall c in s_invokes)
                if (ReferenceEquals(c.Owner, owner) && (method == null || c.Method == method))
                    c.Cancelled = true;
        }

        internal static void RunInvokes()
        {
            foreach (InvokeCall c in s_invokes.ToArray())
            {
                if (c.Cancelled)
                    continue;
                if (!Object.Alive(c.Owner))
                {
                    c.Cancelled = true;
                    continue;
                }
                if (Time.frameCount <= c.Frame || Time.time < c.Due - 1e-5f)
                    continue;
                c.Cancelled = true;
                MethodInfo m = Host.FindMethod(c.Owner.GetType(), c.Method, null);
                if (m == null)
                    Debug.LogError("Trying to Invoke method: " + c.Owner.GetType().Name + "." + c.Method + " couldn't be called.");
                else
                    Host.Invoke(c.Owner, m, null);
            }
            s_invokes.RemoveAll(c => c.Cancelled);
        }
    }
}
