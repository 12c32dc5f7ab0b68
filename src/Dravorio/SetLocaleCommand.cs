/*
 * Switches the launcher's language. HandleInit keeps the chosen locale, and HandleExecute saves
 * it, reloads the texts and replaces each open MainWindow with a new one.
 */
using System.IO;
using System.Linq;
using System.Windows;
using Launcher.Framework;

namespace Launcher.Dravorio
{
    public struct SetLocale
    {
        public readonly LocaleType Locale;

        public SetLocale(LocaleType locale)
        {
            Locale = locale;
        }
    }

    public class SetLocaleFactory : IFactory<ICommand>
    {
        public ICommand Create()
        {
            return new SetLocaleCommand();
        }

        /// <summary>
        /// Saves the chosen language, loads its texts through InitLion and opens MainWindow anew
        /// in it; every window opened after this shows the new language.
        /// </summary>
        private class SetLocaleCommand : LocalCommand<SetLocale>
        {
            private LocaleType _locale;

            protected override bool HandleInit(ref SetLocale data)
            {
                _locale = data.Locale;
                return true;
            }

            protected override void HandleExecute()
            {
                Directory.CreateDirectory(LauncherUtils.GameDataFolderPath);
                // This is written before InitLion runs because InitLion's ChooseLocale reads this
                // file. The enum name written here, e.g. "ar_AR", is what its Enum.TryParse reads
                // back.
                File.WriteAllText(LauncherUtils.LocaleFilePath, _locale.ToString());
                Commander.Execute<InitLion>();

                // The old windows are listed before OpenMainWindow so the new one isn't closed.
                // They close only after it opens, so under WPF's default OnLastWindowClose mode
                // the application never runs out of windows and quits.
                var oldWindows = Application.Current.Windows.OfType<MainWindow>().ToList();
                Commander.Execute<OpenMainWindow>();
                foreach (MainWindow window in oldWindows)
                {
                    window.Close();
                }
            }
        }
    }
}
