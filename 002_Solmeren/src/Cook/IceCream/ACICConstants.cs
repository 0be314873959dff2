namespace Solmeren.Cook.IceCream {

  public partial class ACICConstants {
    /// <summary>
    /// The menu's pop-up screens.
    /// </summary>
    public enum PopupScreen {
      Main
    }

    public static string GetPopupScreenId(PopupScreen screen) {
      return $"{SceneMenu}.{screen}";
    }

    /// <summary>
    /// One of the items, each as likely.
    /// </summary>
    public static T RandomPick<T>(params T[] items) {
      return items[UnityEngine.Random.Range(0, items.Length)];
    }
  }
}
