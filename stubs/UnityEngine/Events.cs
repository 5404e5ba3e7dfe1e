// Stand-in for UnityEngine.Events (Unity engine): UnityEvent and UnityAction with runtime listeners only.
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
        internal abstract int ListenerCount { get; }

        public abstract void RemoveAllListeners();

        public int GetPersistentEventCount()
        {
            return 0;
        }
    }

    // Listeners are called in the order they were added; an exception propagates to the caller.
    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        [NonSerialized]
        private List<UnityAction> m_Listeners = new List<UnityAction>();

        internal override int ListenerCount
        {
            get { return m_Listeners.Count; }
        }

        public void AddListener(UnityAction call)
        {
            m_Listeners.Add(call);
        }

        public void RemoveListener(UnityAction call)
        {
            m_Listeners.Remove(call);
        }

        public override void RemoveAllListeners()
        {
            m_Listeners.Clear();
        }

        public void Invoke()
        {
            foreach (UnityAction a in m_Listeners.ToArray())
            {
                a();
            }
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        [NonSerialized]
        private List<UnityAction<T0>> m_Listeners = new List<UnityAction<T0>>();

        internal override int ListenerCount
        {
            get { return m_Listeners.Count; }
        }

        public void AddListener(UnityAction<T0> call)
        {
            m_Listeners.Add(call);
        }

        public void RemoveListener(UnityAction<T0> call)
        {
            m_Listeners.Remove(call);
        }

        public override void RemoveAllListeners()
        {
            m_Listeners.Clear();
        }

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> a in m_Listeners.ToArray())
            {
                a(arg0);
            }
        }
    }

    [Serializable]
    public class UnityEvent<T0, T1> : UnityEventBase
    {
        [NonSerialized]
        private List<UnityAction<T0, T1>> m_Listeners = new List<UnityAction<T0, T1>>();

        internal override int ListenerCount
        {
            get { return m_Listeners.Count; }
        }

        public void AddListener(UnityAction<T0, T1> call)
        {
            m_Listeners.Add(call);
        }

        public void RemoveListener(UnityAction<T0, T1> call)
        {
            m_Listeners.Remove(call);
        }

        public override void RemoveAllListeners()
        {
            m_Listeners.Clear();
        }

        public void Invoke(T0 arg0, T1 arg1)
        {
            foreach (UnityAction<T0, T1> a in m_Listeners.ToArray())
            {
                a(arg0, arg1);
            }
        }
    }

    [Serializable]
    public class UnityEvent<T0, T1, T2> : UnityEventBase
    {
        [NonSerialized]
        private List<UnityAction<T0, T1, T2>> m_Listeners = new List<UnityAction<T0, T1, T2>>();

        internal override int ListenerCount
        {
            get { return m_Listeners.Count; }
        }

        public void AddListener(UnityAction<T0, T1, T2> call)
        {
            m_Listeners.Add(call);
        }

        public void RemoveListener(UnityAction<T0, T1, T2> call)
        {
            m_Listeners.Remove(call);
        }

        public override void RemoveAllListeners()
        {
            m_Listeners.Clear();
        }

        public void Invoke(T0 arg0, T1 arg1, T2 arg2)
        {
            foreach (UnityAction<T0, T1, T2> a in m_Listeners.ToArray())
            {
                a(arg0, arg1, arg2);
            }
        }
    }
}
