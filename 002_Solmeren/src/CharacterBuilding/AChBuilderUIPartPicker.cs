using System.Collections.Generic;
using UnityEngine;

namespace Solmeren.CharacterBuilding
{
    /// <summary>
    /// A page of part tiles; page n shows paths from n * items.Count on, and unused tiles are hidden.
    /// </summary>
    public class AChBuilderUIPartPicker : MonoBehaviour, IChBuilderObject
    {
        public List<AChBuilderUIPartPickerItem> items;

        AChBuilderController _controller;

        public void InitObject(AChBuilderController controller)
        {
            _controller = controller;
        }

        /// <summary>
        /// Hiding hides the tiles and keeps the picker up; showing puts the picker up.
        /// </summary>
        public void Show(bool flag)
        {
            if (flag) gameObject.SetActive(true);
            else foreach (var item in items) item.Hide();
        }

        public void ShowItemsAt(int page, bool flag, List<string> paths)
        {
            var partId = _controller.SelectedPartModel.id;
            var cur = _controller.character.Model.GetPart(partId).spriteId;
            for (var i = 0; i < items.Count; i++)
            {
                var item = items[i];
                var index = page * items.Count + i;
                item.Hide();
                if (!flag || index >= paths.Count) continue;

                var path = paths[index];
                _controller.character.SceneStarter.AssetService.GetAssetSafe(PartModel.PartCharModelPath(partId, path),
                    (Sprite icon) => item.SetData(icon, Color.white, path == cur),
                    (error) => Debug.LogError(error.message));
                item.OnTap = () =>
                {
                    _controller.SetPart(path);
                    ShowItemsAt(page, flag, paths);
                };
            }
        }
    }
}
