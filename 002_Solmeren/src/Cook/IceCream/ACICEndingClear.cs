using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using Evdenex.Ads;
using Evdenex.Ads.Admob;
using Evdenex.Chrono;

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
                _sys.Save.AddCoins(_earnedCoins);
                _earnedCoins *= 2;
                hudRewardCoins.SetValue(_earnedCoins);
                hudCurCoins.SetValue(_sys.Save.Coins);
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
            _sys = ACICSystem.GetOrCreate();
            _ads = ACICAdSystem.Me;
            _sfx = ACICAudio.playOneShot.by(ACICAudioClip.GameClear);
            _fx  = Instantiate(prefabFx, VectorExt.ZO, Quaternion.identity, transform);
            _fx.Stop();

            _earnedCoins = gc.score.Cur;
            hudServe.Init();
            hudCurCoins.Init();
            hudRewardCoins.Init();
            navBtns.ForEach(nb => nb.Init());

            imgClear.SetActive();

            var winStat = SolmerenCookEndingWinStatus.ins.With(_status);
            hudCurCoins.SetValue(_sys.Save.Coins);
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
            
            hudServe.SetValue(winStat.serveScore, winStat.serveScoreMax);
            hudRewardCoins.SetValue(_earnedCoins);
            LeanTween.value(gameObject, t => hudCurCoins.SetValue(_sys.Save.Coins + (int) (_earnedCoins * t)), 0f, 1f, 1f)
                .setOnComplete(() => {
                    _sys.Save.AddCoins(_earnedCoins);
                    hudCurCoins.SetValue(_sys.Save.Coins);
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
