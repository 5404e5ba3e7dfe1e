// Stand-in for DG.Tweening (DOTween): DOTween.To on an int, linear, advanced on the engine's frames in scaled time.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T pNewValue);

    /// <summary>A running tween; DOTween keeps it until it completes.</summary>
    public class Tweener
    {
        internal int StartValue;
        internal int EndValue;
        internal float Duration;
        internal float Elapsed;
        internal DOSetter<int> Setter;
    }

    public static class DOTween
    {
        private static readonly List<Tweener> _tweens = new List<Tweener>();

        /// <summary>
        /// Moves the value from its current one (read now) to endValue over duration seconds of
        /// scaled time, linearly, rounded to the nearest int, set through setter once per frame
        /// from the next frame on; the last frame sets endValue exactly.
        /// </summary>
        public static Tweener To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
        {
            Tweener tween = new Tweener
            {
                StartValue = getter(),
                EndValue = endValue,
                Duration = duration,
                Setter = setter
            };
            _tweens.Add(tween);
            EngineHost.OnFrame -= OnFrame;
            EngineHost.OnFrame += OnFrame;
            EngineHost.OnReset -= Clear;
            EngineHost.OnReset += Clear;
            return tween;
        }

        private static void OnFrame()
        {
            if (_tweens.Count == 0)
            {
                return;
            }
            float deltaTime = Time.deltaTime;
            Tweener[] tweens = _tweens.ToArray();
            for (int i = 0; i < tweens.Length; i++)
            {
                Tweener tween = tweens[i];
                tween.Elapsed += deltaTime;
                float t = tween.Duration > 0f ? Math.Min(tween.Elapsed / tween.Duration, 1f) : 1f;
                if (t >= 1f)
                {
                    _tweens.Remove(tween);
                }
                int value = (int)Math.Round(tween.StartValue + (tween.EndValue - tween.StartValue) * (double)t);
                try
                {
                    tween.Setter(value);
                }
                catch (Exception e)
                {
                    _tweens.Remove(tween);
                    Debug.LogException(e);
                }
            }
        }

        private static void Clear()
        {
            _tweens.Clear();
        }
    }
}
