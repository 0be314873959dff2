// Stand-in for UnityEngine.Texture2D (size only; nothing is drawn).
namespace UnityEngine
{
    public class Texture2D : Object
    {
        public int width { get; set; } = 100;
        public int height { get; set; } = 100;
    }
}
