using Launcher.Framework;

namespace Launcher.Dravorio
{
    public struct SetVisibleLoadingInMainWindow
	{
		public readonly bool IsVisible;

		/// <summary>
		/// Payload for SetVisibleLoadingInMainWindow; IsVisible is fixed at construction.
		/// </summary>
		public SetVisibleLoadingInMainWindow(bool isVisible)
		{
			IsVisible = isVisible;
		}
	}
}
