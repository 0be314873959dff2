namespace Solmeren.Cook.IceCream
{
    // TEMPORARY (P3): until ACICSystem declares these members (requested in game-requests.md).
    static class ACICSystemP3Shim
    {
        static bool _completedRandom;

        extension(ACICSystem sys)
        {
            public int CurrentLevel { get => sys.CurLevelIdx + 1; set => sys.CurLevelIdx = value - 1; }
            public int HighestLevel => sys.BundleLevels.FindLastIndex(x => x.IsUnlocked) + 1;
            public bool CompletedRandom { get => _completedRandom; set => _completedRandom = value; }
        }
    }
}
