namespace Solmeren.Cook
{
    /// <summary>
    /// Names of the sounds every cooking level plays.
    /// </summary>
    public static class SolmerenCookCommonSfx
    {
        public const string Splat = "Game.Splat";
        public const string Fryer = "Game.Fryer";
        public const string Jet = "Game.Jet";
        public const string SuccessClip = "Game.Success";
        public const string FailedClip = "Game.Failed";
    }
}
