using System;

namespace Solmeren.Cook.IceCream
{
    /// <summary>
    /// Saved tutorial state: whether the first level's tutorial has been played through.
    /// </summary>
    [Serializable]
    public class ACICTutorModel
    {
        public bool isDone;
    }
}
