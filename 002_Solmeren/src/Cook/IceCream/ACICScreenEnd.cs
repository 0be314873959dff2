using System;
using UnityEngine;
using Solmeren.Cook.Data;

namespace Solmeren.Cook.IceCream
{
    public partial class ACICScreenEnd : MonoBehaviour
    {
        public string pathResource;
        public CanvasGroup cg;

        ISolmerenCookGameController _gc;
        ATWEndingBase _ending;

        /// <summary>
        /// Does nothing but log a warning when this screen is not active.
        /// </summary>
        public void Show(SolmerenCookEndingStatus stat)
        {
            if (!isActiveAndEnabled)
            {
                Debug.LogWarning("'ScreenEnd' inactive or current scene is not 'End'");
                return;
            }
            _ending = _gc.GetEnding(stat);
            _ending.pathRes = pathResource;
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
            cg = GetComponent<CanvasGroup>();
            gameObject.SetActive(false);
            return this;
        }

        /// <summary>
        /// Polls the ending's status each frame: alpha follows its show and hide progress.
        /// </summary>
        void Update()
        {
            if (_ending == null)
            {
                return;
            }
            switch (_ending.Status)
            {
                case ATWEndingBaseStatus.Ready:
                    break;
                case ATWEndingBaseStatus.Showing:
                    SetAlpha(_ending.ShowTime);
                    break;
                case ATWEndingBaseStatus.Show:
                    // Show and Hide persist for several frames, and a new coroutine starts on each
                    // of those frames.
                    StartCoroutine(WaitForEndingTime(_ending.NextShowTime, OnEndingShown));
                    break;
                case ATWEndingBaseStatus.Hiding:
                    SetAlpha(_ending.HideTime);
                    break;
                case ATWEndingBaseStatus.Hide:
                    StartCoroutine(WaitForEndingTime(_ending.NextHideTime, delegate
                    {
                        // After an ending hides, the next one is picked by the stored ice-cream
                        // expression id rather than by the original status.
                        _ending = _gc.GetEnding(UserDataProfile.Instance.IceCream.ExpressionId);
                        _ending.pathRes = pathResource;
                        _ending.transform.SetParent(transform, false);
                    }));
                    break;
            }
        }

        void SetAlpha(float t)
        {
            cg.alpha = t;
        }

        /// <summary>
        /// Does nothing when no ending is set.
        /// </summary>
        void OnEndingShown()
        {
            ATWEndingBase ending = _ending;
            if (ending == null)
            {
                return;
            }
            StartCoroutine(WaitForEndingTime(ending.NextHideTime, delegate
            {
                _ending = _gc.GetEnding(UserDataProfile.Instance.IceCream.ExpressionId);
                _ending.pathRes = pathResource;
                _ending.transform.SetParent(transform, false);
            }));
        }
    }
}
