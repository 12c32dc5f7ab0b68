namespace Launcher.Framework
{
    /// <summary>
    /// The newest launcher and game on the server, filled by LoadRemoteVersionConfig.
    /// </summary>
    public class RemoteVersionConfig
    {
        public string ActualLauncherVersion { get; set; }

        public string FriendlyLauncherName { get; set; }

        /// <summary>
        /// Base URI of the launcher files: LauncherStaticUri/version/FriendlyLauncherName.
        /// </summary>
        public string LauncherStaticUri { get; set; }

        public string ActualGameVersion { get; set; }

        public string GameArchiveUri { get; set; }
    }
}
