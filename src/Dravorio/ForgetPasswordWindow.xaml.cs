/*
 * Shows the password-reset window. On Loaded it hooks the close, reset and minimize buttons, then
 * fills in the logo and the localized texts. The reset button checks the email field and runs a
 * MobileResetEmailPassword command through Commander. The command's success and failure callbacks
 * update the info text or show a tooltip on the email box. Closing the window first opens the auth
 * window through a command and then closes itself.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Launcher.Framework;
using Rk.Dravorio;

namespace Launcher.Dravorio
{
	public partial class ForgetPasswordWindow: Window
    {
        public ForgetPasswordWindow()
        {
            InitializeComponent();
        }

		/// <summary>
		/// Called from the Loaded handler, after InitializeComponent has created the named elements
		/// that both refresh steps write to.
		/// </summary>
		private void Refresh()
        {
			RefreshLogo();
			RefreshTranslations();
        }

		private void RefreshTranslations()
		{
			EmailInputBox.Placeholder.Text = LionKeys.GeneralTextEnterEmail;
            ResetTitleLabel.Content = LionKeys.ForgotTextResetTitle;

			InfoTextBlock.Text = LionKeys.ForgotTextInfoWillBeSent;

            // The button label is shown in upper case, whatever the case of the translation.
            ResetButton.TextContent = LionKeys.ForgotButtonReset.ToUpper();
        }

		private void RefreshLogo()
        {
            Int32 logoWidth = 300;
            Stretch logoStretch = Stretch.None;
            Int32 logoLeft = -12;
            Int32 logoBottom = 0;
            String logoAsset = "logo/tb_logo.png";

            Uri logoUri;

            // The logo settings are applied only if ImagesPath plus the asset name forms an
            // absolute URI; otherwise the logo keeps its markup state.
            if (Uri.TryCreate(ViewUtils.ImagesPath + logoAsset, UriKind.Absolute, out logoUri))
            {
                Logo.Source = new BitmapImage(logoUri);
                Logo.Stretch = logoStretch;
                Logo.Width = logoWidth;
                Canvas.SetLeft(Logo, logoLeft);
                Canvas.SetBottom(Logo, logoBottom);
            }
        }

		/*
		 * Event handlers
		 */
		private void OnResetButtonClicked()
		{
			String email = EmailInputBox.TextBox.Text;

			// A null or empty email shows a tooltip and sends no request; a whitespace-only email
			// still goes through.
			if (String.IsNullOrEmpty(email))
            {
				EmailInputBox.ShowTooltip(LionKeys.GeneralTextFillFieldEmail);
                return;
            }

			Commander.Execute(new MobileResetEmailPassword(email), 
				
				// success
				() =>
				{
					// On success, the info text is replaced by the translated message with the
					// %email% placeholder filled in with the address that was entered.
					InfoTextBlock.Text = App.GetText.GetValue(LionKeys.ForgotTextInfoWereSent.Key, "%email%", email);
				},

				// fail
				(code, message) =>
				{
					// Only codes 17 and 16 produce a tooltip; any other failure code leaves the
					// window unchanged.
					if (code == 17)
                    {
                        EmailInputBox.ShowTooltip(LionKeys.GeneralTextNotRegisteredEmail);
                    }

					if (code == 16)
                    {
                        EmailInputBox.ShowTooltip(LionKeys.GeneralTextWrongData);
                    }
				});

		}
    
        /*
         * Events for single window buttons 
         */

        private void OnCloseButtonClicked()
        {
            // The auth window is requested before this window closes, so the user returns to
            // sign-in.
            Commander.Execute(new OpenAuthWindow());
            Close();
        }

      	private void OnMinimizeButtonClicked()
        {
			WindowState = WindowState.Minimized;
        }
    
        private void DragRectangle_OnMouseDown(Object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // DragMove needs a pressed left button, so other buttons are ignored here.
            if (e.ChangedButton == MouseButton.Left) DragMove();       
        }

        private void ForgetPasswordWindow_OnLoaded(Object sender, RoutedEventArgs e)
        {
            CloseButton.OnClick += OnCloseButtonClicked;
            ResetButton.OnClick += OnResetButtonClicked;
            MinimizeButton.OnClick += OnMinimizeButtonClicked;

            Refresh();
        }
	}
}
