using System.Windows;
using Launcher.Framework;

namespace Launcher.Dravorio
{
	public struct InstallLauncher
	{
		public readonly string InstallLocation;
		public readonly bool CreateDesktopShortcut;
		public readonly bool CreateStartupShortcut;

		/// <summary>
		/// Payload for the InstallLauncher command. All fields are readonly, so the values are
		/// fixed when the struct is built.
		/// </summary>
		public InstallLauncher(string installLocation, bool createDesktopShortcut, bool createStartupShortcut)
		{
			InstallLocation = installLocation;
			CreateDesktopShortcut = createDesktopShortcut;
			CreateStartupShortcut = createStartupShortcut;
		}
	}
}
