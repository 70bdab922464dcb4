/*
 * Gives this object its own LocalizationService, created on the first read of Localization and set
 * to the language the shared Localizer has at that moment.
 */
using BrivoVia.Localization;
using UnityEngine;

public class MonoLocalizer : MonoBehaviour
{
  private LocalizationService localizationService;
  public LocalizationService Localization
  {
    get
    {
      if (localizationService == null)
      {
        localizationService = Localizer.CreateLocalizationService();
        var lang = Localizer.Instance.CurrentLanguage;
        localizationService.ChangeLanguage(lang);
      }
      return localizationService;
    }
  }
}
