// Stand-in for UnityEngine.Sprite (a rect at 100 pixels per unit, pivot at the centre; blank 100x100 placeholder by default).
namespace UnityEngine
{
    public sealed class Sprite : Object
    {
        public Rect rect { get; private set; } = new Rect(0f, 0f, 100f, 100f);

        /// <summary>The game gives the centre pivot only, which is the one modelled.</summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { rect = rect };

        /// <summary>Local bounds in units, around the pivot.</summary>
        public Bounds bounds => new Bounds(Vector3.zero, new Vector3(rect.width / 100f, rect.height / 100f, 0f));
    }
}
