namespace Solmeren.Cook.IceCream
{
    using System;
    using System.Collections.Generic;

    using UnityEngine;

    using Evdenex;
    using Evdenex.Core;
    using Evdenex.Generic;
    using Evdenex.Serialization;

    /// <summary>
    /// Scene component that also serves as the settings provider, an engine system and the ice
    /// cream data provider, so one instance answers all three interfaces.
    /// </summary>
    public class ACICSystem : MonoBehaviour, ISettingsProvider, ISystem, ICookIceCreamDataProvider
    {
        private List<ACIceCreamLevelBundleModel> _bundleLevels;

        private ACICTutorModel _tutorModel;

        private int _curLevelIdx;

        private Action<int> _onCoinsChanged;

        private int _playCounter;

        /// <summary>
        /// Observable so listeners can react to music toggles as they happen.
        /// </summary>
        private WObservable<bool> _isBgmOn;

        /// <summary>
        /// Observable so listeners can react to sound effect toggles as they happen.
        /// </summary>
        private WObservable<bool> _isSfxOn;

        private bool _hasBeenToMainMenu;

        /// <summary>
        /// Public so the Inspector value replaces the default of 180 on the scene instance.
        /// </summary>
        public int playTimeToShowAds = 180;

        /// <summary>
        /// Assigned in the Inspector, not by code in this class.
        /// </summary>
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
                return (ACIceCreamProgressModel) null;
            }
        }

        public ACIceCreamGameModel GameConfig
        {
            get
            {
                return (ACIceCreamGameModel)null;
            }
        }

        public List<ACIceCreamLevelModel> OriginLevels
        {
            get
            {
                return null;
            }
        }

        public List<ACIceCreamLevelBundleModel> BundleLevels
        {
            get
            {
                return null;
            }
            private set
            {

            }
        }

        public ACIceCreamLevelModel CurOriginLevel
        {
            get
            {
                return (ACIceCreamLevelModel) null;
            }
        }

        public ACIceCreamProgressLevelModel CurProgressLevel
        {
            get
            {
                return null;
            }
        }

        public ACICTutorModel TutorModel
        {
            get
            {
                return null;
            }
            private set
            {

            }
        }

        public bool IsLastLevel
        {
            get
            {
                return default(bool);
            }
        }

        public int CurLevelIdx
        {
            get
            {
                return default(int);
            }
            set
            {

            }
        }

        public Action<int> OnCoinsChanged
        {
            get
            {
                return (Action<int>) null;
            }
            set
            {

            }
        }

        public string ProgressPath
        {
            get
            {
                return (string)null;
            }
        }

        public string SettingsPath
        {
            get
            {
                return (string)null;
            }
        }

        public string TutorPath
        {
            get
            {
                return (string)null;
            }
        }

        public int PlayCounter
        {
            get
            {
                return default(int);
            }
            set
            {

            }
        }

        public bool ShouldShowAds
        {
            get
            {
                return default(bool);
            }
        }

        public int Coins
        {
            get
            {
                int result = default(int);
                return result;
            }
            set
            {

            }
        }

        public int Candies
        {
            get
            {
                return default(int);
            }
            set
            {

            }
        }

        public WObservable<bool> IsBgmOn
        {
            get
            {
                return (WObservable<bool>) null;
            }
            private set
            {

            }
        }

        public WObservable<bool> IsSfxOn
        {
            get
            {
                return (WObservable<bool>) null;
            }
            private set
            {

            }
        }

        public bool HasBeenToMainMenu
        {
            get
            {
                return default(bool);
            }
            set
            {

            }
        }

        //
        // Methods
        //
        private void SetKitchenwareLevel(ACIceCreamProgressLevelModel progLvl, int i)
        {

        }

        private void SetIngredientLevel(ACIceCreamProgressLevelModel progLvl, int i)
        {

        }

        private void OnBgmChanged(bool flag)
        {
        }

        private void OnSfxChanged(bool flag)
        {

        }

        public bool SetNextLevel()
        {
            return default(bool);
        }

        public bool SetCompleteCurLevel(int earnedCoins)
        {
            return default(bool);
        }

        public ACICSystem DisableAds()
        {
            return (ACICSystem) null;
        }

        /// <summary>
        /// The notify flag, true by default, lets callers ask to skip the coin change notification.
        /// </summary>
        public void ChangeCoins(int deltaCoins, bool notify = true)
        {

        }

        public void PurchaseCoins(int coins)
        {

        }

        /// <summary>
        /// The showStore flag, false by default, lets a caller ask for the store when coins run
        /// short.
        /// </summary>
        public bool ConsumeCoins(int cost, bool showStore = false)
        {
            return default(bool);
        }

        public bool UpgradeKitchenware(string id, int cost)
        {
            return default(bool);
        }

        public bool UpgradeIngredient(string id, int cost)
        {
            return default(bool);
        }

        public int IncrementPlayCounter()
        {
            return default(int);
        }

        public void SaveProgress()
        {

        }

        public void SaveSettings()
        {

        }

        public void SaveTutor()
        {

        }

        public void SaveAllProgress()
        {

        }

        public void ResetGame()
        {
        }

        /// <summary>
        /// Part of the ISystem interface, with StartSystem taking the engine and UpdateSystem
        /// taking the frame delta.
        /// </summary>
        public void InitSystem()
        {

        }

        public void StartSystem(WEngine gameEngine)
        {

        }

        public void UpdateSystem(float dt)
        {

        }
    }
}
