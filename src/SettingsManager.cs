/*
 * Holds the user settings: sound and music volume, graphics quality and language. Each property
 * setter stores the value, applies it to its system (SoundManager, QualitySettings or the
 * Localizer), and writes it to PlayerPrefs without calling Save. Start loads the saved values
 * through the same setters, so loading also applies them.
 */
using UnityEngine;

using BrivoVia.Localization;

public class SettingsManager : MonoBehaviour
{
    private static SettingsManager _instance;

    public static SettingsManager instance
    {
        get
        {
            if (_instance != null)
            {
                return _instance;
            }

            _instance = FindObjectOfType<SettingsManager>();

            if (_instance != null)
            {
                return _instance;
            }

            var singletonGO = new GameObject("SettingsManager");

            _instance = singletonGO.AddComponent<SettingsManager>();

            return _instance;
        }
    }

    /// <summary>
    /// Other code reads these keys directly, for example LoaderTexts uses the literal "Language",
    /// so the strings must stay in step.
    /// </summary>
    public static string soundVolumeKey = "SoundVolume";
    public static string musicVolumeKey = "MusicVolume";
    public static string languageKey = "Language";
    public static string qualityLevelKey = "QualityLevel";

    private float _soundVolume;
    private float _musicVolume;
    private int _gfxQualityLevel;
    private string _language;
    

    public float SoundVolume
    {
        get
        {
            return _soundVolume;
        }
        set
        {
            _soundVolume = value;
            SetSoundVolume(_soundVolume);
            // Written without PlayerPrefs.Save, so it is persisted on the next Save call elsewhere
            // or when the application quits.
            PlayerPrefs.SetFloat(soundVolumeKey, _soundVolume);
        }
    }

    public float MusicVolume
    {
        get
        {
            return _musicVolume;
        }
        set
        {
            _musicVolume = value;
            SetMusicVolume(_musicVolume);
            PlayerPrefs.SetFloat(musicVolumeKey, _musicVolume);
        }
    }

    public int GFXQualityLevel
    {
        get
        {
            return _gfxQualityLevel;
        }
        set
        {
            _gfxQualityLevel = value;
            QualitySettings.SetQualityLevel(_gfxQualityLevel);
            PlayerPrefs.SetInt(qualityLevelKey, _gfxQualityLevel);
        }
    }

    public string Language
    {
        get
        {
            return _language;
        }
        set
        {
            _language = value;
            SetLanguage(_language);
            PlayerPrefs.SetString(languageKey, _language);
        }
    }

    void Start()
    {
        LoadSettings();
    }

    private void LoadSettings()
    {
        // Volumes default to 1 when nothing has been saved.
        SoundVolume = PlayerPrefs.GetFloat(soundVolumeKey, 1f);
        MusicVolume = PlayerPrefs.GetFloat(musicVolumeKey, 1f);

        // Without a saved level, the project's current quality level is kept and the property
        // reads 0 until it is set.
        if (PlayerPrefs.HasKey(qualityLevelKey))
        {
            GFXQualityLevel = PlayerPrefs.GetInt(qualityLevelKey);
        }

        if (PlayerPrefs.HasKey(languageKey))
        {
            Language = PlayerPrefs.GetString(languageKey);
        }
    }

    private void SetLanguage(string lang)
    {
        // Language changes are skipped when there is no Localizer instance.
        if (Localizer.Instance != null)
        {
            Localizer.Instance.ChangeLanguage(lang);
        }
    }

    private void SetMusicVolume(float volume)
    {
        SoundManager.instance.musicMasterVolume = volume;
    }

    private void SetSoundVolume(float volume)
    {
        SoundManager.instance.soundMasterVolume = volume;
    }
}
