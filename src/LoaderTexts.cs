/*
 * Rotates localized hint texts on a horizontal scroll snap. When initAtStart is set, Init creates
 * textsCount children keyed "loader.text.1" onward. Start then applies any saved "Language" and
 * begins advancing one screen every scrollDelay seconds, for as long as the object exists.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI.Extensions;

using BrivoVia.Localization;

public class LoaderTexts : MonoBehaviour
{
    public HorizontalScrollSnap scroll;
    public bool initAtStart;

    public GameObject textPrefab;
    public Transform textContainer;

    public int textsCount = 8;
    public float scrollDelay = 1f;
    
    void Start()
    {
        if (initAtStart)
        {
            Init();
        }

        if (PlayerPrefs.HasKey("Language"))
        {
            var lang = PlayerPrefs.GetString("Language");
            Localizer.Instance.ChangeLanguage(lang);
        }

        StartCoroutine(SwipeTexts());
    }

    void Init()
    {
        for (int i = 0; i < textsCount; i++) 
        {
            GameObject textObject = textContainer.PlacePrefabAsChild(textPrefab, true);
            // Keys start at 1, so a textsCount of 8 gives loader.text.1 through loader.text.8.
            textObject.GetComponent<LocalizedText>().LocalizationKeyChange("loader.text."+(i+1));
        }
    }

    IEnumerator SwipeTexts() 
    {
        while (true)
        {
            // WaitForSeconds uses scaled time, so the texts stop rotating while Time.timeScale is
            // 0.
            yield return new WaitForSeconds(scrollDelay);
            scroll.NextScreen();
        }
    }
}
