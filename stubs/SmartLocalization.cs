// Stand-in for the SmartLocalization plug-in (SmartLocalization.LanguageManager, SmartCultureInfo):
// reads the language files Resources/Language.<code>.resx next to the program. English is loaded
// when the manager is made.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml.Linq;

namespace SmartLocalization {

    public class SmartCultureInfo {
        internal SmartCultureInfo(string languageCode) { this.languageCode = languageCode; }
        public string languageCode { get; }
    }

    public class LanguageManager {
        static LanguageManager instance;
        readonly Dictionary<string, string> texts = new Dictionary<string, string>();

        LanguageManager() { ChangeLanguage("en"); }

        public static LanguageManager Instance {
            get {
                if (instance == null) {
                    instance = new LanguageManager();
                }
                return instance;
            }
        }

        static string FileOf(string languageCode) {
            return Path.Combine(System.AppContext.BaseDirectory, "Resources", "Language." + languageCode + ".resx");
        }

        /// <summary>The text of a key, null for a key the file lacks.</summary>
        public string GetTextValue(string key) {
            return key != null && texts.TryGetValue(key, out string text) ? text : null;
        }

        /// <summary>The device's culture when a language file exists for it, else null.</summary>
        public SmartCultureInfo GetDeviceCultureIfSupported() {
            string code = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
            return File.Exists(FileOf(code)) ? new SmartCultureInfo(code) : null;
        }

        public void ChangeLanguage(SmartCultureInfo cultureInfo) { ChangeLanguage(cultureInfo.languageCode); }

        public void ChangeLanguage(string languageCode) {
            string file = FileOf(languageCode);
            if (!File.Exists(file)) {
                return;
            }
            texts.Clear();
            foreach (XElement data in XDocument.Load(file).Root.Elements("data")) {
                texts[(string)data.Attribute("name")] = (string)data.Element("value");
            }
        }
    }
}
