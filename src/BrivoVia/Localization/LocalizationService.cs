/*
 * Serves localized strings from the language set returned by a resource provider, and tracks one
 * current language. The constructor loads the set, turns on throwing for unknown languages, then
 * selects the default, so an absent default language throws right there. Lookups go to the current
 * resource. A null result becomes the caller's fallback, a formatted replacement, or an exception,
 * depending on the Replacement and Exception setters. ChangeLanguage raises OnLanguageChanged when
 * it succeeds or falls back to the replacement, and reloading refetches the set and re-selects the
 * current language by name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using BrivoVia.Utility;
using UnityEngine;

namespace BrivoVia.Localization
{
    public class LocalizationService
    {
        ILocaliationResource resourceProvider;
        private Dictionary<string, LanguageResource> languagesSet;
        MissingLanguage replacemntLanguage;

        string missingKeyReplacementText;
        private bool throwExceptionForMissingLanguage;

        public LocalizationService(ILocaliationResource resourceProvider, string defaultLanguage)
        {
            DefaultLanguage = defaultLanguage;
            this.resourceProvider = resourceProvider;
            LoadLanguageResources(resourceProvider);
            ConfigureDefaultMissingBehaviour();
            ChangeLanguage(defaultLanguage);
        }

        public event Action<string> OnLanguageChanged;

        public string DefaultLanguage { get; private set; }

        private void ConfigureDefaultMissingBehaviour()
        {
            throwExceptionForMissingLanguage = true;
            replacemntLanguage = new MissingLanguage("Missing Language");
        }

        /// <summary>
        /// A failed lookup, whether for an unknown or a null name, installs the replacement
        /// resource first. In throwing mode the exception then skips the change event, but the
        /// replacement stays current.
        /// </summary>
        public void ChangeLanguage(string language)
        {
            try
            {
                CurrentLanguageResource = languagesSet[language];
            }
            catch (Exception)
            {
                CurrentLanguageResource = replacemntLanguage;
                if (throwExceptionForMissingLanguage)
                {
                    throw new MissingLanguageException("This language doesn't exist in language resources");
                }
            }

            FireOnLanguageChanged(CurrentLanguageResource.Language);
        }

        public LanguageResource CurrentLanguageResource { get; private set; }

        private void LoadLanguageResources(ILocaliationResource resource)
        {
            languagesSet = resource.GetLanguageResources();
        }

        public string Get(string key)
        {
            string textToReturn = CurrentLanguageResource.Get(key);
            // While MissingLanguage is current, every key gets its replacement text, so this
            // branch is reached there only if that text is null.
            if (textToReturn == null)
                return SolveMissingKey(key);
            return textToReturn;
        }

        public string Get(string key, string missingText)
        {
            string textToReturn = CurrentLanguageResource.Get(key);
            // Precedence is the caller's missingText first, then the configured replacement, then
            // an exception.
            if (textToReturn == null)
                return missingText ?? SolveMissingKey(key);
            return textToReturn;
        }

        private string SolveMissingKey(string key)
        {
            // The replacement is a format string that takes the key as {0}: "[{0}]" with key
            // "title" yields "[title]".
            if (missingKeyReplacementText != null)
                return String.Format(missingKeyReplacementText, key);
            throw new MissingLocalizedKeyException(String.Format("Key: {0} doesn't exist", key));
        }

        /// <summary>
        /// This also turns off throwing. The new replacement applies at the next failed
        /// ChangeLanguage, not to the resource that is current now.
        /// </summary>
        public void ReplacementTextForMissingLanguage(string languageReplacementText)
        {
            throwExceptionForMissingLanguage = false;
            replacemntLanguage = new MissingLanguage(languageReplacementText);
        }

        /// <summary>
        /// The replacement resource is still installed before the exception is thrown.
        /// </summary>
        public void ExeptionForMissingLanguage()
        {
            throwExceptionForMissingLanguage = true;
        }

        public void ReplacementTextForMissingKey(string keyReplacementText)
        {
            missingKeyReplacementText = keyReplacementText;
        }

        public void ExceptionForMissingKey()
        {
            missingKeyReplacementText = null;
        }

        public void Localize(object instance)
        {
            // Only public fields and properties are scanned. Each must be a string, and properties
            // also need a public setter.
            var fields = instance.GetType().GetFields()
                                 .Where(o => Attribute.IsDefined(o, typeof(LocalizedAttribute)));
            foreach (var f in fields)
            {
                if (f.FieldType != typeof(string))
                {
                    Debug.LogError("ValueType must be string.");
                    continue;
                }

                var attribute = f.GetAttribute<LocalizedAttribute>();

                string key = attribute.Key;
                // Missing keys go through the two-argument Get, so the attribute's FallbackValue
                // is used before any replacement text.
                string value = Get(key, attribute.FallbackValue);
                f.SetValue(instance, value);
            }

            var properties = instance.GetType().GetProperties()
                                     .Where(o => o.HasAttribute<LocalizedAttribute>());
            foreach (var p in properties)
            {
                if (p.PropertyType != typeof(string))
                {
                    Debug.LogError("ValueType must be string.");
                    continue;
                }

                var attribute = p.GetAttribute<LocalizedAttribute>();

                string key = attribute.Key;
                string value = Get(key, attribute.FallbackValue);


                var methodInfo = p.GetSetMethod();
                methodInfo.Invoke(instance, new string[] {value});
            }
        }

        protected virtual void FireOnLanguageChanged(string language)
        {
            var handler = OnLanguageChanged;
            if (handler != null) handler(language);
        }

        public void ReloadResources()
        {
            LoadLanguageResources(resourceProvider);
            // Re-selects by name, so after the refetch that name must exist in the new set, or the
            // missing-language handling applies.
            ChangeLanguage(CurrentLanguageResource.Language);
        }

        public string CurrentLanguage
        {
            get { return CurrentLanguageResource.Language; }
        }

        public string[] GetLanguages()
        {
            var result = new List<string>();

            // While the replacement is current, its name "Missing" is listed first, ahead of the
            // loaded languages.
            if (CurrentLanguageResource is MissingLanguage)
            {
                result.Add(replacemntLanguage.Language);
            }
            result.AddRange(languagesSet.Keys);

            return result.ToArray();
        }

        public LanguageResource[] GetLanguageResources()
        {
            var result = new List<LanguageResource>();

            result.AddRange(languagesSet.Values);
            return result.ToArray();
        }

        public string[] GetKeys()
        {
            try
            {
                // The replacement resource has no dictionary, so the failure is caught and yields
                // an empty array.
                return CurrentLanguageResource.StringsDictionary.Keys.ToArray();
            }
            catch (Exception)
            {
                return new string[0];
            }
        }

        public void LoadResource(ILocaliationResource resource)
        {
            // The provider is replaced before reloading, so later ReloadResources calls use it
            // too.
            resourceProvider = resource;

            ReloadResources();
        }
    }
}
