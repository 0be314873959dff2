/*
 * Shows the end-of-level screen. Init stores the controller and hides the screen. Show picks the
 * clear or fail ending by stat.IsWin, parents it here and, one frame later, activates and
 * initialises it. Update then copies the ending's Status onto the canvas group's alpha. When the
 * ending reports Hide, a coroutine waits NextHideTime and puts the ending for the same status back
 * under this screen.
 */
using System;
using System.Collections;
using UnityEngine;

namespace Solmeren.Cook.IceCream
{
    public partial class ACICScreenEnd : MonoBehaviour
    {
        public string pathResource;
        public CanvasGroup cg;
        public ATWEndingBase endingClear;
        public ATWEndingBase endingFail;

        ISolmerenCookGameController _gc;
        ATWEndingBase _ending;
        /// <summary>
        /// Kept so the ending picked again after a hide uses the same win or fail result.
        /// </summary>
        SolmerenCookEndingStatus _stat;

        /// <summary>
        /// Does nothing but log a warning when this screen cannot be active (a parent is hidden).
        /// </summary>
        public void Show(SolmerenCookEndingStatus stat)
        {
            gameObject.SetActive(true);
            if (!isActiveAndEnabled)
            {
                Debug.LogWarning("'ScreenEnd' inactive or current scene is not 'End'");
                return;
            }
            _stat = stat;
            _ending = GetEnding(stat);
            // pathRes is set before the ending's Init, which runs a frame later in OnViewReady.
            _ending.pathRes = pathResource;
            // Passing false keeps the ending's local position and scale instead of its world
            // placement.
            _ending.transform.SetParent(transform, false);
            Action onViewReady = delegate
            {
                OnViewReady(stat);
            };
            StartCoroutine(WaitForViewReadyInline(onViewReady));
        }

        public ACICScreenEnd Init(ISolmerenCookGameController gc)
        {
            _gc = gc;
            // The inspector value of cg is replaced by the CanvasGroup on this object.
            cg = GetComponent<CanvasGroup>();
            gameObject.SetActive(false);
            return this;
        }

        void Update()
        {
            if (_ending == null)
            {
                return;
            }
            // Ready leaves alpha unchanged; Showing and Hiding write ShowTime and HideTime
            // straight to alpha as the fade value.
            switch (_ending.Status)
            {
                case ATWEndingBaseStatus.Ready:
                    break;
                case ATWEndingBaseStatus.Showing:
                    SetAlpha(_ending.ShowTime);
                    break;
                case ATWEndingBaseStatus.Show:
                    SetAlpha(1f);
                    break;
                case ATWEndingBaseStatus.Hiding:
                    SetAlpha(_ending.HideTime);
                    break;
                case ATWEndingBaseStatus.Hide:
                    // Hide persists for several frames: one coroutine starts, and polling waits
                    // for the ending it picks.
                    StartCoroutine(WaitForEndingTime(_ending.NextHideTime, delegate
                    {
                        // After an ending hides, the next one is picked again by the status.
                        _ending = GetEnding(_stat);
                        _ending.pathRes = pathResource;
                        _ending.transform.SetParent(transform, false);
                    }));
                    _ending = null;
                    break;
            }
        }

        void SetAlpha(float t)
        {
            cg.alpha = t;
        }

        ATWEndingBase GetEnding(SolmerenCookEndingStatus stat)
        {
            return stat.IsWin ? endingClear : endingFail;
        }

        /// <summary>
        /// Waits one frame so the ending is in place under this screen before it starts.
        /// </summary>
        IEnumerator WaitForViewReadyInline(Action onViewReady)
        {
            yield return null;
            onViewReady();
        }

        void OnViewReady(SolmerenCookEndingStatus stat)
        {
            // The ending is activated before its Init so it starts in an active state.
            _ending.gameObject.SetActive(true);
            _ending.Init(_gc, stat);
        }

        IEnumerator WaitForEndingTime(float time, Action onDone)
        {
            // WaitForSeconds uses scaled time, and the wait stops if this object is deactivated.
            yield return new WaitForSeconds(time);
            onDone();
        }

        /// <summary>
        /// Schedules the same re-pick as the Hide case in Update but leaves _ending set; it does
        /// nothing when no ending is current.
        /// </summary>
        void OnEndingShown()
        {
            if (_ending == null)
            {
                return;
            }
            StartCoroutine(WaitForEndingTime(_ending.NextHideTime, delegate
            {
                _ending = GetEnding(_stat);
                _ending.pathRes = pathResource;
                _ending.transform.SetParent(transform, false);
            }));
        }
    }
}
