/*
 * Holds the character builder's authoring data as a Unity asset: part selection models, resource
 * and icon paths, colour ranges, characters, wardrobe mode and a z-order mapper. Part lookups
 * match on id against partModels.
 */
using System.Collections.Generic;
using Solmeren.CharacterBuilding;
using UnityEngine;

namespace Solmeren.CharacterBuilding
{
    [CreateAssetMenu(fileName = "CharBuildingConfig", menuName = "SOLMEREN Games/Char Building/BuilderConfig")]
    public class AChBuilderConfig : ScriptableObject
    {
        public CharPartSelectionModel GetPartModel(CharacterPartModel partModel) => partModels.Find(x=>x.id==partModel.id);
        
        public string partResourcePath;
        
        public string partIconPath;

        public List<CharPartSelectionModel> partModels;

        public List<AChColorRangeData> colorRanges;

        public List<CharacterModel> characters;

        public CustomWardrobe customWardrobe;

        public AChZOrderMapper ZOrderPartMapper;

        /// <summary>
        /// Picks one of the part's paths at random; Random.Range with int bounds excludes the upper
        /// bound, so a part with 3 paths yields index 0, 1 or 2.
        /// </summary>
        public string GetPartRandomSprite(string id)
        {
            var paths = partModels.Find(x => x.id == id).paths;
            return paths[Random.Range(0, paths.Count)];
        }
    }

    public enum CustomWardrobe
    {
        None,
        Custom
    }
}
