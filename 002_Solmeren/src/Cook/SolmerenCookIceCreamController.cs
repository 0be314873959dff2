/*
 * Runs one serving level, for ice cream, milkshake, mixed ice cream and milkshake, or cupcake
 * levels, and ends it as a win or a loss. InitSceneController fetches the data provider and audio
 * controller, builds the game model and the observables, wires a handler onto every spawned
 * customer, and then calls StartGame. StartGame generates the level, resets the flags, the HUD and
 * the stations for the serve type, and builds a fresh countdown tracker and customer spawner.
 * Player taps arrive through OnTapIceCream and the OnSelect methods and end in HandleOrder, which
 * credits coins and hands off to CheckOrder. The level ends in SetGameOver, reached from customer
 * callbacks, from CheckGameComplete or from CheckTimeOut; the last two go through the
 * InvokeCPCOnce latch, so only the first of them runs its callback after each start.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Evdenex;
using Evdenex.Chrono;
using Evdenex.Core;
using Evdenex.Generic;
using Solmeren.CharacterBuilding;
using Solmeren.Cook.IceCream;
using Evdenex.TwoDee;
using Evdenex.UI;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Evdenex.ListExt;

namespace Solmeren.Cook {
    /** Controller for the Ice Cream business. */
    public partial class SolmerenCookIceCreamController : MonoBehaviour, ISceneController, ISolmerenCookGameController {

        public Camera renderCamera;
        public AChBuilderConfig characterConfig;
        public SolmerenCookIceCream iceCream;
        public SolmerenCookIceCone iceCone;
        public List<SolmerenCookIceBox> iceBoxes;
        public List<SolmerenCookIceToppingBox> toppingBoxes;
        public SolmerenCookIceCreamMilkshakeMaker milkshakeMaker;
        public SolmerenCookIceCreamMilkshakeArea milkshakeArea;
        public SolmerenCookOven oven;
        public SolmerenCookIceCreamCupcakeArea cupcakeArea;
        public SolmerenCookIceCreamCustomer prefabCustomer;
        public Transform parentCustomer;
        public SolmerenCookIceCreamContent prefabOrderAnim;
        public Transform parentOrderAnim;
        public ACICGameHudServe hudServe;
        public SolmerenCookHudTimer hudTimer;
        public ACICGameHudEarnedCoins hudEarnedCoins;
        public SolmerenCookHudIconObjective hudCantTrash;
        public SolmerenCookHudIconObjective hudCantAngry;
        public SolmerenCookIceCreamTrash trash;
        public ACICGameCandyJar candyJar;
        public string fxServed;
        public string sfxServed;
        public string sfxViolated;
        /// <summary>
        /// Duration passed to the ObservableTimer that InitTimer builds for the start button.
        /// </summary>
        public float delayStartGame;

        /// <summary>
        /// Taken from the scene starter in InitSceneController, and may be null: every use in this
        /// class goes through the null-conditional operator.
        /// </summary>
        protected ISceneAudioController _sfx;
        /// <summary>
        /// Built by InitTimer and cleared to null at the end of each StartGame.
        /// </summary>
        ObservableTimer _delayStartGame;
        /// <summary>
        /// Rebuilt in each StartGame. Pause and Resume call it without a null check, so they need
        /// StartGame to have run first.
        /// </summary>
        SolmerenTimeTracker _countdown;
        List<ACIceCreamModel> _curIceCreams;
        /// <summary>
        /// Replaced with a new spawner on every StartGame. HandleOrder treats its first current
        /// customer as the one being served.
        /// </summary>
        SolmerenCookCustomerSpawner<SolmerenCookIceCreamCustomer> _customerSpawner;
        WParticlePool _fxPool;
        /// <summary>
        /// Pool of order animations that GetOrderAnim reuses. StartGame recreates it, so animations
        /// queued in a previous run are no longer reused.
        /// </summary>
        Queue<SolmerenCookIceCreamContent> _orderAnims;
        WLocaleSystem _locale;
        /// <summary>
        /// Set by CheckTimeOut and cleared in StartGame. While it is true, OnTapIceCream ignores
        /// taps and Update stops advancing the countdown.
        /// </summary>
        bool _isTimeOut;
        
        /*************
         * Interface *
         *************/

        public bool CanUpdateGameProgress => _isTimeOut || IsGameComplete.Value || IsGameOver.Value;
        
        public bool IsInteractable { get; set; }
        
        /// <summary>
        /// True as soon as either end flag is set, whether the level was won or lost.
        /// </summary>
        public bool IsGameCompleteOrOver => IsGameComplete.Value || IsGameOver.Value;

        /// <summary>
        /// The four observables below are created in InitSceneController and are null before it
        /// runs.
        /// </summary>
        public WObservable<bool> IsGameStarted { get; private set; }
        
        public WObservable<bool> IsGameOver { get; private set; }
        
        public WObservable<bool> IsGameComplete { get; private set; }

        public WObservable<bool> IsPaused { get; private set; }

        /// <summary>
        /// Copied from the isWin argument of SetGameOver.
        /// </summary>
        public bool IsWin { get; private set; }

        /// <summary>
        /// The coin HUD and the candy jar are attached to this observable in InitSceneController.
        /// Trashing, serving and CheckGameComplete all add to it.
        /// </summary>
        public WObservable<int> EarnedCoins { get; private set; }

        /// <summary>
        /// InitSceneController replaces this with its own handler, and the spawner's OnSpawn
        /// forwards each new customer to whatever handler is set here.
        /// </summary>
        public Action<SolmerenCookIceCreamCustomer> OnCustomerSpawned { get; set; }
        
        /// <summary>
        /// Invoked from FinishServing in CheckOrder, once the customer's whole order is complete.
        /// </summary>
        public Action<SolmerenCookIceCreamCustomer> OnCustomerServed { get; set; }
        
        /// <summary>
        /// Reset to null in InitSceneController, so any subscriber has to attach after that call.
        /// </summary>
        public Action OnIceCreamTrashed { get; set; }
        
        public Action OnUseCandy { get; set; }

        /// <summary>
        /// Assigned only near the end of InitSceneController, so Engine throws a
        /// NullReferenceException before then.
        /// </summary>
        public ISceneStarter SceneStarter { get; private set; }

        public WEngine Engine => SceneStarter.Engine;
        
        public Camera RenderCamera => renderCamera;

        /// <summary>
        /// Null while gameModel or its current level is null. Members such as CanTrash read it
        /// without a null check.
        /// </summary>
        public ACIceCreamLevelModel CurLevel => gameModel?.curIceCreamLevel;
        
        /// <summary>
        /// Null until StartGame has created the spawner.
        /// </summary>
        public List<SolmerenCookIceCreamCustomer> CurActiveCustomers => _customerSpawner?.CurCustomers;
        
        /// <summary>
        /// Falls back to the enum's default value when no level is loaded.
        /// </summary>
        public ServeType CurServeType => CurLevel?.serveType ?? default;
        
        public int CurLevelIdx => gameModel?.GetIceCreamLvlIdx ?? 0;

        /// <summary>
        /// Builds a label key from the serve type and the 1-based level number. For example, a
        /// Milkshake level at index 2 gives "LBL_LEVEL MILKSHAKE-3". Any other serve type gives
        /// null.
        /// </summary>
        public string LevelTitle {
            get {
                switch (CurServeType) {
                    case ServeType.IceCream:
                        return $@"LBL_LEVEL ICE CREAM-{CurLevelIdx + 1}";
                    case ServeType.Milkshake:
                        return $@"LBL_LEVEL MILKSHAKE-{CurLevelIdx + 1}";
                    case ServeType.IceCreamMilkshake:
                        return $@"LBL_LEVEL ICE CREAM MILKSHAKE-{CurLevelIdx + 1}";
                    case ServeType.Cupcake:
                        return $@"LBL_LEVEL CUPCAKE-{CurLevelIdx + 1}";
                    default:
                        return null;
                }
            }
        }
        
        /// <summary>
        /// Same scheme as LevelTitle with the ABBR keys. For example, a Cupcake level at index 0
        /// gives "LBL_LEVEL ABBR CUPCAKE-1".
        /// </summary>
        public string LevelTitleAbbr {
            get {
                switch (CurServeType) {
                    case ServeType.IceCream:
                        return $@"LBL_LEVEL ABBR ICE CREAM-{CurLevelIdx + 1}";
                    case ServeType.Milkshake:
                        return $@"LBL_LEVEL ABBR MILKSHAKE-{CurLevelIdx + 1}";
                    case ServeType.IceCreamMilkshake:
                        return $@"LBL_LEVEL ABBR ICE CREAM MILKSHAKE-{CurLevelIdx + 1}";
                    case ServeType.Cupcake:
                        return $@"LBL_LEVEL ABBR CUPCAKE-{CurLevelIdx + 1}";
                    default:
                        return null;
                }
            }
        }
        
        /// <summary>
        /// Taken from the maker's active and enabled state, not from the serve type. HasCupcake
        /// works the same way with the cupcake area.
        /// </summary>
        public bool HasMilkshake => milkshakeMaker.isActiveAndEnabled;
        
        public bool HasCupcake => cupcakeArea.isActiveAndEnabled;

        /// <summary>
        /// Inverts the level's cantTrash flag, and throws if no level is loaded.
        /// </summary>
        public bool CanTrash {
            get => !CurLevel.cantTrash;
        }
        public bool CanAngry {
            get => !CurLevel.cantAngry;
        }

        /// <summary>
        /// Computes what the pending order is worth. A positive HUD cost overrides each item's own
        /// value. In IceCreamMilkshake mode each food and beverage item is counted once, at the
        /// ccCost rate. Find must match every item by name,
        /// otherwise the next line throws.
        /// </summary>
        public int CurServeValue {
            get {
                var ret = 0;
                // Each HUD cost below replaces the model's own value only when it is above zero.
                // For example, in IceCream mode with two cream orders, iceCreamCost 10,
                // iceCreamToppingCost 0 and a topping valued 3, the result is 10 + 10 + 3 = 23.
                var coins = hudEarnedCoins;
                if (CurServeType == ServeType.IceCream || CurServeType == ServeType.IceCreamMilkshake) {
                    foreach (var i in gameModel.curIceCreamOrder) {
                        var levelModel = gameModel.curIceCreamLevel.itemLevels.
                        Find(x => x.item.name == i.GetItem().name);
                        var ic = levelModel.item as ACIceCreamModel;
                        ret += (coins.iceCreamCost > 0) ? coins.iceCreamCost : ic.value;
                    }

                    // The unbraced if covers only the next foreach. Toppings are priced at the
                    // topping rate in IceCream mode only, while the mixed mode prices its food and
                    // beverage items in the block below.
                    if (CurServeType == ServeType.IceCream)
                    foreach (var i in gameModel.curFbOrder) {
                        var levelModel = gameModel.curIceCreamLevel.itemLevels.
                        Find(x => x.item.name == i.GetItem().name);
                        var fb = levelModel.item as ACFoodBeverageModel;
                        ret += (coins.iceCreamToppingCost > 0) ? coins.iceCreamToppingCost : fb.value;
                    }
                }
                if (CurServeType == ServeType.Milkshake || CurServeType == ServeType.IceCreamMilkshake) {
                    foreach (var i in gameModel.curFbOrder) {
                        var levelModel = gameModel.curIceCreamLevel.itemLevels.
                        Find(x => x.item.name == i.GetItem().name);
                        var fb = levelModel.item as ACFoodBeverageModel;
                        ret += (coins.ccCost > 0) ? coins.ccCost : fb.value;
                    }
                }

                // Cupcake items always count at their own model value, with no HUD override.
                if (CurServeType == ServeType.Cupcake) {
                    foreach (var i in gameModel.curFbOrder) {
                        var levelModel = gameModel.curIceCreamLevel.itemLevels.
                        Find(x => x.item.name == i.GetItem().name);
                        var cupcake = levelModel.item as SolmerenCookOvenProductModel;
                        ret += cupcake.value;
                    }
                }

                return ret;
            }
        }

        public ICookIceCreamDataProvider DataProvider { get; private set; }
        
        /// <summary>
        /// StartGame resets it to None. CheckTimeOut sets ByTime, and the last customer leaving
        /// before the mission is complete sets ByCustomers.
        /// </summary>
        public ViolationType Violation { get; private set; }
        
        /// <summary>
        /// Returns a message key for the violation. A timeout reads as burned food on cupcake
        /// levels and as melted ice cream everywhere else.
        /// </summary>
        public string FailedReason {
            get {
                switch (Violation) {
                    case ViolationType.ByTime: return (CurServeType == ServeType.Cupcake) ? "MSG_FOOD_BURNED" : "MSG_ICE_CREAM_MELTED";
                    case ViolationType.ByCustomers: return "MSG_CUSTOMERS_LEFT";
                    default: return null;
                }
            }
        }

        /// <summary>
        /// Sets the observable, pauses all audio and stops the countdown tracker.
        /// </summary>
        public void Pause() {
            IsPaused.Value = true;
            _sfx?.PauseAll();
            _countdown.Stop();
        }

        /// <summary>
        /// Clears the pause flag and unpauses all audio.
        /// </summary>
        public void Resume() {
            IsPaused.Value = false;
            _sfx?.UnpauseAll();
            // Resuming runs the tracker on from the time it had counted.
            _countdown.Reset();
        }

        /// <summary>
        /// Empty here; a subclass can override it. BackOut below is the same.
        /// </summary>
        public virtual void SetNextLevel() {}
        
        /// <summary>
        /// InitSceneController adds a handler to OnRestart that restarts the level in the model and
        /// then calls StartGame.
        /// </summary>
        public virtual void Restart() => OnRestart?.Invoke();
        
        public virtual void BackOut() {}
        
        /// <summary>
        /// Passed to the spawner as its GetCharacterModel option, so each spawned customer gets a
        /// random character from characterConfig.
        /// </summary>
        public virtual CharacterModel GetCharacterModel() => 
            characterConfig.GetRandomCharModel();

        /// <summary>
        /// Uses one candy only if the count is above zero, and returns false with no other effect
        /// when none are left. When no customer is present, the candy is still spent but FillMax is
        /// skipped.
        /// </summary>
        public bool UseCandy() {
            if (DataProvider.Candies > 0) {
                DataProvider.Candies--;
                customer?.FillMax();
                hudCantAngry.Validate(true);
                OnUseCandy?.Invoke();
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// The return value only says whether the station accepted selection. It is true even when
        /// nothing matched and nothing was served.
        /// </summary>
        public bool OnTapIceCream() {
            if (_isTimeOut) return false;

            // The customer is read when the animation finishes, not when the tap happens.
            // HandleOrder then takes the mouse position converted to world space as the origin of
            // the reward.
            void Serve(ACIceCreamOrderModel curOrder) {
                DestroyControlIceCream();
                var anim = GetOrderAnim();
                RetainOrderAnim(anim);
                StartCoroutine(anim.AnimateIceOrdered(curOrder, () => {
                    var cust = customer;
                    anim.AnimateToThank(cust);
                    HandleOrder(cust, curOrder, RenderCamera.ScreenToWorldPoint(Input.mousePosition));
                    stateController.ResetState();
                    RetainOrderAnim(anim);
                }));
            }
            
            // Reads the first entry of each order list, so both lists must hold at least one
            // order. The area is moisturized only when both of those items have already been
            // served there.
            void Moisturize() {
                var iceCream = gameModel.curIceCreamOrder[0].GetItem().name;
                var fAndB = gameModel.curFbOrder[0].GetItem().name;
                if (milkshakeArea.IsServed(iceCream) &&
                    milkshakeArea.IsServed(fAndB)) {
                    
                    milkshakeArea.Moisturize();
                    
                }
            }
            
            if (iceCream.IsEnableSelection)
            {
                switch (CurServeType)
                {
                    case ServeType.IceCream:
                        // Serves only when the cone being built matches the first incomplete ice
                        // cream order. Otherwise the tap does nothing.
                        if (gameModel.GetIceCreamOrderNotComplete() is ACIceCreamOrderModel order && order.Eq(iceCream.OrderModel)) Serve(order);
                        break;
                        
                    case ServeType.IceCreamMilkshake:
                        // In the mixed mode, a topped ice cream goes into the milkshake area; an
                        // ice cream without topping is served like a plain cone when it matches
                        // the order.
                        if (iceCream.HasTopping)
                        {
                            Moisturize();
                        }
                        else if (gameModel.GetIceCreamOrderNotComplete() is ACIceCreamOrderModel mixed && mixed.Eq(iceCream.OrderModel))
                        {
                            Serve(mixed);
                        }
                        break;
                }
                
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Does nothing when the level forbids trashing. The steps run in order: the trash
        /// animation plays, the data provider is told, the station is cleared and reset, and the
        /// count and coins are updated.
        /// </summary>
        public void OnTrashIceCream() {
            if (CanTrash) {
                trash.OnTrash();
                DataProvider.HandleIceCreamTrashEvent();
                DestroyControlIceCream();
                stateController.ResetState();
                
                ++iceCreamTrashedCount;
                
                // The trash cost is added to EarnedCoins as it stands, with no sign check here.
                EarnedCoins.Value += hudEarnedCoins.iceCreamTrashCost;
                
                // The coin HUD is only updated while the level is still running.
                if (!IsGameOver.Value && !IsGameComplete.Value)
                {
                    hudEarnedCoins.Validate(false);
                    hudEarnedCoins.ValidateServe(false);
                    
                    // In the Served state the coin timer keeps running. While an order is still
                    // being taken or made, trashing cancels it.
                    switch (stateController.IceCurrentState)
                    {
                        case IceCreamState.Served:
                            break;
                            
                        case IceCreamState.Ordering:
                        case IceCreamState.Producing:
                            hudEarnedCoins.CancelTimer();
                            break;
                    }
                }

                OnIceCreamTrashed?.Invoke();

                // From the fifth trash on, on any level other than a Milkshake level, the
                // can't-trash objective icon is validated on every further trash.
                if ((iceCreamTrashedCount >= 5) && (CurServeType != ServeType.Milkshake))
                    hudCantTrash.Validate(true);
            }
        }
        
        /// <summary>
        /// Nothing happens unless the station accepts selection. Serve types other than the two
        /// handled here ignore boxes.
        /// </summary>
        public void OnSelectBox(SolmerenCookIceBox box) {
            if (iceCream.IsEnableSelection) {
                switch (CurServeType) {
                    case ServeType.IceCream:
                        // In IceCream mode a cone that already has a topping, or is full of cream,
                        // takes no more scoops.
                        if (iceCream.HasTopping) return;
                        if (iceCream.HasCreamFull) return;
                        if (box.isActiveAndEnabled)
                            box.Select(() => {
                                box.Fly(iceCream);
                                // Cream is added only when the box's model really is an ice cream
                                // model. The fly animation still plays either way.
                                if (box.Model is ACIceCreamModel ic)
                                    iceCream.AddCream(ic);
                            });
                        break;
                        
                    case ServeType.IceCreamMilkshake:
                        // Boxes are ignored while the milkshake area is mixing.
                        if (milkshakeArea.IsMixing.Value)
                            return;
                        // A cone without topping takes a scoop, but only from an active box. Once
                        // it has a topping, the box's model goes into the milkshake mix instead,
                        // whether or not the box is active.
                        switch (iceCream.HasTopping) {
                            case false when box.isActiveAndEnabled:
                                box.Select(() => {
                                    box.Fly(iceCream);
                                    if (box.Model is ACIceCreamModel ic)
                                        iceCream.AddCream(ic);
                                });

                                break;
                            case true:
                                milkshakeArea.AddMixing(box.Model);                        
                                break;
                        }                
                    
                        
                        break;
                }
            }
        }
        
        /// <summary>
        /// Cones are handled only in IceCream mode, and are refused once a topping is on.
        /// </summary>
        public void OnSelectCone(SolmerenCookIceCone cone) {
            if (iceCream.IsEnableSelection) {
                switch (CurServeType) {
                    case ServeType.IceCream:
                        if (iceCream.HasTopping) return;
                        if (cone.isActiveAndEnabled)
                            cone.Select(() => {
                                // This is checked again when the selection animation finishes.
                                // With cream and no topping, the tapped cone flies over and its
                                // model is used. Otherwise the station's own cone is moved last
                                // among its siblings, bounces, and its model is set.
                                if (iceCream.HasCream && !iceCream.HasTopping) {
                                
                                    cone.Fly(iceCream, () => {
                                        iceCream.SetConeModel(cone.Model);
                                    });
                                }else {
                                    iceCone.transform.SetAsLastSibling();
                                    iceCone.MakeBounce(null, () => {
                                        iceCream.SetConeModel(iceCone.Model);
                                    });
                                }
                            });
                        break;
                        
                    
                }
            }
            
        }
        
        /// <summary>
        /// Only one topping can be added. After detaching, the box is disabled and moved first
        /// among its siblings, so isActiveAndEnabled is false and the check above refuses the same
        /// box until something enables it again.
        /// </summary>
        public void OnSelectTopping(SolmerenCookIceToppingBox toppingBox) {
            if (iceCream.IsEnableSelection) {
                switch (CurServeType) {
                    case ServeType.IceCream:
                        if ((!iceCream.HasTopping) && (toppingBox.isActiveAndEnabled))
                            toppingBox.Select(() => {
                                iceCream.AddTopping(toppingBox.Model);
                                toppingBox.Detach(() => {
                                    toppingBox.enabled = false;
                                    toppingBox.transform.SetAsFirstSibling();
                                });
                            });
                        break;
                }    
            }
        }

        /// <summary>
        /// Both milkshake serve types share this path. It returns true once a drink's selection has
        /// started, and false for an inactive drink or any other serve type.
        /// </summary>
        public bool OnSelectMilkshake(SolmerenCookDrink milkshake) {
            if (iceCream.IsEnableSelection) {
                switch (CurServeType) {
                    case ServeType.IceCreamMilkshake:
                    case ServeType.Milkshake:
                        if (milkshake.isActiveAndEnabled) {
                            // Inside the callback, the drink is enabled only for the Fly call. It
                            // is then disabled and its GameObject hidden, and
                            // OnMilkshakeServeComplete runs when the fly finishes.
                            milkshake.Select(() => {
                                milkshake.enabled = true;

                                milkshakeArea.Fly(milkshake, OnMilkshakeServeComplete);
                                milkshake.enabled = false;
                                milkshake.gameObject.SetActive(false);
                            });
                            return true;
                        }
                    break;
                }
            }
            return false;
        }
        
        /// <summary>
        /// The drink is credited only when the area's selected milkshake is a food and beverage
        /// model equal to the item of the first incomplete food order. Anything else is dropped
        /// without feedback.
        /// </summary>
        void OnMilkshakeServeComplete(SolmerenCookDrink drink) {
            if (milkshakeArea.SelectedMilkshake.Value is ACFoodBeverageModel orderTp) {
                
                IOrderModel orderModel = gameModel.GetFoodOrderNotComplete();
                if (orderModel?.GetItem() == orderTp) {
                    HandleOrder(customer, orderModel, drink.transform.position);
                }
            }
        }
        
        /// <summary>
        /// A cupcake can only be picked while the station ice cream has no cream. Otherwise the
        /// splat sound plays and false is returned.
        /// </summary>
        public bool OnSelectCupcake(SolmerenCookOvenProduct cupcake) {
            if (iceCream.IsEnableSelection) {
                switch (CurServeType) {
                    case ServeType.Cupcake:
                        if (iceCream.Cream == null) {
                            cupcake.Select(() => {
                                    cupcakeArea.Fly(cupcake, flyToPosition =>
                                    {
                                        // After landing, the children of the cupcake's parent are
                                        // shown only if the target is that same parent. The order
                                        // is confirmed while a food order is still incomplete;
                                        // otherwise it splats.
                                        var toSameParent = cupcake.transform.parent == flyToPosition;
                                        // Every child of the cupcake's parent is toggled, the
                                        // cupcake included.
                                        foreach (Transform ch in ((RectTransform)cupcake.transform.parent.transform))
                                        {
                                            ch.gameObject.SetActive(toSameParent);
                                        }

                                        if (!toSameParent) return;

                                        IOrderModel orderModel = gameModel.GetFoodOrderNotComplete();
                                        if (orderModel != null) {
                                            // HandleOrder credits the order only if the current
                                            // customer is still the spawner's first.
                                            HandleOrder(customer, orderModel, cupcake.transform.position);
                                            return;
                                        }
                                    
                                        _sfx?.Play(SolmerenCookCommonSfx.Splat);
                                    });
                                }                                    
                            );
                            
                            return true;
                        }
                        
                        _sfx?.Play(SolmerenCookCommonSfx.Splat);
                    break;
                }
            }
            return false;
        }

        /// <summary>
        /// The order of steps matters. The observables must exist before listeners are added, and
        /// the customer handler must be set before StartGame, because StartGame spawns the first
        /// customer at once.
        /// </summary>
        public virtual void InitSceneController(ISceneStarter sceneStarter) {
            DataProvider = sceneStarter.GetController<ICookIceCreamDataProvider>();
            _sfx = sceneStarter.GetSceneController<ISceneAudioController>();
            gameModel = new SolmerenCookIceCreamGameModel(this);
            IsGameStarted = new WObservable<bool>();
            IsGameOver = new WObservable<bool>();
            IsGameComplete = new WObservable<bool>();
            IsPaused = new WObservable<bool>();
            EarnedCoins = new WObservable<int>();
            // These listeners call SetGameOver. Its guard on IsGameStarted decides whether the
            // call has any effect, and StartGame clears the end flags before it sets IsGameStarted
            // to true.
            IsGameStarted.AddListenerOnce         (assignGameStarted);
            IsGameOver.AddListenerOnce            (gameOver => {
                SetGameOver(!gameOver);
            });
            IsGameComplete.AddListenerOnce        (gameComplete => {
                SetGameOver(gameComplete);
            });
            IsPaused.AddListenerOnce              (assignPaused);
            EarnedCoins.AddListenerOnce           (OnCoinEarned);
            // The coin HUD and the candy jar both follow EarnedCoins from here on.
            hudEarnedCoins.AttachAssignments(EarnedCoins);
            candyJar.AttachAssignments(EarnedCoins);

            // Everything inside this handler is wired onto every spawned customer, which then
            // gets its first order.
            OnCustomerSpawned = customer => {
                // Each new customer starts with the coin HUD marked not valid. OnOrderMade marks
                // it valid again.
                hudEarnedCoins.Validate(false);
                hudEarnedCoins.ValidateServe(false);
                
                // Runs when a customer's visit completes. A failed level ends as a loss; otherwise
                // another customer may be spawned, or the level is settled once the queue is
                // empty.
                customer.OnComplete = () => {
                    hudEarnedCoins.CancelTimer();
                    // When the level is failed, it ends as a loss after 1.3 seconds, so no
                    // further customer is spawned.
                    if (gameModel.IsLevelFailed()) {
                        DestroyControlIceCream();
                        StartCoroutine(new WWait(1.3f, () => {
                            SetGameOver(false);
                            customer.Leave();
                        }));
                        return;
                    }
                    
                    // A replacement is spawned only while the level spawns orders and the game is
                    // still running. The leaving customer's spot is passed as the exception, so
                    // the weighted pick is made from the other spots.
                    if (_customerSpawner != null && CurLevel.orderSpawn > 0 && IsGameStarted.Value)
                        _customerSpawner.SpawnCustomer(gameModel.GetWeightedSpawnPosExcept(new[] {customer.OccupiedSpotIndex}));
                    else if (CurActiveCustomers.Count == 0)
                        StartCoroutine(new WWait(1.3f, () => {
                            // The last customer gone before the goal is met loses the level.
                            if (!gameModel.IsMissionCompleted()) Violation = ViolationType.ByCustomers;
                            SetGameOver(gameModel.IsMissionCompleted());
                            customer.Leave();
                        }));
                
                };
                customer.OnOrderMade = () => {
                    hudEarnedCoins.Validate(true);
                };
                // Serves that the customer reports itself go through the same crediting path as
                // player taps.
                customer.OnServe = HandleOrder;
                // GenerateOrder returns null only once the mission is complete. In that case the
                // customer leaves after the completion check; otherwise it stays with the new
                // order.
                customer.OnLeave = () => {
                    var newOrder = GenerateOrder(customer);
                    if (newOrder != null) {
                        CheckGameComplete();
                        return;
                    }
                    
                    CheckGameComplete();
                    customer.Leave();
                };
                // An angry customer leaves and breaks the can't-angry rule.
                customer.OnAngry = () => {
                    hudCantAngry.Validate(true);
                    customer.Leave();
                };

                // Every spawned customer gets its first order as soon as it appears.
                GenerateOrder(customer);
            };
            
            // Added with +=, so each call to InitSceneController adds one more restart handler.
            OnRestart += () => {
                gameModel.RestartLevel();
                StartGame();
            };

            // Clears any handler attached earlier, so a subscriber must attach after
            // initialization.
            OnIceCreamTrashed = null;

            this.SceneStarter = sceneStarter;
            
            // SceneStarter is assigned just before this call, so Engine is usable while the level
            // starts.
            StartGame();
        }
        
        protected void StartGame() {
            gameModel.GenerateLevel();
            // Both end flags are cleared while IsGameStarted has not yet been set to true, so any
            // SetGameOver call that a listener makes here is stopped by its guard.
            IsGameOver.Value = IsGameComplete.Value = false;
            // Reopens the InvokeCPCOnce latch, so this run can end through either completion or
            // timeout.
            CPCLock = null;
            Violation = ViolationType.None;
            
            PlayTapSfx();

            // The serve HUD is sized to the level's serve count.
            hudServe.Init(CurLevel.serveCount);
            hudServe.SetType(CurServeType);
            hudCantTrash.Validate(false);
            hudCantAngry.Validate(false);
            trash.Init(this);
            candyJar.Init(this);
            InitCandyJar();
            InitHud();
            // Set before the assign calls below and before the first customer spawns, so
            // SetGameOver can end the level from then on.
            IsGameStarted.Value = true;

            
            assignGameStarted();
            assignPaused();
            
            _sfx?.Play("bgm", isLoop: true, fadeInFor: 3.0f);
            
            // Cupcake levels loop the fryer sound and all other levels loop the jet sound, fading
            // in over 1.5 seconds.
            var playClip = CurServeType == ServeType.Cupcake
                ? SolmerenCookCommonSfx.Fryer
                : SolmerenCookCommonSfx.Jet;
            
            _sfx?.Play(playClip, isLoop: true, fadeInFor: 1.5f);
            
            var lvlProgress = HUD.HUDIceCreamLevels?.GetNextLvlUnCompleted(DataProvider.CurLevelIdx);
            if (lvlProgress != null) lvlProgress.ValidateImage(false);
            
            stateController.ResetState();

            // Resets the count that unlocks the can't-trash icon at five trashes.
            iceCreamTrashedCount = 0;
            // IsGameOver was cleared at the top, so this block runs unless something in between
            // set it again.
            if (!IsGameOver.Value || _isTimeOut) {
                _orderAnims = new Queue<SolmerenCookIceCreamContent>();
                // The station ice cream is initialized with its current local x position.
                iceCream.Init(this, iceCream.transform.localPosition.x);
                // Every update of the station ice cream runs the tap logic, so a matching cone is
                // served without an extra tap. The return value is discarded.
                iceCream.OnUpdated = () => OnTapIceCream();
                iceBoxes.ForEach(b => b.Init(this));
                iceCones.ForEach(c => c.Init(this));
                iceCone.Init(this);
                toppingBoxes.ForEach(b => b.Init(this));
                
                InitIceBoxes();
                InitIceCones();
                InitMilkshake();
                InitIceToppings();
                InitOven();
                
                
                // _isTimeOut is cleared before the new tracker exists. The tracker reads elapsed
                // time and timeout from the model and calls CheckTimeOut, with repeats enabled.
                _isTimeOut = false;
                _countdown = new SolmerenTimeTracker(gameModel.GetIceCreamLvlTimeElapsed,
                    gameModel.GetIceCreamLvlTimeoutInSecs, CheckTimeOut, repeats: true);
                _countdown.Init();
                _countdown.Reset();
                hudTimer.Tracker = _countdown;
            }
            
            // A new spawner is built for each start from the level's maximum customer count and
            // patience speed.
            _customerSpawner = new SolmerenCookCustomerSpawner<SolmerenCookIceCreamCustomer>(new SolmerenCookCustomerSpawner<SolmerenCookIceCreamCustomer>.InitOptions {
                GameController = this, CharacterConfig = characterConfig, PrefabCustomer = prefabCustomer, ParentCustomer = parentCustomer,
                MaxSpawn = CurLevel.maxCustomer, PatienceSpeed = CurLevel.patienceSpeed, GetCharacterModel = GetCharacterModel });
            _customerSpawner.OnSpawn = c => OnCustomerSpawned?.Invoke(c);
            // Once the spawner reports that it is finalized, the mission-complete check runs.
            _customerSpawner.OnFinalized = CheckGameComplete;
            // The spawner is rebuilt for the current level and fills the queue; orders are made
            // from what the stations hold.
            _customerSpawner.SpawnCustomer();
            
            // Any pending start delay is dropped once the level has started.
            _delayStartGame = null;
        }
        
        /// <summary>
        /// The countdown advances only until the level ends or times out. The text keeps updating
        /// after that on levels with a time limit.
        /// </summary>
        protected virtual void Update() {
            if (!CanUpdateGameProgress && _countdown != null) _countdown.Update();
            // The seconds left are rounded up before formatting. For example, 65.2 seconds left
            // becomes 66 and shows as "1:06".
            if (_countdown != null && CurLevel.HasTimeLimit) hudTimer.SetText(TimeSpan.FromSeconds(Mathf.CeilToInt(_countdown.TimeLeft)).ToString(@"m\:ss"));
        }
        
        /// <summary>
        /// Returns null once the mission is completed. Otherwise the new order is assigned to the
        /// given customer, by default the one at the counter.
        /// </summary>
        protected virtual ACIceOrderModel GenerateOrder(SolmerenCookIceCreamCustomer orderer = null) {
            // The completion check comes first, so no order is created after the goal is met.
            if (gameModel.IsMissionCompleted()) return null;
            
            // The same order is stored on the customer and then processed. A null orderer falls
            // back to the customer at the counter.
            var order = gameModel.CreateOrder();
            (orderer ?? customer).activeOrderModel = order;
            (orderer ?? customer).ProcessOrder();
            return order;
        }

        void HandleOrder(SolmerenCookIceCreamCustomer customer, IOrderModel orderModel, Vector2 fromPos) {
            // Only the customer currently being served, the spawner's first, can be credited,
            // and a null order is ignored.
            if (customer != _customerSpawner.CurCustomers.FirstOrDefault() || orderModel == null)
                return;
            
            // Coins are credited by serve type before the order is checked.
            switch (CurServeType) {
                    
                case ServeType.IceCream: {
                    IOrderModel iceCreamOrder = gameModel.GetIceCreamOrderNotComplete();
                    
                    // In IceCream mode, coins are paid only when the served order is the first
                    // incomplete ice cream order itself. Since both are IOrderModel, == compares
                    // references.
                    if (iceCreamOrder != null && orderModel == iceCreamOrder)
                        EarnedCoins.Value   += hudEarnedCoins.iceCreamCost;
                    break;
                }
                    
                // Milkshake and Cupcake serves always pay ccCost, with no match check here.
                case ServeType.Milkshake:
                    EarnedCoins.Value   += hudEarnedCoins.ccCost;
                    break;
                    
                case ServeType.Cupcake:
                    EarnedCoins.Value   += hudEarnedCoins.ccCost;
                    break;
                    
                case ServeType.IceCreamMilkshake: {
                    // In the mixed mode the item's type picks the rate: ice cream pays
                    // iceCreamCost and a food or beverage item pays ccCost. Any other item pays
                    // nothing.
                    switch (orderModel.GetItem()) {
                        case ACIceCreamModel _: EarnedCoins.Value += hudEarnedCoins.iceCreamCost;     			break;
                        case ACFoodBeverageModel _: EarnedCoins.Value += hudEarnedCoins.ccCost; 				break;
                    }
                    break;
                }
            }
            
            // CheckOrder runs even when no coins were credited.
            CheckOrder(customer, orderModel);
        }
        
        void CheckOrder(SolmerenCookIceCreamCustomer customer, IOrderModel served = null) {
            // Closes out a customer whose whole order is complete: the coin timer is cancelled,
            // listeners are told, the station is cleared, and the customer starts leaving.
            void FinishServing() {
                hudEarnedCoins.CancelTimer();
                OnCustomerServed?.Invoke(customer);
                DestroyControlIceCream();
                customer.ProcessLeaving();
            }
            // Confirms the item just served.
            void ConfirmOrder() => this.ConfirmOrder(served);

            switch (CurServeType) {
                // An ice cream serve is confirmed only while an incomplete ice cream order
                // remains. The customer leaves once all ice cream ordering is complete.
                case ServeType.IceCream: {
                    var iceCreamOrder = gameModel.GetIceCreamOrderNotComplete();
                        
                    if (iceCreamOrder != null) ConfirmOrder();
                    
                    if (gameModel.IsIceCreamOrderingComplete())
                        FinishServing();
                    break;
                }

                case ServeType.IceCreamMilkshake: {
                    // The check below looks at the item just served: its ice cream or its milkshake.
                    var foodOrder = served ?? gameModel.GetFoodOrderNotComplete();
                    // From level index 5 onward, the check looks at a random order instead: a drink
                    // or an ice cream, each with odds of 5 in 10. It is neither confirmed nor added
                    // to the customer's order.
                    if (foodOrder == default || DataProvider.CurLevelIdx >= 5) {
                        var isMilkshake = UnityEngine.Random.Range(0, 10) < 5;
                        if(isMilkshake){
                             foodOrder = ACFoodBeverageOrderModel.CreateMilkshake(DataProvider.CurLevelIdx);
                        }
                        else {
                            foodOrder = new ACIceCreamOrderModel { ConeId = CurLevel.coneLevel.id, CreamIds = GetRandomCreams() };
                        }
                    }
                    
                    // An ice cream order in the mixed mode, while the station has a topping but no
                    // cream, only clears the station. Nothing is confirmed, and neither the
                    // completion check nor the end-of-level check runs.
                    if (foodOrder?.GetItem() is ACIceCreamModel && iceCream.isActiveAndEnabled && iceCream.HasTopping && !iceCream.HasCream) {
                        DestroyControlIceCream();
                        return;
                    }
                        
                    if (foodOrder != null) ConfirmOrder();
                    
                    if (gameModel.IsIceCreamMilkshakeOrderingComplete())
                        FinishServing();
                    break;
                }
                
                // If no incomplete food order remains, a milkshake order for the current level
                // index is created and attached to the customer. The local ConfirmOrder still
                // confirms the served argument, not this new order. The Cupcake case below does
                // the same with a cupcake order.
                case ServeType.Milkshake: {
                    var foodOrder = gameModel.GetFoodOrderNotComplete();
                    if (foodOrder == default) {
                        foodOrder = ACFoodBeverageOrderModel.CreateMilkshake(DataProvider.CurLevelIdx);
                        foodOrder.AttachTo(customer);
                    }
                        
                    ConfirmOrder();

                    if (gameModel.IsMilkshakeOrderingComplete())
                        FinishServing();
                    break;
                }
                
                case ServeType.Cupcake: {
                    var cupcakeOrder = gameModel.GetCupcakeOrderNotComplete();
                    if (cupcakeOrder == default) {
                        cupcakeOrder = ACFoodBeverageOrderModel.CreateCupcake(DataProvider.CurLevelIdx);
                        cupcakeOrder.AttachTo(customer);
                    }
                        
                    ConfirmOrder();

                    if (gameModel.IsCupcakeOrderingComplete())
                        FinishServing();
                    break;
                }
            }
            
            // While any station is in its Served state, and whenever trashing is allowed, the
            // completion check is deferred. CanTrash is true unless the level forbids trashing
            // (cantTrash).
            if ((stateController.IceCurrentState == IceCreamState.Served) || 
                (stateController.MiCurrentState == MilkshakeState.Served) ||
                (stateController.CcCurrentState == CupcakeState.Served)) return;

            if (CanTrash) return;

            // Reached only when no station is in its Served state and trashing is forbidden.
            CheckGameComplete();
        }
        
        void UpdateEarnedCoins(int delta) {
            if(DataProvider.CookConfig.IsPerfectCapActivated == false) {
                var value = EarnedCoins.Value + delta;
                if (gameModel.IsGameOver(value)) return;
            
                EarnedCoins.Value = value;
            }
        }
        
        int IceCreamCost(ACIceCreamOrderModel orderModel) {
            switch (orderModel.endToppingCheckResult) {
                case WordMatchResult.Perfect: return hudEarnedCoins.iceCreamCost;
                case WordMatchResult.Minor: return hudEarnedCoins.victory90Cost;
                case WordMatchResult.Major: return hudEarnedCoins.victory50Cost;
            }
            
            return 0;
        }
        
        int FnBCost(ACFoodBeverageOrderModel orderModel) {
            switch (orderModel.endToppingCheckResult) {
                case WordMatchResult.Perfect: return hudEarnedCoins.ccCost;
                case WordMatchResult.Minor: return hudEarnedCoins.victory90Cost;
                case WordMatchResult.Major: return hudEarnedCoins.victory50Cost;
            }

            return 0;
        }

        
        
        bool HasCustomer {
            get => customer != null;
        }
        
        /// <summary>
        /// Runs only once the mission is complete, and then at most once per start through the
        /// latch, which it shares with the timeout path.
        /// </summary>
        void CheckGameComplete() {
            if (!gameModel.IsMissionCompleted()) return;
            
            InvokeCPCOnce((time, reason) => {
                _sfx?.Play(SolmerenCookCommonSfx.SuccessClip);
                // InvokeCPCOnce always passes 0 as the time, so this adds nothing to the coins.
                EarnedCoins.Value += time;
                SetGameOver(true);            
            });
        }
        
        /// <summary>
        /// Chooses a cream count from 1, 2 or 3, passing the weights 3, 5 and 2 to GetRandomIdx.
        /// That many distinct cream names are then taken in random order from the level's ice cream
        /// items; fewer come back if the level has fewer, and null comes back for any other count.
        /// </summary>
        List<string> GetRandomCreams() {
            var creamCount = GetRandomIdx(
                new[] { 1, 2, 3 },
                new [] { 3.0f, 5.0f, 2.0f }
                );

            switch (creamCount) {
                case 1: return (from i in CurLevel.itemLevels 
                    where i.item is ACIceCreamModel select i.item.name)
                    .OrderBy(_ => UnityEngine.Random.value).Take(1).ToList();
                case 2: return (from i in CurLevel.itemLevels 
                    where i.item is ACIceCreamModel select i.item.name)
                    .OrderBy(_ => UnityEngine.Random.value).Take(2).ToList();
                case 3: return (from i in CurLevel.itemLevels 
                    where i.item is ACIceCreamModel select i.item.name)
                    .OrderBy(_ => UnityEngine.Random.value).Take(3).ToList();
            }
            
            return null;
        }
        
        string GetRandomDrink() =>
            (from i in gameModel.GetFbLvlItems() 
            where i.item is SolmerenCookDrinkModel select i.item.name).OrderBy(_ => UnityEngine.Random.value).FirstOrDefault();
        
        SolmerenCookIceCreamContent GetOrderAnim() {
            // The animation at the front of the queue is reused once it has stopped playing.
            // Otherwise a new one is instantiated.
            if (_orderAnims.Count > 0 && !_orderAnims.Peek().IsPlaying)
                return _orderAnims.Dequeue();
            // A new animation is parented under parentOrderAnim and initialized with this
            // controller before use.
            var anim = Instantiate(prefabOrderAnim, parentOrderAnim);
            anim.Init(this);
            return anim;
        }
        
        /// <summary>
        /// Queued at the back, so GetOrderAnim only checks the oldest entry for reuse.
        /// </summary>
        void RetainOrderAnim(SolmerenCookIceCreamContent anim) => _orderAnims.Enqueue(anim);
        
        /// <summary>
        /// The label array always has three slots. Box 0 always gets the same named cream. Box 1
        /// draws one of five names and box 2 one of three, because Unity's integer Random.Range
        /// excludes its maximum. Boxes past index 2 only refresh their caption.
        /// </summary>
        void InitIceBoxes() {
            iceBoxLabels = new Text[3];
            for (var i = 0; i < iceBoxes.Count; ++i) {
                switch (i)
                {
                    case 0:
                        iceBoxLabels[0] = iceBoxes[0].label;
                        // Find returns null when the level lacks that name, and reading .item from
                        // it then throws. Every named lookup below has the same requirement.
                        iceBoxes[i].model = CurLevel.itemLevels.
                        Find(x => x.item.name == "c0025").item as ACIceCreamModel;
                        break;
                    case 1:
                        iceBoxLabels[1] = iceBoxes[1].label;
                        switch(UnityEngine.Random.Range(0, 5)) {
                            case 0:
                                iceBoxes[i].model = CurLevel.itemLevels.
                                Find(x => x.item.name == "c0039").item as ACIceCreamModel;
                                break;
                            case 1:
                                iceBoxes[i].model = CurLevel.itemLevels.
                                Find(x => x.item.name == "c0040").item as ACIceCreamModel;
                                break;
                            case 2:
                                iceBoxes[i].model = CurLevel.itemLevels.
                                Find(x => x.item.name == "c0012").item as ACIceCreamModel;
                                break;
                            case 3:
                                iceBoxes[i].model = CurLevel.itemLevels.
                                Find(x => x.item.name == "c0002").item as ACIceCreamModel;
                                break;
                            case 4:
                                iceBoxes[i].model = CurLevel.itemLevels.
                                Find(x => x.item.name == "c0001").item as ACIceCreamModel;
                                break;
                        }
                        break;
                    case 2:
                        iceBoxLabels[2] = iceBoxes[2].label;
                        switch(UnityEngine.Random.Range(0, 3)) {
                            case 0:
                                iceBoxes[i].model = CurLevel.itemLevels.
                                Find(x => x.item.name == "c0025").item as ACIceCreamModel;
                                break;
                            case 1:
                                iceBoxes[i].model = CurLevel.itemLevels.
                                Find(x => x.item.name == "c0064").item as ACIceCreamModel;
                                break;
                            case 2:
                                iceBoxes[i].model = CurLevel.itemLevels.
                                Find(x => x.item.name == "c0039").item as ACIceCreamModel;
                                break;
                        }
                        break;
                    default:
                        iceBoxes[i].SetCaption();
                        break;
                }
                
            }
        }
        
        /// <summary>
        /// Every spare cone and the station cone take the level's single cone model.
        /// </summary>
        void InitIceCones() {
            foreach (var cone in iceCones) {
                cone.SetModel(CurLevel.coneLevel.item as ACIceConeModel);
            }
            
            iceCone.SetModel(CurLevel.coneLevel.item as ACIceConeModel);
        }

        /// <summary>
        /// Each topping box is matched to a level item by id. Boxes with no matching topping are
        /// hidden and skipped, and the others get the model and a caption.
        /// </summary>
        void InitIceToppings() {
            
                foreach(var m in toppingBoxes)
                {
                    var tm = CurLevel.itemLevels.Find(x => x.id == m.id)?.item as ACIceToppingModel;
                    m.gameObject.SetActive(tm != null);
                    if (tm == null) continue;
                    m.SetModel(tm, true);
                    m.SetCaption();
                    // For the six listed names, the fill sprite is loaded from Resources under the
                    // model's own name. Any other name keeps the sprite the box already has.
                    switch (m.Model.name)
                    {
                        case @"il0001":
                            m.srFill.sprite = Resources.Load<Sprite>(@"il0001");
                            break;
                        case @"il0002":
                            m.srFill.sprite = Resources.Load<Sprite>(@"il0002");
                            break;
                        case @"il0003":
                            m.srFill.sprite = Resources.Load<Sprite>(@"il0003");
                            break;
                        case @"il0004":
                            m.srFill.sprite = Resources.Load<Sprite>(@"il0004");
                            break;
                        case @"il0005":
                            m.srFill.sprite = Resources.Load<Sprite>(@"il0005");
                            break;
                        case @"il0006":
                            m.srFill.sprite = Resources.Load<Sprite>(@"il0006");
                            break;
                    }
                }
        }

        void InitOven() {
            // Only cupcake levels bake.
            if (CurServeType != ServeType.Cupcake) return;
            // Each queued product gets this controller, the level's oven product model and its
            // position in the queue.
            foreach (var p in queueOvenProducts) {
                p.gameController = this;
                p.Init(CurLevel.fnbLevel.item as SolmerenCookOvenProductModel, queueOvenProducts.IndexOf(p));
            }

            // A bake puts the products on the tray; the area hands them out.
            oven.Init(this, ovenModel);
            cupcakeArea.Init(this, CurLevel.fnbLevel.item as SolmerenCookOvenProductModel, 0);
            // Each completed bake shows every queued product.
            oven.OnBaked = () => queueOvenProducts.ForEach(p => p.Show());

        }
        
        void InitMilkshake() {
            // Only the milkshake levels make drinks.
            if (CurServeType != ServeType.Milkshake && CurServeType != ServeType.IceCreamMilkshake) return;
            // Deletes the drink instances made by a previous start before new ones are made.
            // Unity's Destroy takes effect at the end of the frame.
            foreach (Transform ch in ((RectTransform)milkshakeMaker.transform))
            {
                Destroy(ch.gameObject);
            }
            
            var drinkModels = CurLevel.itemLevels.Select(x => x.item).OfType<SolmerenCookDrinkModel>().ToList();
            // The maker is initialized with the level's first drink model, so a milkshake level
            // must contain at least one drink model.
            milkshakeMaker.Init(this, new SolmerenCookDrinkMakerModel { id = ACIceCreamConstants.MilkshakeMakerId }, drinkModels[0]);
            milkshakeArea.Init(this, new SolmerenCookDrinkModel(), 0);
            milkshakeArea.ShowMax();
            milkshakeMaker.drinks = new List<SolmerenCookDrink>();
            // The mixing multiplier is 20 from level index 5 onward and 5 below that.
            milkshakeMaker.mixingMultiplier = (DataProvider.CurLevelIdx >= 5)
                ? 20.0f
                : 5.0f;

            // One drink is made per prototype, with models assigned in turn. For example, four
            // prototypes and three models get models 0, 1, 2 and then 0 again. Each instance keeps
            // its prototype's fill sprite.
            foreach (var d in queueMilkshakeDrinks) {
                var drinkInstance = Instantiate(d, milkshakeMaker.transform);
                drinkInstance.Init(drinkModels[milkshakeMaker.drinks.Count % drinkModels.Count]);
                drinkInstance.gameObject.name = $@"{drinkInstance.Model.name}(Instance)";
                drinkInstance.enabled = true;
                drinkInstance.srFill.sprite = d.srFill.sprite;
                milkshakeMaker.drinks.Add(
                    drinkInstance
                );
            }
        }
        
        void InitCustomers() {
            customerPosDepth.Clear();
            for(var pos = SolmerenCookIceCreamGameModel.SolmerenCookIceCreamCustomerPos.First; pos <= SolmerenCookIceCreamGameModel.SolmerenCookIceCreamCustomerPos.Third; pos++)
                customerPosDepth.Add(customers[pos].OccupiedSpotIndex, (int)pos);
        }
        
        /// <summary>
        /// Ends the level once. IsGameOver is set true, and IsGameComplete is set to isWin.
        /// Listeners registered on these observables in InitSceneController will observe the
        /// changes.
        /// </summary>
        void SetGameOver(bool isWin) {
            // Only a running level ends, so the listeners' own calls and a restart's resets pass.
            if (!IsGameStarted.Value) return;
            // IsGameStarted is cleared before the other flags, so SetGameOver calls made by their
            // listeners return at the guard.
            IsGameStarted.Value = false;
            IsGameOver.Value = true;
            // On a loss IsGameComplete is false even though IsGameOver is true. The listeners on
            // both flags see this change.
            IsGameComplete.Value = isWin;
            
            if (!isWin) {
                // On a loss with a cone still on the station, a copy of its cone sprite is made,
                // scaled up by 0.1 on x and y, and thrown towards audienceParent for 3
                // to 5 seconds. The original is left in place.
                if (iceCream.HasCone) {
                    var head = iceCream.srCone;
                    var iceCreamSprite = Instantiate(head);
                    iceCreamSprite.transform.position = head.transform.position;
                    iceCreamSprite.transform.SetParent(audienceParent, true);
                    iceCreamSprite.transform.localScale =
                        new Vector3(head.transform.localScale.x, head.transform.localScale.y) + Vector3.one*0.1f;
                    
                    var from = iceCreamSprite.transform.position;
                    // The copy's position is interpolated from where it started to
                    // audienceParent's position as the tween value goes from 0 to 1.
                    LeanTween.value(iceCreamSprite.gameObject, t => iceCreamSprite.transform.position = Vector3.Lerp(from, audienceParent.position, t),
                        0f, 1f, UnityEngine.Random.Range(3.0f, 5.0f));
                    // The lost customer's order animation is queued so it can be reused.
                    if (customer?.orderAnim != null) RetainOrderAnim(customer.orderAnim);
                }
            }

            IsWin = isWin;
            // The level counts as the last one only when its index equals the total minus one; a
            // total of 0 never counts as last. For example, with 20 levels in the game, index 19
            // is the last.
            var totalLevels = DataProvider.CookConfig.totalLevelsInGame;
            var isLastLvl = totalLevels > 0 && DataProvider.CurLevelIdx == totalLevels - 1;
            DataProvider.HandleIceCreamLevelFinish(isWin, EarnedCoins.Value, isLastLvl);
            // The result is reported to the data provider before the ending screen is shown.
            ShowEnding(CreateEndingStatus());
            
        }
        
        void InitHud() {
            // Passing a string only stops a coroutine that was started by that same name.
            StopCoroutine("StateMachine");
            
            HUD.Show();

            // The whole HUD set is shown only when iceCups has entries. Otherwise every part is
            // hidden, the candy slots included.
            if (iceCups.Length > 0) {
                HUDIceCreamLevels?.ResetIconStates();
                
                var lvlProgress = HUDIceCreamLevels?.GetNextLvlUnCompleted(DataProvider.CurLevelIdx);
                if (lvlProgress != null) lvlProgress.ValidateImage(true);
                
                HUDIceCreamLevels?.Show();

                hudEarnedCoins.Show();
                HUDIceCreams.Show();
                
                trash.Show();
                
                // The slot width is clamped to between 1 and 3. For example, maxUses 5 shows 3
                // slots and maxUses 0 shows 1.
                candiesSlot.widthSlot = Mathf.Clamp(DataProvider.CandyConfig.maxUses, 1, 3);
                candyJar.Show();
                candiesSlot.DisplayAsCandies();
            }
            else {
                HUDIceCreamLevels?.Hide();
                
                hudEarnedCoins.Hide();
                HUDIceCreams.Hide();
                
                trash.Hide();
                
                candyJar.Hide();
                candiesSlot.Hide();
            }
        }
        
        void InitTimer() {
            _delayStartGame = new ObservableTimer(delayStartGame,
                timer => {
                    timer.Duration = 0.0f;
                    StartGame();
                });
            _delayStartGame.Interval           = 0.5f;
            HUD.HUDStartGame.timerButtonTap.Do = _delayStartGame;
            HUD.HUDStartGame.Show();
        }
        
        void InitCandyJar() {
            candyJar.Model = DataProvider.CandyConfig;
        }
        
        void PlayTapSfx() {
            _sfx?.Play("tap");
        }
        
        /// <summary>
        /// Called by the countdown tracker. It times out only once elapsed time is strictly greater
        /// than the timeout, and the result is kept in _isTimeOut, which stops Update from
        /// advancing the tracker.
        /// </summary>
        void CheckTimeOut() {
            _isTimeOut = _countdown.Elapsed > _countdown.Timeout;
            if (!_isTimeOut) return;
            
            // Only the first call after a start gets through the latch. When isGP is true, the
            // fail sound plays and the violation is recorded, but SetGameOver is not called here.
            InvokeCPCOnce((time, reason) => {
                _sfx?.Play(SolmerenCookCommonSfx.FailedClip);
                Violation = ViolationType.ByTime;
                if(isGP == false) SetGameOver(false);
            });
        }

        /// <summary>
        /// Latch for InvokeCPCOnce: null or false lets the next call through, and the first call
        /// sets it to true. StartGame resets it, so after a restart both the mission-complete and
        /// the timeout path can run their callback again.
        /// </summary>
        bool? CPCLock = null;
        /// <summary>
        /// The first call after StartGame runs the callback with a time of 0 and a null reason.
        /// Later calls return at once until StartGame clears the latch.
        /// </summary>
        void InvokeCPCOnce(Action<int, string> cpc) {
            if(CPCLock.HasValue && CPCLock.Value == true) return;
            CPCLock = true;
            cpc?.Invoke(0, null);
        }
    }
}
