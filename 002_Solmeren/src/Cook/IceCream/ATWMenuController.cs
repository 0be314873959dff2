/*
 * Runs the ice cream game's main menu. InitSceneController, called with the scene starter, takes
 * the shared ACICSystem and store from it, wires the level popup, coin HUD, settings and
 * more-games icon, and starts the title intro that ends by enabling the play button. Choosing a
 * level in the popup records it on the system, then queues the popup close and the scene change on
 * the WTaskQueue while a pooled overlay shrinks over the screen. Every tap handler plays audio
 * through the controller found in InitSceneController, so that call must come first.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Evdenex;
using Evdenex.Core;
using Evdenex.Tasks;
using Evdenex.TwoDee;
using Evdenex.UI;

namespace Solmeren.Cook.IceCream
{
    public class ATWMenuController : MonoBehaviour, ISceneController
    {
        public ISceneStarter SceneStarter
        {
            get;
            private set;
        }
        public WEngine Engine => WEngine.Ins;
        public ACICSystem Sys
        {
            get;
            private set;
        }
        public ACIceCreamLevelBundleModel CurSelectedLevel
        {
            get;
            private set;
        }
        public SolmerenCookIceCreamGameConfig gameConfig;
        public Camera renderCamera;
        public ATWMenuPopInfo popInfo;
        public ACICMenuTitle title;
        public ATWMenuBtnPlay btnPlay;
        public ACICHudCoins hudCoins;
        public ACICSettings popSettings;
        public SolmerenIconMoreGames moreGames;
        /// <summary>
        /// The store, audio controller and task queue are only set by InitSceneController, and the
        /// handlers use them without null checks.
        /// </summary>
        private ACICStore _store;
        private ISceneAudioController _sfx;
        private WTaskQueue _sceneLoader;
        public void TapPlay()
        {
            _sfx.Play("TAP");
            popInfo.Show();
            SolmerenCookAnalytics.Instance.SendPlayClick();
        }
        public void HidePopInfo()
        {
            _sfx.Play("TAP");
            popInfo.Hide();
        }
        public void TapStore()
        {
            _sfx.Play("TAP");
            _store.Show();
            SolmerenCookAnalytics.Instance.SendPopUp("ShopWin");
        }
        public void SelectLevel(ATWMenuPopInfoLevelItem levelItem)
        {
            _sfx.Play("TAP");
            // The chosen bundle's Idx is copied onto the shared system before the scene change is
            // queued.
            CurSelectedLevel = levelItem.Model;
            Sys.CurLevelIdx = CurSelectedLevel.Idx;
            popInfo.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
            popInfo.transform.DOScale(1, 0.1f).SetDelay(0.1f);
            hudCoins.Hide();
            // The chain waits 0.1 s, hides the popup, logo and play button, and then calls
            // ToGameScene. It is handed to the WTaskQueue on this object rather than started
            // directly.
            WDelegateTask task = new WDelegateTask().Set(() =>
            {
                popInfo.Hide();
                title.HideLogo();
                btnPlay.Hide();
            });
            task.LinkBefore(new WWaitForTask(new WaitForSeconds(0.1f)));
            task.LinkAfter(new WDelegateTask().Set(_ => ToGameScene()));
            _sceneLoader.Add(task);
            // DontDestroyOnLoad keeps this overlay alive through the scene load. It sits at z -2
            // and shrinks linearly from 5x to 1x over 0.7 s.
            WPrefabPool.Ins.Get("OverlayFirstLevel", (item) =>
            {
                DontDestroyOnLoad(item.gameObject);
                item.transform.localScale = Vector3.one * 5;
                item.transform.localPosition = new Vector3(0, 0, -2);
                item.transform.DOScale(1, 0.7f)
                    .SetEase(DG.Tweening.Ease.Linear);
                item.transform.gameObject.SetActive(true);
            }, "Overlay");
            // Analytics gets a 1-based number, so index 0 is sent as level 1.
            SolmerenCookAnalytics.Instance.SendPlayLevel(Sys.CurLevelIdx + 1);
        }
        public void ToGameScene()
        {
            ToScene(ACICConstants.SceneGame);
        }
        public void ToScene(string sceneId)
        {
            // The change waits one frame. The coroutine runs on WEngine.Ins rather than on this
            // component, so destroying the menu does not stop it.
            IEnumerator ChangeSceneNextFrame()
            {
                yield return null;
                ChangeScene(sceneId);
            }
            WEngine.Ins.StartCoroutine(ChangeSceneNextFrame());
        }
        public void InitSceneController(ISceneStarter sceneStarter)
        {
            // Sys must be assigned before gameConfig, popInfo and the coin HUD read from it.
            // popInfo gets this controller so that its pages can reach Sys.
            _sfx = ISceneAudioController.FindAudioController();
            SceneStarter = sceneStarter;
            Sys = sceneStarter.GetController<ACICSystem>();
            gameConfig = Sys.iceCreamConfig;
            popInfo.Init(this, Sys.BundleLevels);
            _store = sceneStarter.GetController<ACICStore>();
            AnimateTitle();
            SetMenuBannerOverlay();
            _sceneLoader = GetComponent<WTaskQueue>();
            // The HUD first shows the current balance and is then subscribed. Assigning
            // OnCoinsChanged with = replaces any handler set earlier.
            hudCoins.UpdateModel(Sys.Coins);
            hudCoins.DecreaseBy(4);
            Sys.OnCoinsChanged = hudCoins.UpdateModel;
            popSettings.Init(SceneStarter, renderCamera);
            title.Init();
            btnPlay.Init();
            btnPlay.Hide();
            moreGames.Init(SceneStarter);
        }
        /// <summary>
        /// The coin HUD goes with the menu, so the system stops telling it.
        /// </summary>
        void OnDestroy()
        {
            if (Sys != null) Sys.OnCoinsChanged = null;
        }
        void ChangeScene(string sceneId)
        {
            SceneStarter.StartScene(sceneId, SceneStarter.sceneTag);
        }
        /// <summary>
        /// The logo is hidden at once and shown after 0.7 s. The play button then appears at 5x
        /// scale, transparent and not interactable, shrinks to 1x in 0.2 s and fades in over 0.3 s.
        /// A further 0.3 s wait comes before EnablePlayButton, so taps during the intro do nothing.
        /// </summary>
        void AnimateTitle()
        {
            title.HideLogo();
            WDelegateTask task = new WDelegateTask().Set(() =>
            {
                title.ShowLogo();
            });
            task.LinkBefore(new WWaitForTask(new WaitForSeconds(0.7f)));
            task.LinkAfter(new WDelegateTask().Set(() =>
            {
                btnPlay.transform.localScale = Vector3.one * 5;
                btnPlay.textLabel.color = new Color(1, 1, 1, 0);
                btnPlay.SetColorAlpha(0);
                btnPlay.btn.interactable = false;
                btnPlay.transform.DOScale(1, 0.2f)
                    .SetEase(DG.Tweening.Ease.Linear);
                btnPlay.FadeIn(0.3f);
                btnPlay.Show();
            }));
            WEngine.Ins.StartCoroutine(WTasks.Ins.NewSeq().
                LinkAfter(task).
                LinkAfter(new WWaitForTask(new WaitForSeconds(0.3f))).
                LinkAfter(new WDelegateTask().Set(_ => EnablePlayButton())).
                AsCoroutine()
            );
        }
        private void EnablePlayButton()
        {
            btnPlay.btn.interactable = true;
        }
        private void PlayOverlayTransition()
        {
            // Puts a pooled overlay under the render camera at z -2 and scale 5. The tween runs
            // from 5 to 5, so the size holds for one second; on completion the item goes back to
            // the pool unless it was destroyed meanwhile.
            WPrefabPool.Ins.Get("OverlayFirstLevel", (item) =>
            {
                item.transform.parent = renderCamera.transform;
                item.transform.localPosition = new Vector3(0, 0, -2);
                item.transform.localScale = Vector3.one * 5;
                item.transform.DOScale(5, 1f)
                    .SetEase(DG.Tweening.Ease.Linear)
                    .onComplete = () =>
                    {
                        if (item != null)
                        {
                            WPrefabPool.Ins.Return("OverlayFirstLevel", item);
                        }
                    };
            }, "Overlay");
        }
        private void SetMenuBannerOverlay()
        {
            // Acts only when a BannerAd2DTest exists and its ParentOverlay is a
            // BannerOverlayController; otherwise the banner is left unchanged.
            if (GameObject.FindObjectOfType<GoogleMobileAds.BannerAd2DTest>() is GoogleMobileAds.BannerAd2DTest ba &&
                ba.ParentOverlay is GoogleMobileAds.BannerOverlayController bc)
            {
                bc.ChangeOverlayType(Google.BannerOverlayType.Menu, false);
            }
        }
    }
}
