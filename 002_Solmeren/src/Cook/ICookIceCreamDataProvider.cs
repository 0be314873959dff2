namespace Solmeren.Cook
{
    /// <summary>
    /// The saved state and config the level's controller reads and reports to.
    /// </summary>
    public interface ICookIceCreamDataProvider
    {
        int CurLevelIdx { get; }

        ACIceCreamLevelModel CurOriginLevel { get; }

        SolmerenCookIceCreamGameConfig CookConfig { get; }

        int Candies { get; set; }

        SolmerenCookCandyConfig CandyConfig { get; }

        void HandleIceCreamTrashEvent();

        void HandleIceCreamLevelFinish(bool isWin, int earnedCoins, bool isLastLevel);
    }
}
