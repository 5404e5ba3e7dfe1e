// Stand-in for UnityEngine.GameObject (Unity engine): components, tags, layers, active flags, lookups.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal Transform m_Transform;
        internal bool m_ActiveSelf = true;
        internal string m_Tag = "Untagged";
        internal int m_Layer;
        internal bool m_IsAsset;
        internal bool m_DontDestroyOnLoad;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, false)
        {
        }

        internal GameObject(string name, bool isAsset)
        {
            this.name = name;
            m_IsAsset = isAsset;
            m_Transform = new Transform();
            m_Transform.m_GameObject = this;
            m_Components.Add(m_Transform);
            if (!isAsset)
            {
                EngineHost.RegisterGameObject(this);
            }
        }

        public Transform transform
        {
            get { return m_Transform; }
        }

        public string tag
        {
            get { return m_Tag; }
            // Any non-empty string is stored here, and null or empty becomes "Untagged"; Unity
            // instead throws a UnityException for a tag that is not defined in the Tag Manager.
            set { m_Tag = string.IsNullOrEmpty(value) ? "Untagged" : value; }
        }

        public int layer
        {
            get { return m_Layer; }
            // Any int is stored here, unlike Unity, which accepts only layers 0 to 31.
            set { m_Layer = value; }
        }

        public bool activeSelf
        {
            get { return m_ActiveSelf; }
        }

        // Active in the hierarchy and part of a scene (prefab templates never are).
        public bool activeInHierarchy
        {
            get
            {
                if (m_Destroyed)
                {
                    return false;
                }
                // One walk up by reference (no Unity null checks): every active flag on the way, and the root not a prefab template.
                Transform t = m_Transform;
                while (true)
                {
                    if (!t.m_GameObject.m_ActiveSelf)
                    {
                        return false;
                    }
                    if (ReferenceEquals(t.m_Parent, null))
                    {
                        return !t.m_GameObject.m_IsAsset;
                    }
                    t = t.m_Parent;
                }
            }
        }

        // Active flags along the parent chain, ignoring whether this is a prefab template.
        internal bool ActiveInOwnHierarchy()
        {
            Transform t = m_Transform;
            while (t != null)
            {
                if (!t.m_GameObject.m_ActiveSelf)
                {
                    return false;
                }
                t = t.m_Parent;
            }
            return true;
        }

        public void SetActive(bool value)
        {
            if (m_Destroyed || m_ActiveSelf == value)
            {
                return;
            }
            bool was = activeInHierarchy;
            m_ActiveSelf = value;
            bool now = activeInHierarchy;
            if (!was && now)
            {
                Lifecycle.ActivateHierarchy(this);
            }
            else if (was && !now)
            {
                Lifecycle.DeactivateHierarchy(this);
            }
        }

        // ---- components ----

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            if (m_Destroyed)
            {
                throw new MissingReferenceException("The object of type 'GameObject' has been destroyed but you are still trying to access it.");
            }
            foreach (object attr in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                RequireComponent rc = (RequireComponent)attr;
                foreach (Type req in new Type[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
                {
                    if (req != null && GetComponent(req) == null)
                    {
                        AddComponent(req);
                    }
                }
            }
            Component c = AddComponentRaw(componentType);
            if (activeInHierarchy && !EngineHost.s_DeferActivation)
            {
                Lifecycle.ActivateComponent(c);
            }
            return c;
        }

        // Attaches a component without any message (used by the prefab loader and Instantiate).
        internal Component AddComponentRaw(Type componentType)
        {
            if (componentType == typeof(Transform))
            {
                return m_Transform;
            }
            if (componentType == typeof(RectTransform))
            {
                if (m_Transform is RectTransform)
                {
                    return m_Transform;
                }
                RectTransform rt = new RectTransform();
                m_Transform.ReplaceWith(rt);
                return rt;
            }
            if (componentType.IsAbstract || !typeof(Component).IsAssignableFrom(componentType))
            {
                throw new ArgumentException("AddComponent: " + componentType.FullName + " is not a concrete Component type");
            }
            Component c = (Component)Activator.CreateInstance(componentType, true);
            c.m_GameObject = this;
            m_Components.Add(c);
            if (!m_IsAsset && !transform.root.gameObject.m_IsAsset)
            {
                EngineHost.RegisterComponent(c);
            }
            return c;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in m_Components)
            {
                if (!IsNull(c) && type.IsInstanceOfType(c))
                {
                    return c;
                }
            }
            return null;
        }

        public Component GetComponent(string type)
        {
            foreach (Component c in m_Components)
            {
                if (!IsNull(c) && (c.GetType().Name == type || c.GetType().FullName == type))
                {
                    return c;
                }
            }
            return null;
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentInChildren<T>(false);
        }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            return (T)(object)GetComponentInChildren(typeof(T), includeInactive);
        }

        public Component GetComponentInChildren(Type type, bool includeInactive)
        {
            List<Component> list = new List<Component>();
            CollectInChildren(type, includeInactive, list, true);
            return list.Count > 0 ? list[0] : null;
        }

        // Depth-first, this object first. Without includeInactive only objects active in their own
        // hierarchy count (prefab templates are searched like scene objects).
        internal void CollectInChildren(Type type, bool includeInactive, List<Component> result, bool firstOnly)
        {
            if (!includeInactive && !ActiveInOwnHierarchy())
            {
                return;
            }
            foreach (Component c in m_Components)
            {
                if (!IsNull(c) && type.IsInstanceOfType(c))
                {
                    result.Add(c);
                    if (firstOnly)
                    {
                        return;
                    }
                }
            }
            foreach (Transform child in m_Transform.m_Children.ToArray())
            {
                child.m_GameObject.CollectInChildren(type, includeInactive, result, firstOnly);
                if (firstOnly && result.Count > 0)
                {
                    return;
                }
            }
        }

        public T GetComponentInParent<T>(bool includeInactive)
        {
            return (T)(object)GetComponentInParent(typeof(T), includeInactive);
        }

        public Component GetComponentInParent(Type type, bool includeInactive)
        {
            Transform t = m_Transform;
            while (t != null)
            {
                GameObject go = t.m_GameObject;
                if (includeInactive || go.ActiveInOwnHierarchy())
                {
                    Component c = go.GetComponent(type);
                    if (c != null)
                    {
                        return c;
                    }
                }
                t = t.m_Parent;
            }
            return null;
        }

        // ---- static lookups (scene objects only) ----

        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }
            if (name.Contains("/"))
            {
                bool rooted = name.StartsWith("/");
                string path = name.TrimStart('/');
                int slash = path.IndexOf('/');
                string rootName = path.Substring(0, slash);
                string rest = path.Substring(slash + 1);
                foreach (GameObject go in EngineHost.SceneObjectsSnapshot())
                {
                    if (go.name == rootName && go.activeInHierarchy && (!rooted || go.transform.parent == null))
                    {
                        Transform found = go.transform.Find(rest);
                        if (found != null && found.gameObject.activeInHierarchy)
                        {
                            return found.gameObject;
                        }
                    }
                }
                return null;
            }
            foreach (GameObject go in EngineHost.SceneObjectsSnapshot())
            {
                if (go.name == name && go.activeInHierarchy)
                {
                    return go;
                }
            }
            return null;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject go in EngineHost.SceneObjectsSnapshot())
            {
                // A tag that is not defined finds nothing and gives null here, unlike Unity, which
                // throws a UnityException for such a tag.
                if (go.m_Tag == tag && go.activeInHierarchy)
                {
                    return go;
                }
            }
            return null;
        }

        public static GameObject CreatePrimitive(PrimitiveType type)
        {
            GameObject go = new GameObject(type.ToString());
            MeshFilter filter = go.AddComponent<MeshFilter>();
            // The mesh is empty and only named after the primitive, unlike Unity, which gives the
            // primitive built-in geometry and a default material.
            filter.mesh = new Mesh();
            filter.mesh.name = type.ToString();
            go.AddComponent<MeshRenderer>();
            // Only a sphere gets a collider here; Unity also gives a quad a MeshCollider.
            if (type == PrimitiveType.Sphere)
            {
                go.AddComponent<SphereCollider>();
            }
            return go;
        }
    }

    /// <summary>
    /// Only Sphere and Quad exist, with Unity's numbers; Unity also has Capsule, Cylinder, Cube and
    /// Plane.
    /// </summary>
    public enum PrimitiveType
    {
        Sphere = 0,
        Quad = 5
    }

    public class MissingReferenceException : Exception
    {
        public MissingReferenceException(string message) : base(message)
        {
        }
    }

    public class UnityException : Exception
    {
        public UnityException(string message) : base(message)
        {
        }
    }
}
