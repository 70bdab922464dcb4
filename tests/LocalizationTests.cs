/*
 * Tests the Localizer singleton, LocalizationService, the Localized attribute, and LocalizedText
 * labels against the shared World fixture. The configured texts come in English and Polish. A
 * small in-test resource with only the key mock checks loading replacement texts. Tests change the
 * language, read keys, and check what labels show and what is logged or thrown.
 */
using System.Collections.Generic;
using BrivoVia.Localization;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class LocalizationTests : World
    {
        /// <summary>
        /// Offers English and Polish, each with only the key mock, so keys from the configured
        /// texts are missing after it is loaded.
        /// </summary>
        class Resource : ILocaliationResource
        {
            public Dictionary<string, LanguageResource> GetLanguageResources()
            {
                return new Dictionary<string, LanguageResource>
                {
                    ["en"] = new LanguageResource("en", new Dictionary<string, string> { ["mock"] = "mock" }),
                    ["pl"] = new LanguageResource("pl", new Dictionary<string, string> { ["mock"] = "atrapa" }),
                };
            }
        }

        class Sample
        {
            /// <summary>
            /// The string members are targets for Localize. The int member is there to make
            /// Localize log an error instead of setting it.
            /// </summary>
            [Localized("character.level.increase")] public string field;
            [Localized("no.such.key")] public string missing;
            [Localized("no.such.key", FallbackValue = "fallback")] public string Property { get; set; }
            [Localized("character.level.increase")] public int number;
        }

        [Fact]
        public void TheConfigurationReplacesMissingKeysAndLanguages()
        {
            var words = Localizer.Instance;
            Assert.Equal(("en", "Level up!"), (words.CurrentLanguage, words.Get("character.level.increase")));
            // A missing key gives the key in brackets. An explicit fallback replaces that, but a
            // null fallback does not.
            Assert.Equal("[no.such.key]", words.Get("no.such.key"));
            Assert.Equal("given", words.Get("no.such.key", "given"));
            Assert.Equal("[no.such.key]", words.Get("no.such.key", null));

            var changes = new List<string>();
            words.OnLanguageChanged += changes.Add;
            words.ChangeLanguage("pl");
            Assert.Equal("Nowy poziom!", words.Get("character.level.increase"));
            words.ChangeLanguage("xx");
            // An unknown language falls back to one named Missing, whose text for any key is
            // Missing language.
            Assert.Equal(("Missing", "Missing language"), (words.CurrentLanguage, words.Get("character.level.increase")));
            Assert.Equal(new[] { "Missing", "en", "pl" }, words.GetLanguages());
            // The handler receives the new current language on each change, including the Missing
            // fallback.
            Assert.Equal(new[] { "pl", "Missing" }, changes);
        }

        [Fact]
        public void WithoutReplacementsMissingKeysAndLanguagesThrow()
        {
            var words = Localizer.Instance;
            // Switching both missing cases to exceptions makes the same calls throw. A null
            // fallback does not stop the throw.
            words.ExceptionForMissingKey();
            words.ExeptionForMissingLanguage();
            Assert.Throws<MissingLocalizedKeyException>(() => words.Get("no.such.key"));
            Assert.Throws<MissingLocalizedKeyException>(() => words.Get("no.such.key", null));
            Assert.Throws<MissingLanguageException>(() => words.ChangeLanguage("xx"));
            // Constructing a service for an unknown language throws as well.
            Assert.Throws<MissingLanguageException>(() => new LocalizationService(new Resource(), "xx"));
        }

        [Fact]
        public void LocalizeFillsStringFieldsAndProperties()
        {
            var sample = new Sample { number = 4 };
            Localizer.Instance.Localize(sample);
            // The missing key without a fallback shows in brackets. The int field keeps its 4, and
            // the error is logged.
            Assert.Equal(("Level up!", "[no.such.key]", "fallback", 4), (sample.field, sample.missing, sample.Property, sample.number));
            Assert.Contains("Error: ValueType must be string.", log);
        }

        [Fact]
        public void LoadedResourcesReplaceTheTextsAndReloadBringsBackTheConfiguredOnesInTheCurrentLanguage()
        {
            var resource = new Resource();
            var words = Localizer.Instance;
            words.ChangeLanguage("pl");
            Localizer.Load(resource);
            // After loading, the language stays pl, the resource's text is used, and the
            // configured key is missing.
            Assert.Equal(("pl", "atrapa", "[character.level.increase]"), (words.CurrentLanguage, words.Get("mock"), words.Get("character.level.increase")));
            // Reload brings back the configured texts in the current language, so mock is missing
            // again.
            Localizer.Reload();
            Assert.Equal(("pl", "Nowy poziom!", "[mock]"), (words.CurrentLanguage, words.Get("character.level.increase"), words.Get("mock")));
        }

        [Theory]
        [InlineData(LocalizedText.Case.Normal, "Collect 50 coins in one run.", "Zbierz 50 monet w jednym biegu.")]
        [InlineData(LocalizedText.Case.UPPER, "COLLECT 50 COINS IN ONE RUN.", "ZBIERZ 50 MONET W JEDNYM BIEGU.")]
        [InlineData(LocalizedText.Case.lower, "collect 50 coins in one run.", "zbierz 50 monet w jednym biegu.")]
        public void ALocalizedTextIsRedrawnWhenTheLanguageChanges(LocalizedText.Case textCase, string en, string pl)
        {
            var text = Label("Quest", null);
            text.textCase = textCase;
            // The parameter 50 is formatted into the quest text. The case rule is applied to each
            // language's result, and the label is redrawn on the change.
            text.SetParams(new object[] { 50 });
            text.LocalizationKeyChange("quests.gold");
            Assert.Equal(en, Shown(text));
            Localizer.Instance.ChangeLanguage("pl");
            Assert.Equal(pl, Shown(text));
        }

        [Fact]
        public void AMonoLocalizerGivesItsChildrenTheirOwnService()
        {
            Localizer.Instance.ChangeLanguage("pl");
            // The MonoLocalizer is created while the global language is pl, and its own service is
            // expected to start in Polish.
            var own = new GameObject("Own", typeof(MonoLocalizer));
            var text = Label("Text", own.transform);
            text.LocalizationKeyChange("character.level.increase");
            Assert.Equal("NOWY POZIOM!", Shown(text));
            Localizer.Instance.ChangeLanguage("en");
            // The child label ignores the global change to English and follows only its
            // MonoLocalizer's service.
            Assert.Equal("NOWY POZIOM!", Shown(text));
            own.GetComponent<MonoLocalizer>().Localization.ChangeLanguage("en");
            Assert.Equal("LEVEL UP!", Shown(text));
        }
    }
}
