using UnityEngine;

namespace Solmeren
{
    public static class SolmerenConstants
    {
        /// <summary>
        /// Gets a platform dependent URL to rate the game.
        /// </summary>
        public static SolmerenPlatformDependentString RateUsUrl = new SolmerenPlatformDependentString(
            android: "https://play.google.com/store/apps/details?id=com.example.game",
            ios: "https://apps.apple.com/app/id0000000000",
            web: "https://studio.example",
            std: "https://studio.example"
        );

        /// <summary>
        /// Gets a platform dependent URL to view all apps/games
        /// </summary>
        public static SolmerenPlatformDependentString MoreGamesUrl = new SolmerenPlatformDependentString(
            android: "https://play.google.com/store/apps/developer?id=ExampleStudio",
            ios: "https://apps.apple.com/developer/id0000000000",
            web: "https://studio.example",
            std: "https://studio.example"
        );
    }
}
