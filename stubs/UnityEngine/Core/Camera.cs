// Stand-in for UnityEngine.Camera (orthographic, unrotated screen/world conversions), Physics2D and the 2D colliders as bounds hit tests.
using System;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        /// The first enabled camera on an active object.
        public static Camera main
        {
            // The MainCamera tag is not checked, unlike Unity, which returns the first enabled
            // camera tagged MainCamera.
            get
            {
                foreach (var go in Host.Objects)
                    if (go.activeInHierarchy)
                        foreach (var c in go._components)
                            if (c is Camera cam && cam.enabled) return cam;
                return null;
            }
        }

        public float orthographicSize { get; set; } = 5f;
        public Color backgroundColor { get; set; }
        public Vector2 sensorSize { get; set; } = new Vector2(36f, 24f);
        public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);
        public int pixelWidth => (int)(Screen.width * rect.width);
        public int pixelHeight => (int)(Screen.height * rect.height);
        public float aspect => (float)pixelWidth / pixelHeight;

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            var c = transform.position;
            float h = orthographicSize;
            return new Vector3(c.x + (p.x / pixelWidth * 2f - 1f) * h * aspect, c.y + (p.y / pixelHeight * 2f - 1f) * h, c.z + p.z);
        }

        public Vector3 WorldToViewportPoint(Vector3 w)
        {
            var c = transform.position;
            float h = orthographicSize;
            return new Vector3((w.x - c.x) / (2f * h * aspect) + 0.5f, (w.y - c.y) / (2f * h) + 0.5f, w.z - c.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            var v = WorldToViewportPoint(w);
            return new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z);
        }
    }

    public class Collider2D : Behaviour
    {
        public Vector2 offset { get; set; }
        internal Vector2 Center => transform.TransformPoint(offset);
        internal virtual bool Hit(Vector2 p) => false;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;

        internal override bool Hit(Vector2 p)
        {
            var s = transform.lossyScale;
            var c = Center;
            // Rotation is ignored, so the box stays axis-aligned, while Unity turns it with the
            // transform.
            return Math.Abs(p.x - c.x) <= Math.Abs(size.x * s.x) / 2f && Math.Abs(p.y - c.y) <= Math.Abs(size.y * s.y) / 2f;
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;

        internal override bool Hit(Vector2 p)
        {
            var s = transform.lossyScale;
            return (p - Center).magnitude <= radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
    }

    public static class Physics2D
    {
        /// A point query at origin (the game casts with a zero direction): the first enabled collider on an active object containing it.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            // The first match in Host.Objects wins, where Unity picks the hit nearest along the
            // ray.
            foreach (var go in Host.Objects)
                if (go.activeInHierarchy)
                    foreach (var c in go._components)
                        if (c is Collider2D col && col.enabled && col.Hit(origin)) return new RaycastHit2D { collider = col };
            return default;
        }
    }
}
