// Stand-in for FMOD and FMOD.Studio (FMOD Studio API): event instances, buses and VCAs that keep their state and log each call.
using System.Collections.Generic;
using UnityEngine;

namespace FMOD
{
    public enum RESULT
    {
        OK,
        ERR_INVALID_HANDLE
    }

    public struct VECTOR
    {
        public float x;
        public float y;
        public float z;
    }

    public struct ATTRIBUTES_3D
    {
        /// <summary>
        /// Only a position is kept here; FMOD's ATTRIBUTES_3D also carries velocity, forward and up
        /// vectors.
        /// </summary>
        public VECTOR position;
    }
}

namespace FMOD.Studio
{
    public enum STOP_MODE
    {
        ALLOWFADEOUT
    }

    public enum PLAYBACK_STATE
    {
        PLAYING,
        SUSTAINING,
        STOPPED
    }

    // The state behind an EventInstance handle. A released instance is freed once it is stopped.
    internal class EventState
    {
        public string Path;
        public bool Started;
        public bool Paused;
        public bool Released;
        public bool Freed;
    }

    /// <summary>A handle, copied by value like FMOD's; every copy sees the same instance.</summary>
    public struct EventInstance
    {
        internal EventState State;

        internal EventInstance(EventState state)
        {
            State = state;
        }

        public bool isValid()
        {
            return State != null && !State.Freed;
        }

        public FMOD.RESULT set3DAttributes(FMOD.ATTRIBUTES_3D attributes)
        {
            if (!Check("set3DAttributes"))
            {
                return FMOD.RESULT.ERR_INVALID_HANDLE;
            }
            FmodSystem.Write(State.Path + " set3DAttributes (" + attributes.position.x + ", " + attributes.position.y + ", " + attributes.position.z + ")");
            return FMOD.RESULT.OK;
        }

        public FMOD.RESULT start()
        {
            if (!Check("start"))
            {
                return FMOD.RESULT.ERR_INVALID_HANDLE;
            }
            State.Started = true;
            FmodSystem.Write(State.Path + " start");
            return FMOD.RESULT.OK;
        }

        public FMOD.RESULT stop(STOP_MODE mode)
        {
            if (!Check("stop"))
            {
                return FMOD.RESULT.ERR_INVALID_HANDLE;
            }
            // The instance stops at once even with ALLOWFADEOUT; in FMOD, fade-outs run first, and
            // the instance reports STOPPING until they end.
            State.Started = false;
            FmodSystem.Write(State.Path + " stop " + mode);
            FreeIfDone();
            return FMOD.RESULT.OK;
        }

        /// <summary>As in FMOD, the instance stays usable until it stops, then it is freed.</summary>
        public FMOD.RESULT release()
        {
            if (!Check("release"))
            {
                return FMOD.RESULT.ERR_INVALID_HANDLE;
            }
            State.Released = true;
            FmodSystem.Write(State.Path + " release");
            FreeIfDone();
            return FMOD.RESULT.OK;
        }

        public FMOD.RESULT getPlaybackState(out PLAYBACK_STATE state)
        {
            // Started stays set until stop is called, because no sound ends here. In FMOD, an
            // event with no loop or sustain point reaches STOPPED by itself when it finishes.
            state = isValid() && State.Started ? PLAYBACK_STATE.PLAYING : PLAYBACK_STATE.STOPPED;
            return isValid() ? FMOD.RESULT.OK : FMOD.RESULT.ERR_INVALID_HANDLE;
        }

        private void FreeIfDone()
        {
            if (State.Released && !State.Started)
            {
                State.Freed = true;
                FmodSystem.Instances.Remove(State);
                FmodSystem.Write(State.Path + " freed");
            }
        }

        private bool Check(string call)
        {
            if (isValid())
            {
                return true;
            }
            FmodSystem.Write("(invalid handle) " + call + ": ERR_INVALID_HANDLE");
            return false;
        }
    }

    /// <summary>The event at a path; lists its live (not yet freed) instances.</summary>
    public struct EventDescription
    {
        internal string Path;

        public FMOD.RESULT getInstanceList(out EventInstance[] array)
        {
            List<EventInstance> list = new List<EventInstance>();
            foreach (EventState state in FmodSystem.Instances)
            {
                if (state.Path == Path)
                {
                    list.Add(new EventInstance(state));
                }
            }
            array = list.ToArray();
            return FMOD.RESULT.OK;
        }
    }

    public struct Bus
    {
        internal string Path;

        public FMOD.RESULT setPaused(bool paused)
        {
            // Only the flag is recorded and no instance's Paused changes, whereas FMOD pauses
            // every event routed through the bus.
            FmodSystem.BusPaused[Path] = paused;
            FmodSystem.Write(Path + " setPaused " + paused);
            return FMOD.RESULT.OK;
        }
    }

    public struct VCA
    {
        internal string Path;

        public FMOD.RESULT setVolume(float volume)
        {
            FmodSystem.VcaVolume[Path] = volume;
            FmodSystem.Write(Path + " setVolume " + volume);
            return FMOD.RESULT.OK;
        }

        /// <summary>A VCA never set has volume 1.</summary>
        public FMOD.RESULT getVolume(out float volume)
        {
            if (!FmodSystem.VcaVolume.TryGetValue(Path, out volume))
            {
                volume = 1f;
            }
            return FMOD.RESULT.OK;
        }
    }

    // The stand-in's whole state and its log; emptied by EngineHost.Reset.
    internal static class FmodSystem
    {
        public static readonly List<EventState> Instances = new List<EventState>();
        public static readonly Dictionary<string, bool> BusPaused = new Dictionary<string, bool>();
        public static readonly Dictionary<string, float> VcaVolume = new Dictionary<string, float>();

        public static void Write(string line)
        {
            EngineHost.OnReset -= Clear;
            EngineHost.OnReset += Clear;
            Debug.Log("[FMOD] " + line);
        }

        private static void Clear()
        {
            foreach (EventState state in Instances)
            {
                state.Freed = true;
            }
            Instances.Clear();
            BusPaused.Clear();
            VcaVolume.Clear();
        }
    }
}
