/*
 * Hands this object to Localizer.Instance.Localize in Awake and again on every language change.
 * The two key properties copy any assigned value straight into the attached Text.
 */
using BrivoVia.Localization;
using UnityEngine;
using UnityEngine.UI;

public class LocalizationExample : MonoBehaviour
{
  private string key1;
  private Text text;

  private string key2;

  [Localized("key1")]
  public string Key1
  {
    get
    {
      return key1;
    }
    set
    {
      key1 = value;
      text.text = value;
    }
  }

  [Localized("key2")]
  public string Key2
  {
    get
    {
      return key2;
    }
    set
    {
      key2 = value;
      text.text = value;
    }
  }

  [Localized("key3")]
  public string Key3;

  public void Awake()
  {
    // Text must be fetched before Localize, because the property setters write to it.
    text = GetComponent<Text>();
    Localizer.Instance.Localize(this);
    Localizer.Instance.OnLanguageChanged += OnLanguageChange;
  }

  private void OnLanguageChange(string lang)
  {
    Localizer.Instance.Localize(this);
  }

  public void OnDestroy()
  {
    // Unsubscribing keeps the singleton's event from calling into a destroyed object.
    Localizer.Instance.OnLanguageChanged -= OnLanguageChange;
  }

}
