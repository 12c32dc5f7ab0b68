using Launcher.Framework;

namespace Launcher.Dravorio
{
    public struct TryUpdateLauncher
    {
        /// <summary>
        /// Gets the speed of the launcher download; null when nothing shows it.
        /// </summary>
        public IDownloadSpeedHandler DownloadSpeedHandler;
    }
}
