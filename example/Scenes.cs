// The scenes of the build settings, in their order, and the assets the game loads from Resources.
using System;
using BrivoVia.Localization;
using UnityEngine;

namespace Example
{
    public static class Scenes
    {
        public static void RegisterAll()
        {
            // A fresh localization service, as a new start has (the Localization scene loads mock texts into it).
            Localizer.Instance = null;
            Register(0, "Loader", LoaderScene.Build);
            Register(1, "Cutscene", CutsceneScene.Build);
            Register(2, "Game", GameScene.Build);
            Register(3, "Menu", MenuScene.Build);
            Register(4, "Localization", LocalizationScene.Build);
            Register(5, "Messaging", MessagingScene.Build);
            foreach (IngredientType type in Enum.GetValues(typeof(IngredientType)))
            {
                Host.RegisterResource("IngredientIcons/Ing" + (int)type, Build.Sprite("Ing" + type));
            }
            GameScene.RegisterAssets();
        }

        // A scene's objects wake together once all of them are built and wired.
        static void Register(int index, string name, Action build)
        {
            Host.RegisterScene(index, name, () =>
            {
                build();
                Build.Wake();
            });
        }
    }
}
