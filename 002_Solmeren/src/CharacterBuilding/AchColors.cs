using System.Collections.Generic;
using UnityEngine;

namespace Solmeren.CharacterBuilding
{
    /// <summary>
    /// The builder's colour registry: colour ids in a fixed order, so a saved index names a colour.
    /// </summary>
    public static class AchColors
    {
        public static readonly string ColorNavIdColor = "_Color";

        public static class ColorModel
        {
            public static readonly List<KeyValuePair<string, Color>> Values = new List<KeyValuePair<string, Color>>()
            {
                new KeyValuePair<string, Color>("white", new Color(1f, 1f, 1f, 1f)),
                new KeyValuePair<string, Color>("skin", new Color(1f, 0.8f, 0.65f, 1f)),
                new KeyValuePair<string, Color>("brown", new Color(0.45f, 0.3f, 0.15f, 1f)),
                new KeyValuePair<string, Color>("red", new Color(0.9f, 0.2f, 0.2f, 1f)),
                new KeyValuePair<string, Color>("blue", new Color(0.2f, 0.4f, 0.9f, 1f)),
                new KeyValuePair<string, Color>("green", new Color(0.3f, 0.8f, 0.3f, 1f)),
            };

            public static int IndexOf(string id) => Values.FindIndex(x => x.Key == id);
        }
    }
}
