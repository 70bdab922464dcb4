/*
 * Writes the translation of Key into the attached Text, optionally formatted with parameters and
 * forced to upper or lower case (upper by default). Lookups call Localizer.Instance.Get with Key
 * as both arguments. The base class reruns Localize on language changes, and LocalizationKeyChange
 * and Reload refresh the text directly.
 */
using BrivoVia.Localization;
using BrivoVia.Localization.Service;
using System;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
[AddComponentMenu("UI/LocalizedText")]
public class LocalizedText : LocalizedMonoBehaviour
{
  [LanguageKey]
  public string Key;
  public enum Case { Normal = 0, UPPER = 1, lower = 2 }
  public Case textCase = Case.UPPER;
  private Text uiText;
  private object[] textParams;

  [ExecuteInEditMode]
  public void Awake()
  {
    uiText = GetComponent<Text>();
    ClearParams();
    // Parameters are cleared before base.Awake, so the first Localize formats nothing.
    base.Awake();
  }

  public void SetParams(object[] textParams)
  {
    this.textParams = textParams;
  }

  public void ClearParams()
  {
    textParams = null;
  }

  protected override void Localize()
  {
    string textToSet;
    // Parameters fill the {0}, {1} placeholders: "Score: {0}" with {42} gives "Score: 42". A null
    // or empty array skips formatting, so braces stay literal.
    if (textParams != null && textParams.Length > 0)
    {
      textToSet = string.Format(Localizer.Instance.Get(Key, Key), textParams);
    }
    else
    {
      textToSet = Localizer.Instance.Get(Key, Key);
    }
    if (textCase == Case.UPPER)
    {
      // Example: "Start" becomes "START"; Normal leaves the case unchanged.
      textToSet = textToSet.ToUpper();
    }
    else if (textCase == Case.lower)
    {
      textToSet = textToSet.ToLower();
    }
    uiText.text = textToSet;
    if (Application.isEditor && !Application.isPlaying)
    {
      uiText.SetAllDirty();
    }
  }

  [NotifyValueChange]
  public void LocalizationKeyChange(string key)
  {
    // May run before Awake has cached the Text, so it looks the Text up; Key is stored even when
    // there is no Text.
    if (uiText == null)
    {
      uiText = GetComponent<Text>();
    }
    Key = key;
    if (uiText != null)
    {
      Localize();
    }
  }

  public void Reload()
  {
    if (uiText == null)
    {
      uiText = GetComponent<Text>();
    }
    if (uiText != null)
    {
      Localize();
    }
  }
}
