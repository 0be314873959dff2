/*
 * Builder pieces get the controller through InitObject before they use it.
 */
namespace Solmeren.CharacterBuilding
{
    public interface IChBuilderObject
    {
        void InitObject(AChBuilderController controller);
    }
}
