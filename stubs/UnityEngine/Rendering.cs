// Stand-in for UnityEngine renderers, materials, meshes, sprites and Gizmos (Unity engine): data holders, no rendering.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        internal bool m_Enabled = true;
        private Material[] m_Materials = new Material[0];

        public bool enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }

        public Material sharedMaterial
        {
            get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
            set
            {
                if (m_Materials.Length == 0)
                {
                    m_Materials = new Material[1];
                }
                m_Materials[0] = value;
            }
        }

        public Material material
        {
            // Unity gives this renderer its own copy of the shared material on first read, but
            // this stub returns the shared one, so edits reach every renderer that uses it.
            get { return sharedMaterial; }
            set { sharedMaterial = value; }
        }

        internal override void CopyEngineState(Component source, Func<object, object> remap)
        {
            Renderer s = (Renderer)source;
            m_Enabled = s.m_Enabled;
            m_Materials = (Material[])s.m_Materials.Clone();
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    public class MeshFilter : Component
    {
        public Mesh mesh { get; set; }

        internal override void CopyEngineState(Component source, Func<object, object> remap)
        {
            mesh = ((MeshFilter)source).mesh;
        }
    }

    public class Mesh : Object
    {
        public Mesh()
        {
            name = "";
        }
    }

    public class Shader : Object
    {
        public static Shader Find(string name)
        {
            // Unknown names still yield a new Shader here, whereas Unity returns null.
            Shader s = new Shader();
            s.name = name;
            return s;
        }
    }

    public class Material : Object
    {
        private readonly Dictionary<string, object> m_Properties = new Dictionary<string, object>();

        public Material(Shader shader)
        {
            this.shader = shader;
            name = "";
        }

        public Material(Material source)
        {
            name = source.name;
            shader = source.shader;
            foreach (KeyValuePair<string, object> p in source.m_Properties)
            {
                m_Properties[p.Key] = p.Value;
            }
        }

        internal Material()
        {
            name = "";
        }

        public Shader shader { get; set; }
    }

    public static class Gizmos
    {
        public static void DrawWireSphere(Vector3 center, float radius) { }
        public static void DrawWireMesh(Mesh mesh, Vector3 position, Quaternion rotation, Vector3 scale) { }
    }
}
