using System;
using UnityEngine;
using UnityEngine.UI;
using Evdenex;
using Evdenex.Core;
using Evdenex.Tween;

namespace Solmeren
{
    /// <summary>
    /// Customizable popup with confirm actions. 
    /// </summary>
    [RequireComponent(typeof(RectTransform))]
    public class SolmerenUIPopConfirm : MonoBehaviour
    {
        /// <summary>
        /// The text component that contains the displayed text message.
        /// </summary>
        public Text txtContent;

        /// <summary>
        /// Confirm button callback when tapped.
        /// </summary>
        public Button btnYes;

        /// <summary>
        /// Decline button callback when tapped.
        /// </summary>
        public Button btnNo;

        /// <summary>
        /// Duration before automatically hide this pop confirm when shown.
        /// </summary>
        public float durationShow;

        /// <summary>
        /// (Localize ScriptableObject) text ID.
        /// </summary>
        public string locTextId;

        /// <summary>
        /// Value will be used as the clip name the scene audio plays.
        /// </summary>
        public string sfxYes;
        public string sfxNo;

        private RectTransform _rt;
        private RectTransform _rtParent;
        // saves the initial position
        private Vector2 _posInit;
        private ISceneAudioController _sfx;
        private WLocaleSystem _locale;
        // the time left of the current showing
        private float _timeLeft;

        public void Show(bool flag, Action onDone = null)
        {
            // Activated first so the slide tween can run even when hiding an already hidden popup.
            gameObject.SetActive(true);
            // Each showing counts down the full durationShow again.
            if (flag) _timeLeft = durationShow;
            _sfx = ISceneAudioController.FindAudioController();
            _locale = WServices.Get<WLocaleSystem>();
            // The resting position is captured only on the first Show, so it is the layout
            // position from before any slide.
            if (_rt == null)
            {
                _rt = this.As<RectTransform>();
                _rtParent = transform.parent.As<RectTransform>();
                _posInit = _rt.position;
            }

            // The hidden spot is a fixed world y of -1440 below the resting x, regardless of
            // screen size.
            var posHidden = new Vector2(_posInit.x, -1920 * 0.75f);
            // Snapping to the start before tweening keeps a repeated call from sliding from a
            // half-finished position.
            _rt.position = flag ? posHidden : _posInit;

            this.Tween(flag ? posHidden : _posInit, flag ? _posInit : posHidden, new Timing(.25f, 0f),
                pos =>
                {
                    _rt.position = pos;
                },
                () =>
                {
                    // Deactivation waits until the slide out completes so the exit animation stays
                    // visible.
                    if (!flag)
                    {
                        gameObject.SetActive(false);
                    }
                    onDone?.Invoke();
                });

            if (_locale != null && !string.IsNullOrEmpty(locTextId)
				&& txtContent != null)
            {
                txtContent.text = $"{_locale.Get(locTextId)}";
            }
        }

        public SolmerenUIPopConfirm Reset()
        {
            gameObject.SetActive(false);
            return this;
        }

        /// <summary>
        /// Sets the "yes" button callback and will hide this pop confirm.
        /// </summary>
        /// <param name="onTap"></param>
        /// <returns></returns>
        public SolmerenUIPopConfirm Yes(Action onTap)
        {
            // The callback runs before hiding, so the popup is still active while it executes.
            btnYes.OnTap(() =>
            {
                onTap?.Invoke();
                _sfx?.Play(sfxYes);
                Show(false);
            });

            return this;
        }

        /// <summary>
        /// Sets the "no" button callback and will hide this pop confirm.
        /// </summary>
        /// <param name="onTap"></param>
        /// <returns></returns>
        public SolmerenUIPopConfirm No(Action onTap)
        {
            btnNo.OnTap(() =>
            {
                onTap?.Invoke();
                _sfx?.Play(sfxNo);
                Show(false);
            });

            return this;
        }

        /// <summary>
        /// Required to initialize at least once.
        /// </summary>
        /// <param name="sceneStarter"></param>
        public void Init(ISceneStarter sceneStarter)
        {
            // durationShow is the time of each showing; Show starts its countdown, which UpdatePopUp
            // runs.
            durationShow = sceneStarter.GetCurrentLevelSettings().durationPopUpConfirm;
            if (sceneStarter.GetCurrentLevelSettings().isCustomPopUpConfirm)
            {
                txtContent.fontSize = sceneStarter.GetCurrentLevelSettings().fontSizePopUpConfirm;
                txtContent.color = Color.black;
            }
            else
            {
                txtContent.color = Color.white;
            }
        }

        public void UpdatePopUp(float dt)
        {
            if (gameObject.activeInHierarchy)
            {
                // The countdown only advances while the popup is active, so hidden time is not
                // counted.
                _timeLeft -= dt;

                // Show(false) is called once, on the frame the time runs out.
                if (_timeLeft <= 0f && _timeLeft + dt > 0f)
                {
                    Show(false);
                }
            }
        }
        
    }
}
