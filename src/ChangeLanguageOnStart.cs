/*
 * On start, switches the nearest localization service to the language in lang.
 */
using UnityEngine;
using BrivoVia.Localization;

public class ChangeLanguageOnStart : MonoBehaviour
{
    public string lang = "en";

	void Start ()
	{
	    Localizer.For(this).ChangeLanguage(lang);
	}	
}
