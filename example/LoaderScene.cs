// Scene 0, the loader: tips paged by a scroll snap while the next scene (Game) loads after a delay.
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using Make = Example.Build;

namespace Example
{
    public static class LoaderScene
    {
        public static void Build()
        {
            // Scripts for the whole game, kept once across loads.
            Make.Object("ScriptHolder", null, typeof(ScriptHolderPreserv), typeof(LowMemoryManager), typeof(TakeScreenshot));
            Make.Object("SceneLoadManager", null, typeof(SceneLoadManager), typeof(KeepAlive));
            SceneLoadAtStart loadAtStart = Make.Object("SceneLoadAtStart", null, typeof(SceneLoadAtStart)).GetComponent<SceneLoadAtStart>();
            loadAtStart.delay = 5f;
            loadAtStart.isAsync = true;
            Make.Object("EventSystem", null, typeof(EventSystem));

            Transform canvas = Make.Canvas("LoaderCanvas");
            canvas.gameObject.tag = "Loading";
            GameObject tip = Make.Prefab(Make.Ui("LoaderTip", null, 0f, 0f, 1280f, 400f));
            LocalizedText tipText = tip.AddComponent<LocalizedText>();
            tipText.Key = "";
            tipText.textCase = LocalizedText.Case.Normal;

            // LoaderTexts is added first, so its Start places the tips before the scroll snap counts its pages.
            GameObject scroll = Make.Ui("TipsScroll", canvas, 0f, 40f, 1280f, 400f, typeof(LoaderTexts), typeof(Image), typeof(HorizontalScrollSnap));
            RectTransform content = (RectTransform)Make.Ui("TipsContent", scroll.transform, 0f, 0f, 1280f, 400f).transform;
            content.pivot = new Vector2(0.5f, 1f);
            scroll.GetComponent<ScrollRect>().content = content;
            scroll.GetComponent<ScrollRect>().horizontal = true;

            HorizontalScrollSnap snap = scroll.GetComponent<HorizontalScrollSnap>();
            snap.PrevButton = Make.Button("PrevButton", canvas, -560f, 40f);
            snap.NextButton = Make.Button("NextButton", canvas, 560f, 40f);
            snap.Pagination = Make.Ui("Pagination", canvas, 0f, -220f, 400f, 40f);
            for (int i = 1; i <= 8; i++)
            {
                Make.Ui("Page" + i, snap.Pagination.transform, i * 40f - 180f, 0f, 30f, 30f, typeof(Image), typeof(Toggle));
            }

            LoaderTexts texts = scroll.GetComponent<LoaderTexts>();
            texts.scroll = snap;
            texts.initAtStart = true;
            texts.textPrefab = tip;
            texts.textContainer = content;
            texts.textsCount = 8;
            texts.scrollDelay = 2f;
        }
    }
}
