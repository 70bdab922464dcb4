/*
 * Sound and music switches, graphics quality and language selects, all kept through
 * SettingsManager. A language chosen by a LanguageChoose button is kept and shown too.
 */
using System;
using BrivoVia.Localization;
using UnityEngine;
using UnityEngine.UI;

public class SettingsPanel : MonoBehaviour
{
    public SwitchToggle soundToggle;
    public SwitchToggle musicToggle;
    public UISelect qualitySelect;
    public UISelect languageSelect;

    /// <summary>
    /// Read once in Awake; an index into this array is the languageSelect's value id.
    /// </summary>
    private LanguageResource[] languages;

    void Awake()
    {
        languages = Localizer.Instance.GetLanguageResources();
        // The switches only set full volume (1) or mute (0).
        soundToggle.OnTurnOn.AddListener(() => SettingsManager.instance.SoundVolume = 1f);
        soundToggle.OnTurnOff.AddListener(() => SettingsManager.instance.SoundVolume = 0f);
        musicToggle.OnTurnOn.AddListener(() => SettingsManager.instance.MusicVolume = 1f);
        musicToggle.OnTurnOff.AddListener(() => SettingsManager.instance.MusicVolume = 0f);
        qualitySelect.onSelectUpdated += SetQuality;
        languageSelect.onSelectUpdated += SetLanguage;
    }

    void OnEnable()
    {
        // Subscribed on enable and removed on disable, so language changes are handled only while
        // the panel is shown, and reopening it does not add a second handler.
        Localizer.Instance.OnLanguageChanged += OnLanguageChanged;
        // Setting isOn raises the Toggle's onValueChanged only when the value actually changes.
        soundToggle.GetComponent<Toggle>().isOn = SettingsManager.instance.SoundVolume > 0f;
        musicToggle.GetComponent<Toggle>().isOn = SettingsManager.instance.MusicVolume > 0f;
        // The range runs from 0 to the last quality level.
        qualitySelect.InitSelect(QualitySettings.GetQualityLevel(), 0, QualitySettings.names.Length - 1);
        // FindIndex gives -1 when the current language has no resource in the array.
        languageSelect.InitSelect(Array.FindIndex(languages, x => x.Language == Localizer.Instance.CurrentLanguage), 0, languages.Length - 1);
        ShowValues();
    }

    void OnDisable()
    {
        Localizer.Instance.OnLanguageChanged -= OnLanguageChanged;
    }

    void SetQuality(int level)
    {
        SettingsManager.instance.GFXQualityLevel = level;
        ShowValues();
    }

    void SetLanguage(int i)
    {
        // Only stores the choice; the select's text is refreshed in OnLanguageChanged and
        // ShowValues.
        SettingsManager.instance.Language = languages[i].Language;
    }

    void OnLanguageChanged(string language)
    {
        // Written only when it differs, as when a LanguageChoose button changed the language
        // directly rather than through this select.
        if (language != SettingsManager.instance.Language)
            SettingsManager.instance.Language = language;
        languageSelect.InitSelect(Array.FindIndex(languages, x => x.Language == language), 0, languages.Length - 1);
        ShowValues();
    }

    void ShowValues()
    {
        // Keys are built from the selects' value ids; quality id 2 gives "settings.quality.2". The
        // same key is passed to Get as its second argument.
        string qualityKey = "settings.quality." + qualitySelect.GetCurrentValueId();
        string languageKey = "language." + languages[languageSelect.GetCurrentValueId()].Language;
        qualitySelect.UpdateValueText(Localizer.Instance.Get(qualityKey, qualityKey));
        languageSelect.UpdateValueText(Localizer.Instance.Get(languageKey, languageKey));
    }
}
