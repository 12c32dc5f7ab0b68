/*
 * Carries the user's install choices into a command that makes the chosen folder the launcher's
 * home. The running executable is copied in as Launcher.exe, and the folder is written to the
 * install-info file. The ticked shortcuts are created, and SetRegistryData then runs with the same
 * folder. Any exception logs the error and calls Fail with code 0. The remaining steps are
 * skipped, but steps already done are not undone.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows;
using Launcher.Framework;

namespace Launcher.Dravorio
{
	public struct InstallLauncher
	{
		public readonly string InstallLocation;
		public readonly bool CreateDesktopShortcut;
		public readonly bool CreateStartupShortcut;

		public InstallLauncher(string installLocation, bool createDesktopShortcut, bool createStartupShortcut)
		{
			InstallLocation = installLocation;
			CreateDesktopShortcut = createDesktopShortcut;
			CreateStartupShortcut = createStartupShortcut;
		}
	}

	public class InstallLauncherFactory : IFactory<ICommand>
	{
		public ICommand Create()
		{
			return new InstallLauncherCommand();
		}

		/// <summary>
		/// Puts the running launcher into the chosen folder as Launcher.exe, records the folder
		/// for LauncherUtils.InstallPath, creates the ticked shortcuts and runs SetRegistryData.
		/// </summary>
		private class InstallLauncherCommand : LocalCommand<InstallLauncher>
		{
			private InstallLauncher _data;

			protected override bool HandleInit(ref InstallLauncher data)
			{
				_data = data;
				return true;
			}

			protected override void HandleExecute()
			{
				try
				{
					// A relative path resolves against the current directory, so an absolute path
					// is what gets recorded. An empty or invalid path throws and ends in Fail.
					string installLocation = Path.GetFullPath(_data.InstallLocation);
					Directory.CreateDirectory(installLocation);

					string launcherPath = Utils.CombinePath(installLocation, "Launcher.exe");
					string currentPath = Assembly.GetExecutingAssembly().Location;
					// File.Copy throws when source and destination are the same file. The
					// comparison ignores case because Windows paths do. For example, running from
					// C:\Games\X\Launcher.exe with c:\games\x chosen skips the copy.
					if (!string.Equals(Path.GetFullPath(currentPath), launcherPath, StringComparison.OrdinalIgnoreCase))
					{
						File.Copy(currentPath, launcherPath, true);
					}

					Directory.CreateDirectory(Path.GetDirectoryName(LauncherUtils.InstallInfoFilePath));
					File.WriteAllText(LauncherUtils.InstallInfoFilePath, installLocation);
					App.Log.Info("[InstallLauncher::HandleExecute] Installed to " + installLocation);

					// Both shortcuts use the same name. For a game name of "X", they are X.lnk on
					// the desktop and Programs\X\X.lnk in the Start menu.
					string linkName = LauncherUtils.GameName + ".lnk";
					if (_data.CreateDesktopShortcut)
					{
						string desktop = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
						ShortCut.Create(launcherPath, Utils.CombinePath(desktop, linkName), "", LauncherUtils.GameName);
					}
					if (_data.CreateStartupShortcut)
					{
						string startMenuFolder = Utils.CombinePath(Environment.GetFolderPath(Environment.SpecialFolder.Programs), LauncherUtils.GameName);
						Directory.CreateDirectory(startMenuFolder);
						ShortCut.Create(launcherPath, Utils.CombinePath(startMenuFolder, linkName), "", LauncherUtils.GameName);
					}

					// Runs last, so the registry entry is only written once the files are in
					// place.
					Commander.Execute(new SetRegistryData(installLocation));
				}
				catch (Exception exception)
				{
					App.Log.Error(exception);
					Fail(0, exception.Message);
				}
			}
		}
	}
}
