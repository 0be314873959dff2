using UnityEngine;

namespace Solmeren.Cook.IceCream
{
    /// <summary>
    /// What the ingredient details show for an upgradeable item: its icon per step and its name.
    /// </summary>
    public interface IACICMenuPopInfoIngred
    {
        Sprite GetStepSprite(int step);
        string GetUpgradeName(ACIngredUpgradeModel model);
    }
}
