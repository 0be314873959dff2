using System;

namespace Solmeren.Cook
{
    /// <summary>
    /// The oven's bake: how long it takes, how far it is, and whether the last one is done.
    /// </summary>
    [Serializable]
    public class SolmerenCookOvenModel
    {
        public float cookTime;
        public float currentCookTime;
        public bool baked = true;
    }

    /// <summary>
    /// A baked product; food is its sprite name, id its order id.
    /// </summary>
    [Serializable]
    public class SolmerenCookOvenProductModel : ACFoodBeverageModel
    {
        public string food;
        public string id;
        public int autoSortOrder;
    }
}
