namespace Launcher.Framework
{
    /// <summary>
    /// Receives the speed of a running download, in bytes per second.
    /// </summary>
    public interface IDownloadSpeedHandler
    {
        void Add(float bytesPerSecond);
    }
}
