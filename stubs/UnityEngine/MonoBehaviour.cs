// Stand-in for UnityEngine.MonoBehaviour (Unity engine): scripts with coroutines and Invoke.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool m_Awoken;
        internal bool m_Started;
        internal bool m_DestroyCalled;
        internal List<InvokeEntry> m_Invokes;

        internal class InvokeEntry
        {
            public string Method;
            public double Due;
            public float Rate;
            public bool Repeat;
        }

        // ---- coroutines ----

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null)
            {
                throw new NullReferenceException("routine is null");
            }
            if (m_Destroyed || m_GameObject == null || !m_GameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            return Coroutines.Start(this, routine, null);
        }

        public void StopCoroutine(Coroutine routine)
        {
            Coroutines.Stop(this, c => c == routine);
        }

        // ---- Invoke (scaled time, at most once a frame) ----

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            // No check on repeatRate here. Unity throws a UnityException for a negative or tiny
            // nonzero rate. This stub accepts such a rate, and with zero or less it calls the
            // method again on each later frame in which time advances.
            AddInvoke(methodName, time, repeatRate, true);
        }

        private void AddInvoke(string methodName, float time, float rate, bool repeat)
        {
            if (m_Invokes == null)
            {
                m_Invokes = new List<InvokeEntry>();
            }
            m_Invokes.Add(new InvokeEntry { Method = methodName, Due = Time.s_Time + Math.Max(0f, time), Rate = rate, Repeat = repeat });
            EngineHost.RegisterInvoker(this);
        }

        public void CancelInvoke()
        {
            if (m_Invokes != null)
            {
                m_Invokes.Clear();
            }
        }

        internal void RunDueInvokes()
        {
            if (m_Invokes == null || m_Invokes.Count == 0 || m_Destroyed || !m_GameObject.activeInHierarchy)
            {
                return;
            }
            foreach (InvokeEntry e in m_Invokes.ToArray())
            {
                if (e.Due > Time.s_Time + 1e-9 || !m_Invokes.Contains(e))
                {
                    continue;
                }
                if (e.Repeat)
                {
                    e.Due = Math.Max(e.Due + e.Rate, Time.s_Time + 1e-9);
                }
                else
                {
                    m_Invokes.Remove(e);
                }
                if (!Lifecycle.Send(this, e.Method))
                {
                    Debug.LogError("Trying to Invoke method: " + GetType().Name + "." + e.Method + " couldn't be called.");
                }
                if (m_Destroyed)
                {
                    return;
                }
            }
        }
    }
}
