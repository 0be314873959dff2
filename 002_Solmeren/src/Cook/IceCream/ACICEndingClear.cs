using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using Evdenex.Ads;
using Evdenex.Ads.Admob;
using Evdenex.Chrono;
using Evdenex.Core;
using Evdenex.ListExt;

namespace Solmeren.Cook.IceCream {
    public class ACICEndingClear : ATWEndingBase {
        public bool IsRewardedAdReady {
            get {
                bool notReady = _ads == null
                        || RewardedAd.Me == null
                        || (!RewardedAd.Me.CanRequest && !RewardedAd.Me.IsReady);
                return !notReady;
            }
        }
        
        public Image                           imgClear;
        public ParticleSystem                  prefabFx;
        public ACICGameHudEarnedCoins          hudCurCoins;
        public ACICRewardCoins                 hudRewardCoins;
        public ACICEndingHudServe              hudServe;
        public ACICEndingNavBtn                btnDoubleCoins;
        public List<ACICEndingNavBtn>          navBtns;
        public SolmerenIconMoreGames                moreGames;
        
        ParticleSystem            _fx;
        ISceneAudioController     _sfx;
        IAdSystem _ads;
        int                       _earnedCoins;
        ACICSystem                _sys;
        ObservableTimer           _delay;

        public void WatchAdToDoubleCoins() {
            Action onRewarded = () => {
                _sys.ChangeCoins(_earnedCoins);
                _earnedCoins *= 2;
                hudRewardCoins.DoubleCurrent();
                hudCurCoins.SetValue(_sys.Coins);
                btnDoubleCoins.gameObject.SetActive(false);
            };

            #if UNITY_EDITOR
            {
                onRewarded();
            }
            #elif UNITY_ANDROID || UNITY_IOS
            {
                _ads?.ShowRewardedAd(onRewarded);
            }
            #endif
        }
        
        public override void Init(ISolmerenCookGameController gc, SolmerenCookEndingStatus stat) {
            base.Init(gc, stat);
            _sys = WEngine.Ins.GetManager<ACICSystem>();
            _ads = WEngine.Ins.GetManager<ACICAdSystem>();
            _sfx = ISceneAudioController.FindAudioController();
            _sfx?.Play("GameClear");
            _fx  = Instantiate(prefabFx, Vector3.zero, Quaternion.identity, transform);
            _fx.Stop();

            _earnedCoins = ((SolmerenCookEndingWinStatus)stat).EarnedCoins;
            hudServe.Init();
            hudCurCoins.Init();
            hudRewardCoins.Init();
            navBtns.ForEach(nb => nb.Init());

            imgClear.gameObject.SetActive(true);

            var winStat = (SolmerenCookEndingWinStatus)_status;
            // The level's coins are already in the wallet; the counter starts before them.
            hudCurCoins.SetValue(_sys.Coins - _earnedCoins);
            _delay = ObservableTimer.after(
                duration: 0.7f,
                onDone: () => AnimateHud(winStat));
        }

        protected override void Update() {
            base.Update();
            if(_delay == null) return;
            _delay.Update();
        }

        void AnimateHud(SolmerenCookEndingWinStatus winStat) {
            moreGames.Refresh();
            imgClear.transform.localScale = Vector3.one * 1.5f;
            imgClear.rectTransform.localPosition = new Vector2(0f, 250f);
            _fx.Play();
            
            hudServe.SetValue(winStat.CurServeValue, winStat.MaxServeValue);
            hudRewardCoins.Set(_earnedCoins);
            hudRewardCoins.Animate();
            LeanTween.value(gameObject, t => hudCurCoins.SetValue(_sys.Coins - _earnedCoins + (int) (_earnedCoins * t)), 0f, 1f, 1f)
                .setOnComplete(() => {
                    hudCurCoins.SetValue(_sys.Coins);
                    ShowNavBtns();
                });
        }

        void ShowNavBtns(bool shouldAnimate = true) {
            foreach (var (nb, i) in navBtns.Iter()) {
                if (!shouldAnimate) {
                    nb.ShowImmediately();
                    continue;
                }
                
                nb.Show(delay: 1f + 0.35f * (i + 1));
            }
        }
    }
}
