/*
 * Runs a sign-in window that switches between three modes: login, registration and password reset.
 * The current mode lives in _currentState, and every action that changes it calls RefreshState.
 * RefreshState shows or collapses the form sections and stacks the visible ones using measured
 * heights. It fills their text from LionKeys, forces a layout pass and resizes the window to fit.
 * The Play and Reset buttons check the inputs and send commands through Commander; a successful
 * login opens the main window and closes this one. Nothing is set up until the Loaded handler
 * calls Refresh.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using Launcher.Codes;
using Launcher.Framework;
using Rk.Dravorio;

namespace Launcher.Dravorio
{
	public partial class AuthWindow
	{
		/// <summary>
		/// Length in seconds of the height animations in RefreshWindowSize. RefreshState passes
		/// false, so its resizes happen at once and skip these animations.
		/// </summary>
		private const float AnimationTime = 0.5f;
		/// <summary>
		/// The window opens in login mode; each mode switch writes this field first and then calls
		/// RefreshState.
		/// </summary>
		private AuthWindowState _currentState = AuthWindowState.Login;

		public AuthWindow ()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Wires the title-bar buttons and the logo, then applies the current mode; sizing the
		/// window happens last, inside RefreshState.
		/// </summary>
		private void Refresh ()
		{
			RefreshWindowButtons();
			RefreshLogo();
			RefreshState();
		}

		/// <summary>
		/// In reset mode the close button acts as a back button and returns to login; in any other
		/// mode it closes the window.
		/// </summary>
		private void RefreshWindowButtons ()
		{
			MinimizeButton.OnClick += () => WindowState = WindowState.Minimized;
			CloseButton.OnClick += () => {
				if (_currentState == AuthWindowState.ResetPassword) {
					_currentState = AuthWindowState.Login;
					RefreshState();
				}
				else {
					Close();
				}
			};
		}

		/// <summary>
		/// The logo path is ViewUtils.ImagesPath plus a relative file name; if the joined string is
		/// not an absolute URI, the logo is left unchanged. The left offset of -12 places the image
		/// 12 units past the canvas's left edge.
		/// </summary>
		private void RefreshLogo ()
		{
			int width = 300;
			Stretch stretch = Stretch.None;
			int left = -12;
			int bottom = 0;
			string path = "logo/tb_logo.png";

			Uri uri = null;
			if (Uri.TryCreate(ViewUtils.ImagesPath + path, UriKind.Absolute, out uri)) {
				Logo.Source = new BitmapImage(uri);
				Logo.Stretch = stretch;
				Logo.Width = width;

				Canvas.SetLeft(Logo, left);
				Canvas.SetBottom(Logo, bottom);
			}
		}

		/// <summary>
		/// Sums the heights of the visible sections and sizes BodyGrid and the window to fit. The
		/// 100-unit header row is added for the window. Example: body 254 plus sections of
		/// 200 gives BodyGrid 454 and window 554.
		/// </summary>
		private void RefreshWindowSize (bool animated)
		{
			double headerHeight = 100;
			double bodyHeight = 254;

			double additionalHeight = 0.0;
			// ActualHeight comes from the last completed layout pass, which RefreshState runs after
			// setting the visibilities.
			if (LoginRegisterGrid.Visibility == Visibility.Visible) {
				additionalHeight += LoginRegisterGrid.ActualHeight;
			}
			if (ForgotPasswordButtonGrid.Visibility == Visibility.Visible) {
				additionalHeight += ForgotPasswordButtonGrid.ActualHeight;
			}
			if (LoginWithGrid.Visibility == Visibility.Visible) {
				additionalHeight += LoginWithGrid.ActualHeight;
			}
			if (RegisterCheckboxesGrid.Visibility == Visibility.Visible) {
				additionalHeight += RegisterCheckboxesGrid.ActualHeight;
			}
			if (ResetPasswordGrid.Visibility == Visibility.Visible) {
				additionalHeight += ResetPasswordGrid.ActualHeight;
			}

			// The animations start from the current ActualHeight values, so the size changes
			// smoothly; both use the same duration so body and window stay in step. WPF animations
			// hold their end value by default, so after one runs, the direct assignments below
			// stop showing until the animation is removed.
			if (animated) {
				DoubleAnimation bodyAnimation = new DoubleAnimation
				{
					From = BodyGrid.ActualHeight,
					To = bodyHeight + additionalHeight,
					Duration = TimeSpan.FromSeconds(AnimationTime)
				};
				BodyGrid.BeginAnimation(HeightProperty, bodyAnimation);

				DoubleAnimation windowAnimation = new DoubleAnimation
				{
					From = this.ActualHeight,
					To = bodyHeight + additionalHeight + headerHeight,
					Duration = TimeSpan.FromSeconds(AnimationTime)
				};
				this.BeginAnimation(HeightProperty, windowAnimation);
			}
			else {
				BodyGrid.Height = bodyHeight + additionalHeight;
				this.Height = bodyHeight + additionalHeight + headerHeight;
			}
		}

		/// <summary>
		/// Each mode method sets visibilities and text. The UpdateLayout that follows makes the
		/// ActualHeight values that RefreshWindowSize adds up match the new layout.
		/// </summary>
		private void RefreshState ()
		{
			switch (_currentState) {
				case AuthWindowState.Login: {
					RefreshAsLogin();
					break;
				}
				case AuthWindowState.Register: {
					RefreshAsRegister();
					break;
				}
				case AuthWindowState.ResetPassword: {
					RefreshAsResetPassword();
					break;
				}
			}
			UpdateLayout();
			RefreshWindowSize(false);
		}

		/// <summary>
		/// The sections are placed by top margins rather than stacked automatically. The
		/// UpdateLayout call is needed because a section that has just become visible reports zero
		/// ActualHeight until it is measured. Example: a login grid of 150 and a forgot-password
		/// row of 30 put the "log in via" row at top margin 180.
		/// </summary>
		private void RefreshAsLogin ()
		{
			LoginRegisterGrid.Visibility = Visibility.Visible;
			ForgotPasswordButtonGrid.Visibility = Visibility.Visible;
			LoginWithGrid.Visibility = Visibility.Visible;

			ResetPasswordGrid.Visibility = Visibility.Collapsed;
			RegisterCheckboxesGrid.Visibility = Visibility.Collapsed;
			UpdateLayout();

			ForgotPasswordButtonGrid.Margin = new Thickness(0, LoginRegisterGrid.ActualHeight, 0, 0);
			LoginWithGrid.Margin = new Thickness(0, LoginRegisterGrid.ActualHeight + ForgotPasswordButtonGrid.ActualHeight, 0, 0);

			RefreshLoginRegisterGrid();
			RefreshForgotPasswordButton();
			RefreshLoginWithGrid();
		}

		/// <summary>
		/// Registration order from top to bottom: credentials, social buttons, then the terms
		/// checkboxes, which start below the first two combined.
		/// </summary>
		private void RefreshAsRegister ()
		{
			LoginRegisterGrid.Visibility = Visibility.Visible;
			LoginWithGrid.Visibility = Visibility.Visible;
			RegisterCheckboxesGrid.Visibility = Visibility.Visible;

			ForgotPasswordButtonGrid.Visibility = Visibility.Collapsed;
			ResetPasswordGrid.Visibility = Visibility.Collapsed;
			UpdateLayout();

			LoginWithGrid.Margin = new Thickness(0, LoginRegisterGrid.ActualHeight, 0, 0);
			RegisterCheckboxesGrid.Margin = new Thickness(0, LoginRegisterGrid.ActualHeight + LoginWithGrid.ActualHeight, 0, 0);

			RefreshLoginRegisterGrid();
			RefreshRegisterCheckboxes();
		}

		/// <summary>
		/// Only one section is visible here, so no margins are needed; the layout pass and resize
		/// happen afterwards in RefreshState.
		/// </summary>
		private void RefreshAsResetPassword ()
		{
			ResetPasswordGrid.Visibility = Visibility.Visible;

			LoginRegisterGrid.Visibility = Visibility.Collapsed;
			ForgotPasswordButtonGrid.Visibility = Visibility.Collapsed;
			RegisterCheckboxesGrid.Visibility = Visibility.Collapsed;
			LoginWithGrid.Visibility = Visibility.Collapsed;

			RefreshResetPasswordGrid();
		}

		private void RefreshLoginRegisterGrid ()
		{
			EmailInput.PlaceholderText = LionKeys.GeneralTextEnterEmail;
			PasswordInput.PlaceholderText = LionKeys.GeneralTextEnterPassword;
			PlayButton.TextContent = LionKeys.GeneralButtonPlay.ToUpper();

			// Removing before adding leaves exactly one subscription no matter how often the mode
			// is refreshed.
			PlayButton.OnClick -= OnPlayButtonClicked;
			PlayButton.OnClick += OnPlayButtonClicked;

			RefreshLoginRegisterButtons();
		}

		/// <summary>
		/// Rebuilds the line that switches between login and register. Login mode shows a clickable
		/// register link followed by plain text. Register mode shows plain text followed by a
		/// clickable login link. The inlines are cleared first, so the old hyperlinks and their
		/// click handlers are dropped.
		/// </summary>
		private void RefreshLoginRegisterButtons ()
		{
			Color blueColor = Color.FromArgb(255, 87, 142, 201);

			bool isLoginState = _currentState == AuthWindowState.Login;

			Run registerRun = new Run(LionKeys.AuthButtonRegister);
			// Each plain run gets a space on the side that faces its link.
			Run registerDescriptionRun = new Run(LionKeys.AuthButtonRegisterOr + " ");
			Run loginRun = new Run(LionKeys.AuthButtonLogin);
			Run loginDescriptionRun = new Run(" " + LionKeys.AuthButtonOrLogin);

			Hyperlink registerHyperlink = new Hyperlink(registerRun)
			{
				TextDecorations = TextDecorations.Underline,
				Foreground = new SolidColorBrush(blueColor),
			};
			registerHyperlink.Click += (sender, e) => {
					_currentState = AuthWindowState.Register;
					RefreshState();
				};

			Hyperlink loginHyperlink = new Hyperlink(loginRun)
			{
				TextDecorations = TextDecorations.Underline,
				Foreground = new SolidColorBrush(blueColor),
			};
			loginHyperlink.Click += (sender, e) => {
					_currentState = AuthWindowState.Login;
					RefreshState();
				};

			LoginRegisterButtons.Inlines.Clear();
			if (isLoginState) {
				LoginRegisterButtons.Inlines.Add(registerHyperlink);
				LoginRegisterButtons.Inlines.Add(loginDescriptionRun);
			}
			else {
				LoginRegisterButtons.Inlines.Add(registerDescriptionRun);
				LoginRegisterButtons.Inlines.Add(loginHyperlink);
			}
		}

		/// <summary>
		/// Adds one 32x32 button per entry in App.NetworkManager.Networks. Each button uses OAuth
		/// click logic and reports its result to AuthHandler. Clearing first stops repeated
		/// refreshes from adding duplicates; an empty collection leaves the row empty.
		/// </summary>
		private void RefreshLoginWithGrid ()
		{
			LoginWithLabel.Text = LionKeys.GeneralTextLogInVia;

			SocialList.Children.Clear();
			foreach (KeyValuePair<NetworksManager.NetworkType, INetwork> net in App.NetworkManager.Networks) {
				SocialList.Children.Add(new NetworkButton(net.Value, AuthHandler, NetworkButton.ClickLogic.OAuth)
				{
					Width = 32,
					Height = 32,
				});
			}
		}

		private void RefreshForgotPasswordButton ()
		{
			ForgotPasswordText.Text = LionKeys.AuthButtonForgotPassword;

			ForgotPasswordButton.OnClick -= OnForgotPasswordClicked;
			ForgotPasswordButton.OnClick += OnForgotPasswordClicked;
		}

		/// <summary>
		/// Entering reset mode also changes the close button into a back button.
		/// </summary>
		private void OnForgotPasswordClicked ()
		{
			_currentState = AuthWindowState.ResetPassword;
			RefreshState();
		}

		/// <summary>
		/// Builds the terms label as: agree text, terms link, comma, privacy link, comma, payment
		/// link, localized "and", refund link. The plain runs copy the checkbox's font, size and
		/// foreground. The link runs copy font and size but use a fixed opaque color. Underlines
		/// are cleared on both the runs and the hyperlinks.
		/// </summary>
		private void RefreshRegisterCheckboxes ()
		{
			Run agreeRun = new Run(LionKeys.AuthTextAgreePolicyBegin + " ");
			Run andRun = new Run(" " + LionKeys.AuthTextAgreePolicyAnd + " ");
			Run commaRun = new Run(", ");
			Run secondCommaRun = new Run(", ");

			agreeRun.FontFamily = AgreeTermsCheckbox.FontFamily;
			andRun.FontFamily = AgreeTermsCheckbox.FontFamily;
			commaRun.FontFamily = AgreeTermsCheckbox.FontFamily;
			secondCommaRun.FontFamily = AgreeTermsCheckbox.FontFamily;

			agreeRun.Foreground = AgreeTermsCheckbox.Foreground;
			andRun.Foreground = AgreeTermsCheckbox.Foreground;
			commaRun.Foreground = AgreeTermsCheckbox.Foreground;
			secondCommaRun.Foreground = AgreeTermsCheckbox.Foreground;

			agreeRun.FontSize = AgreeTermsCheckbox.FontSize;
			andRun.FontSize = AgreeTermsCheckbox.FontSize;
			commaRun.FontSize = AgreeTermsCheckbox.FontSize;
			secondCommaRun.FontSize = AgreeTermsCheckbox.FontSize;

			Run tosRun = new Run(LionKeys.AuthTextTermsOfService);
			Run ppRun = new Run(LionKeys.AuthTextPrivacyPolicy);
			Run paymentRun = new Run(LionKeys.AuthTextPaymentPolicy);
			Run refundRun = new Run(LionKeys.AuthTextRefundPolicy);

			Color hyperlinkColor = Color.FromArgb(255, 92, 144, 191);

			tosRun.FontFamily = AgreeTermsCheckbox.FontFamily;
			ppRun.FontFamily = AgreeTermsCheckbox.FontFamily;
			paymentRun.FontFamily = AgreeTermsCheckbox.FontFamily;
			refundRun.FontFamily = AgreeTermsCheckbox.FontFamily;

			tosRun.Foreground = new SolidColorBrush(hyperlinkColor);
			ppRun.Foreground = new SolidColorBrush(hyperlinkColor);
			paymentRun.Foreground = new SolidColorBrush(hyperlinkColor);
			refundRun.Foreground = new SolidColorBrush(hyperlinkColor);

			tosRun.FontSize = AgreeTermsCheckbox.FontSize;
			ppRun.FontSize = AgreeTermsCheckbox.FontSize;
			paymentRun.FontSize = AgreeTermsCheckbox.FontSize;
			refundRun.FontSize = AgreeTermsCheckbox.FontSize;

			tosRun.TextDecorations = null;
			ppRun.TextDecorations = null;
			paymentRun.TextDecorations = null;
			refundRun.TextDecorations = null;

			Hyperlink tosHyperlink = new Hyperlink(tosRun);
			tosHyperlink.TextDecorations = null;
			tosHyperlink.NavigateUri = new Uri("https://portal.example/#terms_of_service");
			// Outside a navigation host a WPF Hyperlink does not navigate by itself, so
			// RequestNavigate passes the URI to Process.Start to open it.
			tosHyperlink.RequestNavigate += (sender, e) => Process.Start(e.Uri.ToString());

			Hyperlink ppHyperlink = new Hyperlink(ppRun);
			ppHyperlink.TextDecorations = null;
			ppHyperlink.NavigateUri = new Uri("https://portal.example/#privacy_policy");
			ppHyperlink.RequestNavigate += (sender, e) => Process.Start(e.Uri.ToString());

			Hyperlink paymentHyperlink = new Hyperlink(paymentRun);
			paymentHyperlink.TextDecorations = null;
			paymentHyperlink.NavigateUri = new Uri("https://portal.example/#payment_policy");
			paymentHyperlink.RequestNavigate += (sender, e) => Process.Start(e.Uri.ToString());

			Hyperlink refundHyperlink = new Hyperlink(refundRun);
			refundHyperlink.TextDecorations = null;
			refundHyperlink.NavigateUri = new Uri("https://portal.example/#refund_policy");
			refundHyperlink.RequestNavigate += (sender, e) => Process.Start(e.Uri.ToString());

			// The existing inlines are cleared so each switch into register mode replaces the
			// label instead of appending to it.
			InlineCollection inlines = AgreeTermsCheckbox.Label.Inlines;
			inlines.Clear();
			inlines.Add(agreeRun);
			inlines.Add(tosHyperlink);
			inlines.Add(commaRun);
			inlines.Add(ppHyperlink);
			inlines.Add(secondCommaRun);
			inlines.Add(paymentHyperlink);
			inlines.Add(andRun);
			inlines.Add(refundHyperlink);

			AgreeMarketingCheckbox.Text = LionKeys.AuthTextAgreeMarketing;
		}

		private void RefreshResetPasswordGrid ()
		{
			ResetPasswordTitle.Text = LionKeys.ForgotTextResetTitle;
			EmailToResetInput.PlaceholderText = LionKeys.GeneralTextEnterEmail;
			ResetButton.TextContent = LionKeys.ForgotButtonReset.ToUpper();
			ResetPasswordInfo.Text = LionKeys.ForgotTextInfoWillBeSent;

			ResetButton.OnClick -= OnResetButtonClicked;
			ResetButton.OnClick += OnResetButtonClicked;
		}

		/// <summary>
		/// An empty address only shows a tooltip and sends nothing. On success the "%email%" token
		/// in the confirmation text is replaced with the address entered. No error callback is
		/// given, so the info text stays as it was after a failure.
		/// </summary>
		private void OnResetButtonClicked ()
		{
			string email = EmailToResetInput.Value;
			if (string.IsNullOrEmpty(email)) {
				EmailToResetInput.ShowTooltip(LionKeys.GeneralTextFillFieldEmail);
			}
			else {
				Commander.Execute(new MobileResetEmailPassword(email), onSuccess: () => {
						ResetPasswordInfo.Text = LionKeys.ForgotTextInfoWereSent.Replace("%email%", email);
					});
			}
		}

		/// <summary>
		/// A false result does nothing and the window stays open. True opens the main window before
		/// closing this one.
		/// </summary>
		private void AuthHandler (bool result)
		{
			if (result) {
				Commander.Execute<OpenMainWindow>();
				Close();
			}
		}

		/// <summary>
		/// Logs every failure, then shows a field tooltip for certain codes: 9, 11 or 15 mark the
		/// password and 16 marks the email. Any other code is only logged.
		/// </summary>
		private void ShowLoginError (uint code, string message)
		{
			App.Log.Error(string.Format("Login error: code - {0}, message - {1}", code, message));
			if (code == 9) {
				PasswordInput.ShowTooltip(LionKeys.AuthTextWrongPassword);
			}
			if (code == 11 || code == 15) {
				PasswordInput.ShowTooltip(LionKeys.AuthTextWrongPassword);
			}
			if (code == 16) {
				EmailInput.ShowTooltip(LionKeys.GeneralTextWrongData);
			}
		}

		/// <summary>
		/// Code 21 marks the password field; 18 shows the already-registered text and 16 or 19 the
		/// wrong-data text, both on the email field. Other codes are only logged.
		/// </summary>
		private void ShowRegisterError (uint code, string message)
		{
			App.Log.Error(string.Format("Register error: code - {0}, message - {1}", code, message));
			if (code == 21) {
				PasswordInput.ShowTooltip(LionKeys.AccountPasswordShortError);
			}
			if (code == 18) {
				EmailInput.ShowTooltip(LionKeys.AuthTextAlreadyRegistered);
			}
			if (code == 16 || code == 19) {
				EmailInput.ShowTooltip(LionKeys.GeneralTextWrongData);
			}
		}

		/// <summary>
		/// When both fields are empty, both tooltips show. Any mode other than Login takes the
		/// register path.
		/// </summary>
		private void OnPlayButtonClicked ()
		{
			string email = EmailInput.Value;
			string password = PasswordInput.Value;

			if (string.IsNullOrEmpty(email) || string.IsNullOrEmpty(password)) {
				if (string.IsNullOrEmpty(email)) {
					EmailInput.ShowTooltip(LionKeys.GeneralTextFillFieldEmail);
				}
				if (string.IsNullOrEmpty(password)) {
					PasswordInput.ShowTooltip(LionKeys.GeneralTextFillFieldPassword);
				}
			}
			else {
				if (_currentState == AuthWindowState.Login) {
					OnPlayButtonPressedAsLogin(email, password);
				}
				else {
					OnPlayButtonPressedAsRegister(email, password);
				}
			}
		}

		/// <summary>
		/// Success goes through AuthHandler(true). Failures pass the server's code and message to
		/// ShowLoginError.
		/// </summary>
		private void OnPlayButtonPressedAsLogin (string email, string password)
		{
			Commander.Execute(new MobileGetTokenEmail() {
					Email = email,
					Password = password
				}, onSuccess: () => {
					AuthHandler(true);
				}, onError: ShowLoginError);
		}

		/// <summary>
		/// Registration is sent only when the terms box is checked; the marketing box is not read
		/// here. When Execute returns true, the same credentials are used at once for a login
		/// request, which opens the main window if it succeeds.
		/// </summary>
		private void OnPlayButtonPressedAsRegister (string email, string password)
		{
			if (AgreeTermsCheckbox.Value) {
					MobileRegisterEmailPassword param = new MobileRegisterEmailPassword()
					{
						Email = email,
						Password = password
					};
					var success = Commander.Execute<MobileRegisterEmailPassword>(param, onSuccess: () => {
					},
					onError: ShowRegisterError);

				if (success) {
					OnPlayButtonPressedAsLogin(email, password);
				}
			}
			else {
				AgreeTermsCheckbox.ShowTooltip(LionKeys.AuthTextPleseAgreePolicy);
			}
		}

		/// <summary>
		/// Only the left button drags the window. DragMove returns once the button is released, and
		/// focus then moves to DragRect, away from any input field.
		/// </summary>
		private void DragRect_OnMouseDown (object sender, MouseButtonEventArgs e)
		{
			if (e.ChangedButton == MouseButton.Left) {
				this.DragMove();
				DragRect.Focus();
			}
		}

		/// <summary>
		/// Enter in the credential fields goes through TriggerClick, so it is checked exactly like
		/// a mouse click.
		/// </summary>
		private void OnLoginRegisterEnterPressed (object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Return) {
				PlayButton.TriggerClick();
			}
		}

		/// <summary>
		/// Enter in the reset field starts the same check and request as clicking Reset.
		/// </summary>
		private void OnResetEnterPressed (object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Return) {
				ResetButton.TriggerClick();
			}
		}

		/// <summary>
		/// The three modes the window can show; RefreshState ignores any other value.
		/// </summary>
		private enum AuthWindowState
		{
			Login,
			Register,
			ResetPassword
		}

		/// <summary>
		/// If another window is already open, this one closes itself. An Arabic locale switches the
		/// whole window to right-to-left before Refresh fills it.
		/// </summary>
		private void AuthWindow_OnLoaded (object sender, RoutedEventArgs e)
		{
			//if already loaded another auth window - close him
			if (Application.Current.Windows.Count > 1) {
				this.Close();
			}

			if (Translator.GetLanguage() == LocaleType.ar_AR) {
				this.FlowDirection = FlowDirection.RightToLeft;
			}

			Refresh();
		}
	}
}
