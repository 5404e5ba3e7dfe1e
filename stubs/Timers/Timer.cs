// Stand-in for Timers.Timer (Timers package): one timer run by TimersManager.
using System;

namespace Timers
{
    public class Timer
    {
        private readonly Action _callback;
        internal readonly object Owner;
        internal readonly float Interval;
        internal readonly bool Loop;
        internal float Elapsed;
        internal bool Paused;
        internal bool Cleared;

        internal Timer(object owner, float interval, bool loop, Action callback)
        {
            Owner = owner;
            Interval = interval;
            Loop = loop;
            _callback = callback;
        }

        /// <summary>The callback given when the timer was set; ClearTimer takes it.</summary>
        public Action Delegate()
        {
            return _callback;
        }

        /// <summary>A paused timer keeps its elapsed time and counts on when resumed.</summary>
        public void SetPaused(bool paused)
        {
            Paused = paused;
        }

        /// <summary>True when the owner is a Unity object that has been destroyed.</summary>
        internal bool OwnerDestroyed()
        {
            UnityEngine.Object unityOwner = Owner as UnityEngine.Object;
            return !ReferenceEquals(unityOwner, null) && unityOwner == null;
        }
    }
}
