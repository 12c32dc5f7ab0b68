/*
 * Keeps the current language and its texts in static fields that SetLanguage replaces together.
 * Every LionKey lookup goes through Translate, and before the first SetLanguage, GetLanguage
 * returns LocaleType's zero value.
 */
namespace Launcher.Framework
{
    /// <summary>
    /// The current language and its texts, set by InitLion.
    /// </summary>
    public static class Translator
    {
        private static LocaleType _language;
        private static GetText _texts = new GetText();

        /// <summary>
        /// ChooseLocale accepts only these. For the system-culture match, the first language whose
        /// name starts with the culture's code wins.
        /// </summary>
        public static readonly LocaleType[] AvailableLanguages = { LocaleType.en_US, LocaleType.ru_RU, LocaleType.ar_AR };

        public static LocaleType GetLanguage()
        {
            return _language;
        }

        public static void SetLanguage(LocaleType language, GetText texts)
        {
            _language = language;
            _texts = texts;
        }

        public static string Translate(string key)
        {
            return _texts.GetValue(key);
        }
    }
}
