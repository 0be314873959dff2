using System.Collections.Generic;
using UnityEngine;

namespace Solmeren.CharacterBuilding
{
    /// <summary>
    /// The builder's colour registry: colour ids in a fixed order, so a saved index names a colour.
    /// Each colour is the first shade of the config's range of that id, the one a part starts with.
    /// </summary>
    public static class AchColors
    {
        public static readonly string ColorNavIdColor = "_Color";

        public static class ColorModel
        {
            public static readonly List<KeyValuePair<string, Color>> Values = new List<KeyValuePair<string, Color>>()
            {
                new KeyValuePair<string, Color>("white", new Color(1f, 1f, 1f, 1f)),
                new KeyValuePair<string, Color>("skin", new Color(1f, 0.87f, 0.75f, 1f)),
                new KeyValuePair<string, Color>("brown", new Color(0.6f, 0.42f, 0.25f, 1f)),
                new KeyValuePair<string, Color>("red", new Color(1f, 0.5f, 0.5f, 1f)),
                new KeyValuePair<string, Color>("blue", new Color(0.6f, 0.75f, 1f, 1f)),
                new KeyValuePair<string, Color>("green", new Color(0.6f, 1f, 0.6f, 1f)),
            };

            public static int IndexOf(string id) => Values.FindIndex(x => x.Key == id);

            public static Color GetColor(string id) => Values[IndexOf(id)].Value;
        }
    }
}
