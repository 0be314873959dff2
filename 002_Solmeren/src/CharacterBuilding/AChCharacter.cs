/*
 * Builds a character from its child part components. InitCharacter pairs each part model with the
 * child of the same id, then sets its sprite id and sorting order. Once every pair is made, it
 * lets each matched part load its sprite. Sprite, colour and pose changes then go through the
 * model and reach every part with that id. InitCharacter must run before any member that reads the
 * parts list, because it creates that list.
 */
using System.Collections.Generic;
using UnityEngine;
using Evdenex.Core;
using Evdenex.ListExt;

namespace Solmeren.CharacterBuilding {

public class AChCharacter: MonoBehaviour
{
    public enum Pose
    {
        hero_angry_1,
        hero_angry_2,
        hero_happy_1,
        hero_happy_2,
        hero_idle_1,
        hero_idle_2
    }

    public Pose pose;

    public ISceneStarter SceneStarter { get; private set; }

    private AChBuilderConfig _config;
    
    private CharacterModel _model;
    
    private List<IChCharacterPart> _parts;

    public List<SpriteRenderer> PartRenderers =>
        _parts.Map(x => x.Renderer);

    /// <summary>
    /// The renderer of the model's first part (the body).
    /// </summary>
    public SpriteRenderer MainRenderer => _parts[0].Renderer;

    public SpriteRenderer rend => MainRenderer;

    public CharacterModel Model
    {
        get => _model;
        set => _model = value;
    }

    public AChBuilderConfig Config
    {
        get => _config;
        private set => _config = value;
    }

    public List<IChCharacterPart> GetParts(string id) =>
        _parts.FindAll(x => x.Id == id);
    
    public void UpdatePartSprite(string partId, string spriteId)
    {
        // partId must name a part in the model, because the part found here is written to
        // directly.
        var model = Model.GetPart(partId);
        model.spriteId = spriteId;
        
        var parts = GetParts(partId);
        foreach (var part in parts)
            part.UpdateSprite(spriteId);
    }

    public void SwapPart(string partId, string spriteId) => UpdatePartSprite(partId, spriteId);

    public void UpdatePartColor(CharacterPartModel m)
    {
        // The colour is first copied into each matched part's model. Each part then re-applies its
        // model colour to its renderer.
        var parts = GetParts(m.id);
        foreach (var part in parts)
            part.Model.color = m.color;

        foreach (var part in parts) 
            part.UpdateColor();
    }

    public virtual void InitCharacter(ISceneStarter sceneStarter, AChBuilderConfig config, CharacterModel model, string suffix = "")
    {
        this.SceneStarter = sceneStarter;
        this.Config = config;
        this.Model = model;
        
        var childParts = GetComponentsInChildren<AChCharacterPartBase>();
        var partsById = new Dictionary<string, IChCharacterPart>();
        for (var i = 0; i < childParts.Length; i++)
        {
            var childPart = childParts[i];
            // Dictionary.Add throws if two children share an id, so each id maps to exactly one
            // child.
            partsById.Add(childPart.id, childPart);
        }
        
        _parts ??= new List<IChCharacterPart>();

        foreach (var p in model.parts)
        {
            // A model part with no matching child is logged and skipped. _parts therefore holds
            // only matched parts, in model order, and MainRenderer treats the first of them as the
            // body.
            if (!partsById.TryGetValue(p.id, out var part))
            {
                Debug.LogError($"key {p.id} is not found in child");
                continue;
            }
                
            // Only a missing sprite id is filled with a random one from the config, and an id that
            // is already set is kept.
            p.spriteId ??= _config.GetPartRandomSprite(p.id);
            part.Model = p;
            _parts.Add(part);
            part.Renderer.sortingOrder = _config.ZOrderPartMapper.Map(p.id);
        }

        // Parts load only after the loop, so each one sees its final model. The suffix picks a
        // sprite variant by being appended to the path.
        _parts.ForEach(p => p.InitPart(this, suffix));
    }

    /// <summary>
    /// Reloads every part's sprite in the pose's variant.
    /// </summary>
    public void SetPose(Pose p)
    {
        pose = p;
        // The suffix is "_" plus the enum name. For example, hero_idle_1 gives paths ending in
        // "_hero_idle_1".
        _parts.ForEach(x => x.InitPart(this, "_" + p));
    }

    /// <summary>
    /// Each entry is "partId_color" with an index into the colour registry; entries naming no
    /// part (the background) change nothing.
    /// </summary>
    public void SetColors(List<CharPartSaveModel> colors)
    {
        // Removing "_color" turns the save id into a part id, so "hair_color" with value 2 sets
        // every hair part to registry entry 2.
        foreach (var c in colors)
            UpdatePartColor(new CharacterPartModel
            {
                id = c.id.Replace("_color", ""),
                color = new ColorModel { Value = AchColors.ColorModel.Values[c.value].Value }
            });
    }
}
}
