using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Evdenex.ListExt;

namespace Solmeren.CharacterBuilding {

public class ChangeColorEv
{
    private CharPartSelectionModel _model;
    
    public CharPartSelectionModel Model
    {
        get => _model;
        set => _model = value;
    }

    public Color Color
    {
        // Overwrites the value of the first colour in the first range, in place in the shared
        // selection model.
        set => Model.colors.First().colors.First().Value = value;
    }
}

[Serializable]
public class CharPartSelectionModel
{
    public string id;
        
    public List<AChColorRangeData> colors;

    public List<string> paths;

    public bool hasDefault;

    /// <summary>
    /// The path last chosen in the builder.
    /// </summary>
    public string value;

    public AChColorRangeData GetRangeData(string id) =>
        colors.Find(x => x.id == id);

    /// <summary>
    /// Takes the first colour from each range and returns the first of those, or null when there
    /// are no ranges.
    /// </summary>
    public ColorModel GetFirstColorOrDefault() => 
        colors.Map(x => x.colors.First()).FirstOrDefault();

    /// <summary>
    /// One random colour per range, then one of those at random; returns the default when there are
    /// no ranges.
    /// </summary>
    public ColorModel GetRandomColor() => 
        colors.Map(x => x.colors.GetRandomElement()).GetRandomElementOrDefault();
}

[Serializable]
public class CharacterPartModel
{
    public const string BG_COLOR = "bg_color";

    public string id;
        
    public string spriteId;

    public ColorModel color;

    public string SpritePath => PartModel.PartCharModelPath(id, spriteId);  

    /// <summary>
    /// False both when no colour model is set and when it has no value.
    /// </summary>
    public bool HasColor => color != null && color.HasValue;
}

[Serializable]
public class CharacterModel
{
    public string id;
        
    public List<CharacterPartModel> parts;

    public CharacterPartModel GetPart(string id) =>
        parts.Find(x => x.id == id);

    public static readonly string[] Idles = { "TH_Idle" };

    /// <summary>
    /// Hairstyle numbers by gender.
    /// </summary>
    public static class GenderHairstyles
    {
        public static readonly int[] girl = { 1, 2 };
        public static readonly int[] boy = { 0, 3 };
        public static readonly int[] all = { 0, 1, 2, 3 };
    }

    // The looks ACICConstants' generated characters are given: part numbers, colour ids and the
    // idle state.
    public int LowerBody { get; set; }
    public int UpperBody { get; set; }
    public int Hand { get; set; }
    public int Hair { get; set; }
    public int Head { get; set; }
    public string HairColorId { get; set; }
    public string SkinColorId { get; set; }
    public string LegHairColorId { get; set; }
    public string State { get; set; }
}

public static class ColorDefaults
{
    public const string ZERO_HAIR_ID = "hair_zero";
    public const string BLACK_HAIR_ID = "hair_black";
    public const string BLOND_HAIR_ID = "hair_blond";
    public const string BROWN_HAIR_ID = "hair_brown";
    public const string ORANGE_HAIR_ID = "hair_orange";
    public const string PURPLE_HAIR_ID = "hair_purple";
    public const string GRAY_HAIR_ID = "hair_gray";
    public const string LBLUE_HAIR_ID = "hair_lblue";
    public const string RED_HAIR_ID = "hair_red";
    public const string YELLOW_HAIR_ID = "hair_yellow";
    public const string GREEN_HAIR_ID = "hair_green";
    public const string PINK_HAIR_ID = "hair_pink";
}

/// <summary>
/// The part numbers and skin colour ids generated characters are drawn from.
/// </summary>
public static class BodyPart
{
    public static class LowerBodies
    {
        public static readonly int[] trousers = { 0, 1, 2 };
    }

    public static class UpperBodies
    {
        public static readonly int[] tshirts = { 0, 1, 2 };
    }

    public static class Hands
    {
        public static readonly int[] hands = { 0, 1 };
    }

    public static class Skins
    {
        public static readonly string[] skinColorIds = { "skin_light", "skin", "skin_dark" };
    }
}

[Serializable]
public class ColorModel
{
    public Color value;

    public bool hasValue;

    public bool HasValue => hasValue;

    public Color Value
    {
        get => value;
        set
        {
            this.value = value;
            hasValue = true;
        }
    }
}

/// <summary>
/// One swatch of the builder: its id is the colour id min, and a value from 0 to 1 runs through
/// the shades in colors.
/// </summary>
[Serializable]
public class AChColorRangeData
{
    public string id;

    public string min;

    public List<ColorModel> colors;

    public Color GetColor(float value)
    {
        if (colors.Count == 1) return colors[0].Value;
        var t = Mathf.Clamp01(value) * (colors.Count - 1);
        var i = Mathf.Min((int)t, colors.Count - 2);
        return Color.Lerp(colors[i].Value, colors[i + 1].Value, t - i);
    }
}

[Serializable]
public class CharPartSaveModel
{
    public string id;

    public int value;
}

public static class PartModel
{
    /// <summary>
    /// Null when no sprite is chosen, so nothing is loaded.
    /// </summary>
    public static string PartCharModelPath(string id, string spriteId) =>
        string.IsNullOrEmpty(spriteId) ? null : $"Characters/{id}/{spriteId}";
}

/// <summary>
/// Sorting order of a part is its index in ids.
/// </summary>
[Serializable]
public class AChZOrderMapper
{
    public List<string> ids;

    public int Map(string id) => ids.IndexOf(id);
}
}
