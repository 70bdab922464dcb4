/*
 * On Awake, replaces the shared localizer's provider with two in-memory languages, pl and en, each
 * holding key1 to key4, then selects pl.
 */
using System.Linq;
using System.Collections.Generic;
using System.Xml.Serialization;
using BrivoVia.Localization;
using UnityEngine;

public class LocalizerMock : MonoBehaviour
{
    void Awake()
    {
        // If the shared service does not exist yet, it is first built from config and XML.
        // Reloading then re-selects its current language by name in the mock set, so that name
        // must be pl or en, or the missing-language handling applies.
        Localizer.Load(new MockResourceProvider());
        Localizer.Instance.ChangeLanguage("pl");      
    }

    private class MockResourceProvider : ILocaliationResource
    {
        public Dictionary<string, LanguageResource> GetLanguageResources()
        {
            List<LanguageResource> resources = new List<LanguageResource>();
            resources.Add(new LanguageResource("pl", new Dictionary<string, string>()
                                                           {
                                                               {"key1","polishKey1" },
                                                               {"key2","polishKey2" },
                                                               {"key3","polishKey3" },
                                                               {"key4","polishKey4" }
                                                           }));
            resources.Add(new LanguageResource("en", new Dictionary<string, string>()
                                                           {
                                                               {"key1","englishKey1" },
                                                               {"key2","englishKey2" },
                                                               {"key3","englishKey3" },
                                                               {"key4","englishKey4" }
                                                           }));
            // The keys are each resource's Language, so the two names must differ.
            var languages = resources.ToDictionary(x => x.Language);
            return languages;
        }
    }
}
