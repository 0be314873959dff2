// The character select scene: a row of podiums, one per character of the builder config, and the "+fee" placeholder last.
using System.Collections.Generic;
using Solmeren;
using Solmeren.CharacterBuilding;
using Solmeren.Cook.IceCream;
using UnityEngine;

namespace Play
{
    public static partial class Scenes
    {
        /// The character scenes' ids (the game names them only in inspector fields: builderSceneId).
        public const string SceneSelect = "Solmeren.CharacterBuilding.Select", SceneBuilder = "Solmeren.CharacterBuilding.Builder";

        static void Select()
        {
            var cam = CharScene<SolmerenSceneController>();
            var root = Go("CharSelect");
            var row = Go("Row", root.transform);

            var item = Host.Prefab(Go("Podium"));
            var ph = Host.Prefab(Go("Placeholder"));
            Add<SpriteRenderer>(ph).sprite = Resources.Load<UnityEngine.Sprite>("Sprites/Placeholder");
            Add<AChSelectCharItem>(item, ("srPodium", Sprite(item, "PodiumBase")), ("durationFocus", 0.1f),
                ("prefabCharacter", Character()),
                ("prefabPlaceholder", Add<AChSelectCharPlaceholder>(ph, ("txtFee", Txt("Fee", ph, "")), ("srBtnAdd", Sprite(ph, "BtnAdd")))));

            Add<AChSelectCharController>(root, ("renderCamera", cam),
                ("charConfig", Resources.Load<AChBuilderConfig>("CharBuildingConfig")),
                ("prefabItem", item.GetComponent<AChSelectCharItem>()), ("scrollGroup", row.transform), ("charSpacing", 3f),
                ("prevSceneId", ACICConstants.SceneMenu), ("builderSceneId", SceneBuilder),
                ("sfxTapBtn", ACICConstants.SfxTap), ("addMonsterFee", 50), ("delayToBuilder", 0.5f));
        }

        /// The engine, the scene starter, the scene's sound player and the camera, as each character scene holds them.
        static Camera CharScene<T>(params (string field, object value)[] starter) where T : SolmerenSceneController
        {
            Engine();
            Add<T>(Go("SceneController"), starter);
            var sfx = Go("SceneSfx");
            Add<SolmerenSceneSfxManager>(sfx, ("audioSource", Add<AudioSource>(sfx)), ("resourcePath", "Audio/Sfx"));
            var cam = Add<Camera>(Go("Main Camera"));
            cam.transform.position = new Vector3(0f, 0f, -10f);
            return cam;
        }

        /// The character prefab: body, head (with its extra renderers) and hair (with its back), one child per part id of the config.
        public static AChCharacter Character()
        {
            var go = Host.Prefab(Go("Character"));
            var ch = Add<AChCharacter>(go);
            Part<AMPCharacterBody>(go, "Body", "body");
            var head = Part<APHCharacterHead>(go, "Head", "head");
            head.srParts = new List<SpriteRenderer> { Sprite(head.gameObject, "Ears") };
            var hair = Part<AMPCharacterHair>(go, "Hair", "hair");
            Set(hair, ("srBack", Sprite(hair.gameObject, "HairBack")), ("hasBackHairs", new List<string> { "hair_3" }));
            return ch;
        }

        static T Part<T>(GameObject character, string name, string id) where T : AChCharacterPartBase
        {
            var go = Go(name, character.transform);
            return Add<T>(go, ("id", id), ("srTarget", Add<SpriteRenderer>(go)));
        }
    }
}
