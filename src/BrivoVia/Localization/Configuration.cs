/*
 * Deserializes a text asset loaded from Resources at the given path into type T with
 * XmlSerializer.
 */
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace BrivoVia.Localization
{
    public static class Configuration
    {
        public static T Read<T>(string path)
        {
            var content = UnityEngine.Resources.Load<UnityEngine.TextAsset>(path).text;
            var deserializer = new XmlSerializer(typeof(T));
            using (var stringReader = new StringReader(content))
            using (var reader = new XmlTextReader(stringReader))
            {
                // A null resolver stops external entities and DTDs from being fetched while
                // parsing.
                reader.XmlResolver = null;
                return (T) deserializer.Deserialize(reader);
            }
        }
    }
}
