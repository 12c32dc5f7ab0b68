/*
 * HandleExecute asks ChooseLocale for a locale, loads that locale's JSON resource into App.GetText
 * and passes both to Translator, where every later LionKey conversion reads. SetLocale runs it
 * again after saving a new choice.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using Launcher.Framework;

namespace Launcher.Dravorio
{
    public struct InitLion
    {
    }

    public class InitLionFactory : IFactory<ICommand>
    {
        public ICommand Create()
        {
            return new InitLionCommand();
        }

        /// <summary>
        /// Loads the texts of the saved language, else of the system's language when the launcher
        /// offers it, else English, from Assets/Data/Lion/&lt;locale&gt;.json.
        /// </summary>
        private class InitLionCommand : LocalCommand<InitLion>
        {
            protected override bool HandleInit(ref InitLion data)
            {
                return true;
            }

            protected override void HandleExecute()
            {
                LocaleType locale = ChooseLocale();
                // The enum name is the file name, so ru_RU loads "Data/Lion/ru_RU.json" under
                // AssetsPath.
                var uri = new Uri(LauncherUtils.AssetsPath + "Data/Lion/" + locale + ".json");
                using (var reader = new StreamReader(Application.GetResourceStream(uri).Stream, Encoding.UTF8))
                {
                    App.GetText.Load(reader.ReadToEnd());
                }
                Translator.SetLanguage(locale, App.GetText);
                App.Log.Info("[InitLion::HandleExecute] Language " + locale);
            }

            private static LocaleType ChooseLocale()
            {
                string path = LauncherUtils.LocaleFilePath;
                // Trim lets a saved name with a trailing newline still parse. Contains rejects
                // anything that parses but isn't offered, such as a number Enum.TryParse accepts.
                if (File.Exists(path) && Enum.TryParse(File.ReadAllText(path).Trim(), out LocaleType saved)
                    && Translator.AvailableLanguages.Contains(saved))
                {
                    return saved;
                }

                // For example, a UI culture of ru-RU gives "ru_", which matches ru_RU. With no
                // match, FirstOrDefault returns default(LocaleType), the enum's zero value.
                string system = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName + "_";
                return Translator.AvailableLanguages.FirstOrDefault(locale => locale.ToString().StartsWith(system));
            }
        }
    }
}
