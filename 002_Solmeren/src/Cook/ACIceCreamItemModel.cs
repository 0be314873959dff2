using System;
using UnityEngine;

namespace Solmeren.Cook
{
    /// <summary>
    /// An item a level can use: its name (also its sprite path) and what it pays.
    /// </summary>
    [Serializable]
    public class ACIceCreamItemModel
    {
        public string name;
        public int value;

        public Sprite Image => Resources.Load<Sprite>(name);
    }

    [Serializable]
    public class ACIceCreamModel : ACIceCreamItemModel
    {
        public string avatar;
    }

    [Serializable]
    public class ACIceConeModel : ACIceCreamItemModel
    {
    }

    [Serializable]
    public class ACIceToppingModel : ACIceCreamItemModel
    {
        public string sprite;
        public string spriteBox;
    }

    [Serializable]
    public class ACFoodBeverageModel : ACIceCreamItemModel
    {
    }

    /// <summary>
    /// One item of a level with the level it is at. Exactly one of the item fields is set in the
    /// data; item returns that one.
    /// </summary>
    [Serializable]
    public class ACIceCreamItemLevelModel
    {
        public int level;
        public ACIceCreamModel cream;
        public ACIceConeModel cone;
        public ACIceToppingModel topping;
        public SolmerenCookDrinkModel drink;
        public SolmerenCookOvenProductModel cupcake;

        public string id => item?.name;

        public ACIceCreamItemModel item =>
            IsSet(cream) ? cream : IsSet(cone) ? cone : IsSet(topping) ? topping : IsSet(drink) ? drink : IsSet(cupcake) ? (ACIceCreamItemModel)cupcake : null;

        static bool IsSet(ACIceCreamItemModel m) => m != null && !string.IsNullOrEmpty(m.name);
    }
}
