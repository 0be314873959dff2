// Stand-in for UnityEngine.Renderer and SpriteRenderer (state only; bounds from the sprite and the transform).
namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public int sortingOrder { get; set; }

        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;

        /// <summary>World bounds: the sprite's local bounds scaled and moved by the transform (rotation ignored).</summary>
        public override Bounds bounds
        {
            get
            {
                if (sprite == null) return base.bounds;
                var local = sprite.bounds;
                var s = transform.lossyScale;
                var scale = new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z));
                var c = local.center;
                var center = transform.position + Vector3.Scale(c, s);
                return new Bounds(center, Vector3.Scale(local.size, scale));
            }
        }
    }
}
