// Stand-in for UnityEngine.Sprite (a rect with pivot and pixels per unit; blank placeholder by default).
namespace UnityEngine
{
    public sealed class Sprite : Object
    {
        Vector2 _pivot;
        float _pixelsPerUnit;

        public Rect rect { get; private set; }

        /// <summary>Blank 100x100 placeholder at 100 pixels per unit (1x1 units), pivot at the centre.</summary>
        public Sprite() : this(new Rect(0f, 0f, 100f, 100f), new Vector2(50f, 50f), 100f) { }

        Sprite(Rect rect, Vector2 pivotPixels, float pixelsPerUnit)
        {
            this.rect = rect;
            _pivot = pivotPixels;
            _pixelsPerUnit = pixelsPerUnit;
        }

        /// <summary>Pivot is normalised (0..1), as in Unity.</summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f) =>
            new Sprite(rect, new Vector2(pivot.x * rect.width, pivot.y * rect.height), pixelsPerUnit);

        /// <summary>Local bounds in units, around the pivot.</summary>
        public Bounds bounds
        {
            get
            {
                var size = new Vector3(rect.width / _pixelsPerUnit, rect.height / _pixelsPerUnit, 0f);
                var center = new Vector3((rect.width / 2f - _pivot.x) / _pixelsPerUnit, (rect.height / 2f - _pivot.y) / _pixelsPerUnit, 0f);
                return new Bounds(center, size);
            }
        }
    }
}
