/*
 * A modal notice panel that slides and fades in with an OK button or Yes/No buttons, or shows a
 * short alert that hides itself. Each Show stores the callbacks, sets the text and buttons, then
 * tweens the canvas alpha up while the box slides down 500 units to its base height. Hide reverses
 * this, restores the base height, hides the buttons and then runs the stored callback.
 * InitSceneController must run before the locale variants are used; without it, sounds are simply
 * skipped.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Evdenex;
using Evdenex.Tween;
using Evdenex.Core;

namespace Solmeren.Cook
{
    public class SolmerenCookNotif : MonoBehaviour, ISceneController
    {
        public CanvasGroup cg;
        public RectTransform box;
        public TMP_Text txt;
        public Button btnYes;
        public Button btnNo;
        public Button btnOk;
        public string sfxShow;
        public string sfxYes;
        public string sfxNo;
        public string sfxOk;
        
        /// <summary>
        /// Set only in InitSceneController; ShowYesNoLocale and AlertLocale read it with no null
        /// check.
        /// </summary>
        private WLocaleSystem _locale;
        private System.Action _onYes;
        private System.Action _onNo;
        private System.Action _onOk;
        /// <summary>
        /// Base y of the box, captured at each Show and restored when a Hide ends.
        /// </summary>
        private float _initY;
        private ISceneAudioController _sfx;

        public void Yes ()
        {
            // Null until InitSceneController runs, in which case the button acts silently.
            if (_sfx != null)
            { _sfx.Play(sfxYes); }

            Hide(0.15f, 0, _onYes);
        }
        
        public void No ()
        {
            if (_sfx != null)
            { _sfx.Play(sfxNo); }

            // The fade-out takes 0.15 s, and the stored callback runs only after it ends.
            Hide(0.15f, 0, _onNo);
        }

        public void Ok ()
        {
            if (_sfx != null)
            { _sfx.Play(sfxOk); }

            Hide(0.15f, 0, _onOk);
        }

        public SolmerenCookNotif ShowOk (string txt, System.Action onOk = null)
        {
            _onOk = onOk;
            
            // SetOk clears the buttons first, so any Yes/No buttons from an earlier dialog
            // disappear.
            SetContent(txt); 
            
            SetOk(true);

            Show(0.25f);

            return this;
        }

        public SolmerenCookNotif ShowYesNo (string txt, System.Action onYes, System.Action onNo = null)
        {
            _onYes = onYes;
            _onNo = onNo;

            SetContent(txt);
            
            SetYesNo(true);

            Show(0.25f);

            return this;
        }

        public SolmerenCookNotif ShowYesNoLocale (string txtId, System.Action onYes, System.Action onNo = null)
        {
            _onYes = onYes;
            _onNo = onNo;
            
            // The text id is resolved through the locale system at call time.
            SetContent(_locale.Get(txtId));
            
            SetYesNo(true);

            Show(0.25f);

            return this;
        }

        public SolmerenCookNotif SetContent (string text)
        {
            txt.text = text;
            
            return this;
        }

        public void ForceHide ()
        {
            StopAllCoroutines();
            // Alpha drops to 0 at once with no tween or slide, and no callback runs.
            cg.alpha = 0;
        }

        public void Alert (string text, float duration = 0.5f, float hideDelay = 1f)
        {
            // An alert cancels whatever is running, so a second alert starts again from
            // transparent.
            ForceHide();
            
            SetContent(text);
            // With the defaults, the panel fades in over 0.5 s, waits 1 s, then fades out over 0.5
            // s. No buttons are set, and Hide gets no callback.
            Show(duration, 0, () =>
            {
                Hide(duration, hideDelay);
            });
        }

        public void AlertLocale (string localeId, float duration = 0.5f, float hideDelay = 1f)
        {
            Alert(_locale.Get(localeId), duration, hideDelay);
        }
        
        public void Hide (float duration, float delay = 0, System.Action onDone = null)
        {
            // The fade starts from the current alpha, so a hide begun mid-show does not jump to
            // full opacity first.
            WTween.Alpha(cg, cg.alpha, 0, duration)
                .SetDelay(delay)
                .OnUpdate((t) =>
                {
                    // Box y is _initY + 500 * t, so at t = 0.5 it sits 250 units above its base as
                    // it rises away.
                    box.anchoredPosition = new Vector2(0, _initY + 500 * t);
                })
                .OnEnd(() =>
                {
                    // Hidden, the box goes back to the base y for the next Show.
                    box.anchoredPosition = new Vector2(0, _initY);
                    // The buttons are hidden only after the fade, so they stay visible while the
                    // panel fades out.
                    HideAllButtons();
                    onDone?.Invoke();
                })
                .Start(this);
        }

        public void InitSceneController (ISceneStarter sceneStarter)
        {
            _sfx = sceneStarter.GetSceneController<ISceneAudioController>();
            _locale = sceneStarter.GetController<WLocaleSystem>();
        }

        private void Update ()
        {
            // Escape acts only while the panel is at least partly visible and some button is
            // shown.
            if (cg.alpha > 0 && Input.GetKeyDown(KeyCode.Escape))
            {
                if (btnOk.gameObject.activeSelf || btnYes.gameObject.activeSelf || btnNo.gameObject.activeSelf)
                { Ok();}
            }
        }

        private void Show (float duration, float delay = 0, System.Action onDone = null)
        {
            cg.gameObject.SetActive(true);

            // The base is read before the tween moves the box, which then starts 500 units above
            // it at t = 0 and lands on it at t = 1.
            _initY = box.anchoredPosition.y;
            
            if (_sfx != null)
            { _sfx.Play(sfxShow); }
            
            WTween.Alpha(cg, cg.alpha, 1, duration)
                .SetDelay(delay)
                .OnUpdate((t) =>
                {
                    box.anchoredPosition = new Vector2(0, _initY + 500 * (1 - t));
                })
                .OnEnd(() =>
                {
                    onDone?.Invoke();
                })
                .Start(this);
        }

        private void SetOk (bool flag)
        {
            HideAllButtons();
            
            btnOk.gameObject.SetActive(flag);
        }

        private void SetYesNo (bool flag)
        {
            HideAllButtons();
            
            btnYes.gameObject.SetActive(flag);
            btnNo.gameObject.SetActive(flag);
            
            // Clearing the OK callback stops a later Ok, such as one from Escape, from rerunning
            // an earlier dialog's action.
            _onOk = null;
        }

        private void HideAllButtons ()
        {
            btnOk.gameObject.SetActive(false);
            btnYes.gameObject.SetActive(false);
            btnNo.gameObject.SetActive(false);
        }
    }
}
