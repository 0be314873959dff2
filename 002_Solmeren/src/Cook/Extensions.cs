using UnityEngine;

namespace Solmeren.Cook
{
    /// <summary>
    /// Sprite helpers for the cooking stations.
    /// </summary>
    public static class Extensions
    {
        public static Sprite GetSprite(string path) => Resources.Load<Sprite>(path);

        /// <summary>
        /// Scales the renderer so its sprite's longer side is one unit.
        /// </summary>
        public static void FitSprite(SpriteRenderer sr)
        {
            if (sr == null || sr.sprite == null) return;
            var size = sr.sprite.bounds.size;
            var max = Mathf.Max(size.x, size.y);
            if (max > 0f) sr.transform.localScale = Vector3.one / max;
        }

        /// <summary>
        /// Whether two circles overlap.
        /// </summary>
        public static bool IntersectC2(Vector2 c1, float r1, Vector2 c2, float r2) => (c1 - c2).sqrMagnitude <= (r1 + r2) * (r1 + r2);
    }
}
