// Stand-in for Unity's script lifecycle (Unity engine): messages called by name via reflection, activation and destruction.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Lifecycle
    {
        private static readonly Dictionary<(Type, string, int), MethodInfo> s_Methods = new Dictionary<(Type, string, int), MethodInfo>();

        // Finds a message method declared anywhere in the script's class chain, private ones included.
        internal static MethodInfo FindMethod(Type type, string name, int argCount)
        {
            var key = (type, name, argCount);
            MethodInfo found;
            if (s_Methods.TryGetValue(key, out found))
            {
                return found;
            }
            found = null;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && m.GetParameters().Length == argCount && !m.IsGenericMethodDefinition)
                    {
                        found = m;
                        break;
                    }
                }
                if (found != null)
                {
                    break;
                }
            }
            s_Methods[key] = found;
            return found;
        }

        // Calls a message; exceptions are logged and swallowed, like Unity. Returns whether a receiver existed.
        internal static bool Send(MonoBehaviour mb, string name)
        {
            MethodInfo m = FindMethod(mb.GetType(), name, 0);
            if (m == null)
            {
                return false;
            }
            Invoke(mb, m, null);
            return true;
        }

        internal static bool Send(MonoBehaviour mb, string name, object arg)
        {
            MethodInfo m = FindMethod(mb.GetType(), name, 1);
            if (m != null)
            {
                Invoke(mb, m, new object[] { arg });
                return true;
            }
            m = FindMethod(mb.GetType(), name, 0);
            if (m != null)
            {
                Invoke(mb, m, null);
                return true;
            }
            return false;
        }

        private static void Invoke(MonoBehaviour mb, MethodInfo m, object[] args)
        {
            try
            {
                object result = m.Invoke(mb, args);
                // Any message that returns an IEnumerator runs as a coroutine here, Awake and
                // OnEnable included, while Unity reports a script error for those and allows it
                // only for messages such as Start.
                IEnumerator routine = result as IEnumerator;
                if (routine != null)
                {
                    mb.StartCoroutine(routine);
                }
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e, mb);
            }
            catch (Exception e)
            {
                Debug.LogException(e, mb);
            }
        }

        // ---- activation ----

        // The object (whatever its own flag) and its descendants whose own flags are set, parents first.
        internal static List<GameObject> ActiveTree(GameObject root)
        {
            List<GameObject> list = new List<GameObject>();
            if (root.m_Destroyed)
            {
                return list;
            }
            list.Add(root);
            foreach (Transform child in root.m_Transform.m_Children)
            {
                Collect(child.m_GameObject, list);
            }
            return list;
        }

        private static void Collect(GameObject go, List<GameObject> list)
        {
            if (!go.m_ActiveSelf || go.m_Destroyed)
            {
                return;
            }
            list.Add(go);
            foreach (Transform child in go.m_Transform.m_Children)
            {
                Collect(child.m_GameObject, list);
            }
        }

        internal static void ActivateHierarchy(GameObject root)
        {
            if (EngineHost.s_DeferActivation)
            {
                return;
            }
            foreach (GameObject go in ActiveTree(root))
            {
                foreach (Component c in go.m_Components.ToArray())
                {
                    if (!go.activeInHierarchy)
                    {
                        break;
                    }
                    if (c.m_GameObject == go && !c.m_Destroyed)
                    {
                        ActivateComponent(c);
                    }
                }
            }
        }

        internal static void DeactivateHierarchy(GameObject root)
        {
            foreach (GameObject go in ActiveTree(root))
            {
                foreach (Component c in go.m_Components.ToArray())
                {
                    Behaviour b = c as Behaviour;
                    if (b != null && b.m_IsLive && !b.m_Destroyed)
                    {
                        DisableBehaviour(b);
                    }
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb != null)
                    {
                        Coroutines.StopAll(mb);
                    }
                    if (b == null && !c.m_Destroyed)
                    {
                        c.OnEngineDisable();
                    }
                }
            }
        }

        // A component whose object is (now) active in a scene: Awake once, then OnEnable if enabled.
        internal static void ActivateComponent(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null && !mb.m_Awoken)
            {
                mb.m_Awoken = true;
                Send(mb, "Awake");
            }
            if (c.m_Destroyed || !c.m_GameObject.activeInHierarchy)
            {
                return;
            }
            Behaviour b = c as Behaviour;
            if (b == null)
            {
                c.OnEngineEnable();
                return;
            }
            if (b.m_Enabled && !b.m_IsLive)
            {
                EnableBehaviour(b);
            }
        }

        internal static void EnableBehaviour(Behaviour b)
        {
            MonoBehaviour mb = b as MonoBehaviour;
            if (mb != null && !mb.m_Awoken)
            {
                mb.m_Awoken = true;
                Send(mb, "Awake");
                if (b.m_Destroyed || !b.m_Enabled || !b.m_GameObject.activeInHierarchy)
                {
                    return;
                }
            }
            if (b.m_IsLive)
            {
                return;
            }
            b.m_IsLive = true;
            b.OnEngineEnable();
            if (mb != null)
            {
                Send(mb, "OnEnable");
                if (!mb.m_Started)
                {
                    EngineHost.QueueStart(mb);
                }
            }
        }

        internal static void DisableBehaviour(Behaviour b)
        {
            if (!b.m_IsLive)
            {
                return;
            }
            b.m_IsLive = false;
            b.OnEngineDisable();
            MonoBehaviour mb = b as MonoBehaviour;
            if (mb != null)
            {
                Send(mb, "OnDisable");
            }
        }

        // ---- destruction ----

        internal static void DestroyGameObject(GameObject go)
        {
            if (go.m_Destroyed)
            {
                return;
            }
            if (go.activeInHierarchy)
            {
                DeactivateHierarchy(go);
            }
            List<GameObject> all = new List<GameObject>();
            CollectAll(go, all);
            foreach (GameObject g in all)
            {
                foreach (Component c in g.m_Components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb != null && mb.m_Awoken && !mb.m_Destroyed && !mb.m_DestroyCalled)
                    {
                        mb.m_DestroyCalled = true;
                        Send(mb, "OnDestroy");
                    }
                }
            }
            Transform parent = go.m_Transform.m_Parent;
            if (parent != null)
            {
                parent.m_Children.Remove(go.m_Transform);
                go.m_Transform.m_Parent = null;
            }
            foreach (GameObject g in all)
            {
                foreach (Component c in g.m_Components)
                {
                    MarkDestroyed(c);
                }
                g.m_Destroyed = true;
                EngineHost.UnregisterGameObject(g);
            }
        }

        private static void CollectAll(GameObject go, List<GameObject> list)
        {
            list.Add(go);
            foreach (Transform child in go.m_Transform.m_Children.ToArray())
            {
                CollectAll(child.m_GameObject, list);
            }
        }

        private static void MarkDestroyed(Component c)
        {
            if (c.m_Destroyed)
            {
                return;
            }
            c.m_Destroyed = true;
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                Coroutines.StopAll(mb);
                mb.CancelInvoke();
            }
            EngineHost.UnregisterComponent(c);
        }

        internal static void DestroyComponent(Component c)
        {
            if (c.m_Destroyed)
            {
                return;
            }
            if (c is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
                return;
            }
            Behaviour b = c as Behaviour;
            if (b != null && b.m_IsLive)
            {
                DisableBehaviour(b);
            }
            else if (b == null && c.m_GameObject.activeInHierarchy)
            {
                c.OnEngineDisable();
            }
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null && mb.m_Awoken && !mb.m_DestroyCalled)
            {
                mb.m_DestroyCalled = true;
                Send(mb, "OnDestroy");
            }
            c.m_GameObject.m_Components.Remove(c);
            MarkDestroyed(c);
        }
    }
}
