/*
 * A user control that shows one INetwork as a button and, depending on ClickLogic, either runs a
 * browser sign-in or sets a tether. On Loaded it loads the network's icon from the application's
 * pack resources and hooks the click. In OAuth mode a click opens a modal BrowserWindow at the
 * network's URL, and each completed page load is passed to the network's Execute. Once Execute
 * returns true, an FbNetwork's credentials are sent as MobileGetTokenFb, the result goes to the
 * handler and the browser closes. In SetTether mode, the launcher restarts only when setting the
 * tether succeeds.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using Launcher.Framework;
using Rk.Dravorio;

namespace Launcher.Dravorio
{
    public partial class NetworkButton : UserControl
    {
        public enum ClickLogic
        {
            OAuth,
            SetTether
        }

        private INetwork _network;
        private Action<Boolean> _handler;
        private ClickLogic _clickLogic;
        private BrowserWindow _browserWindow;

        public NetworkButton(INetwork network, Action<Boolean> handler, ClickLogic clickLogic = ClickLogic.OAuth)
        {
            _network = network;
            _handler = handler;
            _clickLogic = clickLogic;

            InitializeComponent();
        }

        private void NetworkButton_OnLoaded(Object sender, RoutedEventArgs e)
        {
            // The icon name is appended to a fixed resource folder, so the icon file must exist
            // there as an application resource.
            var image = new System.Windows.Media.Imaging.BitmapImage(new Uri("pack://application:,,,/Assets/Images/networks/" + _network.Icon));

            Button.BackgroundNormal = image;
            Button.OnClick += OnButtonClicked;
        }

        private void OnButtonClicked()
        {
            if (_clickLogic == ClickLogic.OAuth)
            {
                // in case of a previous click and the window wasn't closed
                if (_browserWindow != null)
                {
                    _browserWindow.Close();
                    _browserWindow = null;
                }

                // find the last window so this window can be a child
                Window parent = null;

                // The loop keeps the last matching window in Application.Current.Windows order; if
                // none matches, parent stays null and the dialog opens without an owner.
                foreach (Window window in  Application.Current.Windows)
                {
                    if (window is AuthWindow || window is MainWindow || window is PopupWindow
                        || window is ConfirmWindow || window is AccountWindow)
                    {
                        parent = window;
                    }
                }

                _browserWindow = new BrowserWindow(_network.Url, OnBrowserLoadCompleted);
                _browserWindow.Owner = parent;
                // ShowDialog blocks until the browser window closes, which OnBrowserLoadCompleted
                // does once the network accepts a URI.
                _browserWindow.ShowDialog();
            }

            else
            {
                if (App.Player.SetTether(EntryPointTypeUtils.FromNetworkType(_network.Type)))
                    Commander.Execute(new RestartLauncher());
                    
            }
        }

        private void OnBrowserLoadCompleted(Uri uri)
        {
            if (_network.Execute(uri))
            {
                var fbNetwork = _network as FbNetwork;

                // For any network that is not an FbNetwork, no command runs and the handler
                // receives false even though Execute succeeded.
                var result = false;
                if (fbNetwork != null)
                {
                    var token = new MobileGetTokenFb
                    {
                        AccessToken = fbNetwork.AccessToken,
                        UserId = fbNetwork.UserId
                    };

                    result = Commander.Execute(token);
                }

                if (_handler != null) _handler(result);

                // Closing here ends the modal ShowDialog call made in OnButtonClicked.
                _browserWindow.Close();
            }
        }
    }
}
