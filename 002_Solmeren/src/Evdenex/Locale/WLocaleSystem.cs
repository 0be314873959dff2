using System;
using System.Collections.Generic;
using UnityEngine;

namespace Evdenex.Core
{
    /// <summary>
    /// Texts of the current language, read from the Resources file resourcePath/lang (a JSON list
    /// of id and text pairs).
    /// </summary>
    public class WLocaleSystem : MonoBehaviour, ISystem
    {
        [Serializable]
        public class TextModel
        {
            public string id;
            public string text;
        }

        [Serializable]
        public class LocaleModel
        {
            public List<TextModel> texts;
        }

        public string resourcePath = "Locale";
        public string defaultLang = "en";

        readonly Dictionary<string, string> _texts = new Dictionary<string, string>();

        public string Lang { get; private set; }

        public event Action<string> OnChangeLang;

        public void SetLang(string lang)
        {
            Lang = lang;
            _texts.Clear();
            var file = Resources.Load<TextAsset>($"{resourcePath}/{lang}");
            if (file != null)
                JsonUtility.FromJson<LocaleModel>(file.text).texts.ForEach(t => _texts[t.id] = t.text);
            OnChangeLang?.Invoke(lang);
        }

        /// <summary>
        /// The text for id in the current language, or the id itself when there is none.
        /// </summary>
        public string Get(string id)
        {
            return id != null && _texts.TryGetValue(id, out var text) ? text : id;
        }

        public void InitSystem()
        {
            SetLang(defaultLang);
        }

        public void StartSystem(WEngine gameEngine) { }

        public void UpdateSystem(float dt) { }
    }
}
