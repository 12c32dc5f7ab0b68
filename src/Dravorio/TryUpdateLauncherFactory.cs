/*
 * Checks whether the remote configuration names a different launcher version from the local one
 * and, if so, replaces the running launcher. The factory hands out a command whose init step keeps
 * the download speed handler. Its execute step runs Try: Try downloads the new launcher into the
 * install folder, writes out the embedded LauncherUpdater.exe, starts it with this process's id
 * and both paths, then shuts the app down. A false result or any thrown exception ends in Fail.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows;
using Launcher.Framework;

namespace Launcher.Dravorio
{
    public class TryUpdateLauncherFactory : IFactory<ICommand>
    {
        #region IFactory<ICommand>

        public ICommand Create()
		{
			return new TryUpdateLauncherCommand();
        }

	    #endregion

		private class TryUpdateLauncherCommand : LocalCommand<TryUpdateLauncher>
		{			
			private IDownloadSpeedHandler _downloadSpeedHandler;

			#region LocalCommand<TryUpdateLauncher>

			protected override bool HandleInit(ref TryUpdateLauncher data)
			{
				// Kept so the download in Try can report progress through the handler supplied
				// with the command data.
				_downloadSpeedHandler = data.DownloadSpeedHandler;
				return true;
			}

			protected override void HandleExecute()
			{
				try
				{
					// Try returns false both when versions match and on handled errors, so those
					// cases all report the same failure text.
					if (Try())
						Success();
					else 
						Fail(0, "No update availiable");
				}
				catch (Exception ex)
				{
					App.Log.Error(ex);
					Fail(0, ex.Message);
				}
			}

			protected override bool HandleFail(uint code, string message)
			{
				return true;
			}

			#endregion

			private bool Try()
			{
				string updateToLocation = LauncherUtils.InstallPath;
				if (string.IsNullOrEmpty(updateToLocation))
				{
					App.Log.Error("[TryUpdateLauncher::Try] Install location is null or empty");
					return false;
				}

				// Only equality is tested, so any mismatch triggers a download, even a remote
				// value that looks older.
				if (App.RemoteVersionConfig.ActualLauncherVersion == App.LocalVersionConfig.CurrentLauncherVersion)
					return false;

				App.Log.Info("[TryUpdateLauncher::Try] ActualLauncherVersion=" + App.RemoteVersionConfig.ActualLauncherVersion + "; CurrentLauncherVersion=" +
				             App.LocalVersionConfig.CurrentLauncherVersion + " ");

				// The remote friendly name only affects the URL. The local target is always named
				// Launcher.exe.
				string launcherName = string.IsNullOrEmpty(App.RemoteVersionConfig.FriendlyLauncherName) ? "Launcher.exe" : App.RemoteVersionConfig.FriendlyLauncherName;
				string downloadUrl = Utils.CombinePath(new[]
				{
					App.RemoteVersionConfig.LauncherStaticUri,
					App.RemoteVersionConfig.ActualLauncherVersion,
					launcherName
				});
				// The download lands as a file named after the remote version, directly inside the
				// install folder.
				string downloadTo = Utils.CombinePath(new[]
				{
					updateToLocation,
					App.RemoteVersionConfig.ActualLauncherVersion
				});
				string currentLauncherLocation = Utils.CombinePath(new[]
				{
					updateToLocation,
					"Launcher.exe"
				});

				// A version string with ".." segments could otherwise resolve the download path
				// outside the install folder.
				if (!IsInsideFolder(updateToLocation, downloadTo))
				{
					App.Log.Error("[TryUpdateLauncher::Try] Download location is outside of install location: " + downloadTo);
					return false;
				}

				try
				{
					if (File.Exists(downloadTo))
						File.Delete(downloadTo);
				}
				catch (Exception ex)
				{
					App.Log.Error(ex);
					return false;
				}

				// Success is judged only by the file existing afterward, not by any result from
				// the download call.
				Utils.Download(downloadUrl, downloadTo, _downloadSpeedHandler, 0);
				if (File.Exists(downloadTo))
				{
					string updaterLocation = Utils.CombinePath(new[]
					{
						updateToLocation,
						"LauncherUpdater.exe"
					});

					// Deleting outside a try means a locked updater file throws, and
					// HandleExecute's catch turns that into Fail.
					if (File.Exists(updaterLocation))
						File.Delete(updaterLocation);

					Uri resourceLocater = new Uri("pack://application:,,,/Tools/LauncherUpdater.exe");
					using (Stream resourceStream = Application.GetResourceStream(resourceLocater)?.Stream)
					{
						if (resourceStream != null)
						{
							using (FileStream dest = File.Create(updaterLocation))
							{
								resourceStream.Seek(0, SeekOrigin.Begin);
								Utils.CopyTo(resourceStream, dest);
							}
						}
						else
						{
							App.Log.Error("[TryUpdateLauncher::Try] resourceStream != null");
						}
					}

					try
					{
						int curProcId = Process.GetCurrentProcess().Id;
						// Arguments are the process id, then the quoted current and downloaded
						// launcher paths, quoted so paths with spaces survive.
						Process.Start(updaterLocation, string.Format(@"{0} ""{1}"" ""{2}""", curProcId, currentLauncherLocation, downloadTo));
						// The updater waits for this process to end before it replaces the launcher.
						Application.Current.Shutdown();
					}
					catch (Exception ex)
					{
						App.Log.Error(ex);
						return false;
					}

					return true;
				}

				return false;
			}

			private static bool IsInsideFolder(string baseFolder, string path)
			{
				// The trailing separator stops sibling prefixes matching: base "C:\Games" becomes
				// "C:\Games\", so "C:\GamesX\v2" fails while "C:\Games\v2" passes.
				string fullBase = Path.GetFullPath(baseFolder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
				string fullPath = Path.GetFullPath(path);
				return fullPath.StartsWith(fullBase, StringComparison.OrdinalIgnoreCase);
			}
		}
	}
}
