// Stand-in for Timers.TimersManager (Timers package): a MonoSingleton that runs timers on scaled time in its Update.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Timers
{
    public class TimersManager : MonoSingleton<TimersManager>
    {
        private readonly List<Timer> _timers = new List<Timer>();

        /// <summary>Calls callback once, interval seconds of scaled time from now.</summary>
        public Timer SetTimer(object owner, float interval, Action callback)
        {
            return Add(new Timer(owner, interval, false, callback));
        }

        /// <summary>Calls callback every interval seconds of scaled time until cleared.</summary>
        public Timer SetLoopableTimer(object owner, float interval, Action callback)
        {
            return Add(new Timer(owner, interval, true, callback));
        }

        /// <summary>Removes every timer whose callback equals this delegate (same method and target).</summary>
        public void ClearTimer(Action callback)
        {
            for (int i = _timers.Count - 1; i >= 0; i--)
            {
                if (Equals(_timers[i].Delegate(), callback))
                {
                    _timers[i].Cleared = true;
                    _timers.RemoveAt(i);
                }
            }
        }

        private Timer Add(Timer timer)
        {
            _timers.Add(timer);
            return timer;
        }

        private void Update()
        {
            float deltaTime = Time.deltaTime;
            // A snapshot, so callbacks may set or clear timers; a timer cleared meanwhile is skipped.
            Timer[] timers = _timers.ToArray();
            for (int i = 0; i < timers.Length; i++)
            {
                Timer timer = timers[i];
                if (timer.Cleared || timer.Paused)
                {
                    continue;
                }
                // A timer whose owning Unity object is gone is dropped, not called.
                if (timer.OwnerDestroyed())
                {
                    Remove(timer);
                    continue;
                }
                timer.Elapsed += deltaTime;
                // A long frame may fire a loop more than once; a zero interval fires once a frame.
                while (!timer.Cleared && !timer.Paused && timer.Elapsed >= timer.Interval)
                {
                    if (timer.Loop)
                    {
                        timer.Elapsed = timer.Interval > 0f ? timer.Elapsed - timer.Interval : 0f;
                    }
                    else
                    {
                        Remove(timer);
                    }
                    Action callback = timer.Delegate();
                    try
                    {
                        if (callback != null)
                        {
                            callback();
                        }
                    }
                    catch (Exception e)
                    {
                        // Logged like a failing script message; the other timers still run.
                        Debug.LogException(e);
                    }
                    if (timer.Interval <= 0f)
                    {
                        break;
                    }
                }
            }
        }

        private void Remove(Timer timer)
        {
            timer.Cleared = true;
            _timers.Remove(timer);
        }
    }
}
