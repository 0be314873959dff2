/*
 * Base behaviour for one drawable part. It keeps its owning character, the sprite suffix and the
 * part model. Each sprite path is built as model path plus suffix and loaded through the scene's
 * asset service, and a successful load re-applies the colour.
 */
using System.Linq;
using UnityEngine;

namespace Solmeren.CharacterBuilding {

public abstract class AChCharacterPartBase: MonoBehaviour, IChCharacterPart
{        
    public string id;

    public SpriteRenderer srTarget;
        
    protected AChCharacter _character;
    
    protected CharacterPartModel _model;

    protected string _suffix;
    
    public virtual string Id => id;

    public SpriteRenderer Renderer => srTarget;
    
    public CharacterPartModel Model { get => _model; set => _model = value; }
        
    public virtual void InitPart(AChCharacter ch, string suffix)
    {
        _character = ch;
        _suffix = suffix;
        var path = _model.SpritePath + suffix;
        // With an empty suffix and no sprite id, the path is empty and nothing is loaded.
        if (!string.IsNullOrEmpty(path))
            SetSprite(path);
    }

    public virtual void UpdateSprite(string spriteId)
    {
        _model.spriteId = spriteId;
        SetSprite(_model.SpritePath + _suffix);
    }

    public virtual void UpdateColor()
    {
        if (_model.color == null)
        {
            // A part with no colour takes the first shade of the first range configured for it.
            // That shade is stored in the model, so later calls reuse it.
            var c = _character.Config.GetPartModel(_model).colors.First().colors.First();
            _model.color = c;
            srTarget.color = c.Value;
            return;
        }
        
        srTarget.color = _model.color.Value;
    }
    
    protected void SetSprite(string path)
    {
        _character.SceneStarter.AssetService.GetAssetSafe(path,
            (Sprite icon) =>
            {
                this.srTarget.sprite = icon;
                UpdateColor();
            },
            (error) =>
            {
                Debug.LogError(error.message);
            });
    }
}
}
