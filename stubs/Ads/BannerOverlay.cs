// Stand-in for the banner overlay helpers the menu looks up under GoogleMobileAds (BannerAd2DTest, BannerOverlayController, Google.BannerOverlayType).
using UnityEngine;

namespace Google
{
    public enum BannerOverlayType
    {
        Menu
    }
}

namespace GoogleMobileAds
{
    public class BannerOverlayController : MonoBehaviour
    {
        public void ChangeOverlayType(Google.BannerOverlayType type, bool animate)
        {
            Debug.Log("[ads] banner overlay " + type);
        }
    }

    public class BannerAd2DTest : MonoBehaviour
    {
        public BannerOverlayController ParentOverlay;
    }
}
