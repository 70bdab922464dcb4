/*
 * Settings read from the LocalizationConfiguration XML: where language files live, the default
 * language, and, for missing languages and missing keys, whether to use a replacement message
 * instead of throwing.
 */
using System.Xml.Serialization;

namespace BrivoVia.Localization
{
    public class MissingKeyConfiguration
    {
        public MissingKeyConfiguration()
        {
        }

        [XmlAttribute] public bool UseMessage { get; set; }
        public string Message { get; set; }
    }

    public class LocalizationConfig
    {
        public LocalizationConfig()
        {
        }

        public MissingKeyConfiguration MissingLanguage { get; set; }
        public MissingKeyConfiguration MissingResourceKey { get; set; }

        public bool UseUnityResource { get; set; }
        public string ResourcePath { get; set; }

        public string DefaultLanguage { get; set; }
    }
}
