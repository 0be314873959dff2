using System.Collections.Generic;
using UnityEngine;

namespace Solmeren.CharacterBuilding
{
    /// <summary>
    /// The builder scene's starter: serves the builder config's parts, and the choices saved in
    /// PlayerPrefs under "chb." + id.
    /// </summary>
    public class AChBuilderSceneStarter : SolmerenSceneController, IChBuilderDataProvider
    {
        const string SavePrefix = "chb.";

        public AChBuilderConfig config;

        public List<CharPartSelectionModel> GetParts() => config.partModels;

        /// <summary>
        /// Saved entries of every part and part colour, 0 for defaults with nothing saved, and
        /// always a background colour entry.
        /// </summary>
        public List<CharPartSaveModel> GetSave(List<CharPartSelectionModel> defaults)
        {
            var save = new List<CharPartSaveModel>();
            foreach (var part in config.partModels)
            {
                if (PlayerPrefs.HasKey(SavePrefix + part.id) || defaults.Contains(part))
                    save.Add(Load(part.id));
                if (PlayerPrefs.HasKey(SavePrefix + part.id + "_color"))
                    save.Add(Load(part.id + "_color"));
            }
            save.Add(Load(CharacterPartModel.BG_COLOR));
            return save;
        }

        public int GetSavePose() => PlayerPrefs.GetInt(SavePrefix + "pose", 0);

        public void Save(string id, int value)
        {
            PlayerPrefs.SetInt(SavePrefix + id, value);
            PlayerPrefs.Save();
        }

        CharPartSaveModel Load(string id) => new CharPartSaveModel { id = id, value = PlayerPrefs.GetInt(SavePrefix + id, 0) };
    }
}
