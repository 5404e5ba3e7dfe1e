// Stand-in for UnityEngine physics (Unity engine): sphere colliders, trigger/collision pairs per fixed step, overlap and ray queries.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        internal bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }

        public bool isTrigger { get; set; }

        public Rigidbody attachedRigidbody
        {
            get { return m_GameObject.GetComponentInParent<Rigidbody>(true); }
        }

        // Enabled, on an object active in a scene, not destroyed.
        internal bool IsLive
        {
            get { return m_Enabled && !m_Destroyed && m_GameObject != null && m_GameObject.activeInHierarchy; }
        }

        internal override void CopyEngineState(Component source, Func<object, object> remap)
        {
            Collider s = (Collider)source;
            m_Enabled = s.m_Enabled;
            isTrigger = s.isTrigger;
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;

        internal Vector3 WorldCenter
        {
            get { return transform.TransformPoint(center); }
        }

        internal float WorldRadius
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
            }
        }

        internal override void CopyEngineState(Component source, Func<object, object> remap)
        {
            base.CopyEngineState(source, remap);
            SphereCollider s = (SphereCollider)source;
            center = s.center;
            radius = s.radius;
        }
    }

    /// <summary>
    /// This Rigidbody has no mass, velocity or simulation. In the code here it only decides what
    /// attachedRigidbody finds and which transform RaycastHit.transform reports.
    /// </summary>
    public class Rigidbody : Component
    {
    }

    public class Collision
    {
        internal Collider m_Collider;

        public GameObject gameObject
        {
            get { return m_Collider == null ? null : m_Collider.gameObject; }
        }
    }

    public struct RaycastHit
    {
        internal Collider m_Collider;

        public Collider collider
        {
            get { return m_Collider; }
        }

        public Transform transform
        {
            get
            {
                if (m_Collider == null)
                {
                    return null;
                }
                Rigidbody rb = m_Collider.attachedRigidbody;
                return rb != null ? rb.transform : m_Collider.transform;
            }
        }
    }

    public struct Ray
    {
        private Vector3 m_Origin;
        private Vector3 m_Direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            m_Origin = origin;
            m_Direction = direction.normalized;
        }

        public Vector3 origin
        {
            get { return m_Origin; }
            set { m_Origin = value; }
        }

        public Vector3 direction
        {
            get { return m_Direction; }
            set { m_Direction = value.normalized; }
        }

        public Vector3 GetPoint(float distance)
        {
            return m_Origin + m_Direction * distance;
        }

        public override string ToString()
        {
            return "Origin: " + m_Origin + ", Dir: " + m_Direction;
        }
    }

    public enum QueryTriggerInteraction
    {
        UseGlobal = 0,
        /// <summary>
        /// Unity's Ignore value (1) has no member here. A value of 1 cast to this type still counts
        /// as not hitting triggers.
        /// </summary>
        Collide = 2
    }

    public static class Physics
    {
        public const int IgnoreRaycastLayer = 1 << 2;
        public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;

        public static bool queriesHitTriggers { get; set; } = true;

        private static readonly HashSet<(Collider, Collider)> s_Pairs = new HashSet<(Collider, Collider)>();

        private static bool HitsTriggers(QueryTriggerInteraction q)
        {
            return q == QueryTriggerInteraction.Collide || (q == QueryTriggerInteraction.UseGlobal && queriesHitTriggers);
        }

        // After each fixed step: pairs that start to overlap get Enter, pairs that stop get Exit.
        // A pair whose collider was disabled, deactivated or destroyed is dropped without Exit, as in Unity.
        internal static void Step()
        {
            // Only SphereColliders take part, and pairs are reported whether or not either object
            // has a Rigidbody. Unity sends these messages only when at least one of the two
            // carries one. No Stay messages are sent either, unlike Unity's OnTriggerStay and
            // OnCollisionStay.
            List<SphereCollider> live = new List<SphereCollider>();
            foreach (Collider c in EngineHost.s_Colliders)
            {
                SphereCollider s = c as SphereCollider;
                if (s != null && s.IsLive)
                {
                    live.Add(s);
                }
            }
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            Vector3[] centers = new Vector3[live.Count];
            float[] radii = new float[live.Count];
            for (int i = 0; i < live.Count; i++)
            {
                centers[i] = live[i].WorldCenter;
                radii[i] = live[i].WorldRadius;
            }
            for (int i = 0; i < live.Count; i++)
            {
                for (int j = i + 1; j < live.Count; j++)
                {
                    if (ReferenceEquals(live[i].m_GameObject, live[j].m_GameObject))
                    {
                        continue;
                    }
                    float r = radii[i] + radii[j];
                    if ((centers[i] - centers[j]).sqrMagnitude <= r * r)
                    {
                        now.Add(Key(live[i], live[j]));
                    }
                }
            }
            List<(Collider, Collider)> exited = new List<(Collider, Collider)>();
            foreach (var pair in s_Pairs)
            {
                if (!now.Contains(pair) && pair.Item1.IsLive && pair.Item2.IsLive)
                {
                    exited.Add(pair);
                }
            }
            List<(Collider, Collider)> entered = new List<(Collider, Collider)>();
            foreach (var pair in now)
            {
                if (!s_Pairs.Contains(pair))
                {
                    entered.Add(pair);
                }
            }
            s_Pairs.Clear();
            s_Pairs.UnionWith(now);
            // Deterministic order: by collider creation.
            entered.Sort(ComparePairs);
            exited.Sort(ComparePairs);
            foreach (var pair in exited)
            {
                Notify(pair.Item1, pair.Item2, false);
            }
            foreach (var pair in entered)
            {
                if (pair.Item1.IsLive && pair.Item2.IsLive)
                {
                    Notify(pair.Item1, pair.Item2, true);
                }
            }
        }

        private static (Collider, Collider) Key(Collider a, Collider b)
        {
            return a.GetInstanceID() < b.GetInstanceID() ? (a, b) : (b, a);
        }

        private static int ComparePairs((Collider, Collider) x, (Collider, Collider) y)
        {
            int c = x.Item1.GetInstanceID().CompareTo(y.Item1.GetInstanceID());
            return c != 0 ? c : x.Item2.GetInstanceID().CompareTo(y.Item2.GetInstanceID());
        }

        private static void Notify(Collider a, Collider b, bool enter)
        {
            bool trigger = a.isTrigger || b.isTrigger;
            if (trigger)
            {
                string message = enter ? "OnTriggerEnter" : "OnTriggerExit";
                SendTo(a, message, b);
                SendTo(b, message, a);
            }
            else
            {
                // A non-trigger pair only gets messages. Nothing pushes the objects apart, whereas
                // Unity's solver resolves the contact.
                string message = enter ? "OnCollisionEnter" : "OnCollisionExit";
                SendTo(a, message, new Collision { m_Collider = b });
                SendTo(b, message, new Collision { m_Collider = a });
            }
        }

        // Trigger and collision messages go to every script on the object, disabled ones included (as in Unity).
        private static void SendTo(Collider target, string message, object arg)
        {
            if (target.m_Destroyed || target.m_GameObject == null || target.m_GameObject.m_Destroyed)
            {
                return;
            }
            foreach (Component c in target.m_GameObject.m_Components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null && !mb.m_Destroyed && mb.m_GameObject.activeInHierarchy)
                {
                    Lifecycle.Send(mb, message, arg);
                }
            }
        }

        internal static void Forget(Collider c)
        {
            s_Pairs.RemoveWhere(p => p.Item1 == (object)c || p.Item2 == (object)c);
        }

        internal static void Reset()
        {
            s_Pairs.Clear();
        }

        // ---- queries ----

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
        {
            return OverlapSphere(position, radius, layerMask, QueryTriggerInteraction.UseGlobal);
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask, QueryTriggerInteraction queryTriggerInteraction)
        {
            List<Collider> result = new List<Collider>();
            bool triggers = HitsTriggers(queryTriggerInteraction);
            foreach (Collider c in EngineHost.s_Colliders)
            {
                SphereCollider s = c as SphereCollider;
                if (s == null || !s.IsLive || (!triggers && s.isTrigger) || ((1 << s.m_GameObject.layer) & layerMask) == 0)
                {
                    continue;
                }
                float r = radius + s.WorldRadius;
                if ((s.WorldCenter - position).sqrMagnitude <= r * r)
                {
                    result.Add(s);
                }
            }
            return result.ToArray();
        }

        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance)
        {
            return RaycastAll(origin, direction, maxDistance, DefaultRaycastLayers, QueryTriggerInteraction.UseGlobal);
        }

        // Rays starting inside a sphere do not hit it, as in Unity.
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance, int layerMask, QueryTriggerInteraction queryTriggerInteraction)
        {
            List<RaycastHit> hits = new List<RaycastHit>();
            Vector3 d = direction.normalized;
            if (d.sqrMagnitude < 1e-12f)
            {
                return hits.ToArray();
            }
            bool triggers = HitsTriggers(queryTriggerInteraction);
            foreach (Collider c in EngineHost.s_Colliders)
            {
                SphereCollider s = c as SphereCollider;
                if (s == null || !s.IsLive || (!triggers && s.isTrigger) || ((1 << s.m_GameObject.layer) & layerMask) == 0)
                {
                    continue;
                }
                Vector3 center = s.WorldCenter;
                float r = s.WorldRadius;
                Vector3 oc = origin - center;
                if (oc.sqrMagnitude < r * r)
                {
                    continue;
                }
                float b = Vector3.Dot(oc, d);
                float cc = oc.sqrMagnitude - r * r;
                float disc = b * b - cc;
                if (disc < 0f)
                {
                    continue;
                }
                float t = -b - (float)Math.Sqrt(disc);
                if (t < 0f || t > maxDistance)
                {
                    continue;
                }
                // Hits carry only the collider and come in collider registration order. Unity also
                // fills in point, normal and distance, and guarantees no order.
                hits.Add(new RaycastHit { m_Collider = s });
            }
            return hits.ToArray();
        }
    }

    [Serializable]
    public struct LayerMask
    {
        private int m_Mask;

        // Layer names of the project; 8 is the game's "Player" layer.
        internal static readonly string[] s_Names = new string[32];

        static LayerMask()
        {
            s_Names[0] = "Default";
            s_Names[1] = "TransparentFX";
            s_Names[2] = "Ignore Raycast";
            s_Names[4] = "Water";
            s_Names[5] = "UI";
            s_Names[8] = "Player";
        }

        public int value
        {
            get { return m_Mask; }
            set { m_Mask = value; }
        }

        public static implicit operator int(LayerMask mask)
        {
            return mask.m_Mask;
        }

        public static implicit operator LayerMask(int intVal)
        {
            LayerMask m;
            m.m_Mask = intVal;
            return m;
        }

        public static int NameToLayer(string layerName)
        {
            return Array.IndexOf(s_Names, layerName);
        }

        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (string n in layerNames)
            {
                int layer = NameToLayer(n);
                if (layer >= 0)
                {
                    mask |= 1 << layer;
                }
            }
            return mask;
        }
    }
}
