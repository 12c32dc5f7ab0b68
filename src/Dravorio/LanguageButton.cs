using Launcher.Framework;

namespace Launcher.Dravorio
{
    /// <summary>
    /// An entry of MainWindow's language menu; a click switches the launcher to that language.
    /// </summary>
    public class LanguageButton : CustomButton
    {
        public LanguageButton(LocaleType locale)
        {
            Text = LocaleTypeUtils.ToISO(locale);
            OnClick += () => Commander.Execute(new SetLocale(locale));
        }
    }
}
