using System;
using System.IO;

namespace Launcher.Framework
{
    /// <summary>
    /// Names and places of the launcher and the game. The game reads its data, such as the
    /// signed-in user, from GameDataFolderPath.
    /// </summary>
    public static class LauncherUtils
    {
        public const string GameName = "Triumph";
        public const string CompanyName = "Welnetix";

        /// <summary>
        /// Pack URI of the launcher's resources; it ends with '/' because callers append to it.
        /// </summary>
        public const string AssetsPath = "pack://application:,,,/Assets/";

        public const string GameWebSite = "https://portal.example/";
        public const string SupportWebSite = "https://portal.example/#support";

        public static string AppDataPath => Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);

        /// <summary>
        /// The game's own data folder, %USERPROFILE%\AppData\LocalLow\company\game.
        /// </summary>
        public static string GameDataFolderPath => Utils.CombinePath(
            Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "AppData", "LocalLow", CompanyName, GameName);

        public static string UserDataPath => Utils.CombinePath(GameDataFolderPath, "User.json");

        /// <summary>
        /// Holds the language the player chose, written by SetLocale and read by InitLion.
        /// </summary>
        public static string LocaleFilePath => Utils.CombinePath(GameDataFolderPath, "Locale.txt");

        /// <summary>
        /// Holds the folder the game was installed into, written by InstallLauncher.
        /// </summary>
        public static string InstallInfoFilePath => Utils.CombinePath(GameDataFolderPath, "InstallInfo.txt");

        /// <summary>
        /// The recorded install folder, or an empty string when none is recorded.
        /// </summary>
        public static string InstallPath => File.Exists(InstallInfoFilePath) ? File.ReadAllText(InstallInfoFilePath).Trim() : string.Empty;

        public static bool IsInstalled
        {
            get
            {
                string installPath = InstallPath;
                return !string.IsNullOrEmpty(installPath) && Directory.Exists(installPath);
            }
        }
    }
}
