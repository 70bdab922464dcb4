/*
 * Language provider that loads every text asset under one Resources folder, deserializes each one
 * as a LanguageResource, and returns them keyed by their Language attribute.
 */
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using System.Xml;
using System.Collections.Generic;
using System.Xml.Schema;
using UnityEngine;

namespace BrivoVia.Localization
{
    public class XmlLocalizationResourceFromResources : ILocaliationResource
    {
        readonly string directoryPath;
        /// <summary>
        /// Created once and reused for every file.
        /// </summary>
        private XmlSerializer xmlDeserializer;

        public XmlLocalizationResourceFromResources(string directoryPath)
        {
            this.directoryPath = directoryPath;
            xmlDeserializer = new XmlSerializer(typeof(LanguageResource));
        }

        public Dictionary<string, LanguageResource> GetLanguageResources()
        {
            var contents = Resources.LoadAll<TextAsset>(directoryPath)
                                    .Select(asset => asset.text);

            // Two files that declare the same Language make ToDictionary throw, which fails the
            // whole load.
            var languages = contents
                .Select(GetLanguageFromFile)
                .ToDictionary(x => x.Language);

            return languages;
        }
        
        private LanguageResource GetLanguageFromFile(string content)
        {
            using (var reader = new StringReader(content))
            using( var xmlReader = new XmlTextReader(reader))
            {
                // With no resolver, external entities and DTDs are not fetched.
                xmlReader.XmlResolver = null;
                return (LanguageResource) xmlDeserializer.Deserialize(xmlReader);
            }
        }
    }
}
