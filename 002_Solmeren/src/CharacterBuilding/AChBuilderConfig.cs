using System.Collections.Generic;
using Solmeren.CharacterBuilding;
using UnityEngine;

namespace Solmeren.CharacterBuilding
{
    [CreateAssetMenu(fileName = "CharBuildingConfig", menuName = "SOLMEREN Games/Char Building/BuilderConfig")]
    public class AChBuilderConfig : ScriptableObject
    {
        /// <summary>
        /// Returns null when no entry wraps the given part model; matches the first one found.
        /// </summary>
        public CharPartSelectionModel GetPartModel(CharacterPartModel partModel) => partModels.Find(x=>x.partModel==partModel);
        
        public string partResourcePath;
        
        public string partIconPath;

        public List<CharPartSelectionModel> partModels;
    }
}
