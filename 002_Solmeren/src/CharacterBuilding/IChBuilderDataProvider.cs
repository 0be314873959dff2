using System.Collections.Generic;

namespace Solmeren.CharacterBuilding
{
    /// <summary>
    /// Serves the builder its parts, the saved choices and the saved pose; implemented by the
    /// builder scene's starter.
    /// </summary>
    public interface IChBuilderDataProvider
    {
        List<CharPartSelectionModel> GetParts();

        List<CharPartSaveModel> GetSave(List<CharPartSelectionModel> defaults);

        int GetSavePose();

        void Save(string id, int value);
    }
}
