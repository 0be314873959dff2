// Stand-in for UnityEngine.Material (a named asset; colours set on it are not drawn, and nothing reads them back).
namespace UnityEngine
{
    public class Material : Object
    {
        public void SetColor(string name, Color value) { }
    }
}
