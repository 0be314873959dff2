/*
 * Shows a level's objective panel. Init fills the level number, title, subtitle, serve icon and
 * the trash and angry markers from the level model. It then waits for a tap on the background or
 * durationShow seconds, whichever comes first. That first event slides the panel in with an
 * overshoot, holds it 0.35 seconds, slides it down out of view and calls OnDone. Waits run on one
 * ObservableTimer advanced in Update, so the object must stay active.
 */
using System;
using Evdenex.Chrono;
using Evdenex.Core;
using Evdenex;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace Solmeren.Cook.IceCream
{
    public partial class ATWIceCreamObjective : MonoBehaviour
    {
        Action _onDone;
        /// <summary>
        /// OnDone is read when the hold ends, so a value set right after Init, as the controller
        /// does, still takes effect.
        /// </summary>
        public Action OnDone
        {
            get => _onDone;
            set => _onDone = value;
        }

        public Image bg;
        public float durationShow;
        public RectTransform panel;

        public TMP_Text txtLevel;
        public TMP_Text txtObjectiveTitle;
        public TMP_Text txtObjectiveSubtitle;

        public Rect PanelRect => panel.rect;

        ACICGameController _gc;

        ObservableTimer _delay;

        public Image imgServe;
        public System.Collections.Generic.List<ServeIcon> serveIcons;

        public Image imgTrash;
        public Image imgAngry;

        ISceneAudioController _sfx;

        public void Init(ACICGameController gc, ACIceCreamLevelModel levelModel)
        {
            // The trash marker is moved to a random x between 0 and its own width; y is kept.
            var trashX = UnityEngine.Random.Range(0f, imgTrash.rectTransform.rect.width);
            imgTrash.rectTransform.anchoredPosition = new Vector2(trashX, imgTrash.rectTransform.anchoredPosition.y);
            _gc = gc;
            ACICSystem sys = WEngine.Ins.GetManager<ACICSystem>();
            // CurLevelIdx is 0-based, so index 0 shows "1".
            txtLevel.text = (sys.CurLevelIdx + 1).ToString();
            txtObjectiveTitle.text = levelModel.ObjectiveTitle;
            txtObjectiveSubtitle.text = levelModel.ObjectiveSubTitle;
            _sfx = ISceneAudioController.FindAudioController();
            // The serve sprite is looked up by the enum value's name.
            imgServe.sprite = ACICConstants.ItemSprite(levelModel.serveType.ToString());
            // The trash marker shows only when cantTrash is true, and the angry marker only when
            // cantAngry is true.
            imgTrash.gameObject.SetActive(levelModel.cantTrash);
            imgAngry.gameObject.SetActive(levelModel.cantAngry);
            var started = false;
            Action onDone = delegate
            {
                if (started) return;
                started = true;
                Show(delegate
                {
                    Hide(OnDone);
                });
            };
            bg.raycastTarget = true;
            // The tap listener destroys itself on the first tap so a second tap cannot start the
            // slide again; the delay timer still runs, but onDone starts the slide only once.
            bg.GetComponent<ButtonTapListener>().OnTap = delegate
            {
                try
                {
                    UnityEngine.Object.Destroy(bg.GetComponent<ButtonTapListener>());
                }
                catch (System.Exception ex)
                {
                    // A failed destroy is only logged; onDone still runs.
                    Debug.Log("Exception: " + ex.Message + "\n" + ex.TargetSite);
                }
                onDone();
            };
            // With no tap, the slide starts after durationShow seconds.
            Delay(durationShow, onDone);
        }

        void Show(Action onDone)
        {
            var pos = panel.anchoredPosition;
            Action onShown = delegate
            {
                Delay(0.35f, onDone);
            };
            bg.gameObject.SetActive(true);
            // Example with the panel at y 0 and height 200: it starts at y -400 with alpha 0 and
            // bends toward the control point at +20. It arrives at 0 from slightly above, with
            // alpha 0.73.
            Move(pos + new Vector2(0f, -HiddenOffset()), pos + new Vector2(0f, OvershootOffset()), pos, 0f, 0.73f, onShown);
        }

        void Hide(Action onDone = null)
        {
            var pos = panel.anchoredPosition;
            var height = PanelRect.height;
            // With the control point equal to the target, the curve becomes an ease-out. With
            // height 200 it drops 400 while alpha fades from 0.73 to 0.
            Move(pos, pos + new Vector2(0f, height * -2f), pos + new Vector2(0f, height * -2f), 0.73f, 0f, delegate
            {
                // OnDone runs before the background is hidden.
                onDone?.Invoke();
                bg.gameObject.SetActive(false);
            });
        }

        void Move(Vector2 fromPos, Vector2 controlPos, Vector2 toPos, float fromAlpha, float toAlpha, Action onDone = null)
        {
            // The background takes toAlpha at once, and the first tween update sets it back near
            // fromAlpha.
            bg.color = BgColor.SetAlpha(toAlpha);
            // Quadratic Bezier through the control point, over 0.35 seconds.
            LeanTween.value(gameObject, t =>
            {
                panel.anchoredPosition = Vector2.Lerp(Vector2.Lerp(fromPos, controlPos, t), Vector2.Lerp(controlPos, toPos, t), t);
                bg.color = BgColor.SetAlpha(Mathf.Lerp(fromAlpha, toAlpha, t));
            }, 0f, 1f, 0.35f).setOnComplete(delegate
            {
                onDone?.Invoke();
            });
        }

        void Delay(float duration, Action onDone)
        {
            // The timer is made on first use and reused; each call sets a new duration and
            // callback on it.
            _delay ??= new ObservableTimer();
            _delay.Duration = duration;
            _delay.Start(onDone);
        }

        void Update()
        {
            // Uses scaled delta time, so a zero time scale stops the waits.
            _delay?.Update(Time.deltaTime);
        }

        Color BgColor => bg.color;

        /// <summary>
        /// The panel starts two of its heights below and overshoots by a tenth of one.
        /// </summary>
        float HiddenOffset() => PanelRect.height * 2f;

        float OvershootOffset() => PanelRect.height * 0.1f;
    }
}
