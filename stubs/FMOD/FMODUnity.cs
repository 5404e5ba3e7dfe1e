// Stand-in for FMODUnity (FMOD for Unity): RuntimeManager and RuntimeUtils over the FMOD stand-in; no sound is made.
using FMOD.Studio;
using UnityEngine;

namespace FMODUnity
{
    public static class RuntimeManager
    {
        public static EventInstance CreateInstance(string path)
        {
            EventState state = new EventState { Path = path };
            FmodSystem.Instances.Add(state);
            FmodSystem.Write("CreateInstance " + path);
            return new EventInstance(state);
        }

        /// <summary>No sound has a length here, so a one-shot is started, released and over at once.</summary>
        public static void PlayOneShot(string path, Vector3 position = new Vector3())
        {
            // No instance is created, so a one-shot never shows in getInstanceList. FMOD for Unity
            // creates, starts and releases one that lives until the sound ends.
            FmodSystem.Write("PlayOneShot " + path + " at " + position);
        }

        public static void PlayOneShotAttached(string path, GameObject gameObject)
        {
            FmodSystem.Write("PlayOneShotAttached " + path + " to " + (gameObject == null ? "null" : gameObject.name));
        }

        public static void AttachInstanceToGameObject(EventInstance instance, Transform transform, Rigidbody rigidBody)
        {
            if (!instance.isValid())
            {
                FmodSystem.Write("AttachInstanceToGameObject (invalid handle)");
                return;
            }
            FmodSystem.Write("AttachInstanceToGameObject " + instance.State.Path + " to " + transform.name);
        }

        /// <summary>Pauses or resumes every live event instance (the master bus).</summary>
        public static void PauseAllEvents(bool paused)
        {
            foreach (EventState state in FmodSystem.Instances)
            {
                state.Paused = paused;
            }
            FmodSystem.BusPaused["bus:/"] = paused;
            FmodSystem.Write("PauseAllEvents " + paused);
        }

        public static Bus GetBus(string path)
        {
            FmodSystem.Write("GetBus " + path);
            // Any path gives a Bus here; FMOD for Unity throws BusNotFoundException for a path it
            // cannot find.
            return new Bus { Path = path };
        }

        public static VCA GetVCA(string path)
        {
            FmodSystem.Write("GetVCA " + path);
            return new VCA { Path = path };
        }

        public static EventDescription GetEventDescription(string path)
        {
            return new EventDescription { Path = path };
        }
    }

    public static class RuntimeUtils
    {
        public static FMOD.ATTRIBUTES_3D To3DAttributes(Vector3 position)
        {
            FMOD.ATTRIBUTES_3D attributes = new FMOD.ATTRIBUTES_3D();
            attributes.position = new FMOD.VECTOR { x = position.x, y = position.y, z = position.z };
            return attributes;
        }
    }
}
