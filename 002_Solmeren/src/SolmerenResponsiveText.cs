using TMPro;
using UnityEngine;
using Evdenex;

namespace Solmeren
{
    /// <summary>
    /// Creates an additive (or decreasing, for some value deltas) text-based number format.
    /// Visually, it changes from one to another number continuously.
    /// </summary>
    [RequireComponent(typeof(TMP_Text))]
    public class SolmerenResponsiveText : MonoBehaviour
    {
        private TMP_Text _text;

        public TMP_Text Text
        {
            get { return _text; }
            private set { _text = value; }
        }

        /// <summary>
        /// Duration per one (1) unit number change.
        /// </summary>
        public float duration;

        /// <summary>
        /// Delay before changing.
        /// </summary>
        public float delay;

        private SolmerenResponsiveNumber _controller;

        public void Set(int newValue)
        {
            // Assigning Value lets the controller animate the label towards it at the per-unit
            // duration, e.g. duration 0.05 over a change of 20 takes about one second.
            _controller.Value = newValue;
        }

        public void Add(int deltaValue)
        {
            _controller.Value += deltaValue;
        }

        /// <summary>
        /// Sets a value without any number-changing transition.
        /// </summary>
        /// <param name="newValue"></param>
        public void ForceSet(int newValue)
        {
            _controller.Set(newValue);
            // Writing the text directly shows the final number at once, skipping the counting
            // transition.
            _text.text = newValue.ToString();
        }

        /// <summary>
        /// Must be called before Set, Add or Update; until then _controller is null and those calls
        /// throw.
        /// </summary>
        public void Init(int value)
        {
            _text = GetComponent<TMP_Text>();
            WValidate.IsNotNull(_text);

            Text = _text;

            // duration and delay are read once here, so later inspector changes need another Init.
            _controller = new SolmerenResponsiveNumber(duration, delay,
                v =>
                {
                    _text.text = v.ToString();
                });

            ForceSet(value);
        }

        // Update is called once per frame
        private void Update()
        {
            _controller.Update(Time.deltaTime);
        }
    }
}
