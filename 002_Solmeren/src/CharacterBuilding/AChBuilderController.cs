/*
 * Runs the character-builder scene. When the scene starter hands over its data provider, it sets
 * up the color picker, button container and part picker, then dresses the character from the saved
 * part indices, colors and pose, and fits the render camera around it. After that, button taps
 * switch between the color picker and the part picker for the tapped part. Color and part choices
 * are applied to the character and saved back through the provider as list indices.
 * InitSceneController must run before any tap, because the handlers use the provider, and SetPart
 * needs a part chosen by a tap first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Evdenex.Core;
using Evdenex.Tasks;

namespace Solmeren.CharacterBuilding
{
    public class AChBuilderController : MonoBehaviour, ISceneController
    {
        public Action OnStart { get; set; }
        public CharPartSelectionModel SelectedPartModel { get; private set; }
        public Camera renderCamera;
        public AChBuilderConfig config;
        public List<GameObject> rootObjects;
        
        public AChBuilderUIPartBtnContainer btnContainer;
        public AChCharacter character;
        public AChBuilderUIColorPicker colorPicker;
        public AChBuilderUIPartPicker partPicker;

        public string prevSceneId;
        
        IChBuilderDataProvider _dataProvider;
        
        WTaskQueue _sceneLoader;
        
        SolmerenSceneSfxManager _sfxManager;
        public string sfxTap;

        /// <summary>
        /// Looks up the part whose id matches, in the provider's list. An id with no match gives
        /// index -1, which the list indexer rejects with an exception.
        /// </summary>
        public CharPartSelectionModel GetPartModel(string id) 
        {
            int index = _dataProvider.GetParts().FindIndex(x => id == x.id);
            return _dataProvider.GetParts()[index];
        }
        
        List<IChBuilderObject> _objects;
        public void PlayTapSfx()
        {
            _sfxManager?.Play(sfxTap);
        }
        bool _isFirstTap = false;
        /// <summary>
        /// A prevSceneId set on this component wins over the scene controller's own previous scene.
        /// The current scene is unloaded in Single mode.
        /// </summary>
        public void ToPrevScene()
        {
            _sceneLoader.Start(new SolmerenSceneController.TaskSetupData()
            {
                taskIdentifier = $"{nameof(ToPrevScene)}",

                sceneToUnload = SolmerenSceneController.Inst.curSceneId,
                sceneToLoad = (prevSceneId!=null)? prevSceneId : SolmerenSceneController.Inst.prevSceneId,

                mode = LoadSceneMode.Single,
                unloadMode = UnloadSceneOptions.UnloadAllEmbeddedSceneObjects,
            });
        }
        public void InitSceneController(ISceneStarter sceneStarter)
        {
            _dataProvider = sceneStarter as IChBuilderDataProvider;
            _sceneLoader = Singleton<WTaskQueue>.Inst;
            _sfxManager = FindObjectOfType<SolmerenSceneSfxManager>();
            _objects = new List<IChBuilderObject>()
            {
                colorPicker, btnContainer, partPicker
            };
            // The UI objects get their controller before anything else, so the color picker's
            // cache and slider exist before SetModel can be called.
            foreach (var item in _objects) 
            {
                item.InitObject(this);
            }
            var parts = _dataProvider.GetParts();

            var defaults = new List<CharPartSelectionModel>();
            // The character starts with one empty part entry per selectable part, keyed by id.
            character.InitCharacter(sceneStarter, config, new CharacterModel { parts = parts.ConvertAll(x => new CharacterPartModel { id = x.id }) });
            // Parts without hasDefault are put on with their first path and collected, so GetSave
            // can fall back to them when nothing is saved.
            foreach (var item in parts) 
            {
                if (!item.hasDefault)
                {
                    defaults.Add(item);
                    character.SwapPart(item.id, item.paths[0]);
                }
            }
          
            var save = _dataProvider.GetSave(defaults);
        
            btnContainer.SetBtns(parts);
            InitBtnEvents();
            // A saved entry holds an index into the part's paths. A part with no saved entry gets
            // path 0, and parts that list a "Default" path are left as they are.
            foreach (var item in parts) 
            {
                if (!item.paths.Contains("Default"))
                {
                    var index = save.FindIndex(x => x.id == item.id);
                    var partPath = item.paths[(index >= 0 )? save[index].value : 0];
                    character.SwapPart(item.id, partPath);
                }
            }
            
            // The save must hold a BG_COLOR entry whose value indexes AchColors.ColorModel.Values.
            var indexBg = save.FindIndex(x => x.id == CharacterPartModel.BG_COLOR);
            var bgColorIndex = save[indexBg].value;
            var bgColor = AchColors.ColorModel.Values[bgColorIndex].Value;
            SetBgColor(bgColor);
            
            character.SetPose((AChCharacter.Pose)_dataProvider.GetSavePose());
            
            // These are the entries saved by the color picker's OnChange under "<part id>_color",
            // plus the background entry, all applied in one call.
            var colors = save.FindAll(x => x.id.Contains("_color"));
            var bgEntryIndex = save.FindIndex(x => x.id == CharacterPartModel.BG_COLOR);
            if (bgEntryIndex>=0) 
            {
                colors.Add(save[bgEntryIndex]);
            }
            character.SetColors(colors);
            
            var bounds = character.rend.bounds.size*100;
            float[] pickerScales = new float[]
            {
                10.5f,
                9.6f,
                23.7f,
                24.2f,
                21.6f,
                23.1f,
            };
            // Indexed by the pose's offset from hero_angry_1, so that pose and the five after it
            // each have a scale. Any other pose is out of range.
            partPicker.transform.localScale = Vector3.one * pickerScales[character.pose - AChCharacter.Pose.hero_angry_1];
            // An orthographic size is half the view height, so the half-width is size ×
            // width/height = bounds.x × 0.5. The view is bounds.x wide, 100 times the renderer's
            // width. For example, a 2-unit-wide character gives a 200-unit-wide view.
            renderCamera.orthographicSize = bounds.x * ((float)Screen.height / Screen.width) * .5f;
            // The camera is centred on the character and set 2 units back along -z.
            renderCamera.transform.position =  character.rend.bounds.center - Vector3.forward*2;
        }
        void InitBtnEvents()
        {
            btnContainer.OnTapPart = (btn) =>
            {
                // True when the color picker is open and the tapped part matches the selected
                // button's part. A second tap on the same part then swaps the color picker for the
                // part picker.
                var flagHideColorPicker = colorPicker.gameObject.activeSelf && btnContainer.SelectedBtn.partModel == btn.partModel;
                SelectedPartModel = GetPartModel(btn.partModel.id);
                if (!flagHideColorPicker) colorPicker.SetModel(SelectedPartModel, character.Model.GetPart(SelectedPartModel.id));
                colorPicker.Show(!flagHideColorPicker);
                partPicker.Show( flagHideColorPicker);

                // If the part picker ended up inactive, it is only shown and its items are not
                // laid out. Otherwise the items are shown from index 0 with the part's paths.
                if (!partPicker.gameObject.activeSelf)
                {
                    partPicker.Show(true);
                    return;
                }
                partPicker.ShowItemsAt(0, flagHideColorPicker, SelectedPartModel.paths);
            };
            colorPicker.OnChange = (c) =>
            {
                character.UpdatePartColor(new CharacterPartModel { id = SelectedPartModel.id, color = new ColorModel { Value = c } });
                // The color is saved as its index in AchColors.ColorModel, under the part id plus
                // "_color". This is the key pattern that InitSceneController filters on when
                // loading.
                _dataProvider.Save(SelectedPartModel.id + "_color", AchColors.ColorModel.IndexOf(colorPicker.SelectedItem.Id));
            };
        }

        void SetBgColor(Color c)
        {
            renderCamera.backgroundColor = c;
        }
        /// <summary>
        /// Applies a path from the part picker to the tapped part. The path is saved as its index
        /// in the part's paths, and a path not in that list saves -1.
        /// </summary>
        public void SetPart(string partPath) 
        {
            SelectedPartModel.value = partPath;
            _dataProvider.Save(SelectedPartModel.id, SelectedPartModel.paths.IndexOf(partPath));
            character.SwapPart(SelectedPartModel.id, partPath);
        }
        void TapTo(IChBuilderObject ob)
        {
            if (_isFirstTap)
            {
                PlayTapSfx();
            }
            _isFirstTap = false;
        }
    }
}
