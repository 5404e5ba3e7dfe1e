// Stand-in for EZCameraShake.CameraShaker (EZ Camera Shake): shakes its own object's local position.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace EZCameraShake
{
    /// <summary>One shake: its strength rises over fadeInTime, then falls to nothing over fadeOutTime.</summary>
    public class CameraShakeInstance
    {
        public float Magnitude;
        public float Roughness;
        public float FadeInTime;
        public float FadeOutTime;
        internal float Elapsed;

        internal bool Done
        {
            get { return Elapsed >= FadeInTime + FadeOutTime; }
        }

        internal float Strength()
        {
            if (Elapsed < FadeInTime)
            {
                return Elapsed / FadeInTime;
            }
            return FadeOutTime > 0f ? Math.Max(0f, 1f - (Elapsed - FadeInTime) / FadeOutTime) : 0f;
        }
    }

    public class CameraShaker : MonoBehaviour
    {
        /// <summary>The shaker that woke last.</summary>
        public static CameraShaker Instance;

        private readonly List<CameraShakeInstance> _shakes = new List<CameraShakeInstance>();
        private Vector3 _restPosition;

        private void Awake()
        {
            Instance = this;
        }

        /// <summary>magnitude is the largest offset in units; roughness is how fast it moves (shakes per second).</summary>
        public CameraShakeInstance ShakeOnce(float magnitude, float roughness, float fadeInTime, float fadeOutTime)
        {
            if (_shakes.Count == 0)
            {
                _restPosition = transform.localPosition;
            }
            CameraShakeInstance shake = new CameraShakeInstance
            {
                Magnitude = magnitude,
                Roughness = roughness,
                FadeInTime = fadeInTime,
                FadeOutTime = fadeOutTime
            };
            _shakes.Add(shake);
            return shake;
        }

        private void Update()
        {
            if (_shakes.Count == 0)
            {
                return;
            }
            Vector3 offset = Vector3.zero;
            for (int i = _shakes.Count - 1; i >= 0; i--)
            {
                CameraShakeInstance shake = _shakes[i];
                shake.Elapsed += Time.deltaTime;
                float amount = shake.Magnitude * shake.Strength();
                float phase = shake.Elapsed * shake.Roughness * 2f * (float)Math.PI;
                // Sine waves move only the local position, with Magnitude used as full units; EZ
                // Camera Shake uses Perlin noise, and with its default influences it also rotates
                // the object.
                offset += new Vector3((float)Math.Sin(phase), (float)Math.Sin(phase * 1.3f + 1f), (float)Math.Sin(phase * 0.7f + 2f)) * amount;
                if (shake.Done)
                {
                    _shakes.RemoveAt(i);
                }
            }
            transform.localPosition = _restPosition + offset;
        }
    }
}
