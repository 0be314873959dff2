using System;
using UnityEngine;

namespace Solmeren.Cook
{
    /// <summary>
    /// What a level serves; the level data stores it by number.
    /// </summary>
    public enum ServeType { IceCream, Milkshake, IceCreamMilkshake, Cupcake }

    public enum ViolationType { None, ByTime, ByCustomers }

    public enum IceCreamState { Ordering, Producing, Served }

    public enum MilkshakeState { Ordering, Served }

    public enum CupcakeState { Ordering, Served }

    public enum WordMatchResult { None, Perfect, Minor, Major }

    public enum SpotCategory { Customer }

    /// <summary>
    /// The icon shown for a serve type.
    /// </summary>
    [Serializable]
    public class ServeIcon
    {
        public ServeType t;
        public Sprite spr;
        public UnityEngine.UI.Image img;

        public bool IsSet => img.gameObject.activeSelf;

        public void Clear() { img.gameObject.SetActive(false); }

        public void Set(Sprite s) { img.sprite = s; img.gameObject.SetActive(true); }
    }
}
