/*
 * Picks random characters from the builder config. One helper shuffles the character list and
 * takes entries from it. The other draws characters with replacement, recolours them and returns
 * one.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Evdenex.Core;
using Evdenex.ListExt;
using Random = UnityEngine.Random;

namespace Solmeren.CharacterBuilding {

public static class AChExtensions
{
    public static List<CharacterModel> GetRandomCharModels(this AChBuilderConfig config, int count = 1)
    {
        var range = config.characters.GetRange(config.characters.Count);
        range.Shuffle();
        range.Shuffle();

        return range.GetRange(count);
    }
    
    public static CharacterModel GetRandomCharModel(this AChBuilderConfig config)
    {
        var characters = new List<CharacterModel>();
        1.Until(10, _ => characters.Add(
            config.characters[Random.Range(0, config.characters.Count)]));

        // Colours are written into the config's own character models, so they stay on those
        // characters after this call. Every configured part id must exist in each drawn character.
        foreach (var c in characters) 
            config.partModels.ForEach(pm => 
            c.GetPart(pm.id).color = pm.colors.GetRandomElement().colors.GetRandomElement());            
            
        return characters.GetRandomElement();
    }
}
}
