/*
 * Keeps the ice cream game's player state (coins, candies, level progress, item upgrade levels,
 * tutorial and sound settings) and writes it to three JSON files through one serializer.
 * InitSystem must run first, since every save and most getters use what it loads; StartSystem then
 * fetches the ad, store and review managers from the engine. BundleLevels pairs each configured
 * level with its progress entry and unlocks kitchenware and ingredients for unlocked levels, and
 * completing a level unlocks the next one the same way. Coin changes save progress and call the
 * OnCoinsChanged callback, while UpdateSystem turns frame time into whole seconds of play that
 * decide when an ad is due.
 */
namespace Solmeren.Cook.IceCream
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using UnityEngine;
    using Evdenex;

    using Evdenex.Core;
    using Evdenex.Generic;
    using Evdenex.Serialization;

    public class ACICSystem : MonoBehaviour, ISettingsProvider, ISystem, ICookIceCreamDataProvider
    {
        private List<ACIceCreamLevelBundleModel> _bundleLevels;

        private ACICTutorModel _tutorModel;

        /// <summary>
        /// Zero-based index into OriginLevels and BundleLevels; CurrentLevel exposes it counted
        /// from 1.
        /// </summary>
        private int _curLevelIdx;

        private Action<int> _onCoinsChanged;

        private int _playCounter;

        /// <summary>
        /// Fraction of a second carried between frames; UpdateSystem keeps it below 1 by moving
        /// each whole second into the play counter.
        /// </summary>
        private float _playTime;

        private WObservable<bool> _isBgmOn;

        private WObservable<bool> _isSfxOn;

        private bool _hasBeenToMainMenu;

        /// <summary>
        /// Seconds of counted play before ShouldShowAds turns true; 180 unless set in the
        /// inspector.
        /// </summary>
        public int playTimeToShowAds = 180;

        public SolmerenCookIceCreamGameConfig iceCreamConfig;

        private ProgressModel _progressModel;

        private SettingsModel _settingsModel;

        private IDataSerializer _serializer;

        private SolmerenReviewSystem _reviewSys;

        private ACICAdSystem _ads;

        private ACICStore _store;

        //
        // Properties
        //
        public ACIceCreamProgressModel ProgressModel
        {
            get
            {
                return _progressModel.progIceCream;
            }
        }

        public ACIceCreamGameModel GameConfig
        {
            get
            {
                return iceCreamConfig.gameConfig;
            }
        }

        public List<ACIceCreamLevelModel> OriginLevels
        {
            get
            {
                return iceCreamConfig.levels;
            }
        }

        /// <summary>
        /// Built once from the origin levels and their progress; ResetGame drops it.
        /// </summary>
        public List<ACIceCreamLevelBundleModel> BundleLevels
        {
            get
            {
                if (_bundleLevels == null)
                {
                    // The loop below indexes _progressModel.levels by every origin index, so after
                    // this call there must be at least one progress entry per configured level.
                    _progressModel.UpdateLevels(OriginLevels);
                    for (var i = 0; i < OriginLevels.Count; i++)
                    {
                        // Unlocks are reapplied on every rebuild, which also covers progress
                        // loaded from a file or recreated by ResetGame.
                        SetKitchenwareLevel(_progressModel.levels[i], i);
                        SetIngredientLevel(_progressModel.levels[i], i);
                    }
                    // Bundle i pairs origin level i with progress entry i; assigning through the
                    // setter fills the cache, so later reads skip this block.
                    BundleLevels = OriginLevels.Select((x, i) => new ACIceCreamLevelBundleModel { Idx = i, Origin = x, Progress = _progressModel.levels[i] }).ToList();
                }
                return _bundleLevels;
            }
            private set
            {
                _bundleLevels = value;
            }
        }

        public ACIceCreamLevelModel CurOriginLevel
        {
            get
            {
                return OriginLevels[CurLevelIdx];
            }
        }

        public ACIceCreamProgressLevelModel CurProgressLevel
        {
            get
            {
                // Goes through BundleLevels, so the first read builds the cache.
                return BundleLevels[CurLevelIdx].Progress;
            }
        }

        public ACICTutorModel TutorModel
        {
            get
            {
                return _tutorModel;
            }
            private set
            {
                _tutorModel = value;
            }
        }

        public bool IsLastLevel
        {
            get
            {
                // With 10 configured levels this is true at index 9.
                return CurLevelIdx == OriginLevels.Count - 1;
            }
        }

        public int CurLevelIdx
        {
            get
            {
                return _curLevelIdx;
            }
            set
            {
                _curLevelIdx = value;
            }
        }

        public Action<int> OnCoinsChanged
        {
            get
            {
                return _onCoinsChanged;
            }
            set
            {
                _onCoinsChanged = value;
            }
        }

        public string ProgressPath
        {
            get
            {
                return "icecream_progress.json";
            }
        }

        public string SettingsPath
        {
            get
            {
                return "icecream_settings.json";
            }
        }

        public string TutorPath
        {
            get
            {
                return "icecream_tutor.json";
            }
        }

        /// <summary>
        /// Seconds played since the last interstitial; the caller sets it back to 0 after one.
        /// </summary>
        public int PlayCounter
        {
            get
            {
                return _playCounter;
            }
            set
            {
                _playCounter = value;
            }
        }

        /// <summary>
        /// ProgressModel.a is set once ads are disabled.
        /// </summary>
        public bool ShouldShowAds
        {
            get
            {
                // Example: with the default 180, this passes once UpdateSystem has counted three
                // minutes of play since the counter was last set back to 0.
                return !_progressModel.a && PlayCounter >= playTimeToShowAds;
            }
        }

        public int Coins
        {
            get
            {
                return _progressModel.c;
            }
            set
            {
                _progressModel.c = value;
                // Listeners receive the new total, not a difference.
                _onCoinsChanged?.Invoke(value);
            }
        }

        public int Candies
        {
            get
            {
                return ProgressModel.candyCount;
            }
            set
            {
                ProgressModel.candyCount = value;
                // Each candy change is written at once.
                SaveProgress();
            }
        }

        public WObservable<bool> IsBgmOn
        {
            get
            {
                return _isBgmOn;
            }
            private set
            {
                _isBgmOn = value;
            }
        }

        public WObservable<bool> IsSfxOn
        {
            get
            {
                return _isSfxOn;
            }
            private set
            {
                _isSfxOn = value;
            }
        }

        public bool HasBeenToMainMenu
        {
            get
            {
                return _hasBeenToMainMenu;
            }
            set
            {
                _hasBeenToMainMenu = value;
            }
        }

        //
        // Methods
        //
        /// <summary>
        /// Kitchenware unlocks with the first level, except the milkshake maker and the oven, which
        /// unlock with the levels the game config names.
        /// </summary>
        private void SetKitchenwareLevel(ACIceCreamProgressLevelModel progLvl, int i)
        {
            if (!progLvl.unlocked) return;
            foreach (var k in GameConfig.kitchenwareUpgrades)
            {
                // Example: with lvlForMilkshake set to 3, the milkshake maker gets level 1 when
                // the level at index 3 (the fourth) is unlocked, not at index 2; items with
                // neither id qualify from index 0.
                int unlockAt = k.id == ACIceCreamConstants.MilkshakeMakerId ? GameConfig.lvlForMilkshake : k.id == ACIceCreamConstants.OvenId ? GameConfig.lvlForCupcake : 0;
                // Only an item still at level 0 is raised, so bought upgrades are never lowered
                // and repeated calls change nothing.
                if (ProgressModel.GetKitchenwareLevel(k.id) == 0 && i >= unlockAt)
                    ProgressModel.GetKitchenwareProgress(k.id).level = 1;
            }
        }

        /// <summary>
        /// The items of a level that have an ingredient upgrade table unlock with the level.
        /// </summary>
        private void SetIngredientLevel(ACIceCreamProgressLevelModel progLvl, int i)
        {
            if (!progLvl.unlocked) return;
            foreach (var item in OriginLevels[i].itemLevels)
            {
                // Items with no entry in ingredUpgrades are skipped, and as with kitchenware only
                // level 0 is raised to 1.
                if (GameConfig.ingredUpgrades.Exists(x => x.id == item.id) && ProgressModel.GetIngredLevel(item.id) == 0)
                    ProgressModel.GetIngredProgress(item.id).level = 1;
            }
        }

        private void OnBgmChanged(bool flag)
        {
            _settingsModel.bgmOn = flag;
            SaveSettings();
            // The file is written before listeners hear of the change.
            OnToggleMusicChange?.Invoke(flag);
        }

        private void OnSfxChanged(bool flag)
        {
            _settingsModel.sfxOn = flag;
            SaveSettings();
            OnToggleSfxChange?.Invoke(flag);
        }

        public bool SetNextLevel()
        {
            // Returns false at the last level and leaves the index there.
            if (IsLastLevel) return false;
            CurLevelIdx++;
            return true;
        }

        /// <summary>
        /// Marks the current level done, unlocks the next one and adds the earned coins; returns
        /// whether it was the first completion.
        /// </summary>
        public bool SetCompleteCurLevel(int earnedCoins)
        {
            var progress = CurProgressLevel;
            // Read before the flag is set, so every later win of this level returns false.
            bool isFirst = !progress.completed;
            progress.completed = true;
            // Example: earning 120 over a best of 90 stores 120; a later 80 keeps 120.
            progress.bestCoins = Mathf.Max(progress.bestCoins, earnedCoins);
            if (!IsLastLevel)
            {
                // The next level's kitchenware and ingredients reach level 1 at once, without
                // waiting for a BundleLevels rebuild.
                var next = BundleLevels[CurLevelIdx + 1].Progress;
                next.unlocked = true;
                SetKitchenwareLevel(next, CurLevelIdx + 1);
                SetIngredientLevel(next, CurLevelIdx + 1);
            }
            // Coins are added on every win, first or not; this save and notify come after the
            // level flags change.
            ChangeCoins(earnedCoins);
            return isFirst;
        }

        public ACICSystem DisableAds()
        {
            _progressModel.a = true;
            SaveProgress();
            return this;
        }

        public void ChangeCoins(int deltaCoins, bool notify = true)
        {
            // A negative delta spends; the balance check lives in ConsumeCoins.
            _progressModel.c += deltaCoins;
            SaveProgress();
            // With notify false the change is still saved; only the callback is skipped.
            if (notify) _onCoinsChanged?.Invoke(Coins);
        }

        public void PurchaseCoins(int coins)
        {
            ChangeCoins(coins);
        }

        public bool ConsumeCoins(int cost, bool showStore = false)
        {
            // Example: with 50 coins a cost of 80 fails and spends nothing, while a cost of 50
            // succeeds and leaves 0.
            if (Coins < cost)
            {
                // _store is set in StartSystem, so showStore needs that call to have happened.
                if (showStore) _store.Show();
                return false;
            }
            ChangeCoins(-cost);
            return true;
        }

        /// <summary>
        /// The price paid is the config's for the item's next step, the cost the menu shows.
        /// </summary>
        public bool UpgradeKitchenware(string id, int cost)
        {
            // Through the &&, Upgraded, which saves and notifies, runs only when the progress
            // model reports the upgrade went through.
            return _progressModel.UpgradeKitchenware(id, GameConfig) && Upgraded();
        }

        public bool UpgradeIngredient(string id, int cost)
        {
            return _progressModel.UpgradeIngredient(id, GameConfig) && Upgraded();
        }

        bool Upgraded()
        {
            SaveProgress();
            _onCoinsChanged?.Invoke(Coins);
            // Always true, so the upgrade methods return what the progress model returned.
            return true;
        }

        public int IncrementPlayCounter()
        {
            // Returns the counter after the increment.
            return ++PlayCounter;
        }

        public void SaveProgress()
        {
            _serializer.Save(_progressModel, ProgressPath);
        }

        public void SaveSettings()
        {
            _serializer.Save(_settingsModel, SettingsPath);
        }

        public void SaveTutor()
        {
            _serializer.Save(TutorModel, TutorPath);
        }

        public void SaveAllProgress()
        {
            SaveProgress();
            SaveSettings();
            SaveTutor();
        }

        /// <summary>
        /// Back to the first state: starting coins, first level, tutorial again. Settings stay.
        /// </summary>
        public void ResetGame()
        {
            // NewProgress has an empty level list, so the next BundleLevels read fills and
            // rebuilds it from the origin levels.
            _progressModel = NewProgress();
            // Without dropping the cache, the bundles would keep the old progress entries.
            BundleLevels = null;
            CurLevelIdx = 0;
            TutorModel = new ACICTutorModel();
            // Settings are written unchanged along with the fresh progress and tutorial.
            SaveAllProgress();
            _onCoinsChanged?.Invoke(Coins);
        }

        public void InitSystem()
        {
            _serializer = new WJsonSerializer();
            // Each file is loaded only if it exists; otherwise defaults are used: both sounds on,
            // starting coins, a fresh tutorial.
            _settingsModel = _serializer.Exists(SettingsPath) ? _serializer.Load<SettingsModel>(SettingsPath) : new SettingsModel { sfxOn = true, bgmOn = true };
            _progressModel = _serializer.Exists(ProgressPath) ? _serializer.Load<ProgressModel>(ProgressPath) : NewProgress();
            TutorModel = _serializer.Exists(TutorPath) ? _serializer.Load<ACICTutorModel>(TutorPath) : new ACICTutorModel();
            // Changes to these observables go through OnBgmChanged and OnSfxChanged, which save
            // the settings and raise the toggle events.
            IsBgmOn = new WObservable<bool>(OnBgmChanged, _settingsModel.bgmOn);
            IsSfxOn = new WObservable<bool>(OnSfxChanged, _settingsModel.sfxOn);
        }

        public void StartSystem(WEngine gameEngine)
        {
            _ads = gameEngine.GetManager<ACICAdSystem>();
            _store = gameEngine.GetManager<ACICStore>();
            _reviewSys = gameEngine.GetManager<SolmerenReviewSystem>();
        }

        public void UpdateSystem(float dt)
        {
            // Example: 0.7 carried plus a 0.5 frame gives 1.2, one increment and 0.2 carried; a
            // 2.3 second frame adds two.
            for (_playTime += dt; _playTime >= 1f; _playTime -= 1f)
                IncrementPlayCounter();
        }

        ProgressModel NewProgress()
        {
            // Starts with ACICConstants.InitCoins, no level entries and empty kitchenware and
            // ingredient lists.
            return new ProgressModel { c = ACICConstants.InitCoins, levels = new List<ACIceCreamProgressLevelModel>(), progIceCream = new ACIceCreamProgressModel { kitchenware = new List<ACIceCreamItemProgressModel>(), ingredients = new List<ACIceCreamItemProgressModel>() } };
        }

        public event Action<bool> OnToggleMusicChange;

        public event Action<bool> OnToggleSfxChange;

        public SettingsModel SettingsData => _settingsModel;

        public SolmerenCookIceCreamGameConfig CookConfig => iceCreamConfig;

        public SolmerenCookCandyConfig CandyConfig => iceCreamConfig.candyConfig;

        /// <summary>
        /// The level number from 1; past the last level it wraps to the first.
        /// </summary>
        public int CurrentLevel
        {
            get => CurLevelIdx + 1;
            // Example: with 10 levels, 10 sets index 9 and 11 sets index 0.
            set => CurLevelIdx = value > OriginLevels.Count ? 0 : value - 1;
        }

        /// <summary>
        /// The number, from 1, of the last unlocked level.
        /// </summary>
        public int HighestLevel => BundleLevels.FindLastIndex(x => x.IsUnlocked) + 1;

        /// <summary>
        /// There is no random mode here; the flag is only kept for the level's controller.
        /// </summary>
        public bool CompletedRandom { get; set; }

        /// <summary>
        /// Nothing is kept of a trashed ice cream; the level's controller applies the rule.
        /// </summary>
        public void HandleIceCreamTrashEvent()
        {
        }

        /// <summary>
        /// A won level is completed with its coins; a lost one keeps nothing.
        /// </summary>
        public void HandleIceCreamLevelFinish(bool isWin, int earnedCoins, bool isLastLevel)
        {
            // Completion goes through SetCompleteCurLevel, which also unlocks the next level and
            // saves through ChangeCoins.
            if (isWin) SetCompleteCurLevel(earnedCoins);
        }

        /// <summary>
        /// Tells the listeners the saved settings.
        /// </summary>
        public SettingsModel GetDefault()
        {
            // Both toggle events fire with the current values, so listeners attached after loading
            // can match the saved settings.
            OnToggleMusicChange?.Invoke(IsBgmOn.Value);
            OnToggleSfxChange?.Invoke(IsSfxOn.Value);
            return _settingsModel;
        }
    }
}
