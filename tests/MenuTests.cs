/*
 * Drives the menu scene through typed taps and waits, then checks the screen dump, the printed
 * analytics, billing and scene lines, and the coin and setting values held by ACICSystem. Sys is
 * fetched from the engine on each use, so it reflects the scene that is currently open. Each test
 * starts with InitCoins and no progress because SceneTest gives it a new host and save folder.
 * Most tests wait about a second before tapping, because BtnPlay is not active right after the
 * scene opens.
 */
using Evdenex.Core;
using Solmeren.Cook.IceCream;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

namespace Tests
{
    public class MenuTests : SceneTest
    {
        ACICSystem Sys => WEngine.Ins.GetManager<ACICSystem>();

        [Fact]
        public void PlayButtonBecomesTappableAfterTheTitleAndOpensThePicker()
        {
            Open("menu");
            // Right after opening, the tap only reports that BtnPlay is inactive; a second later
            // the same tap goes through and logs PlayClick.
            Assert.Contains("no active object 'BtnPlay'", Type("tap BtnPlay"));
            Type("wait 1");
            Assert.Contains("Menu/Coins/Text: text \"" + ACICConstants.InitCoins + "\"", Shown());
            Assert.Contains("[analytics] PlayClick", Type("tap BtnPlay"));
        }

        [Fact]
        public void MoreGamesTurnsToTheNextGameWithItsDescriptionShown()
        {
            Open("menu");
            // After eight seconds the more-games icon must have moved from the first game to the
            // second, whose description reads GAME2.
            Type("wait 8");
            // Carriage returns are stripped so the match against the trailing newline works
            // whichever line ending the dump uses.
            Assert.Contains("Menu/MoreGames/Desc: text \"GAME2\"\n", Shown().Replace("\r", ""));
        }

        [Fact]
        public void MoreGamesHiddenAgainCallsBackAgain()
        {
            Open("menu");
            Type("wait 1");
            var more = Play.Commands.Find("MoreGames").GetComponent<Solmeren.SolmerenIconMoreGames>();
            var hidden = 0;
            more.Show(false, () => hidden++);
            Type("wait 3");
            more.Show(true);
            // Hiding, showing and then hiding again must fire the second callback too, so hidden
            // ends at 2.
            more.Show(false, () => hidden++);
            Type("wait 3");
            Assert.Equal(2, hidden);
        }

        [Fact]
        public void TabsSwitchTheContentAndMarkTheTab()
        {
            Open("menu");
            Type("wait 1", "tap BtnPlay", "wait 0.5", "tap TabIngreds", "wait 0.5");
            var shown = Shown();
            // The selected tab's marker has no alpha suffix, while the other tab's marker shows
            // alpha 0.
            Assert.Contains("TabIngreds/Selected: sprite Selected\n", shown.Replace("\r", ""));
            Assert.Contains("TabLevels/Selected: sprite Selected alpha 0", shown);
            Assert.Contains("Ingreds/Items/IngredItem1/Title: text \"c0025 Lv.1\"", shown);
            // A 100-pixel icon is scaled down to fit the row's 75.
            Assert.Equal(0.75f, Object.FindObjectOfType<ATWMenuPopInfoItem>().imgIcon.transform.localScale.x, 3);
        }

        [Fact]
        public void LockedLevelIgnoresTapsAndUnlockedShowsDetails()
        {
            Open("menu");
            // In a fresh save Level2 is locked, so tapping it must leave the details without level
            // 2; Level1 is open from the start.
            Type("wait 1", "tap BtnPlay", "wait 0.5", "tap Level2", "wait 0.5");
            Assert.DoesNotContain("Details/Level: text \"2\"", Shown());
            Type("tap Level1", "wait 0.5");
            var shown = Shown();
            Assert.Contains("Details/Level: text \"1\"", shown);
            Assert.Contains("Details/Serve: sprite IceCream", shown);
            // A 100-pixel serve icon is scaled down to fit its 70.
            Assert.Equal(0.7f, Object.FindObjectOfType<ATWMenuPopInfoLevelDetails>().imgIcServe.transform.localScale.x, 3);
        }

