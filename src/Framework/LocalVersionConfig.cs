namespace Launcher.Framework
{
    /// <summary>
    /// Versions of the running launcher and of the installed game, filled by
    /// LoadCurrentVersionConfig; SetGameVersion records a new game version.
    /// </summary>
    public class LocalVersionConfig
    {
        public string CurrentLauncherVersion { get; set; }

        public string CurrentGameVersion { get; set; }

        /// <summary>
        /// The file in the install folder that holds the installed game's version.
        /// </summary>
        public static string GameVersionFilePath => Utils.CombinePath(LauncherUtils.InstallPath, "GameVersion.txt");
    }
}
