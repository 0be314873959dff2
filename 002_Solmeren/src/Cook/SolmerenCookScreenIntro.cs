using System;
using UnityEngine;
using Evdenex.Chrono;

namespace Solmeren.Cook
{
    /// <summary>
    /// The level's opening screen: shown for its duration, then onDone runs.
    /// </summary>
    public class SolmerenCookScreenIntro : MonoBehaviour
    {
        public float duration = 1f;

        public void Show(Action onDone)
        {
            gameObject.SetActive(true);
            ObservableTimer.Schedule(duration, onDone);
        }

        public void SetActive(bool flag)
        {
            gameObject.SetActive(flag);
        }
    }
}
