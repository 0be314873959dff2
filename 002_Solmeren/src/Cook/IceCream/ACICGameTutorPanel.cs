using TMPro;
using UnityEngine;
using Evdenex.Chrono;
using Evdenex.Core;

namespace Solmeren.Cook.IceCream
{
    /// <summary>
    /// Hint text of the tutorial, looked up by its locale id; a text asked with a delay appears once
    /// the delay has passed, so the panel stays active and only its text is hidden.
    /// </summary>
    public class ACICGameTutorPanel : MonoBehaviour
    {
        public TMP_Text txt;
        ObservableTimer _delay;

        public void Init()
        {
            _delay = new ObservableTimer();
            Hide();
        }

        public void ShowText(string textId, float delay)
        {
            txt.SetText(WServices.Get<WLocaleSystem>()?.Get(textId) ?? textId);
            _delay.Duration = delay;
            _delay.Start(() => txt.gameObject.SetActive(true));
        }

        public void Hide()
        {
            _delay.Stop();
            txt.gameObject.SetActive(false);
        }

        void Update()
        {
            _delay?.Update(Time.deltaTime);
        }
    }
}
