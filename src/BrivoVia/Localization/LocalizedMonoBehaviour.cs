/*
 * Base for components that refresh themselves when the language changes. On the first Awake, or on
 * first read of Localization, it gets a LocalizationService from Localizer.For, runs the
 * subclass's Localize once and subscribes to OnLanguageChanged. OnDestroy unsubscribes.
 */
using UnityEngine;

namespace BrivoVia.Localization
{
  public abstract class LocalizedMonoBehaviour : MonoBehaviour
  {
    private bool isInitialzed;
    private LocalizationService localization;
    protected abstract void Localize();
    protected void Awake()
    {
      if (!isInitialzed)
      {
        Initialize();
      }
    }
    public virtual void Initialize()
    {
      // The service is stored before Localize runs, because subclasses read Localization there;
      // while it is still null, the getter would call Initialize again.
      Localization = Localizer.For(this);
      Localize();
      Localization.OnLanguageChanged += OnLanguageChange;
      isInitialzed = true;
    }
    public LocalizationService Localization {
      get
      {
        if (localization == null)
        {
          Initialize();
        }
        return localization;
      }
      private set
      {
        localization = value;
      }
        
    }

    private void OnLanguageChange(string language)
    {
      Localize();
    }

    protected void OnDestroy()
    {
      isInitialzed = false;
      Localization.OnLanguageChanged -= OnLanguageChange;
    }
  }
}
