/*
 * A character body part that adds nothing to the shared part behaviour.
 */
namespace Solmeren.Cook.IceCream
{
    using Solmeren.CharacterBuilding;

    public class AMPCharacterBody : AChCharacterPartBase
    {
    }
}
