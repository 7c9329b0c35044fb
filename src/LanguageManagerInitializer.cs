/*
 * On Awake, switches SmartLocalization to the device culture when it is supported, otherwise keeps
 * the current language, and keeps the manager across scene loads.
 */
using SmartLocalization;
using UnityEngine;

public class LanguageManagerInitializer : MonoBehaviour
{
	void Awake()
	{
		var smartLocalizationManager = LanguageManager.Instance;
		SmartCultureInfo deviceCulture = smartLocalizationManager.GetDeviceCultureIfSupported();

		if (deviceCulture != null)
		{
			smartLocalizationManager.ChangeLanguage(deviceCulture);
		}
		LanguageManager.SetDontDestroyOnLoad();
	}
}
