/*
 * Component that writes the string for its chosen Key into a UI Text whenever localization runs.
 */
using BrivoVia.Localization;
using UnityEngine;
using UnityEngine.UI;

namespace BrivoVia.Localization.Tests
{
    public class TestLocalizedMono : LocalizedMonoBehaviour
    {
        public Text Text;
        [LanguageKey] public string Key;

        protected override void Localize()
        {
            Text.text = Localization.Get(Key);
        }
    }
}
