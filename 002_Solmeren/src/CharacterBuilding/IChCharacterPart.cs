/*
 * A character part exposes its id, renderer and model, plus calls to set it up and redraw its
 * sprite or colour.
 */
using UnityEngine;

namespace Solmeren.CharacterBuilding
{
    public interface IChCharacterPart
    {
        string Id { get; }

        SpriteRenderer Renderer { get; }

        CharacterPartModel Model { get; set; }

        void InitPart(AChCharacter ch, string suffix);

        void UpdateSprite(string spriteId);

        void UpdateColor();
    }
}
