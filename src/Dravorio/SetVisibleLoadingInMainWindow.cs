/*
 * Shows or hides the message grid of every open MainWindow. Collapsed also frees the grid's layout
 * space, and with no MainWindow open the command does nothing.
 */
using System.Linq;
using System.Windows;
using Launcher.Framework;

namespace Launcher.Dravorio
{
    public struct SetVisibleLoadingInMainWindow
	{
		public readonly bool IsVisible;

		public SetVisibleLoadingInMainWindow(bool isVisible)
		{
			IsVisible = isVisible;
		}
	}

	public class SetVisibleLoadingInMainWindowFactory : IFactory<ICommand>
	{
		public ICommand Create()
		{
			return new SetVisibleLoadingInMainWindowCommand();
		}

		/// <summary>
		/// Shows or hides MainWindow's "checking updates" message.
		/// </summary>
		private class SetVisibleLoadingInMainWindowCommand : LocalCommand<SetVisibleLoadingInMainWindow>
		{
			private bool _isVisible;

			protected override bool HandleInit(ref SetVisibleLoadingInMainWindow data)
			{
				_isVisible = data.IsVisible;
				return true;
			}

			protected override void HandleExecute()
			{
				// WPF windows belong to the dispatcher thread, so this command has to run on that
				// thread.
				foreach (MainWindow mainWindow in Application.Current.Windows.OfType<MainWindow>())
				{
					mainWindow.MessageGrid.Visibility = _isVisible ? Visibility.Visible : Visibility.Collapsed;
				}
			}
		}
	}
}
