// Stand-in for UnityEngine.Animator and UnityEngine.Animation (Unity engine): keep parameters, triggers and clips, play nothing.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class RuntimeAnimatorController : Object
    {
    }

    public class Avatar : Object
    {
    }

    public struct AnimatorStateInfo
    {
        internal int m_Hash;

        public int shortNameHash { get { return m_Hash; } }
        public int fullPathHash { get { return m_Hash; } }
        public float normalizedTime { get; internal set; }
        public float length { get { return 1f; } }

        public bool IsName(string name)
        {
            return Animator.StringToHash(name) == m_Hash;
        }
    }

    public class Animator : Behaviour
    {
        private Dictionary<int, float> m_Floats = new Dictionary<int, float>();
        private Dictionary<int, int> m_Ints = new Dictionary<int, int>();
        private Dictionary<int, bool> m_Bools = new Dictionary<int, bool>();
        private HashSet<int> m_Triggers = new HashSet<int>();
        private List<string> m_Played = new List<string>();
        private string m_State = "";

        public float speed { get; set; } = 1f;
        public bool applyRootMotion { get; set; }
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public Avatar avatar { get; set; }

        // State names passed to Play/CrossFade, in order (for tests).
        public IList<string> PlayedStates
        {
            get { return m_Played.AsReadOnly(); }
        }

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

        public void SetFloat(string name, float value) { m_Floats[StringToHash(name)] = value; }
        public void SetFloat(int id, float value) { m_Floats[id] = value; }
        public void SetFloat(string name, float value, float dampTime, float deltaTime) { m_Floats[StringToHash(name)] = value; }
        public float GetFloat(string name) { return GetFloat(StringToHash(name)); }
        public float GetFloat(int id) { float v; return m_Floats.TryGetValue(id, out v) ? v : 0f; }
        public void SetInteger(string name, int value) { m_Ints[StringToHash(name)] = value; }
        public void SetInteger(int id, int value) { m_Ints[id] = value; }
        public int GetInteger(string name) { return GetInteger(StringToHash(name)); }
        public int GetInteger(int id) { int v; return m_Ints.TryGetValue(id, out v) ? v : 0; }
        public void SetBool(string name, bool value) { m_Bools[StringToHash(name)] = value; }
        public void SetBool(int id, bool value) { m_Bools[id] = value; }
        public bool GetBool(string name) { return GetBool(StringToHash(name)); }
        public bool GetBool(int id) { bool v; return m_Bools.TryGetValue(id, out v) && v; }
        public void SetTrigger(string name) { m_Triggers.Add(StringToHash(name)); }
        public void SetTrigger(int id) { m_Triggers.Add(id); }
        public void ResetTrigger(string name) { m_Triggers.Remove(StringToHash(name)); }
        public void ResetTrigger(int id) { m_Triggers.Remove(id); }

        // A trigger stays set until reset (no state machine consumes it here).
        public bool IsTriggerSet(string name)
        {
            return m_Triggers.Contains(StringToHash(name));
        }

        public void Play(string stateName) { Play(stateName, -1, 0f); }
        public void Play(string stateName, int layer) { Play(stateName, layer, 0f); }

        public void Play(string stateName, int layer, float normalizedTime)
        {
            m_State = stateName;
            m_Played.Add(stateName);
        }

        public void CrossFade(string stateName, float normalizedTransitionDuration)
        {
            Play(stateName);
        }

        public void CrossFade(string stateName, float normalizedTransitionDuration, int layer)
        {
            Play(stateName);
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo { m_Hash = StringToHash(m_State) };
        }

        public void Rebind()
        {
        }

        public void Update(float deltaTime)
        {
        }

        internal override void CopyEngineState(Component source, Func<object, object> remap)
        {
            Animator s = (Animator)source;
            m_Floats = new Dictionary<int, float>(s.m_Floats);
            m_Ints = new Dictionary<int, int>(s.m_Ints);
            m_Bools = new Dictionary<int, bool>(s.m_Bools);
            m_Triggers = new HashSet<int>(s.m_Triggers);
            speed = s.speed;
            applyRootMotion = s.applyRootMotion;
            runtimeAnimatorController = s.runtimeAnimatorController;
            avatar = s.avatar;
        }
    }

    public enum WrapMode
    {
        Once = 1,
        Loop = 2,
        PingPong = 4,
        Default = 0,
        ClampForever = 8,
        Clamp = 1
    }

    public enum PlayMode
    {
        StopSameLayer = 0,
        StopAll = 4
    }

    public class AnimationClip : Object
    {
        public float length { get; set; } = 1f;
        public WrapMode wrapMode { get; set; }
        public bool legacy { get; set; } = true;
    }

    public class AnimationState
    {
        public string name { get; internal set; }
        public AnimationClip clip { get; internal set; }
        public float speed { get; set; } = 1f;
        public float time { get; set; }
        public float normalizedTime { get; set; }
        public float weight { get; set; }
        public bool enabled { get; set; }
        public WrapMode wrapMode { get; set; }

        public float length
        {
            get { return clip == null ? 0f : clip.length; }
        }
    }

    public class Animation : Behaviour, IEnumerable
    {
        // The clips the component holds; each clip's name is its state name.
        [SerializeField] private AnimationClip[] m_Animations = new AnimationClip[0];
        [SerializeField] private AnimationClip m_Animation;
        [SerializeField] private bool m_PlayAutomatically = true;
        [SerializeField] private WrapMode m_WrapMode;
        [NonSerialized] private Dictionary<string, AnimationState> m_States = new Dictionary<string, AnimationState>();
        [NonSerialized] private string m_Playing;

        public AnimationClip clip
        {
            get { return m_Animation; }
            set { m_Animation = value; }
        }

        public bool playAutomatically
        {
            get { return m_PlayAutomatically; }
            set { m_PlayAutomatically = value; }
        }

        public WrapMode wrapMode
        {
            get { return m_WrapMode; }
            set { m_WrapMode = value; }
        }

        public bool isPlaying
        {
            get { return m_Playing != null && enabled; }
        }

        // The clip most recently played (null when stopped), for tests.
        public string PlayingClip
        {
            get { return m_Playing; }
        }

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

        public AnimationState this[string name]
        {
            get
            {
                AnimationClip c = FindClip(name);
                if (c == null)
                {
                    return null;
                }
                AnimationState st;
                if (!m_States.TryGetValue(name, out st))
                {
                    st = new AnimationState { name = name, clip = c };
                    m_States[name] = st;
                }
                return st;
            }
        }

        public int GetClipCount()
        {
            return m_Animations.Length;
        }

        public AnimationClip GetClip(string name)
        {
            return FindClip(name);
        }

        public void AddClip(AnimationClip clip, string newName)
        {
            RemoveClip(newName);
            AnimationClip named = new AnimationClip { name = newName, length = clip.length, wrapMode = clip.wrapMode };
            List<AnimationClip> list = new List<AnimationClip>(m_Animations);
            list.Add(named);
            m_Animations = list.ToArray();
        }

        public void RemoveClip(string clipName)
        {
            List<AnimationClip> list = new List<AnimationClip>(m_Animations);
            list.RemoveAll(c => c != null && c.name == clipName);
            m_Animations = list.ToArray();
            m_States.Remove(clipName);
        }

        public bool Play()
        {
            if (m_Animation == null)
            {
                return false;
            }
            m_Playing = m_Animation.name;
            return true;
        }

        public bool Play(PlayMode mode)
        {
            return Play();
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

        public void CrossFade(string animation)
        {
            Play(animation);
        }

        public void CrossFade(string animation, float fadeLength)
        {
            Play(animation);
        }

        public void Stop()
        {
            m_Playing = null;
        }

        public void Stop(string name)
        {
            if (m_Playing == name)
            {
                m_Playing = null;
            }
        }

        public bool IsPlaying(string name)
        {
            return m_Playing == name && enabled;
        }

        public IEnumerator GetEnumerator()
        {
            List<AnimationState> states = new List<AnimationState>();
            foreach (AnimationClip c in m_Animations)
            {
                if (c != null)
                {
                    states.Add(this[c.name]);
                }
            }
            return states.GetEnumerator();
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
