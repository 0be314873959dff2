namespace Solmeren.Cook.IceCream
{
    /// <summary>
    /// The saved sound and music choices; effects play at full volume or not at all.
    /// </summary>
    [System.Serializable]
    public class SettingsModel : SolmerenSettings.SaveModel
    {
        public float MySFXVolume => sfxOn ? 1f : 0f;
    }
}
