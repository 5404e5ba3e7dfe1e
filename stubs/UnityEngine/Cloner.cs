// Stand-in for Unity's serialization-based copy (Unity engine): Instantiate copies serialized fields and remaps inner references.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

// [Serializable] and [NonSerialized] are what Unity's serializer reads, not the obsolete formatters.
#pragma warning disable SYSLIB0050

namespace UnityEngine
{
    internal static class SerializationRules
    {
        private static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();

        // Unity's rule: public or [SerializeField], not static/readonly/const/[NonSerialized], of a serializable type.
        internal static FieldInfo[] SerializedFields(Type type)
        {
            FieldInfo[] result;
            if (s_Fields.TryGetValue(type, out result))
            {
                return result;
            }
            List<FieldInfo> list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsLiteral || (f.Attributes & FieldAttributes.NotSerialized) != 0)
                    {
                        continue;
                    }
                    if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true) && !f.IsDefined(typeof(SerializeReference), true))
                    {
                        continue;
                    }
                    // This drops a [SerializeReference] field declared as an interface or abstract
                    // type, though Unity serializes it. Such values are also copied by value, so
                    // two fields sharing one object get two separate copies, where Unity keeps the
                    // shared reference.
                    if (!IsSerializableType(f.FieldType, 0))
                    {
                        continue;
                    }
                    list.Add(f);
                }
            }
            result = list.ToArray();
            s_Fields[type] = result;
            return result;
        }

        internal static bool IsUnityStruct(Type t)
        {
            return t == typeof(Vector2) || t == typeof(Vector3) || t == typeof(Vector4) || t == typeof(Quaternion)
                || t == typeof(Color) || t == typeof(Color32) || t == typeof(Rect) || t == typeof(LayerMask);
        }

        internal static bool IsSerializableType(Type t, int depth)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal))
            {
                return true;
            }
            if (typeof(Object).IsAssignableFrom(t))
            {
                return true;
            }
            if (IsUnityStruct(t))
            {
                return true;
            }
            if (depth > 0 && (t.IsArray || IsList(t)))
            {
                return false;
            }
            if (t.IsArray)
            {
                return t.GetArrayRank() == 1 && IsSerializableType(t.GetElementType(), depth + 1);
            }
            if (IsList(t))
            {
                return IsSerializableType(t.GetGenericArguments()[0], depth + 1);
            }
            if (t.IsAbstract || t.IsInterface || t == typeof(object) || typeof(Delegate).IsAssignableFrom(t) || t.IsGenericTypeDefinition)
            {
                return false;
            }
            return (t.Attributes & TypeAttributes.Serializable) != 0 && (t.IsValueType || t.IsClass) && !t.FullName.StartsWith("System.", StringComparison.Ordinal);
        }

        internal static bool IsList(Type t)
        {
            return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
        }

        internal static object CreateInstance(Type t)
        {
            if (t.IsValueType)
            {
                return Activator.CreateInstance(t);
            }
            ConstructorInfo ctor = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (ctor != null)
            {
                return ctor.Invoke(null);
            }
            return RuntimeHelpers.GetUninitializedObject(t);
        }
    }

    internal static class Cloner
    {
        private sealed class RefComparer : IEqualityComparer<object>
        {
            public new bool Equals(object x, object y)
            {
                return ReferenceEquals(x, y);
            }

            public int GetHashCode(object obj)
            {
                return RuntimeHelpers.GetHashCode(obj);
            }
        }

        internal static Object Instantiate(Object original, Transform parent, bool worldPositionStays, Vector3? position, Quaternion? rotation)
        {
            if (Object.IsNull(original))
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject srcGo = original as GameObject;
            Component srcComp = original as Component;
            if (srcComp != null)
            {
                srcGo = srcComp.gameObject;
            }
            if (srcGo == null)
            {
                Material mat = original as Material;
                if (mat != null)
                {
                    Material copy = new Material(mat);
                    copy.name = mat.name + "(Clone)";
                    return copy;
                }
                return original.CloneAsset();
            }

            Dictionary<object, object> map = new Dictionary<object, object>(new RefComparer());
            List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
            GameObject root = CloneTree(srcGo, map, pairs);
            root.name = srcGo.name + "(Clone)";

            Func<object, object> remap = o =>
            {
                object mapped;
                if (o != null && map.TryGetValue(o, out mapped))
                {
                    return mapped;
                }
                return o;
            };
            foreach (KeyValuePair<Component, Component> pair in pairs)
            {
                CopySerializedFields(pair.Key, pair.Value, remap);
                pair.Value.CopyEngineState(pair.Key, remap);
                Behaviour sb = pair.Key as Behaviour;
                if (sb != null)
                {
                    ((Behaviour)pair.Value).m_Enabled = sb.m_Enabled;
                }
            }

            Transform srcT = srcGo.transform;
            Transform dstT = root.transform;
            if (parent != null)
            {
                dstT.m_Parent = parent;
                parent.m_Children.Add(dstT);
            }
            if (position.HasValue)
            {
                dstT.position = position.Value;
                dstT.rotation = rotation.Value;
            }
            else if (parent == null || worldPositionStays)
            {
                dstT.position = srcT.position;
                dstT.rotation = srcT.rotation;
            }
            if (root.activeInHierarchy)
            {
                Lifecycle.ActivateHierarchy(root);
            }
            return (Object)map[original];
        }

        private static GameObject CloneTree(GameObject src, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            GameObject dst = new GameObject(src.name, false);
            dst.m_Tag = src.m_Tag;
            dst.m_Layer = src.m_Layer;
            dst.m_ActiveSelf = src.m_ActiveSelf;
            map[src] = dst;
            Transform st = src.transform;
            if (st is RectTransform)
            {
                dst.AddComponentRaw(typeof(RectTransform));
            }
            Transform dt = dst.transform;
            dt.m_LocalPosition = st.m_LocalPosition;
            dt.m_LocalRotation = st.m_LocalRotation;
            dt.m_LocalScale = st.m_LocalScale;
            map[st] = dt;
            pairs.Add(new KeyValuePair<Component, Component>(st, dt));
            foreach (Component c in src.m_Components)
            {
                if (c is Transform || c.m_Destroyed)
                {
                    continue;
                }
                Component copy = dst.AddComponentRaw(c.GetType());
                map[c] = copy;
                pairs.Add(new KeyValuePair<Component, Component>(c, copy));
            }
            foreach (Transform child in st.m_Children)
            {
                GameObject childCopy = CloneTree(child.m_GameObject, map, pairs);
                childCopy.m_Transform.m_Parent = dt;
                dt.m_Children.Add(childCopy.m_Transform);
            }
            return dst;
        }

        private static void CopySerializedFields(object src, object dst, Func<object, object> remap)
        {
            foreach (FieldInfo f in SerializationRules.SerializedFields(src.GetType()))
            {
                f.SetValue(dst, CopyValue(f.GetValue(src), remap, 0));
            }
        }

        // Serialized values are copied by value (lists, arrays, [Serializable] classes); Unity objects by reference, remapped into the copy.
        internal static object CopyValue(object value, Func<object, object> remap, int depth)
        {
            // A null field of a plain [Serializable] class, list or array stays null in the copy.
            // Unity's plain serialization instead writes it as a new default instance or an empty
            // collection, so the Unity copy is not null.
            if (value == null)
            {
                return null;
            }
            Object uo = value as Object;
            if (!ReferenceEquals(uo, null))
            {
                return remap(uo);
            }
            Type t = value.GetType();
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal) || SerializationRules.IsUnityStruct(t))
            {
                return value;
            }
            if (depth > 10)
            {
                return null;
            }
            Array arr = value as Array;
            if (arr != null)
            {
                Array copy = Array.CreateInstance(t.GetElementType(), arr.Length);
                for (int i = 0; i < arr.Length; i++)
                {
                    copy.SetValue(CopyValue(arr.GetValue(i), remap, depth + 1), i);
                }
                return copy;
            }
            if (SerializationRules.IsList(t))
            {
                IList list = (IList)Activator.CreateInstance(t);
                foreach (object item in (IList)value)
                {
                    list.Add(CopyValue(item, remap, depth + 1));
                }
                return list;
            }
            if (!SerializationRules.IsSerializableType(t, 0))
            {
                return value;
            }
            // The copy is built from the value's runtime type, so an object of a derived class in
            // a field declared as its base keeps its derived type and fields. Unity's plain
            // serialization keeps only the declared type.
            object result = SerializationRules.CreateInstance(t);
            foreach (FieldInfo f in SerializationRules.SerializedFields(t))
            {
                f.SetValue(result, CopyValue(f.GetValue(value), remap, depth + 1));
            }
            return result;
        }
    }
}