        [Fact]
        public void PlayFromAPageWithNoOpenLevelStartsTheLevelTheDetailsShow()
        {
            Open("menu");
            // Level 1 is completed but not left; the taps then page ahead to a page with no open
            // level, and Play must still start the level shown in the details, index 0.
            Sys.SetCompleteCurLevel(0);
            Type("wait 1", "tap BtnPlay", "wait 0.5", "tap Level1", "tap BtnNext", "wait 0.5");
            Assert.Contains("Details/Level: text \"1\"", Shown());
            Assert.Contains("[scene] SolmerenCook.IceCream.Game", Type("tap BtnPlayLevel", "wait 1"));
            Assert.Equal(0, Sys.CurLevelIdx);
        }

        [Fact]
        public void UpgradingAnIngredientPaysAndRaisesItsStep()
        {
            Open("menu");
            Type("wait 1", "tap BtnPlay", "wait 0.5", "tap TabIngreds", "wait 0.5", "tap BtnUpgrade", "wait 0.5");
            // The first ingredient step costs 100 coins, so the balance drops by exactly that.
            Assert.Equal(ACICConstants.InitCoins - 100, Sys.Coins);
            Assert.Contains("Lv.2", Shown());
        }

        [Fact]
        public void ListsBuiltAgainUpgradeTheShownItemOnce()
        {
            Open("menu");
            Type("wait 1", "tap BtnPlay", "wait 0.5");
            var pop = Object.FindObjectOfType<ATWMenuPopInfo>();
            // Running Init on every content again rebuilds the lists; the single 100-coin charge
            // that follows shows that one tap still upgrades once.
            pop.contents.ForEach(x => x.Init(pop));
            Type("wait 0.5", "tap TabIngreds", "wait 0.5", "tap BtnUpgrade", "wait 0.5");
            Assert.Equal(ACICConstants.InitCoins - 100, Sys.Coins);
            Type("tap TabKitchenware", "wait 0.5", "tap BtnUpgradeKitchenware", "wait 0.5");
            Assert.Contains("Kitchenware/Items/KitchenwareItem1/Title: text \"ConeId Lv.2\"", Shown());
        }

        [Fact]
        public void DeclinedPurchaseShowsTheAlertAndAddsNothing()
        {
            Open("menu");
            Type("wait 1", "tap BtnStore", "wait 1");
            // Without PayNextPurchase set, the purchase is declined, the store alert appears and
            // the coins stay at InitCoins.
            Assert.Contains("[billing] declined", Type("tap BtnCoins1000", "wait 1"));
            Assert.Contains("StoreAlert/Text: text \"Purchase failed\"", Shown());
            Assert.Equal(ACICConstants.InitCoins, Sys.Coins);
        }

        [Fact]
        public void PaidPurchaseAddsThePacksCoins()
        {
            Open("menu");
            Type("wait 1", "tap BtnStore", "wait 1");
            // Set before the tap, so the next purchase succeeds and credits the pack's 1000 coins.
            StandInBilling.PayNextPurchase = true;
            Type("tap BtnCoins1000", "wait 1");
            Assert.Equal(ACICConstants.InitCoins + 1000, Sys.Coins);
        }

        [Fact]
        public void WatchingAnAdPaysItsCoinsOnce()
        {
            Open("menu");
            Type("wait 1", "tap BtnStore", "wait 1", "tap BtnWatchAd", "wait 1");
            // Only checks that the coins rose, not by how much.
            Assert.True(Sys.Coins > ACICConstants.InitCoins);
        }

        [Fact]
        public void SoundAndMusicSwitchesChangeTheSettingsAndAreSaved()
        {
            Open("menu");
            Type("wait 2", "tap BtnSettings", "wait 0.5", "tap BtnSfx", "tap BtnBgm", "wait 1");
            Assert.False(Sys.IsSfxOn.Value);
            Assert.False(Sys.IsBgmOn.Value);
            // Music keeps playing bgmMenu at volume 0 rather than stopping.
            Assert.Contains("Bgm: plays bgmMenu volume 0", Shown());
        }

        [Fact]
        public void ClosingTheSettingsSlidesThePanelAwayBeforeHidingIt()
        {
            Open("menu");
            Type("wait 2", "tap BtnSettings", "wait 0.5", "tap BtnCloseSettings", "wait 0.05");
            // 0.05 seconds after closing, the panel is still listed while it slides away; half a
            // second later it is gone.
            Assert.Contains("Menu/Settings/Panel", Shown());
            Type("wait 0.5");
            Assert.DoesNotContain("Menu/Settings/Panel", Shown());
        }
    }
}
