using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Launcher.Framework;

namespace Launcher.Dravorio
{
    public struct TryUpdateGame
    {
        /// <summary>
        /// Gets the speed of the game download; MainWindow passes its SpeedFilter.
        /// </summary>
        public IDownloadSpeedHandler DownloadSpeedHandler;
    }

    public class TryUpdateGameFactory : IFactory<ICommand>
    {
        public ICommand Create()
        {
            return new TryUpdateGameCommand();
        }

        /// <summary>
        /// Compares the installed game version with the server's. When they differ, MainWindow
        /// goes to Download while the archive is downloaded and unpacked into the install folder
        /// off the UI thread; then the version is recorded and MainWindow goes back to Play, which
        /// checks again and finds the game up to date.
        /// </summary>
        private class TryUpdateGameCommand : LocalCommand<TryUpdateGame>
        {
            /// <summary>
            /// A MainWindow opened during a download (e.g. after a language switch) shows it
            /// instead of starting another.
            /// </summary>
            private static bool _updating;

            private IDownloadSpeedHandler _downloadSpeedHandler;

            protected override bool HandleInit(ref TryUpdateGame data)
            {
                _downloadSpeedHandler = data.DownloadSpeedHandler;
                return true;
            }

            protected override void HandleExecute()
            {
                string installPath = LauncherUtils.InstallPath;
                if (string.IsNullOrEmpty(installPath))
                {
                    Fail(0, "[TryUpdateGame::HandleExecute] Install location is null or empty");
                    return;
                }

                Commander.Execute(new SetVisibleLoadingInMainWindow(true));
                string version = App.RemoteVersionConfig.ActualGameVersion;
                if (!_updating && version == App.LocalVersionConfig.CurrentGameVersion)
                {
                    Commander.Execute<HideLoadingInMainWindow>();
                    return;
                }

                CurrentMainWindow()?.SetState(MainWindow.MainWindowState.Download);
                if (_updating)
                {
                    return;
                }

                _updating = true;
                App.Log.Info($"[TryUpdateGame::HandleExecute] Updating game from {App.LocalVersionConfig.CurrentGameVersion} to {version}");
                string archiveUri = App.RemoteVersionConfig.GameArchiveUri;
                Task.Run(() => Update(installPath, archiveUri)).ContinueWith(task =>
                {
                    _updating = false;
                    Commander.Execute<HideLoadingInMainWindow>();
                    if (task.Exception != null)
                    {
                        // The popup is modal, so the next try starts only after the player read it.
                        Commander.Execute(new OpenPopupWindow(task.Exception.InnerException.Message));
                    }
                    else
                    {
                        Commander.Execute(new SetGameVersion(version));
                    }

                    MainWindow mainWindow = CurrentMainWindow();
                    mainWindow?.SetState(MainWindow.MainWindowState.Play);
                    mainWindow?.RefreshVersion();
                }, TaskScheduler.FromCurrentSynchronizationContext());
            }

            private void Update(string installPath, string archiveUri)
            {
                App.CurrentSize = App.TotalSize = App.UnpackedFiles = App.TotalFiles = 0;
                string archivePath = Path.Combine(Path.GetTempPath(), LauncherUtils.GameName + ".zip");
                Utils.Download(archiveUri, archivePath, _downloadSpeedHandler, 2, (received, total) =>
                {
                    App.TotalSize = (int) Math.Max(received, total);
                    App.CurrentSize = (int) received;
                });

                using (ZipArchive archive = ZipFile.OpenRead(archivePath))
                {
                    App.TotalFiles = archive.Entries.Count;
                    foreach (ZipArchiveEntry entry in archive.Entries)
                    {
                        string target = Path.Combine(installPath, entry.FullName);
                        Directory.CreateDirectory(Path.GetDirectoryName(target));
                        if (entry.Name.Length > 0)
                        {
                            entry.ExtractToFile(target, true);
                        }
                        App.UnpackedFiles++;
                    }
                }
                File.Delete(archivePath);
            }

            private static MainWindow CurrentMainWindow()
            {
                return Application.Current.Windows.OfType<MainWindow>().LastOrDefault();
            }
        }
    }
}
