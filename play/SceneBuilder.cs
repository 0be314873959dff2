// The character builder scene: the character, the part buttons, the colour picker with its slider, the part tiles, the back button.
using System.Collections.Generic;
using Solmeren.CharacterBuilding;
using Solmeren.Cook.IceCream;
using UnityEngine;
using UnityEngine.UI;

namespace Play
{
    public static partial class Scenes
    {
        static void Builder()
        {
            var config = Resources.Load<AChBuilderConfig>("CharBuildingConfig");
            var cam = CharScene<AChBuilderSceneStarter>(("config", config));
            var root = Go("Builder");
            var ch = Object.Instantiate(Character(), root.transform);
            ch.name = "Character";
            var canvas = Ui("Canvas", root);
            Add<Canvas>(canvas);

            // One button per part, named after the part's id by the container.
            var parts = Ui("Parts", canvas);
            var btn = Host.Prefab(Ui("PartBtn"));
            var btns = Add<AChBuilderUIPartBtnContainer>(parts, ("parentBtn", parts.transform),
                ("prefabBtn", Add<AChBuilderUIPartBtn>(btn, ("imgIcon", Add<Image>(btn)))));

            // The colour picker: one swatch per colour range (locked ones show the lock), and the shade slider.
            var colors = Ui("Colors", canvas, false);
            var swatch = Host.Prefab(Ui("Swatch"));
            var swatchImg = Add<Image>(swatch);
            swatchImg.sprite = Resources.Load<UnityEngine.Sprite>("Sprites/Swatch");
            var lk = Img("lock", swatch, null, false);
            Img("fg", lk.gameObject);
            var bar = Img("Slider", colors);
            bar.rectTransform.sizeDelta = new Vector2(40f, 4f);
            var picker = Add<AChBuilderUIColorPicker>(colors, ("parentItem", Ui("Swatches", colors).transform),
                ("prefabItem", Add<AChBuilderUIColorPickerItem>(swatch, ("imgTarget", swatchImg), ("imgCheck", Img("Check", swatch, null, false)))),
                ("slider", Add<AChBuilderUIColorSlider>(bar.gameObject, ("navigator", Img("Navigator", bar.gameObject)))));

            // The part picker: a page of tiles, shown by the part buttons.
            var tiles = Ui("Tiles", canvas, false);
            var items = new List<AChBuilderUIPartPickerItem>();
            for (var i = 1; i <= 4; i++)
            {
                var tile = Img("Tile" + i, tiles, "Sprites/Tile");
                items.Add(Add<AChBuilderUIPartPickerItem>(tile.gameObject, ("imgBase", tile), ("imgContent", Add<Image>(Ui("Content", tile.gameObject)))));
            }

            var ctl = Add<AChBuilderController>(Go("BuilderController", root.transform), ("renderCamera", cam), ("config", config),
                ("prevSceneId", ACICConstants.SceneMenu), ("sfxTap", ACICConstants.SfxTap), ("character", ch),
                ("btnContainer", btns), ("colorPicker", picker), ("partPicker", Add<AChBuilderUIPartPicker>(tiles, ("items", items))));
            Btn("BtnBack", canvas, ctl.ToPrevScene);
        }
    }
}
