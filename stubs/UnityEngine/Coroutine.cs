// Stand-in for UnityEngine.Coroutine and the yield instructions (Unity engine): run on simulated frames.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_Owner;
        internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal bool m_Done;
        // What the coroutine waits for.
        internal int m_ResumeFrame;
        internal double m_ResumeTime = double.NegativeInfinity;
        internal double m_ResumeRealtime = double.NegativeInfinity;
        internal Coroutine m_WaitCoroutine;
        internal CustomYieldInstruction m_WaitCustom;
        internal AsyncOperation m_WaitAsync;
        internal bool m_EndOfFrame;

        internal Coroutine()
        {
        }

        internal bool Ready(bool endOfFramePhase)
        {
            if (m_EndOfFrame)
            {
                return endOfFramePhase;
            }
            if (endOfFramePhase)
            {
                return false;
            }
            if (Time.frameCount < m_ResumeFrame)
            {
                return false;
            }
            if (Time.s_Time + 1e-9 < m_ResumeTime || Time.s_UnscaledTime + 1e-9 < m_ResumeRealtime)
            {
                return false;
            }
            if (m_WaitCoroutine != null && !m_WaitCoroutine.m_Done)
            {
                return false;
            }
            if (m_WaitAsync != null && !m_WaitAsync.isDone)
            {
                return false;
            }
            if (m_WaitCustom != null && m_WaitCustom.keepWaiting)
            {
                return false;
            }
            return true;
        }

        // Runs until the next yield (or the end) and records what to wait for.
        internal void Advance()
        {
            m_ResumeFrame = 0;
            m_ResumeTime = double.NegativeInfinity;
            m_ResumeRealtime = double.NegativeInfinity;
            m_WaitCoroutine = null;
            m_WaitCustom = null;
            m_WaitAsync = null;
            m_EndOfFrame = false;
            while (m_Stack.Count > 0 && !m_Done)
            {
                IEnumerator top = m_Stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e, m_Owner);
                    Finish();
                    return;
                }
                if (m_Done)
                {
                    return;
                }
                if (!moved)
                {
                    m_Stack.Pop();
                    continue;
                }
                object y = top.Current;
                IEnumerator nested = y as IEnumerator;
                if (nested != null && !(y is CustomYieldInstruction))
                {
                    m_Stack.Push(nested);
                    continue;
                }
                SetWait(y);
                return;
            }
            Finish();
        }

        private void SetWait(object y)
        {
            m_ResumeFrame = Time.frameCount + 1;
            if (y is WaitForSeconds)
            {
                m_ResumeTime = Time.s_Time + ((WaitForSeconds)y).m_Seconds;
            }
            else if (y is WaitForSecondsRealtime)
            {
                m_ResumeRealtime = Time.s_UnscaledTime + ((WaitForSecondsRealtime)y).waitTime;
            }
            else if (y is Coroutine)
            {
                m_WaitCoroutine = (Coroutine)y;
                m_ResumeFrame = 0;
            }
            else if (y is CustomYieldInstruction)
            {
                m_WaitCustom = (CustomYieldInstruction)y;
                m_ResumeFrame = 0;
            }
            else if (y is AsyncOperation)
            {
                m_WaitAsync = (AsyncOperation)y;
            }
            else if (y is WaitForEndOfFrame)
            {
                m_EndOfFrame = true;
            }
        }

        internal void Finish()
        {
            m_Done = true;
            m_Stack.Clear();
        }
    }

    internal static class Coroutines
    {
        private static readonly List<Coroutine> s_All = new List<Coroutine>();

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            Coroutine c = new Coroutine();
            c.m_Owner = owner;
            c.m_Stack.Push(routine);
            s_All.Add(c);
            c.Advance();
            if (c.m_Done)
            {
                s_All.Remove(c);
            }
            return c;
        }

        internal static void Stop(MonoBehaviour owner, Predicate<Coroutine> match)
        {
            foreach (Coroutine c in s_All.ToArray())
            {
                if (c.m_Owner == (object)owner && match(c))
                {
                    c.Finish();
                    s_All.Remove(c);
                }
            }
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            Stop(owner, c => true);
        }

        internal static void Run(bool endOfFrame)
        {
            foreach (Coroutine c in s_All.ToArray())
            {
                if (c.m_Done)
                {
                    s_All.Remove(c);
                    continue;
                }
                if (c.m_Owner.m_Destroyed || !c.m_Owner.m_GameObject.activeInHierarchy)
                {
                    c.Finish();
                    s_All.Remove(c);
                    continue;
                }
                if (c.Ready(endOfFrame))
                {
                    c.Advance();
                    if (c.m_Done)
                    {
                        s_All.Remove(c);
                    }
                }
            }
        }

        internal static void Clear()
        {
            foreach (Coroutine c in s_All)
            {
                c.Finish();
            }
            s_All.Clear();
        }
    }

    /// <summary>
    /// Has no constructor taking seconds here, unlike Unity's WaitForSeconds(float), and m_Seconds
    /// is internal, so code outside this assembly only gets zero-second waits, which SetWait turns
    /// into a resume on the next frame.
    /// </summary>
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;
    }

    /// <summary>
    /// There is no constructor taking the time here, and keepWaiting is always false, unlike Unity,
    /// where it stays true until waitTime seconds of real time have passed; inside a coroutine
    /// SetWait still waits through m_ResumeRealtime, but iterated anywhere else it finishes at
    /// once.
    /// </summary>
    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        public float waitTime { get; set; }

        public override bool keepWaiting
        {
            get { return false; }
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current
        {
            get { return null; }
        }

        public bool MoveNext()
        {
            return keepWaiting;
        }

        public virtual void Reset()
        {
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal bool m_IsDone;

        public bool isDone
        {
            get { return m_IsDone; }
        }
    }
}
