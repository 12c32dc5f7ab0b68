/*
 * Drives the account window. On load it sets right-to-left layout for Arabic, calls Refresh and
 * fades in. Refresh fills the shared sections (login identity, delete-game link, id) and then
 * picks a linked or not-linked view from App.Player. The not-linked view runs a two-step email
 * tether. The first click sends the email through MobileSetTether, sets _pinSent and refreshes so
 * the PIN field shows; the second sends MobileTetherConfirm, reloads tethers and refreshes again.
 * The linked view lists tethered social networks and, for site logins, offers a password change;
 * server calls go through Commander.Execute with success and error callbacks.
 */
namespace Launcher.Dravorio
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media.Animation;
    using System.Windows.Media.Imaging;
    using Framework;
    using Rk.Dravorio;

    /// <summary>
    ///     Логика взаимодействия для AccountWindow.xaml
    /// </summary>
    public partial class AccountWindow
    {
        public AccountWindow()
        {
            InitializeComponent();
        }

        #region Enums

        /// <summary>
        /// The two views Refresh chooses between: Linked means the player entered through the site
        /// or has a site tether.
        /// </summary>
        private enum AccountWindowState
        {
            Linked,
            NotLinked
        }

        #endregion

        #region Fields

        /// <summary>
        /// Set only by Refresh and read by RefreshState, which uses it to decide which of the two
        /// grids is visible.
        /// </summary>
        private AccountWindowState _currentState;
        /// <summary>
        /// False until the server accepts the email sent in MobileSetTether. Once true, the
        /// not-linked view swaps the email inputs for the PIN input and the send button confirms
        /// the PIN instead. Nothing in this window sets it back to false.
        /// </summary>
        private bool _pinSent;

        #endregion

        #region Methods

        /// <summary>
        /// Rebuilds the window from App.Player and returns before touching anything when there is
        /// no player. It runs on load and again after each successful tether step, so the close,
        /// exit, delete and send handlers are detached before being attached.
        /// </summary>
        private void Refresh()
        {
            if (App.Player == null)
            {
                return;
            }
            // Header
            WindowTitle.Text = LionKeys.AccountTextWindowTitle;

            // Close button
            CloseButton.OnClick -= OnCloseButtonClicked;
            // Removing before adding leaves a single handler however many times Refresh runs.
            CloseButton.OnClick += OnCloseButtonClicked;

            RefreshAccountGrid();
            RefreshDeleteGameGrid();
            RefreshSuidGrid();

            // A site login counts as linked by itself; any other entry point is linked only when
            // it also has a site tether.
            if (App.Player.EntryPoint == EntryPointType.Site)
            {
                _currentState = AccountWindowState.Linked;
            }
            else
            {
                _currentState = App.Player.HasTether(EntryPointType.Site)
                    ? AccountWindowState.Linked
                    : AccountWindowState.NotLinked;
            }

            RefreshState();
        }

        /// <summary>
        /// Dispatches on _currentState; each branch sets the visibility of both grids itself.
        /// </summary>
        private void RefreshState()
        {
            switch (_currentState)
            {
                case AccountWindowState.Linked:
                    RefreshAsLinked();
                    break;
                case AccountWindowState.NotLinked:
                    RefreshAsNotLinked();
                    break;
            }
        }

        /// <summary>
        /// RefreshLoginViaGrid runs before RefreshAccountLinkedGrid because it may hide
        /// LoginViaGrid when no other network is tethered, and the linked grid reads that
        /// visibility to decide its top margin.
        /// </summary>
        private void RefreshAsLinked()
        {
            AccountLinkedGrid.Visibility = Visibility.Visible;
            AccountNotLinkedGrid.Visibility = Visibility.Hidden;
            LoginViaGrid.Visibility = Visibility.Visible;

            RefreshLoginViaGrid();

            RefreshAccountLinkedGrid();
        }

        private void RefreshAsNotLinked()
        {
            // The social list is part of the linked view only, so it is hidden together with the
            // linked grid.
            LoginViaGrid.Visibility = Visibility.Hidden;

            AccountLinkedGrid.Visibility = Visibility.Hidden;

            AccountNotLinkedGrid.Visibility = Visibility.Visible;

            RefreshAccountNotLinkedGrid();
        }

        /// <summary>
        /// Labels and the logout handler are set before the null check, so they are filled even
        /// without a player. Site logins show the player name in the email field; other entry
        /// points show the network icon, avatar and name instead.
        /// </summary>
        private void RefreshAccountGrid()
        {
            AccountLoggedInLabel.Text = LionKeys.AccountTextYouLoggedInWith;
            ExitButton.Text = LionKeys.AccountButtonLogout;
            ExitButton.OnClick -= OnExitButtonClicked;
            ExitButton.OnClick += OnExitButtonClicked;
            if (App.Player == null)
            {
                return;
            }
            EntryPointType entryPoint = App.Player.EntryPoint;
            if (entryPoint == EntryPointType.Site)
            {
                AccountLoggedInEmail.Visibility = Visibility.Visible;
                AccountLoggedInSocial.Visibility = Visibility.Hidden;

                AccountLoggedInEmail.Text = App.Player.Name;
            }
            else
            {
                AccountLoggedInEmail.Visibility = Visibility.Hidden;
                AccountLoggedInSocial.Visibility = Visibility.Visible;
                // Any exception from mapping the entry point or building the images is logged,
                // which can leave the social block partly filled.
                try
                {
                    NetworksManager.NetworkType networkType = EntryPointTypeUtils.ToNetworkType(entryPoint);
                    INetwork network;
                    if (App.NetworkManager.Networks.TryGetValue(networkType, out network))
                    {
                        // The icon path is built as the images folder, then "networks", then the
                        // network's icon file name.
                        var iconUri = new Uri(Utils.CombinePath(ViewUtils.ImagesPath, "networks", network.Icon));
                        AccountLoggedInASocialIcon.Source = new BitmapImage(iconUri);
                    }
                    if (!string.IsNullOrEmpty(App.Player.Avatar))
                    {
                        Uri avatarUri;
                        // Only an absolute URI is loaded; a relative or malformed avatar string
                        // leaves the avatar image unchanged.
                        if (Uri.TryCreate(App.Player.Avatar, UriKind.Absolute, out avatarUri))
                        {
                            AccountLoggedInAvatar.Source = new BitmapImage(avatarUri);
                        }
                    }

                    AccountLoggedInName.Text = App.Player.Name;
                }
                catch (Exception ex)
                {
                    App.Log.Error(ex);
                }
            }
        }

        /// <summary>
        /// Fills the linked view. Only site logins get the change-password form; for every other
        /// entry point all of its controls are hidden.
        /// </summary>
        private void RefreshAccountLinkedGrid()
        {
            if (LoginViaGrid.Visibility == Visibility.Visible)
            {
                // LoginViaGrid and AccountLinkedGrid overlap in one cell. The top margin pushes
                // the password section below the social list, measured with its new buttons.
                UpdateLayout();
                AccountLinkedGrid.Margin = new Thickness(0, LoginViaGrid.ActualHeight, 0, 0);
            }
            ChangePasswordTitle.Text = LionKeys.AccountChangePasswordTitle;
            SaveButton.Text = LionKeys.AccountButtonChangePassword;
            PasswordInput.PlaceholderText = LionKeys.GeneralTextEnterPassword;
            ConfirmPasswordInput.PlaceholderText = LionKeys.GeneralTextRetryPassword;
            ChangePasswordInfo.Text = LionKeys.AccountPasswordWasChanged;

            if (App.Player.EntryPoint == EntryPointType.Site)
            {
                ChangePasswordPanelTitle.Visibility = PasswordInput.Visibility = Visibility.Visible;
                ConfirmPasswordInput.Visibility = SaveButton.Visibility = Visibility.Visible;
                ChangePasswordInfo.Visibility = Visibility.Hidden;

                // Each empty field gets its own tooltip. Both fields must be filled and equal
                // before MobileChangeEmailPassword is sent.
                SaveButton.OnClick += delegate
                {
                    string password = PasswordInput.Value;
                    string confirmPassword = ConfirmPasswordInput.Value;

                    // check empty fields
                    if (string.IsNullOrEmpty(password) || string.IsNullOrEmpty(confirmPassword))
                    {
                        if (string.IsNullOrEmpty(password))
                        {
                            PasswordInput.ShowTooltip(LionKeys.GeneralTextFillFieldPassword);
                        }
                        if (string.IsNullOrEmpty(confirmPassword))
                        {
                            ConfirmPasswordInput.ShowTooltip(LionKeys.GeneralTextFillFieldPassword);
                        }
                        return;
                    }

                    // check equal of passwords
                    if (password != confirmPassword)
                    {
                        ConfirmPasswordInput.ShowTooltip(LionKeys.AccountTextPasswordsNotEqual);
                        return;
                    }

                    // send amf
                    Commander.Execute(
                        new MobileChangeEmailPassword {Password = password},
                        delegate
                        {
                            // On success the save button is replaced by the "password was changed"
                            // text, and the inputs keep what was typed.
                            SaveButton.Visibility = Visibility.Hidden;
                            ChangePasswordInfo.Visibility = Visibility.Visible;
                        });
                };
            }
            else
            {
                ChangePasswordPanelTitle.Visibility = PasswordInput.Visibility = Visibility.Hidden;
                ConfirmPasswordInput.Visibility = SaveButton.Visibility = Visibility.Hidden;
                ChangePasswordInfo.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// _pinSent picks the step shown. For example, false shows the email and retry fields, and
        /// true shows only the PIN field.
        /// </summary>
        private void RefreshAccountNotLinkedGrid()
        {
            AccountNotLinkedTitle.Text = LionKeys.AccountTextNotLinkedTitle;
            AccountNotLinkedDescription.Text = LionKeys.AccountTextNotLinkedDescription;
            AccountNotLinkedEmailInput.PlaceholderText = LionKeys.GeneralTextEnterEmail;
            AccountNotLinkedRetryEmailInput.PlaceholderText = LionKeys.GeneralTextRetryEmail;

            AccountNotLinkedInfo.Text = LionKeys.AccountTextWeWillSendPin;
            // This placeholder is a fixed string, unlike the other texts, which come from
            // LionKeys.
            AccountNotLinkedPinInput.PlaceholderText = "PIN";

            SendButton.Text = LionKeys.AccountButtonLink;

            if (!_pinSent)
            {
                AccountNotLinkedEmailInput.Visibility = Visibility.Visible;
                AccountNotLinkedRetryEmailInput.Visibility = Visibility.Visible;
                AccountNotLinkedPinInput.Visibility = Visibility.Hidden;
            }
            else
            {
                AccountNotLinkedEmailInput.Visibility = Visibility.Hidden;
                AccountNotLinkedRetryEmailInput.Visibility = Visibility.Hidden;
                AccountNotLinkedPinInput.Visibility = Visibility.Visible;
            }

            //sendButton
            SendButton.OnClick -= OnLinkEmailButtonClicked;
            SendButton.OnClick += OnLinkEmailButtonClicked;
        }

        private void RefreshDeleteGameGrid()
        {
            DeleteGameLabel.Text = LionKeys.DeleteButtonDeleteGame;
            DeleteButton.OnClick -= OnDeleteButtonClicked;
            DeleteButton.OnClick += OnDeleteButtonClicked;
        }

        /// <summary>
        /// Fades opacity from 1 to 0 over 0.1 seconds and closes the window only when the animation
        /// completes.
        /// </summary>
        private void OnCloseButtonClicked()
        {
            var opacityAnimation = new DoubleAnimation
            {
                From = 1,
                To = 0,
                Duration = TimeSpan.FromSeconds(0.1)
            };
            opacityAnimation.Completed += delegate
            {
                Opacity = 0;
                Close();
            };
            BeginAnimation(OpacityProperty, opacityAnimation);
        }

        private void OnExitButtonClicked()
        {
            // Logout goes through Commander; this handler does not close the window itself.
            Commander.Execute<Logout>();
        }

        private void OnDeleteButtonClicked()
        {
            // Deletion runs only from the confirm dialog's callback. The dialog is modal and owned
            // by this window.
            var window = new ConfirmWindow(LionKeys.DeleteTextAreYouSure, LionKeys.DeleteButtonDelete,
                delegate { Commander.Execute<DeleteGame>(); })
            {Owner = this};

            window.ShowDialog();
        }

        /// <summary>
        /// Dereferences App.Player directly and relies on the null check Refresh makes before
        /// calling it.
        /// </summary>
        private void RefreshSuidGrid()
        {
            SuidLabel.Text = LionKeys.AccountTextYourId;
            SuidValue.Text = App.Player.Suid;
        }

        /// <summary>
        /// Handles both linking steps: the first validates and sends the email, the second sends
        /// the PIN together with that same email.
        /// </summary>
        private void OnLinkEmailButtonClicked()
        {
            if (!_pinSent)
            {
                string email = AccountNotLinkedEmailInput.TextBox.Text;
                string retryEmail = AccountNotLinkedRetryEmailInput.TextBox.Text;
                // A failed check shows a tooltip for every condition that fails, later calls on
                // the same input following earlier ones. For example, "a@b" and "a@c" fail only
                // the equality check, so both fields get the not-equal tooltip.
                if (string.IsNullOrEmpty(email) || string.IsNullOrEmpty(retryEmail) || (email != retryEmail) ||
                    !email.Contains("@"))
                {
                    if (string.IsNullOrEmpty(email))
                    {
                        AccountNotLinkedEmailInput.ShowTooltip(LionKeys.GeneralTextFillFieldEmail);
                    }
                    if (string.IsNullOrEmpty(retryEmail))
                    {
                        AccountNotLinkedRetryEmailInput.ShowTooltip(LionKeys.GeneralTextFillFieldEmail);
                    }
                    if (email != retryEmail)
                    {
                        AccountNotLinkedEmailInput.ShowTooltip(LionKeys.AccountTextEmailsNotEqual);
                        AccountNotLinkedRetryEmailInput.ShowTooltip(LionKeys.AccountTextEmailsNotEqual);
                    }
                    if (!email.Contains("@"))
                    {
                        AccountNotLinkedEmailInput.ShowTooltip(LionKeys.AccountTextWrongEmail);
                    }
                }
                else
                {
                    // On success _pinSent flips and Refresh redraws the form as the PIN step. Any
                    // server error is shown as a wrong-email tooltip.
                    Commander.Execute(
                        new MobileSetTether {Email = email},
                        () =>
                        {
                            _pinSent = true;
                            Refresh();
                        },
                        (code, message) => AccountNotLinkedEmailInput.ShowTooltip(LionKeys.AccountTextWrongEmail));
                }
            }
            else
            {
                string pin = AccountNotLinkedPinInput.TextBox.Text;
                // The email input is hidden in this step but still holds the address typed in step
                // one, which is sent with the PIN.
                string email = AccountNotLinkedEmailInput.TextBox.Text;
                if (string.IsNullOrEmpty(pin) || string.IsNullOrEmpty(email))
                {
                    // Only the PIN gets a tooltip here, since the email field is not visible in
                    // this step.
                    if (string.IsNullOrEmpty(pin))
                    {
                        AccountNotLinkedPinInput.ShowTooltip(LionKeys.AccountTextFillFieldPin);
                    }
                }
                else
                {
                    Commander.Execute(
                        new MobileTetherConfirm {Email = email, Pin = pin},
                        () =>
                        {
                            // After confirmation the tether list is fetched again. Refresh runs
                            // only if that call returns true, so HasTether can now report the site
                            // tether and switch the window to the linked view.
                            if (Commander.Execute<MobileGetTethers>())
                            {
                                Refresh();
                            }
                        },
                        (code, message) => AccountNotLinkedPinInput.ShowTooltip(LionKeys.AccountTextWrongPin));
                }
            }
        }

        /// <summary>
        /// Adds a 32 by 32 tether button for each known network the player has tethered, skipping
        /// the one they entered through. When none qualifies the whole grid is hidden, which
        /// RefreshAccountLinkedGrid then sees.
        /// </summary>
        private void RefreshLoginViaGrid()
        {
            PlayViaTitle.Text = LionKeys.GeneralTextLogInVia;

            NetworksManager networks = App.NetworkManager;
            var hasSocials = false;
            foreach (var network in networks.Networks)
            {
                EntryPointType entryPointType = EntryPointTypeUtils.FromNetworkType(network.Key);
                if ((App.Player.EntryPoint == entryPointType) ||
                    !App.Player.HasTether(entryPointType))
                {
                    continue;
                }
                hasSocials = true;
                // The result callback ignores its argument; the button is built with the SetTether
                // click logic.
                var button = new NetworkButton(
                    network.Value,
                    res => { },
                    NetworkButton.ClickLogic.SetTether) {Width = 32, Height = 32};
                SocialList.Children.Add(button);
            }
            if (!hasSocials)
            {
                LoginViaGrid.Visibility = Visibility.Hidden;
            }
        }

        #endregion

        #region Events

        private void DeleteButton_OnMouseEnter(object sender, MouseEventArgs e)
        {
            // Underlining is the hover feedback for the delete link and is removed again on mouse
            // leave.
            DeleteGameLabel.TextDecorations = TextDecorations.Underline;
        }

        private void DeleteButton_OnMouseLeave(object sender, MouseEventArgs e)
        {
            DeleteGameLabel.TextDecorations = null;
        }

        private void AccountWindowNew_OnLoaded(object sender, RoutedEventArgs e)
        {
            // Arabic flips the window to right-to-left while DecorGrid keeps left-to-right.
            if (Translator.GetLanguage() == LocaleType.ar_AR)
            {
                FlowDirection = FlowDirection.RightToLeft;
                DecorGrid.FlowDirection = FlowDirection.LeftToRight;
            }
            // Content is filled before the 0.2 second fade-in from fully transparent starts.
            Refresh();
            var opacityAnimation = new DoubleAnimation
            {
                From = 0,
                To = 1,
                Duration = TimeSpan.FromSeconds(0.2)
            };
            BeginAnimation(OpacityProperty, opacityAnimation);
        }

        private void DragRect_OnMouseDown(object sender, EventArgs args)
        {
            // Pressing the drag area moves keyboard focus onto it.
            DragRect.Focus();
        }

        #endregion
    }
}
