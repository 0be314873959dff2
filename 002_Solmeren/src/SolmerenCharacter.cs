/*
 * Drives a character built from an Animator and the parts found under a child named Holder.
 * InitCharacter must run before anything else, because it creates the observable, the parts list
 * and the single delay timer that the other methods use. The move methods capture the current
 * local position, build a tween toward the target, and start that tween from a handler on the
 * timer's done event. That event fires after the delay, or at once when the delay is not positive.
 * Every public action returns this so calls can be chained.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Evdenex.Chrono;
using Evdenex.Generic;
using Evdenex.Tween;

namespace Solmeren {
    public class SolmerenCharacter : MonoBehaviour {
        /// <summary>
        /// Backing instance for IsMoving; both refer to the same object, and both are null until
        /// InitCharacter runs.
        /// </summary>
        private WObservable<bool> _isMoving;

        public WObservable<bool> IsMoving { get; private set; }
        public Animator animator;


        /// <summary>
        /// Filled by InitCharacter; ResetScale walks this list.
        /// </summary>
        private List<ICharacterPart> _parts;

        /// <summary>
        /// One timer shared by MoveX, Move and Delay. Each of them restarts it with Stop,
        /// SetDuration and StartTimer.
        /// </summary>
        private ObservableTimer _timerDelay;

        /// <summary>
        /// Sets the root and every registered part back to unit scale.
        /// </summary>
        public SolmerenCharacter ResetScale() {
            transform.localScale = Vector3.one;

            for (var i = 0; i < _parts.Count; i++) {
                _parts[i].transform.localScale = Vector3.one;
            }

            return this;
        }

        public SolmerenCharacter ResetPos() {
            transform.localPosition = Vector3.zero;

            return this;
        }

        public SolmerenCharacter MoveX(float x, float duration, float delay, Action onDone = null) {
            // The start is captured at call time, not when the delay ends.
            var p = transform.localPosition;
            // Only x is animated; y and z stay at their starting values. The tween runs 0.3 s
            // shorter than the given duration, so 1 s becomes 0.7 s. LerpUnclamped lets the InBack
            // easing carry the position back past the start before it moves forward.
            var t = WTween.Run(v => transform.localPosition = new Vector3(Mathf.LerpUnclamped(p.x, x, v), p.y, p.z)).SetEasing(Easing.InBack).Duration(duration - 0.3f).OnEnd(
                () => {
                    if (onDone != null) {
                        onDone();
                    }
                });

            _timerDelay.OnDone.Add(evt => {
                t.Start(this);
            }, 1f);

            // A positive delay restarts the timer. Zero or a negative delay emits the done event
            // at once, so the tween starts now.
            if (delay > 0f) {
                _timerDelay.Stop();
                _timerDelay.SetDuration(delay);
                _timerDelay.StartTimer();
            } else {
                _timerDelay.OnDone.Emit();
            }

            return this;
        }

        /// <summary>
        /// toPos must be a RectTransform, or the cast throws. Its anchoredPosition becomes the
        /// target local position.
        /// </summary>
        public SolmerenCharacter Move(Transform toPos, float duration, float delay, Action onDone = null) {
            Move(((RectTransform)toPos).anchoredPosition, duration, delay, onDone);

            return this;
        }

        public SolmerenCharacter Move(Transform toPos, float duration, Action onDone = null) {
            Move(toPos, duration, 0f, onDone);

            return this;
        }

        public SolmerenCharacter Move(Vector2 toPos, float duration, float delay, Action onDone = null) {
            var p = transform.localPosition;
            // toPos widens to a Vector3 with z = 0, so z is animated to 0.
            var t = WTween.Run(v => transform.localPosition = Vector3.LerpUnclamped(p, toPos, v)).SetEasing(Easing.InBack).
                    Duration(duration - 0.3f).OnEnd(() => {
                if (onDone != null) {
                    onDone();
                }
            });

            _timerDelay.OnDone.Add(evt => {
                t.Start(this);
            }, 1f);

            if (delay > 0f) {
                _timerDelay.Stop();
                _timerDelay.SetDuration(delay);
                _timerDelay.StartTimer();
            } else {
                _timerDelay.OnDone.Emit();
            }

            return this;
        }

        public SolmerenCharacter Move(Vector2 toPos, float duration, Action onDone = null) {
            Move(toPos, duration, 0f, onDone);
            return this;
        }

        /// <summary>
        /// Clears the six named bools and then sets id, so among them only id ends up true.
        /// </summary>
        public SolmerenCharacter PlayAnim(string id) {
            DisableAnim("Blink");
            DisableAnim("Idle");
            DisableAnim("Hit");
            DisableAnim("Yeah");
            DisableAnim("Fall");
            DisableAnim("Walk");

            EnableAnim(id);

            return this;
        }

        /// <summary>
        /// flag defaults to true, which is what EnableAnim relies on.
        /// </summary>
        public SolmerenCharacter SetAnimBool(string id, bool flag = true) {
            animator.SetBool(id, flag);

            return this;
        }

        public SolmerenCharacter EnableAnim(string id) {
            SetAnimBool(id);

            return this;
        }

        public SolmerenCharacter DisableAnim(string id) {
            SetAnimBool(id, false);

            return this;
        }

        /// <summary>
        /// onDone is added to the done event only when given. A duration that is not positive fires
        /// the event immediately.
        /// </summary>
        public SolmerenCharacter Delay(float duration, Action onDone = null) {
            if (onDone != null) {
                _timerDelay.OnDone.Add(_ => {
                    onDone();
                }, 1);
            }

            if (duration > 0f) {
                _timerDelay.Stop();
                _timerDelay.SetDuration(duration);
                _timerDelay.StartTimer();
            } else {
                _timerDelay.OnDone.Emit();
            }

            return this;
        }

        public SolmerenCharacter ResetDelay() {
            _timerDelay.Stop();

            return this;
        }

        /// <summary>
        /// Clears the walking bools and stops the shared timer; the position is left as it is.
        /// </summary>
        public SolmerenCharacter ResetMove() {
            DisableAnim("Walk");
            DisableAnim("MoveBlink");

            ResetDelay();

            return this;
        }

        public void InitCharacter() {
            _isMoving = new WObservable<bool>(null, false);
            IsMoving = _isMoving;

            // Falls back to an Animator on the same GameObject when none is assigned.
            if (animator == null) {
                animator = gameObject.GetComponent<Animator>();
            }

            _timerDelay = new ObservableTimer(0l, 0l);

            // A child named Holder must exist. GetComponentsInChildren also returns the Holder's
            // own transform, so a part placed on Holder itself is picked up too.
            var holder = transform.Find("Holder");
            var holderChildren = holder.GetComponentsInChildren<Transform>();

            _parts = new List<ICharacterPart>();

            for (int i=0;i<holderChildren.Length; i++) {
                var p = holderChildren[i].GetComponent<SolmerenCharacterPart>();

                if (p != null) {
                    // Each part is initialised with this character before it is stored.
                    p.InitCharacterPart(this);

                    _parts.Add(p);
                }
            }

            // The character starts idle, with both walking bools cleared.
            DisableAnim("Walk");
            DisableAnim("MoveBlink");

            EnableAnim("Idle");
        }

        public void UpdateCharacter(float dt) {
        }
    }
}
