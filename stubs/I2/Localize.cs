/*
 * A plain stand-in of the I2 Localization plug-in's Localize component for this project. It sits
 * beside a UnityEngine.UI.Text and writes the translation of its Term into that Text when it is
 * enabled, when SetTerm is called, and again whenever LocalizationManager's language changes
 * while it is enabled. A term without a translation leaves the Text as it is and logs a warning.
 * It localizes nothing else (no fonts, sprites or other targets) and has no editor support.
 */
using UnityEngine;
using UnityEngine.UI;

namespace I2.Loc
{
    public class Localize : MonoBehaviour
    {
        /// <summary>
        /// The term shown, as set in the scene or by SetTerm.
        /// </summary>
        public string Term;

        public void SetTerm(string term)
        {
            Term = term;
            OnLocalize();
        }

        private void OnEnable()
        {
            LocalizationManager.OnLanguageChanged += OnLocalize;
            OnLocalize();
        }

        private void OnDisable()
        {
            LocalizationManager.OnLanguageChanged -= OnLocalize;
        }

        private void OnLocalize()
        {
            // A component destroyed without being disabled first must not keep listening.
            if (this == null)
            {
                LocalizationManager.OnLanguageChanged -= OnLocalize;
                return;
            }
            if (string.IsNullOrEmpty(Term))
            {
                return;
            }
            Text text = GetComponent<Text>();
            if (text == null)
            {
                return;
            }
            string translation = LocalizationManager.GetTranslation(Term);
            if (translation == null)
            {
                Debug.LogWarning("Localize: no translation for term '" + Term + "' on " + gameObject.name);
                return;
            }
            text.text = translation;
        }
    }
}
