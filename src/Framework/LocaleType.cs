namespace Launcher.Framework
{
    /// <summary>
    /// The languages of the launcher; the name is the language file's name, e.g. "ru_RU".
    /// English comes first, so it is the default.
    /// </summary>
    public enum LocaleType
    {
        en_US,
        ru_RU,
        ar_AR
    }

    public static class LocaleTypeUtils
    {
        /// <summary>
        /// The two-letter language code, as shown in the language menu, e.g. "RU".
        /// </summary>
        public static string ToISO(LocaleType locale)
        {
            return locale.ToString().Substring(0, 2).ToUpperInvariant();
        }
    }
}
