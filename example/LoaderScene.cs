// Scene 0, the loader: tips paged by a scroll snap while Game is added after a delay, then the "Loading"
// objects go (the rest stays under the game, and GameManager.RestartScene comes back here).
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
            Make.Object("EventSystem", null, typeof(EventSystem)).tag = "Loading";

            Transform canvas = Make.Canvas("LoaderCanvas");
            canvas.gameObject.tag = "Loading";
            LoadScreen load = canvas.gameObject.AddComponent<LoadScreen>();
            load.levelName = "Game";
            load.loadDelayInSeconds = 5f;
            GameObject tip = Make.Prefab(Make.Ui("LoaderTip", null, 0f, 0f, 1280f, 400f));
            ((RectTransform)tip.transform).pivot = new Vector2(0f, 0.5f);
            LocalizedText tipText = tip.AddComponent<LocalizedText>();
            tipText.Key = "";
            tipText.textCase = LocalizedText.Case.Normal;

            // LoaderTexts is added first, so its Start places the tips before the scroll snap counts its pages.
            // The tips stand a page apart from the content's left edge. Unity measures the snap's offsetMax from the
            // right edge of a content stretched over the viewport; starting a page to the left gives the same width.
            GameObject scroll = Make.Ui("TipsScroll", canvas, 0f, 40f, 1280f, 400f, typeof(LoaderTexts), typeof(Image), typeof(HorizontalScrollSnap));
            RectTransform content = (RectTransform)Make.Ui("TipsContent", scroll.transform, -1280f, 0f, 1280f, 400f).transform;
            content.pivot = new Vector2(0f, 1f);
            scroll.GetComponent<ScrollRect>().content = content;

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
