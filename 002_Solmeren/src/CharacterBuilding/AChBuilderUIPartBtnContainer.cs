/*
 * Builds one button per part from a prefab under parentBtn, loads each button's icon
 * asynchronously through the asset service, and wires each tap to OnTapPart before SelectedBtn is
 * recorded. InitObject must run before SetBtns, because SetBtns reads the controller's config and
 * character.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Solmeren.CharacterBuilding
{
    /// <summary>
    /// Holds one button per part category. SelectedBtn is updated after OnTapPart runs, so the
    /// handler still sees the previous selection.
    /// </summary>
    public class AChBuilderUIPartBtnContainer : MonoBehaviour, IChBuilderObject
    {
        public Action<AChBuilderUIPartBtn> OnTapPart { get; set; }
        public AChBuilderUIPartBtn SelectedBtn { get; private set; }
        public AChBuilderUIPartBtn prefabBtn;
        public Transform parentBtn;

        AChBuilderController _controller;

        public void InitObject(AChBuilderController controller)
        {
            _controller = controller;
        }

        public void SetBtns(List<CharPartSelectionModel> parts)
        {
            foreach (var part in parts)
            {
                var btn = Instantiate(prefabBtn, parentBtn);
                btn.name = part.id;
                btn.partModel = part;
                // The sprite is assigned in the callback whenever the asset arrives. On failure
                // the button keeps the prefab's sprite and the error is logged.
                _controller.character.SceneStarter.AssetService.GetAssetSafe($"{_controller.config.partIconPath}/{part.id}",
                    (Sprite icon) => btn.imgIcon.sprite = icon,
                    (error) => Debug.LogError(error.message));
                btn.OnTap = () =>
                {
                    OnTapPart?.Invoke(btn);
                    SelectedBtn = btn;
                };
            }
        }
    }
}
