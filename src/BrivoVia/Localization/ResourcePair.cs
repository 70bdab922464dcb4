/*
 * Key/value text resource for XmlSerializer, which needs the empty constructor; Key becomes an
 * attribute and Value the element text.
 */
using System.Xml.Serialization;

namespace BrivoVia.Localization {
    public class ResourcePair {
        public ResourcePair() { }
        public ResourcePair(string key, string value) {
            Key = key;
            Value = value;
        }

        [XmlAttribute]
        public string Key { get; set; }

        [XmlText]
        public string Value { get; set; }
    }
}
