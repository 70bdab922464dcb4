/*
 * Holds one language's strings keyed by name in a shape XmlSerializer can read. The dictionary
 * itself is skipped by the serializer and is filled through the Strings array of key-value pairs.
 * MissingLanguage stands in when a requested language is absent and answers every key with one
 * text.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace BrivoVia.Localization
{
    public class LanguageResource
    {
        public LanguageResource()
        {
        }

        public LanguageResource(string language, Dictionary<string, string> strings)
        {
            Language = language;
            StringsDictionary = strings;
        }

        [XmlAttribute] public string Language { get; set; }
        [XmlAttribute] public string LanguageEnum { get; set; }
        [XmlAttribute] public string LanguageName { get; set; }

        [XmlIgnore] public Dictionary<string, string> StringsDictionary { get; set; }

        /// <summary>
        /// The getter builds a new array from the dictionary on each call, or returns null when no
        /// dictionary is set. The setter rebuilds the dictionary, so duplicate keys in the input
        /// throw.
        /// </summary>
        public ResourcePair[] Strings
        {
            get
            {
                if (StringsDictionary != null)
                {
                    var tmpStrings = new ResourcePair[StringsDictionary.Count];
                    int i = 0;
                    foreach (var resource in StringsDictionary.Select(x => new ResourcePair(x.Key, x.Value)))
                    {
                        tmpStrings[i++] = resource;
                    }

                    return tmpStrings;
                }

                return null;
            }
            set { StringsDictionary = value.ToDictionary(x => x.Key, y => y.Value); }
        }

        public virtual string Get(string key)
        {
            // An unknown key gives null, so the caller decides the fallback.
            if (StringsDictionary.ContainsKey(key))
            {
                return StringsDictionary[key];
            }
            return null;
        }
    }

    class MissingLanguage : LanguageResource
    {
        private readonly string replacementText;

        public MissingLanguage(string replacementText)
        {
            Language = "Missing";
            this.replacementText = replacementText;
        }

        /// <summary>
        /// Gives the same replacement text whatever key is asked for.
        /// </summary>
        public override string Get(string key)
        {
            return replacementText;
        }
    }
}
