/*
 * Shows the localized string for id in the attached text and refreshes it on every language
 * change, then unsubscribes on destroy. InitLocaleText must run before any refresh.
 */
using TMPro;
using UnityEngine;
using Evdenex;
using Evdenex.Core;

namespace Solmeren {
	[RequireComponent(typeof(TMP_Text))]
	public class SolmerenLocaleText : MonoBehaviour {
		public string id;
		TMP_Text _text;
		WLocaleSystem _localeSystem;
		public void InitLocaleText(WLocaleSystem localeSystem) {
			_localeSystem = localeSystem;
			_text = GetComponent<TMP_Text>();
			_localeSystem.OnChangeLang -= OnChangeLang; // prevent double event
			_localeSystem.OnChangeLang += OnChangeLang;
			Refresh();
		}

		/// <summary>
		/// Does nothing if InitLocaleText never ran, since no locale system is held.
		/// </summary>
		public void Dispose() {
			if (_localeSystem == null)
				return;
			_localeSystem.OnChangeLang -= OnChangeLang;
		}

		void OnDestroy() {
			Dispose();
		}

		void OnChangeLang(string lang) {
			Refresh();
		}

		void Refresh() {
			_text.text = _localeSystem.Get(id);
		}
	}
}
