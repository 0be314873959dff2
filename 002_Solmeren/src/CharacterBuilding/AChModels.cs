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

    public List<string> path;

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
}
}
