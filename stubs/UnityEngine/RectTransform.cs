// Stand-in for UnityEngine.RectTransform, Canvas and RectTransformUtility (Unity engine): anchoredPosition is the local x/y, no layout.
using System;

namespace UnityEngine
{
    public sealed class RectTransform : Transform
    {
        public enum Axis
        {
            Horizontal = 0
        }

        internal Vector2 m_SizeDelta = new Vector2(100f, 100f);
        public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);

        // Anchors are taken to sit at the parent's origin, so the anchored position is the local position.
        public Vector2 anchoredPosition
        {
            get { return new Vector2(m_LocalPosition.x, m_LocalPosition.y); }
            set { localPosition = new Vector3(value.x, value.y, m_LocalPosition.z); }
        }

        public Vector2 sizeDelta
        {
            get { return m_SizeDelta; }
            set { m_SizeDelta = value; }
        }

        public Rect rect
        {
            get { return new Rect(-pivot.x * m_SizeDelta.x, -pivot.y * m_SizeDelta.y, m_SizeDelta.x, m_SizeDelta.y); }
        }

        internal override void CopyEngineState(Component source, Func<object, object> remap)
        {
            RectTransform s = source as RectTransform;
            if (s == null)
            {
                return;
            }
            m_SizeDelta = s.m_SizeDelta;
            pivot = s.pivot;
        }
    }

    public sealed class Canvas : Behaviour
    {
        public Camera worldCamera { get; set; }

        internal override void CopyEngineState(Component source, Func<object, object> remap)
        {
            Canvas s = (Canvas)source;
            worldCamera = (Camera)remap(s.worldCamera);
        }
    }

    public static class RectTransformUtility
    {
        // A null camera means a screen-space overlay canvas, as in Unity.
        public static Ray ScreenPointToRay(Camera cam, Vector2 screenPos)
        {
            if (cam != null)
            {
                return cam.ScreenPointToRay(screenPos);
            }
            Vector3 origin = screenPos;
            origin.z -= 100f;
            return new Ray(origin, Vector3.forward);
        }

        public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
        {
            worldPoint = Vector2.zero;
            Ray ray = ScreenPointToRay(cam, screenPoint);
            Plane plane = new Plane(rect.rotation * Vector3.back, rect.position);
            float dist = 0f;
            float dot = Vector3.Dot(Vector3.Normalize(rect.position - ray.origin), plane.normal);
            if (dot != 0f && !plane.Raycast(ray, out dist))
            {
                return false;
            }
            worldPoint = ray.GetPoint(dist);
            return true;
        }
    }
}
