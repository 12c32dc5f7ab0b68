/*
 * Downloads the version config synchronously and copies its five fields into
 * App.RemoteVersionConfig. On a WebException it logs the error and fails with a code that
 * HandleFail turns into the window shown to the player. Only WebException is caught, and the JSON
 * is parsed only after a successful download.
 */
using System.Net;
using System.Text;
using System.Windows;
using Launcher.Codes;
using Launcher.Framework;
using SimpleJSON;

namespace Launcher.Dravorio
{
    public struct LoadRemoteVersionConfig
    {
    }

    public class LoadRemoteVersionConfigFactory : IFactory<ICommand>
    {
        public ICommand Create()
        {
            return new LoadRemoteVersionConfigCommand();
        }

        /// <summary>
        /// Fetches the newest launcher and game versions from WebConfig's VersionConfigUrl. When
        /// the server can't be reached the player gets WebUnavailableWindow, or
        /// NeedWinUpdateWindow when this Windows can't open the secure channel.
        /// </summary>
        private class LoadRemoteVersionConfigCommand : LocalCommand<LoadRemoteVersionConfig>
        {
            protected override bool HandleInit(ref LoadRemoteVersionConfig data)
            {
                return true;
            }

            protected override void HandleExecute()
            {
                string content;
                try
                {
                    using (var client = new WebClient { Encoding = Encoding.UTF8 })
                    {
                        content = client.DownloadString(App.WebConfig.VersionConfigUrl);
                    }
                }
                catch (WebException exception)
                {
                    App.Log.Error(exception);
                    // SecureChannelFailure gets its own code so HandleFail can pick
                    // NeedWinUpdateWindow. Every other status, such as a timeout or a name
                    // resolution failure, becomes WebUnavailable.
                    Fail(exception.Status == WebExceptionStatus.SecureChannelFailure ? ErrorCodes.SecureChannelFailure : ErrorCodes.WebUnavailable,
                        exception.Message);
                    // Stops here so that App.RemoteVersionConfig keeps its earlier values when the
                    // download fails.
                    return;
                }

                JSONNode json = JSON.Parse(content);
                RemoteVersionConfig config = App.RemoteVersionConfig;
                // Each value is read by its exact camelCase key. The ?. gives a null field for a
                // null node instead of throwing.
                config.ActualLauncherVersion = json["actualLauncherVersion"]?.Value;
                config.FriendlyLauncherName = json["friendlyLauncherName"]?.Value;
                config.LauncherStaticUri = json["launcherStaticUri"]?.Value;
                config.ActualGameVersion = json["actualGameVersion"]?.Value;
                config.GameArchiveUri = json["gameArchiveUri"]?.Value;
            }

            protected override bool HandleFail(uint code, string message)
            {
                // Show opens the window without blocking this command.
                Window window = code == ErrorCodes.SecureChannelFailure ? new NeedWinUpdateWindow() : new WebUnavailableWindow();
                window.Show();
                return true;
            }
        }
    }
}
