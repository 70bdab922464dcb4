/*
 * Button handler that switches the shared Localizer to the language set in the inspector.
 */
using BrivoVia.Localization;
using UnityEngine;

public class LanguageChoose : MonoBehaviour
{
  public string Language;
  public void OnClick()
  {
    Localizer.Instance.ChangeLanguage(Language);
  }
}
