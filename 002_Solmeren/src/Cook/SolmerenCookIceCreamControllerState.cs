using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Evdenex.Tasks;
using Evdenex.Tween;
using Solmeren.Cook.IceCream;

namespace Solmeren.Cook {
    /** The level's running state: game model, stations' states, customers and serve spots. */
    public partial class SolmerenCookIceCreamController {

        public List<SolmerenCookIceCone> iceCones = new List<SolmerenCookIceCone>();
        public List<SolmerenCookOvenProduct> queueOvenProducts = new List<SolmerenCookOvenProduct>();
        public List<SolmerenCookDrink> queueMilkshakeDrinks = new List<SolmerenCookDrink>();
        public Transform audienceParent;
        [Tooltip("x of each customer's serve spot, the first one served first")]
        public List<float> serveSpots = new List<float>();
        public int sortingOrder;
        public SolmerenCookOvenModel ovenModel;
        public bool isGP;

        [Tooltip("Scene ids: 0 the level, 1 the menu")]
        public string[] scenes = { ACICConstants.SceneGame, ACICConstants.SceneMenu };
        public bool isRandomMode;
        public SolmerenCookScreenIntro screenIntro;
        public CanvasGroup cg;
        public SolmerenCookTransition transitionIn;
        public SolmerenCookTransition transitionOut;
        public Button ButtonHome;
        public SolmerenCookHud HUD;
        public SolmerenCookHudPanel HUDIceCreams;
        public SolmerenCookHudCandies candiesSlot;
        [Tooltip("The level's cups; with none the HUD's coins, candies and trash stay hidden")]
        public GameObject[] iceCups = new GameObject[0];
        public SolmerenIconMoreGames moreGames;

        /// <summary>
        /// Moving on to another scene advances the level by lastTransitDir; restart and back out
        /// clear goNext.
        /// </summary>
        protected bool goNext = true;
        protected int lastTransitDir = 1;
        protected int CurrentLevel;
        protected WTween _tw;
        protected WTaskQueue _pendingQueue;
        protected WTaskQueue dpItemQueue;

        SolmerenCookHudLevels HUDIceCreamLevels => HUD.HUDIceCreamLevels;

        /// <summary>
        /// The saved game the level reads and moves on (ACICSystem, an engine system).
        /// </summary>
        protected ACICSystem DataSystem => SceneStarter.GetController<ACICSystem>();

        SolmerenCookIceCreamGameModel gameModel;
        SolmerenCookStateController stateController = new SolmerenCookStateController();
        int iceCreamTrashedCount;
        Text[] iceBoxLabels;
        Dictionary<int, int> customerPosDepth = new Dictionary<int, int>();
        Dictionary<SolmerenCookIceCreamGameModel.SolmerenCookIceCreamCustomerPos, SolmerenCookIceCreamCustomer> customers =
            new Dictionary<SolmerenCookIceCreamGameModel.SolmerenCookIceCreamCustomerPos, SolmerenCookIceCreamCustomer>();

        public Action OnRestart { get; set; }

        /// <summary>
        /// The customer at the counter, served first.
        /// </summary>
        public SolmerenCookIceCreamCustomer customer => CurActiveCustomers?.FirstOrDefault();

        public int SortingOrder => sortingOrder;

        public int GetServeSpotIndex(SpotCategory category) => _customerSpawner.CurCustomers.Count;

        public float GetServeSpot(SpotCategory category, int idx) => serveSpots[Mathf.Min(idx, serveSpots.Count - 1)];

        public ACIceCreamLevelModel GetLevelModel() => CurLevel;

        void assignGameStarted(bool flag = true) => IsInteractable = IsGameStarted.Value && !IsPaused.Value;

        void assignPaused(bool flag = false) => IsInteractable = IsGameStarted.Value && !IsPaused.Value;

        void OnCoinEarned(int coins) => hudEarnedCoins.Change(coins);

        /// <summary>
        /// The ice cream leaves the station, and the topping boxes it used are back.
        /// </summary>
        void DestroyControlIceCream() {
            iceCream.ClearCurrent();
            toppingBoxes.ForEach(b => b.enabled = true);
        }

        /// <summary>
        /// Marks the order served and counts it towards the level's goal.
        /// </summary>
        void ConfirmOrder(IOrderModel order) {
            order.IsServed = true;
            gameModel.ServedCount++;
            hudServe.SetStep(gameModel.ServedCount);
            customer?.bubble.Refresh();
        }

        /// <summary>
        /// The level's result as the end screen shows it.
        /// </summary>
        public SolmerenCookEndingStatus CreateEndingStatus() {
            if (IsWin)
                return new SolmerenCookEndingWinStatus { IsWin = true, MaxServeValue = CurLevel.serveCount, CurServeValue = gameModel.ServedCount,
                    ServeType = CurServeType, EarnedCoins = EarnedCoins.Value };
            return new SolmerenCookEndingLoseStatus { MaxServeValue = CurLevel.serveCount, CurServeValue = gameModel.ServedCount,
                Reason = FailedReason, Violation = Violation };
        }

        protected virtual void ShowEnding(SolmerenCookEndingStatus stat) { }

        protected void RefreshMoreGamesBtn() {
            if (moreGames != null) moreGames.Refresh();
        }

        protected void PlayMusicGame() => _sfx?.Play("bgm", isLoop: true);

        /// <summary>
        /// One of values, drawn with the given weights.
        /// </summary>
        static int GetRandomIdx(int[] values, float[] weights) {
            var r = UnityEngine.Random.value * weights.Sum();
            for (var i = 0; i < values.Length; i++) {
                r -= weights[i];
                if (r < 0) return values[i];
            }
            return values[values.Length - 1];
        }
    }

    /// <summary>
    /// Where each station is in serving the current order.
    /// </summary>
    public class SolmerenCookStateController {
        public IceCreamState IceCurrentState { get; set; }
        public MilkshakeState MiCurrentState { get; set; }
        public CupcakeState CcCurrentState { get; set; }

        public void ResetState() {
            IceCurrentState = IceCreamState.Ordering;
            MiCurrentState = MilkshakeState.Ordering;
            CcCurrentState = CupcakeState.Ordering;
        }
    }
}
