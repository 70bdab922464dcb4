// Scene 4: the localization library's own test components on its mock resources (LocalizerMock), with
// one object on a service of its own (MonoLocalizer) that keeps the game's real texts.
using BrivoVia.Localization;
using BrivoVia.Localization.Tests;
using UnityEngine;
using UnityEngine.UI;
using Make = Example.Build;

namespace Example
{
    public static class LocalizationScene
    {
        /// <summary>
        /// The order of creation matters: LocalizerMock is created first, the language is set next,
        /// and every text is made after both.
        /// </summary>
        public static void Build()
        {
            // Woken first: the shared service gets the mock languages (Polish) before any text asks.
            Make.Object("LocalizerMock", null, typeof(LocalizerMock));
            // A second ChangeLanguageOnStart sits on OwnLocalizer below with "pl". This one, alone
            // on its object, is set to "en".
            Make.Object("ChangeLanguageOnStart", null, typeof(ChangeLanguageOnStart)).GetComponent<ChangeLanguageOnStart>().lang = "en";
            Transform canvas = Make.Canvas("LocalizationCanvas");

            // The test, the key provider and the key changer share one object. Bind points each
            // label at this object, so a path like "MockKeyProvider.DressNameKey" names a
            // component on it.
            GameObject binder = Make.Ui("KeyBinderIntegrationTest", canvas, 0f, 200f, 600f, 200f, typeof(KeyBinderIntegrationTest), typeof(MockKeyProvider), typeof(ChangeMockKey));
            MockKeyProvider provider = binder.GetComponent<MockKeyProvider>();
            provider.DressNameKey = "key1";
            provider.HatNameKey = "key2";
            binder.GetComponent<ChangeMockKey>().Provider = provider;
            // The two bound labels use different UpdateOn values, PropertyChanged here and
            // LateUpdate on HatName, each reading its own key property.
            Bind("DressName", binder, 40f, "MockKeyProvider.DressNameKey", UpdateEvent.PropertyChanged);
            Bind("HatName", binder, -40f, "MockKeyProvider.HatNameKey", UpdateEvent.LateUpdate);

            Text mono = Make.Label("TestLocalizedMono", canvas, 0f, 40f);
            TestLocalizedMono test = mono.gameObject.AddComponent<TestLocalizedMono>();
            test.Text = mono;
            test.Key = "key1";
            Make.Label("LocalizationExample", canvas, 0f, -40f).gameObject.AddComponent<LocalizationExample>();

            // MonoLocalizer and a ChangeLanguageOnStart set to "pl" share this object. The tip
            // created under it asks for "loader.text.1".
            GameObject own = Make.Ui("OwnLocalizer", canvas, 0f, -200f, 1280f, 100f, typeof(MonoLocalizer), typeof(ChangeLanguageOnStart));
            own.GetComponent<ChangeLanguageOnStart>().lang = "pl";
            Text tip = Make.Label("OwnLocalizedTip", own.transform, 0f, 0f);
            test = tip.gameObject.AddComponent<TestLocalizedMono>();
            test.Text = tip;
            test.Key = "loader.text.1";
        }

        static void Bind(string name, GameObject target, float y, string path, UpdateEvent updateOn)
        {
            // Creates a label under target at x 0 and the given y. It binds that label to the
            // property path read from target, refreshed on updateOn.
            BindTextWithLocalizationKey bind = Make.Label(name, target.transform, 0f, y).gameObject.AddComponent<BindTextWithLocalizationKey>();
            bind.Target = target;
            bind.PropertyPath = path;
            bind.UpdateOn = updateOn;
        }
    }
}
