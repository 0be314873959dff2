/*
 * Plays through levels of the ice-cream game with SceneTest commands, checking the dump from
 * Shown, the logged scene changes and sounds, and the controller's and system's values. Level and
 * Make are the shared steps: Level marks earlier levels complete on the system from the menu
 * before loading the game scene, and Make reads the dump to find which station is labelled with
 * each flavor. Sys is a manager of WEngine.Ins and keeps coins, candies, level progress and the
 * tutorial flag across scene loads; tests that need a restart reset the host but put the save path
 * back first.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Evdenex.Core;
using Play;
using Solmeren.Cook.IceCream;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests
{
    /// The level scene: start, tutorial, customers, ice creams, drinks, cupcakes, trash, candy, win, loss, pause, end buttons.
    public class GameTests : SceneTest
    {
        /// <summary>
        /// Looked up on each use, so after Host.Reset it gives the manager of the new run.
        /// </summary>
        ACICSystem Sys => WEngine.Ins.GetManager<ACICSystem>();
        /// <summary>
        /// Looked up on each use; outside the game scene Find gives null and this throws.
        /// </summary>
        ACICGameController Gc => Commands.Find("GameController").GetComponent<ACICGameController>();

        /// Opens the level of that index (0-based), the ones before it completed, and waits past the intro and objective.
        void Level(int idx, float wait = 3f)
        {
            Open("menu");
            // Each pass completes the current level and moves on: Level(2) completes levels 0 and
            // 1 and loads level 2.
            for (var i = 0; i < idx; i++) { Sys.SetCompleteCurLevel(0); Sys.SetNextLevel(); }
            SceneManager.LoadScene(ACICConstants.SceneGame);
            // Invariant culture writes 1.2f as "1.2" where the machine's culture might write
            // "1,2".
            Type("wait " + wait.ToString(System.Globalization.CultureInfo.InvariantCulture));
        }

        /// Taps the cone, then the station showing each cream and the topping of the ice cream (by default the first customer's next one).
        void Make(Solmeren.Cook.ACIceCreamOrderModel order = null)
        {
            // Only unserved ice creams count, so a call after a serve builds the customer's next
            // one.
            order ??= Gc.customer.Order.IceCreams.First(x => !x.IsServed);
            Type("tap Cone", "wait 0.3");
            // The topping goes last; null or empty ids are dropped, so an order without a topping
            // taps only its creams.
            foreach (var id in order.CreamIds.Append(order.ToppingId).Where(id => !string.IsNullOrEmpty(id)))
            {
                // Group 1 is the name of the kitchen object whose Label text equals the id.
                var station = Regex.Match(Shown(), @"Kitchen/(\w+)/Label: text """ + id + @"""").Groups[1].Value;
                Type("tap " + station, "wait 0.5");
            }
        }

        [Fact]
        public void LevelStartsWithTheObjectiveThenTheTimerRuns()
        {
            // At 1.2 s the objective is up and the timer reads 1:30; four seconds later the panel
            // is gone and the timer is in 1:2x.
            Level(1, 1.2f);
            var shown = Shown();
            Assert.Contains("Objective/ObjectivePanel/Title: text \"Serve 5 ice creams\"", shown);
            Assert.Contains("Hud/Timer/Text: text \"1:30\"", shown);
            Type("wait 4");
            shown = Shown();
            Assert.DoesNotContain("Canvas/Objective", shown);
            Assert.Contains("Hud/Timer/Text: text \"1:2", shown);
        }

        [Fact]
        public void FirstLevelTutorialHintsTheStepsAndIsSavedAsDone()
        {
            Level(0, 6f);
            Assert.Contains("TutorPanel/Hint: text \"Make what the customer asks for: tap the cone, then the flavor\"", Shown());
            Type("tap Cone", "wait 1");
            // The finger stays up, on the box holding the ordered flavor.
            Assert.Contains("Tutorial/Finger: sprite Finger", Shown());
            var cream = Gc.customer.Order.IceCreams[0].CreamIds[0];
            // The finger sits exactly on the box whose model name is the ordered cream.
            Assert.Equal(Gc.iceBoxes.Find(b => b.Model.name == cream).transform.position, Commands.Find("Finger").transform.position);
            Make();
            Assert.Contains("TutorPanel/Hint: text \"Tap the ice cream to serve it\"", Shown());
            // One serve ends the tutorial; level 2 is still locked, so it leaves for the menu.
            Assert.Contains("[scene] SolmerenCook.IceCream.Menu", Type("tap IceCream", "wait 3"));
            var path = Application.persistentDataPath;
            Host.Reset();
            Application.persistentDataPath = path;
            Open("menu");
            // Read after a reset and reload, so isDone was saved, not just set in memory.
            Assert.True(Sys.TutorModel.isDone);
        }

        [Fact]
        public void TheTutorialIsNotShownOnceDone()
        {
            Open("menu");
            Sys.TutorModel.isDone = true;
            SceneManager.LoadScene(ACICConstants.SceneGame);
            Type("wait 6");
            Assert.DoesNotContain("Canvas/TutorialRoot", Shown());
        }

        [Fact]
        public void CustomersArriveUpToTheLevelsMaximumAndOrder()
        {
            Level(1, 8f);
            var shown = Shown();
            // At 8 s two customers are in and no third.
            Assert.Contains("Customers/Customer2/Bubble/IceCreamRow1/Order/Item1: sprite cone0001", shown);
            Assert.DoesNotContain("Customers/Customer3", shown);
            var order = Gc.customer.Order.IceCreams[0];
            Assert.Contains("Customers/Customer1/Bubble/IceCreamRow1/Order/Item1: sprite " + order.ConeId, shown);
            Assert.Contains("Customers/Customer1/Bubble/IceCreamRow1/Order/Item2: sprite " + order.CreamIds[0], shown);
        }

        [Fact]
        public void AMatchingIceCreamIsPaidAndTheCustomerOrdersAgain()
        {
            Level(1, 4f);
            var served = Gc.customer;
            var order = served.Order;
            var made = 0;
            var onMade = served.OnOrderMade;
            // The handler is wrapped, not replaced, so the game's own reaction still runs while
            // made counts the calls.
            served.OnOrderMade = () => { made++; onMade(); };
            Make();
            Type("tap IceCream", "wait 3");
            // The new order is made once, for the customer served.
            Assert.Equal(1, made);
            Assert.Equal(Gc.hudEarnedCoins.iceCreamCost, Gc.EarnedCoins.Value);
            Assert.Same(served, Gc.customer);
            Assert.NotSame(order, served.Order);
            var shown = Shown();
            // One serve of the 5 asked for fills the bar to 1 / 5 = 0.2.
            Assert.Contains("Hud/Serve/Fill: sprite Fill, fill 0.2", shown);
            Assert.Contains("Hud/EarnedCoins/Text: text \"" + Gc.hudEarnedCoins.iceCreamCost + "\"", shown);
            // A caller's follow-up after serving runs.
            var followedUp = false;
            // OnServed runs the callback before it returns, since the flag is checked right after.
            served.OnServed(() => followedUp = true);
            Assert.True(followedUp);
        }

        [Fact]
        public void AWrongIceCreamIsNotServedAndADoubleTapClearsIt()
        {
            Level(1, 4f);
            var creams = Gc.customer.Order.IceCreams[0].CreamIds;
            // Takes the first ice box whose label is not the ordered first cream.
            var wrong = Regex.Matches(Shown(), @"Kitchen/(IceBox\d)/Label: text ""(\w+)""").First(m => m.Groups[2].Value != creams[0]).Groups[1].Value;
            Type("tap Cone", "wait 0.3", "tap " + wrong, "wait 0.5", "tap IceCream", "wait 1");
            Assert.Equal(0, Gc.EarnedCoins.Value);
            // A refused ice cream keeps its cone and scoop.
            Assert.True(Gc.iceCream.HasCream);
            Assert.True(Gc.iceCream.HasCone);
            // Two taps 0.1 s apart count as a double tap and remove the cone.
            Type("tap IceCream", "wait 0.1", "tap IceCream", "wait 0.5");
            Assert.False(Gc.iceCream.HasCone);
            // With no topping prefab assigned the double tap clears the scoops as well.
            Gc.iceCream.prefabTopping = null;
            Type("tap Cone", "wait 0.3", "tap " + wrong, "wait 0.5", "tap IceCream", "wait 0.1", "tap IceCream", "wait 0.5");
            Assert.False(Gc.iceCream.HasCream);
        }

        [Fact]
        public void AMilkshakeFromTheAreaServesOnlyItsDrinkOrder()
        {
            Level(2, 4f);
            Assert.Contains("Customers/Customer1/Bubble/DrinkRow1/Content: sprite d0001", Shown());
            var drinks = Gc.customer.Order.FoodBeverages;
            var order = drinks[0];
            // With a milkshake in the slot, Drink1 no longer matches, so the tap earns nothing
            // until the order is put back.
            drinks[0] = Solmeren.Cook.ACFoodBeverageOrderModel.CreateMilkshake(2);
            Type("tap Drink1", "wait 3");
            Assert.Equal(0, Gc.EarnedCoins.Value);
            drinks[0] = order;
            Type("tap Drink1", "wait 3");
            Assert.Equal(Gc.hudEarnedCoins.ccCost, Gc.EarnedCoins.Value);
            Assert.Contains("Hud/Serve/Fill: sprite Fill, fill 0.25", Shown());
        }

        [Fact]
        public void AMixedLevelTakesTheIceCreamOnceAndTheDrink()
        {
            Level(5, 4f);
            // Each item of the order counts once, at its own rate.
            var costs = Gc.hudEarnedCoins;
            // Expected value: ice creams times iceCreamCost plus food and drinks times ccCost.
            Assert.Equal(Gc.customer.Order.IceCreams.Count * costs.iceCreamCost + Gc.customer.Order.FoodBeverages.Count * costs.ccCost, Gc.CurServeValue);
            var order = Gc.customer.Order.IceCreams[0];
            Make();
            Type("tap IceCream", "wait 3");
            Assert.Equal(Gc.hudEarnedCoins.iceCreamCost, Gc.EarnedCoins.Value);
            Make(order);
            Type("tap IceCream", "wait 3");
            Assert.Equal(Gc.hudEarnedCoins.iceCreamCost, Gc.EarnedCoins.Value);
            Type("tap Drink1", "wait 3");
            Assert.Equal(Gc.hudEarnedCoins.iceCreamCost + Gc.hudEarnedCoins.ccCost, Gc.EarnedCoins.Value);
        }

        [Fact]
        public void AMixedLevelCountsEachItemUpToItsGoal()
        {
            Level(3, 4f);
            for (var i = 0; i < 3; i++)
            {
                Make();
                // Three rounds of one ice cream and one drink reach the 6/6 goal.
                Type("tap IceCream", "wait 3", "tap Drink1", "wait 4");
            }
            Assert.Contains("ScreenEnd/Clear/ClearServe/Text: text \"6/6\"", Shown());
        }

        [Fact]
        public void TheOvenBakesCupcakesAndABakedOneServes()
        {
            Level(4, 4f);
            // An unbaked cupcake does not serve.
            Type("tap Cupcake1", "wait 1");
            Assert.Equal(0, Gc.EarnedCoins.Value);
            Assert.Contains("[audio] play BAKE", Type("tap Oven", "wait 2.5"));
            // Baking, the oven shows closed; baked, it shows open.
            Assert.Contains("Kitchen/Oven/Close: sprite close", Shown());
            // The DING comes between 2.5 s and 3.5 s after the oven tap.
            Assert.Contains("[audio] play DING", Type("wait 1"));
            Assert.Contains("Tray/Cupcake1/Sprite: sprite oven_0001", Shown());
            Assert.Contains("Kitchen/Oven/Open: sprite open", Shown());
            Type("tap Cupcake1", "wait 3");
            Assert.Equal(Gc.hudEarnedCoins.ccCost, Gc.EarnedCoins.Value);
            Assert.Contains("Hud/Serve/Fill: sprite Fill, fill 0.25", Shown());
        }

        [Fact]
        public void TrashDiscardsTheIceCreamWithItsCostAndTheFifthFlagsTheRule()
        {
            Level(1, 4f);
            // With nothing made the trash does nothing: no sound, no cost, no trash counted.
            Assert.DoesNotContain("TRASH", Type("tap Trash", "wait 0.5"));
            Assert.Equal(0, Gc.EarnedCoins.Value);
            for (var i = 0; i < 5; i++)
            {
                // Each round builds a cone with one scoop and throws it away.
                Type("tap Cone", "wait 0.3", "tap IceBox1", "wait 0.5", "tap Trash", "wait 0.5");
                Assert.False(Gc.iceCream.HasCone);
                // After four trashes there is no cross; the fifth brings it up.
                if (i == 3) Assert.DoesNotContain("Hud/CantTrash/Cross", Shown());
            }
            // Every trash is charged: five times iceCreamTrashCost in all.
            Assert.Equal(5 * Gc.hudEarnedCoins.iceCreamTrashCost, Gc.EarnedCoins.Value);
            Assert.Contains("Hud/CantTrash/Cross", Shown());
        }

        [Fact]
        public void ACantTrashLevelRefusesTheTrash()
        {
            Level(5, 4f);
            // Level 5 refuses the trash: the scoop stays and nothing is charged.
            Type("tap IceBox1", "wait 0.5", "tap Trash", "wait 0.5");
            Assert.Equal(0, Gc.EarnedCoins.Value);
            Assert.True(Gc.iceCream.HasCream);
        }

        [Fact]
        public void TheCandyJarUsesACandy()
        {
            Open("menu");
            // Candies are set in the menu before loading, and the jar shows them when the level
            // starts.
            Sys.Candies = 2;
            SceneManager.LoadScene(ACICConstants.SceneGame);
            Type("wait 6");
            Assert.Contains("CandyJar/JarLabel/Count: text \"2\"", Shown());
            Type("tap CandyJar", "wait 0.5");
            Assert.Equal(1, Sys.Candies);
            Assert.Contains("CandyJar/JarLabel/Count: text \"1\"", Shown());
        }

        [Fact]
        public void TimeRunningOutLosesWithTheFailScreen()
        {
            Level(1, 4f);
            // The 1:30 timer runs out between 92 s and 96 s after loading: no fail screen yet at
            // 92, the melted one by 96.
            Type("wait 88");
            Assert.DoesNotContain("ScreenEnd/Fail", Shown());
            Type("wait 4");
            var shown = Shown();
            Assert.Contains("ScreenEnd/Fail/Reason/ReasonIcon: sprite Melted", shown);
            Assert.Contains("ScreenEnd/Fail/Reason/Text: text \"The ice cream melted!\"", shown);
            Assert.Equal("MSG_ICE_CREAM_MELTED", Gc.FailedReason);
            // Losing leaves the level not completed.
            Assert.False(Sys.BundleLevels[1].Progress.completed);
        }

        [Fact]
        public void TheLastCustomerLeavingAngryLosesWithItsReason()
        {
            Level(0, 600f);
            Assert.Contains("ScreenEnd/Fail/Reason/Text: text \"The customers left!\"", Shown());
        }

        [Fact]
        public void ServingTheCountWinsWithTheClearScreenAndCompletesTheLevel()
        {
            Level(1, 4f);
            for (var i = 0; i < 5; i++)
            {
                Make();
                Type("tap IceCream", "wait 4");
            }
            Assert.Contains("ScreenEnd/Clear/ClearServe/Text: text \"5/5\"", Shown());
            // Once won, no customer comes in and the one left waiting does not get angry.
            Type("wait 140");
            Assert.DoesNotContain("Hud/CantAngry/Cross", Shown());
            Assert.Single(Gc.CurActiveCustomers);
            Assert.Equal(5 * Gc.hudEarnedCoins.iceCreamCost, Gc.EarnedCoins.Value);
            // The earned coins are added to the starting InitCoins.
            Assert.Equal(ACICConstants.InitCoins + Gc.EarnedCoins.Value, Sys.Coins);
            Assert.True(Sys.BundleLevels[1].Progress.completed);
            Assert.True(Sys.BundleLevels[2].IsUnlocked);
            // Clear's Next button loads the game scene again, at level index 2.
            Assert.Contains("[scene] SolmerenCook.IceCream.Game", Type("wait 2", "tap Clear/BtnNext", "wait 2"));
            Assert.Equal(2, Sys.CurLevelIdx);
        }

        [Fact]
        public void TheClearScreensAdDoublesTheEarnedCoinsOnce()
        {
            Open("menu");
            Sys.TutorModel.isDone = true;
            SceneManager.LoadScene(ACICConstants.SceneGame);
            Type("wait 6");
            // Three serves win the first level here.
            for (var i = 0; i < 3; i++)
            {
                Make();
                Type("tap IceCream", "wait 4");
            }
            var coins = Sys.Coins;
            Assert.Contains("watched to the end", Type("wait 2", "tap BtnDoubleCoins", "wait 1"));
            // The watched ad adds the earned coins once more, doubling them.
            Assert.Equal(coins + Gc.EarnedCoins.Value, Sys.Coins);
            Type("tap BtnDoubleCoins", "wait 1");
            // A second tap adds nothing.
            Assert.Equal(coins + Gc.EarnedCoins.Value, Sys.Coins);
        }

        [Fact]
        public void RestartAfterALossReplaysTheSameLevel()
        {
            Level(1, 96f);
            Assert.Contains("[scene] SolmerenCook.IceCream.Game", Type("tap Fail/BtnRestart", "wait 2"));
            Assert.Equal(1, Sys.CurLevelIdx);
            // Index 1 is shown on the HUD as level 2.
            Assert.Contains("Hud/Level: text \"2\"", Shown());
            // Another 96 s runs the replayed level out to the fail screen again.
            Type("wait 96");
            Assert.Contains("[scene] SolmerenCook.IceCream.Menu", Type("tap Fail/BtnHome", "wait 2"));
        }

        [Fact]
        public void PauseHoldsTheCountdownPatienceAndOvenAndResumeRunsThemOn()
        {
            Level(4, 5f);
            Type("tap Oven", "wait 1", "tap BtnPause", "wait 0.5");
            // The timer text is captured at pause so it can be compared after the long wait.
            var timer = Regex.Match(Shown(), @"Hud/Timer/Text: text ""[^""]*""").Value;
            var patience = Gc.customer.CurPatienceAmount;
            // 140 s paused: no DING from the oven started 1 s before the pause, and neither timer
            // nor patience moves.
            Assert.DoesNotContain("[audio] play DING", Type("wait 140"));
            Assert.Contains(timer, Shown());
            Assert.Equal(patience, Gc.customer.CurPatienceAmount);
            Assert.True(Gc.IsPaused.Value);
            // Resumed, the oven finishes within 3 s and the timer moves on.
            Assert.Contains("[audio] play DING", Type("tap BtnResume", "wait 3"));
            Assert.DoesNotContain(timer, Shown());
            Type("tap BtnPause", "wait 0.5", "tap BtnSfx", "wait 0.2");
            // The pause panel has its own sfx switch, which turns the sound off on the system.
            Assert.False(Sys.IsSfxOn.Value);
            Assert.Contains("[scene] SolmerenCook.IceCream.Menu", Type("tap BtnHome", "wait 2"));
        }
    }
}
