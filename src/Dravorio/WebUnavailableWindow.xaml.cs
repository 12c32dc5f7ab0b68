/*
 * Tells the user that the game website cannot be reached and shows its address as a clickable
 * link. By default it closes all other application windows on load. Passing false to the
 * constructor keeps those windows open.
 */
using System.Diagnostics;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Net.NetworkInformation;
using Launcher.Framework;

namespace Launcher.Dravorio
{
	public partial class WebUnavailableWindow : Window
	{
        bool _isAllNeedToClose = true;

		public WebUnavailableWindow(bool isAllNeedToClose = true)
		{
			_isAllNeedToClose = isAllNeedToClose;
			InitializeComponent();
		}
		private void Link_MouseUp(object sender, MouseButtonEventArgs e)
		{
			System.Diagnostics.Process.Start(Link.Text);
		}

		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			if (_isAllNeedToClose)
			{
				foreach (Window window in App.Current.Windows)
				{
					if (window != this)
					{
						window.Close();
					}
				}
			}

			Title = Translator.Translate(Title);
			Text1.Text = Translator.Translate(Text1.Text);
			Text2.Text = Translator.Translate(Text2.Text);
			// Link_MouseUp reads this text back, so a click opens whatever address is assigned
			// here.
			Link.Text = LauncherUtils.GameWebSite;
		}
	}
}
