// The build's scenes, in build order (the intro is index 0, the menu index 1).
using Solmeren.Cook.IceCream;

namespace Play
{
    public static partial class Scenes
    {
        static void Register()
        {
            Add("intro", "Intro", Intro);
            Add("menu", ACICConstants.SceneMenu, Menu);
            Add("game", ACICConstants.SceneGame, Game);
            Add("select", SceneSelect, Select);
            Add("builder", SceneBuilder, Builder);
            Add("components", "Components", Components);
        }
    }
}
