/*
 * Shows a small confirmation popup with a message and one action button. The constructor only
 * stores the text, label and handler. Window_Loaded copies them into the XAML controls, centers
 * the popup over the main window, and wires both the close button and focus loss to a single
 * guarded close.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Launcher.Framework;

namespace Launcher.Dravorio
{
	public partial class ConfirmWindow: Window
	{
		private String _text;
		private String _buttonText;
		private Action _buttonHandler;

		public ConfirmWindow(String text, String buttonText, Action buttonHandler)
		{
			_text = text;
			_buttonText = buttonText;
			_buttonHandler = buttonHandler;
			InitializeComponent();
		}

		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			if (Translator.GetLanguage() == LocaleType.ar_AR)
			{
				this.FlowDirection = FlowDirection.RightToLeft;
			}

			Window mainWindow = App.Current.MainWindow;
			if (mainWindow != null)
			{
				// Отцентровка по координатам основного окна
				 Left = mainWindow.Left + (mainWindow.Width - ActualWidth) / 2;
                 Top = mainWindow.Top + (mainWindow.Height - ActualHeight) / 2;
			}

			Message.Text = _text;
			ActionButton.Text = _buttonText;
			CloseButton.OnClick += CloseWindow;
			Deactivated += CloseHandler;
			ActionButton.OnClick += _buttonHandler;
		}

		private void CloseWindow()
		{
			// The close button and Deactivated both route here, so the flag turns every later call
			// into a no-op.
			if (isClosed) return;
			isClosed = true;
			Close();
		}

		private void CloseHandler(Object sender, EventArgs e)
		{
			CloseWindow();
		}
		private bool isClosed = false;
	}
}
