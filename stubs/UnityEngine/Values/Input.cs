// Stand-in for UnityEngine.Input and KeyCode (no keyboard or mouse: the start dispatches pointer events itself).
namespace UnityEngine
{
    public enum KeyCode
    {
        Escape = 27,
    }

    public static class Input
    {
        public static Vector3 mousePosition { get; set; }
        public static bool GetKeyDown(KeyCode key) => false;
    }
}
