// Stand-in for UnityEngine.Rendering.SortingGroup (sorting order only).
namespace UnityEngine.Rendering
{
    public sealed class SortingGroup : Behaviour
    {
        public int sortingOrder { get; set; }
    }
}
