/*
 * Supplies a dictionary of LanguageResource objects keyed by string.
 */
using System.Collections.Generic;

namespace BrivoVia.Localization
{
    public interface ILocaliationResource
    {
        Dictionary<string, LanguageResource> GetLanguageResources();
    }
}
