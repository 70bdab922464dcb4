/*
 * Static entry point that owns a lazily built LocalizationService. On first use it reads the
 * LocalizationConfiguration XML and builds a provider over the configured Resources path. It then
 * constructs the service with the default language and applies the configured missing-text
 * messages, and it keeps the config and provider cached in static fields. For looks for a
 * MonoLocalizer's service near a component before falling back to the shared one, and Reload and
 * Load swap the provider on the shared instance.
 */
using UnityEngine;

namespace BrivoVia.Localization
{
    public class Localizer
    {

        private static LocalizationService instance = null;
        private static LocalizationConfig configuration;
        private static ILocaliationResource resource;

        public static LocalizationService Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = CreateLocalizationService();
                }
                return instance;
            }
            set { instance = value; }
        }

        public static LocalizationService CreateLocalizationService()
        {
            if (configuration == null)
            {
                LoadConfiguration();
            }

            if (resource == null)
            {
                LoadLanguageResources(configuration);
            }

            var localizationService = new LocalizationService(resource, configuration.DefaultLanguage);
            // These are applied after construction, so the configured missing-language message
            // does not cover the default language chosen inside the constructor.
            ConfigureMissingBehaviours(configuration, localizationService);
            return localizationService;
        }

        private static void LoadLanguageResources(LocalizationConfig config)
        {
            resource = GetResourceBasedOnSettingsAndPlatform(config);
        }

        private static void LoadConfiguration()
        {
            configuration = Configuration.Read<LocalizationConfig>("LocalizationConfiguration");
        }

        private static void ConfigureMissingBehaviours(
            LocalizationConfig config,
            LocalizationService localizationService)
        {
            // Both config sections must be present. When UseMessage is false, the service keeps
            // throwing.
            if (config.MissingLanguage.UseMessage)
            {
                localizationService.ReplacementTextForMissingLanguage(config.MissingLanguage.Message);
            }

            if (config.MissingResourceKey.UseMessage)
            {
                localizationService.ReplacementTextForMissingKey(config.MissingResourceKey.Message);
            }
        }

        private static ILocaliationResource GetResourceBasedOnSettingsAndPlatform(LocalizationConfig config)
        {
            // Always returns the XML Resources provider; UseUnityResource is not consulted.
            return new XmlLocalizationResourceFromResources(config.ResourcePath);

        }

        public static LocalizationService For(MonoBehaviour target)
        {
            var localizationComponent = target.GetComponent<MonoLocalizer>();
            if (localizationComponent != null)
            {
                return localizationComponent.Localization;
            }

            // GetComponentInParent also checks this object itself, then walks up the hierarchy.
            localizationComponent = target.GetComponentInParent<MonoLocalizer>();
            if (localizationComponent != null)
            {
                return localizationComponent.Localization;
            }

            return Instance;
        }

        public static void Reload()
        {
            // Unlike first creation, the config and provider are always re-read here, and the
            // current language is kept by name.
            LoadConfiguration();
            LoadLanguageResources(configuration);
            Instance.LoadResource(resource);

            if(Application.isEditor)
            {
                // Only in the editor are the scene's LocalizedText components told to refresh.
                var langComps = GameObject.FindObjectsOfType<LocalizedText>();
                foreach(var comp in langComps)
                {
                    comp.Reload();       
                }
            }
        }

        public static void Load(ILocaliationResource resource)
        {
            // Touching Instance may first build the default service from config and XML, before
            // the new provider replaces them.
            Instance.LoadResource(resource);
        }
    }
}
