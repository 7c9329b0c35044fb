// Stand-in for Smart Localization's language manager. It reads the project's text tables,
// Localization/Language.<code>.resx beside the program, English being the default language.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using System.Collections.Generic;
using UnityEngine;

namespace SmartLocalization
{
    public class SmartCultureInfo
    {
        public string languageCode;

        public SmartCultureInfo(string languageCode)
        {
            this.languageCode = languageCode;
        }
    }

    public class LanguageManager : MonoBehaviour
    {
        const string DefaultLanguage = "en";
        static LanguageManager instance;
        Dictionary<string, string> texts;

        public static LanguageManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new GameObject("LanguageManager").AddComponent<LanguageManager>();
                    instance.ChangeLanguage(new SmartCultureInfo(DefaultLanguage));
                }
                return instance;
            }
        }

        public static void SetDontDestroyOnLoad()
        {
            DontDestroyOnLoad(Instance.gameObject);
        }

        public string GetTextValue(string key)
        {
            return texts.TryGetValue(key, out var text) ? text : null;
        }

        /// <summary>The machine's UI culture when a table for its language ships, else null.</summary>
        public SmartCultureInfo GetDeviceCultureIfSupported()
        {
            var languageCode = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
            return File.Exists(TablePath(languageCode)) ? new SmartCultureInfo(languageCode) : null;
        }

        public void ChangeLanguage(SmartCultureInfo cultureInfo)
        {
            texts = XDocument.Load(TablePath(cultureInfo.languageCode)).Root.Elements("data")
                .ToDictionary(data => (string)data.Attribute("name"), data => (string)data.Element("value"));
        }

        static string TablePath(string languageCode)
        {
            return Path.Combine(AppContext.BaseDirectory, "Localization", "Language." + languageCode + ".resx");
        }
    }
}
