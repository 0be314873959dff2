/*
 * Checks ACICSystem's progress rules, mostly by calling it directly and using menu taps only where
 * the tap or the screen is what is under test. Coins are traced from InitCoins: an ingredient step
 * costs 100, kitchenware steps cost 150 and then 300, and a win pays the amount passed to
 * HandleIceCreamLevelFinish. Persistence is checked by resetting the host but keeping the save
 * folder path, so the second Open reads what the first run wrote. The picker lists seven levels,
 * six on its first page, and the paging tests rely on that.
 */
using Evdenex.Core;
using Solmeren.Cook.IceCream;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests
{
    /// The rules the menu and store rest on: coins, upgrades, level unlock, saving, reset, purchases, ads pacing, level details, paging.
    public class ProgressTests : SceneTest
    {
        ACICSystem Sys => WEngine.Ins.GetManager<ACICSystem>();

        static readonly int Init = ACICConstants.InitCoins;

        [Fact]
        public void UpgradesWithCoinsShortMoveNothingAndOpenTheStore()
        {
            Open("menu");
            Type("wait 1", "tap BtnPlay", "wait 0.5", "tap TabKitchenware", "wait 0.5");
            // 149 is one short of the 150 the first kitchenware step costs, so the tap must change
            // nothing and open the store instead.
            Sys.Coins = 149;
            Type("tap BtnUpgradeKitchenware", "wait 1");
            Assert.Equal(149, Sys.Coins);
            Assert.Equal(1, Sys.ProgressModel.GetKitchenwareLevel("ConeId"));
            Assert.Contains("StorePanel/BtnCoins1000", Shown());
            Type("tap BtnCloseStore", "wait 1");
            Assert.DoesNotContain("StorePanel", Shown());

            Type("tap TabIngreds", "wait 0.5");
            // Likewise, 99 is one short of the 100 an ingredient step costs.
            Sys.Coins = 99;
            Type("tap BtnUpgrade", "wait 1");
            Assert.Equal(99, Sys.Coins);
            Assert.Equal(1, Sys.ProgressModel.GetIngredLevel("c0025"));
            Assert.Contains("StorePanel/BtnCoins1000", Shown());
        }

        [Fact]
        public void KitchenwareUpgradesPayUntilTheCapThenNothingMoves()
        {
            Open("menu");
            Type("wait 1", "tap BtnPlay", "wait 0.5", "tap TabKitchenware", "wait 0.5", "tap BtnUpgradeKitchenware", "wait 0.5");
            Assert.Equal(Init - 150, Sys.Coins);
            Assert.Contains("KitchenwareItem1/Title: text \"ConeId Lv.2\"", Shown());
            Type("tap BtnUpgradeKitchenware", "wait 0.5");
            // The second step costs 300, so 150 + 300 = 450 has been spent and ConeId is at level
            // 3, its cap, where MAX replaces the button.
            Assert.Equal(Init - 450, Sys.Coins);
            var shown = Shown();
            Assert.Contains("KitchenwareDetails/MaxedOut: text \"MAX\"", shown);
            Assert.DoesNotContain("BtnUpgradeKitchenware", shown);
            // At the cap the direct call returns false even with a cost of 0, and neither the
            // coins nor the level change.
            Assert.False(Sys.UpgradeKitchenware("ConeId", 0));
            Assert.Equal(Init - 450, Sys.Coins);
            Assert.Equal(3, Sys.ProgressModel.GetKitchenwareLevel("ConeId"));
        }

        [Fact]
        public void AWinCompletesTheLevelUnlocksTheNextAndPaysALossKeepsNothing()
        {
            Open("menu");
            // A loss pays none of its 50 coins and unlocks nothing.
            Sys.HandleIceCreamLevelFinish(false, 50, false);
            Assert.False(Sys.BundleLevels[0].Progress.completed);
            Assert.False(Sys.BundleLevels[1].IsUnlocked);
            Assert.Equal(Init, Sys.Coins);

            // A win credits the 50 and unlocks only the next level, not the one after it.
            Sys.HandleIceCreamLevelFinish(true, 50, false);
            Assert.True(Sys.BundleLevels[0].Progress.completed);
            Assert.True(Sys.BundleLevels[1].IsUnlocked);
            Assert.False(Sys.BundleLevels[2].IsUnlocked);
            Assert.Equal(Init + 50, Sys.Coins);
            Assert.False(Sys.SetCompleteCurLevel(10));

            // The milkshake maker comes with the level the config names.
            Assert.True(Sys.SetNextLevel());
            // The maker is at level 0 on reaching level 2 and becomes level 1 only when that level
            // is completed.
            Assert.Equal(0, Sys.ProgressModel.GetKitchenwareLevel("MilkshakeMakerId"));
            Assert.True(Sys.SetCompleteCurLevel(0));
            Assert.Equal(1, Sys.ProgressModel.GetKitchenwareLevel("MilkshakeMakerId"));

            // Jumping straight to the last index makes IsLastLevel true, and SetNextLevel then
            // returns false.
            Sys.CurLevelIdx = Sys.OriginLevels.Count - 1;
            Assert.True(Sys.IsLastLevel);
            Assert.True(Sys.SetCompleteCurLevel(20));
            Assert.True(Sys.CurProgressLevel.completed);
            Assert.False(Sys.SetNextLevel());
            // The 80 above InitCoins is the 50 from the win plus the coins passed to the three
            // SetCompleteCurLevel calls: 10, 0 and 20.
            Assert.Equal(Init + 80, Sys.Coins);
        }

        [Fact]
        public void ProgressAndSettingsSurviveANewStart()
        {
            Open("menu");
            Type("wait 2", "tap BtnSettings", "wait 0.5", "tap BtnSfx", "tap BtnCloseSettings", "wait 0.5");
            Sys.HandleIceCreamLevelFinish(true, 50, false);
            Assert.True(Sys.UpgradeIngredient("c0025", 100));
            var path = Application.persistentDataPath;

            Host.Reset();
            // Host.Reset is followed by restoring this path so that the reopened menu loads the
            // files the first run saved.
            Application.persistentDataPath = path;
            Open("menu");
            // Init - 50 is the 50-coin win less the 100-coin ingredient upgrade.
            Assert.Equal(Init - 50, Sys.Coins);
            Assert.Equal(2, Sys.ProgressModel.GetIngredLevel("c0025"));
            Assert.True(Sys.BundleLevels[0].Progress.completed);
            Assert.True(Sys.BundleLevels[1].IsUnlocked);
            Assert.False(Sys.IsSfxOn.Value);
            // Only BtnSfx was tapped, so music stays on.
            Assert.True(Sys.IsBgmOn.Value);
        }

        [Fact]
        public void ResetGameWipesProgressKeepsSettingsAndReloadsTheMenu()
        {
            Open("menu");
            Sys.HandleIceCreamLevelFinish(true, 50, false);
            Sys.CurLevelIdx = 1;
            Type("wait 2", "tap BtnSettings", "wait 0.5", "tap BtnSfx");
            // BtnReset reloads the menu scene; coins, current level, completion, unlocks and
            // ingredient levels return to their starting values, while the sound switch stays off.
            Assert.Contains("[scene] SolmerenCook.IceCream.Menu", Type("tap BtnReset", "wait 1"));
            Assert.Equal(Init, Sys.Coins);
            Assert.Equal(0, Sys.CurLevelIdx);
            Assert.False(Sys.BundleLevels[0].Progress.completed);
            Assert.False(Sys.BundleLevels[1].IsUnlocked);
            Assert.Equal(1, Sys.ProgressModel.GetIngredLevel("c0025"));
            Assert.False(Sys.IsSfxOn.Value);
            // The extra wait lets the reloaded menu show the reset coin count.
            Assert.Contains("Menu/Coins/Text: text \"" + Init + "\"", Type("wait 1", "show"));
        }

        [Fact]
        public void PaidCandyPackAddsCandiesAndRestoreFindsNothing()
        {
            Open("menu");
            Type("wait 1", "tap BtnStore", "wait 1");
            StandInBilling.PayNextPurchase = true;
            Type("tap BtnCandies10", "wait 1");
            Assert.Equal(10, Sys.Candies);
            Assert.Equal(Init, Sys.Coins);
            Assert.Contains("StoreCandies/Text: text \"10\"", Shown());
            // Restore finds nothing, so the 10 candies from the pack must not be added again.
            Type("tap BtnRestore", "wait 0.5");
            Assert.Contains("StoreAlert/Text: text \"Nothing to restore\"", Shown());
            Assert.Equal(10, Sys.Candies);
        }

        [Fact]
        public void InterstitialsWaitForThePlayTimeAndStopOnceDisabled()
        {
            Open("menu");
            // With a 3-second threshold, ads are not due at 2 seconds but are due at 3.1, and
            // DisableAds turns them off regardless of play time.
            Sys.playTimeToShowAds = 3;
            Type("wait 2");
            Assert.False(Sys.ShouldShowAds);
            Type("wait 1.1");
            Assert.True(Sys.ShouldShowAds);
            Sys.DisableAds();
            Assert.False(Sys.ShouldShowAds);
        }

        [Fact]
        public void LevelDetailsTellTheObjectiveAndRules()
        {
            Open("menu");
            // Three complete-and-advance rounds open levels up to 4, so Level3 and Level4 can be
            // tapped.
            for (var i = 0; i < 3; i++) { Sys.SetCompleteCurLevel(0); Sys.SetNextLevel(); }
            Type("wait 1", "tap BtnPlay", "wait 0.5", "tap Level3", "wait 0.5");
            var shown = Shown();
            Assert.Contains("Details/Title: text \"Serve 4 milkshakes\"", shown);
            Assert.Contains("Details/SubTitle: text \"Don't trash. \"", shown);
            Assert.Contains("Details/CantTrash", shown);
            Assert.DoesNotContain("Details/CantAngry", shown);
            Type("tap Level4", "wait 0.5");
            shown = Shown();
            Assert.Contains("Details/Title: text \"Serve 6 ice creams\"", shown);
            // Texts are compared exactly, including the trailing space after "Don't trash." and
            // the backslash-n sequence.
            Assert.Contains("Details/SubTitle: text \"Don't let a customer\\n get angry.\"", shown);
            Assert.Contains("Details/CantAngry", shown);
            Assert.False(Sys.OriginLevels[0].HasTimeLimit);
            Assert.True(Sys.OriginLevels[1].HasTimeLimit);
            // Level 1 has no time limit, while level 2's limit reads "in 90 seconds".
            Assert.Equal("in 90 seconds", Sys.OriginLevels[1].TimeLimitInfo);
        }

        [Fact]
        public void PickerPagesStopAtTheEndsAndOpenOnTheLatestLevel()
        {
            Open("menu");
            Type("wait 1", "tap BtnPlay", "wait 0.5");
            var shown = Shown();
            Assert.Contains("Paging/Page: text \"1/2\"", shown);
            Assert.DoesNotContain("BtnPrev", shown);
            Assert.Contains("Items/Level6/Num: text \"6\"", shown);
            Type("tap BtnNext", "wait 0.5");
            shown = Shown();
            Assert.Contains("Paging/Page: text \"2/2\"", shown);
            Assert.DoesNotContain("BtnNext", shown);
            // Page 2 reuses the Level1 slot for level 7, hides BtnNext and lists no second slot.
            Assert.Contains("Items/Level1/Num: text \"7\"", shown);
            Assert.DoesNotContain("Items/Level2", shown);
            Type("tap BtnPrev", "wait 0.5");
            Assert.Contains("Paging/Page: text \"1/2\"", Shown());

            // Six rounds make level 7 the latest, so the reloaded menu must open the picker on
            // page 2 with level 7 in the details.
            for (var i = 0; i < 6; i++) { Sys.SetCompleteCurLevel(0); Sys.SetNextLevel(); }
            SceneManager.LoadScene(ACICConstants.SceneMenu);
            Type("wait 1", "tap BtnPlay", "wait 0.5");
            shown = Shown();
            Assert.Contains("Paging/Page: text \"2/2\"", shown);
            Assert.Contains("Details/Level: text \"7\"", shown);
        }

        [Fact]
        public void PlayInTheDetailsStartsTheSelectedLevel()
        {
            Open("menu");
            Sys.SetCompleteCurLevel(0);
            Type("wait 1", "tap BtnPlay", "wait 0.5", "tap Level2", "wait 0.5");
            Assert.Contains("[scene] SolmerenCook.IceCream.Game", Type("tap BtnPlayLevel", "wait 0.5"));
            // With level 1 completed, level 2 is open, and playing it sets the zero-based
            // CurLevelIdx to 1.
            Assert.Equal(1, Sys.CurLevelIdx);
        }
    }
}
