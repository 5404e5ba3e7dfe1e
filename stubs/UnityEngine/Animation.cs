// Stand-in for UnityEngine.Animator and UnityEngine.Animation (Unity engine): keep parameters, triggers and clips, play nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        private Dictionary<int, float> m_Floats = new Dictionary<int, float>();
        private HashSet<int> m_Triggers = new HashSet<int>();

        public static int StringToHash(string name)
        {
            // Stable across runs (string.GetHashCode is randomized per process).
            unchecked
            {
                int h = (int)2166136261;
                foreach (char c in name)
                {
                    h = (h ^ c) * 16777619;
                }
                return h;
            }
        }

        /// <summary>
        /// Any name is stored without a message and drives no state, whereas Unity warns when the
        /// controller has no such parameter.
        /// </summary>
        public void SetFloat(string name, float value) { m_Floats[StringToHash(name)] = value; }
        public void SetTrigger(string name) { m_Triggers.Add(StringToHash(name)); }
        public void ResetTrigger(string name) { m_Triggers.Remove(StringToHash(name)); }

        internal override void CopyEngineState(Component source, Func<object, object> remap)
        {
            Animator s = (Animator)source;
            m_Floats = new Dictionary<int, float>(s.m_Floats);
            m_Triggers = new HashSet<int>(s.m_Triggers);
        }
    }

    public enum PlayMode
    {
        StopSameLayer = 0
    }

    public class AnimationClip : Object
    {
    }

    public class Animation : Behaviour
    {
        // The clips the component holds; each clip's name is its state name.
        [SerializeField] private AnimationClip[] m_Animations = new AnimationClip[0];
        [SerializeField] private AnimationClip m_Animation;
        [SerializeField] private bool m_PlayAutomatically = true;
        [NonSerialized] private string m_Playing;

        private AnimationClip FindClip(string name)
        {
            foreach (AnimationClip c in m_Animations)
            {
                if (c != null && c.name == name)
                {
                    return c;
                }
            }
            return null;
        }

        /// <summary>
        /// The clip argument is ignored and a new empty clip named newName is stored instead, where
        /// Unity adds the given clip under that name.
        /// </summary>
        public void AddClip(AnimationClip clip, string newName)
        {
            RemoveClip(newName);
            AnimationClip named = new AnimationClip { name = newName };
            List<AnimationClip> list = new List<AnimationClip>(m_Animations);
            list.Add(named);
            m_Animations = list.ToArray();
        }

        public void RemoveClip(string clipName)
        {
            List<AnimationClip> list = new List<AnimationClip>(m_Animations);
            list.RemoveAll(c => c != null && c.name == clipName);
            m_Animations = list.ToArray();
        }

        // Unity plays only clips the component holds; an unknown name logs and returns false.
        public bool Play(string animation)
        {
            return Play(animation, PlayMode.StopSameLayer);
        }

        public bool Play(string animation, PlayMode mode)
        {
            if (FindClip(animation) == null)
            {
                Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!");
                return false;
            }
            m_Playing = animation;
            return true;
        }

        /// <summary>
        /// Stays true until another clip is played, since no time passes in this stub, while in
        /// Unity a non-looping clip stops at its end.
        /// </summary>
        public bool IsPlaying(string name)
        {
            return m_Playing == name && enabled;
        }

        internal override void OnEngineEnable()
        {
            if (m_PlayAutomatically && m_Animation != null && m_Playing == null)
            {
                m_Playing = m_Animation.name;
            }
        }
    }
}
