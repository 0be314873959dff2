using System.Collections.Generic;
using UnityEngine;

namespace Evdenex.Utilities
{
    public static class WUtils
    {
        /// <summary>
        /// A control point beside the middle of a..b, half their distance away, on the left of the
        /// way from a to b (right when isLeft is false).
        /// </summary>
        public static Vector2 GetBezierMedPoint(Vector2 a, Vector2 b, bool isLeft)
        {
            var d = b - a;
            var side = new Vector2(-d.y, d.x) * (isLeft ? .5f : -.5f);
            return (a + b) / 2f + side;
        }

        /// <summary>
        /// cur moved by step, wrapped around the list.
        /// </summary>
        public static int NextIndex<T>(List<T> list, int cur, int step)
        {
            var n = list.Count;
            return ((cur + step) % n + n) % n;
        }

        public static Vector2 Lerp(Vector2 a, Vector2 b, float t)
        {
            return Vector2.Lerp(a, b, t);
        }
    }

    public static class ResourceExtension
    {
        /// <summary>
        /// Adds the assets under the Resources folder path, ordered by name.
        /// </summary>
        public static void FindFiles<T>(string path, ref List<T> files, string separator, string extension) where T : Object
        {
            var found = new List<T>(Resources.LoadAll<T>(path));
            found.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
            files.AddRange(found);
        }

        public static Sprite ToSprite(this Texture2D tex)
        {
            return Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(.5f, .5f));
        }
    }
}
