using System.Windows;
using Launcher.Framework;

namespace Launcher.Dravorio
{
    public struct OpenMainWindow
    {
    }

    public class OpenMainWindowFactory : IFactory<ICommand>
    {
        public ICommand Create()
        {
            return new OpenMainWindowCommand();
        }

        /// <summary>
        /// Reads the saved session first; a player who is not signed in gets the sign-in window,
        /// which runs this command again after a sign-in. A second sign-in window that Logout
        /// opened closes itself on load.
        /// </summary>
        private class OpenMainWindowCommand : LocalCommand<OpenMainWindow>
        {
            protected override bool HandleInit(ref OpenMainWindow data)
            {
                return true;
            }

            protected override void HandleExecute()
            {
                Commander.Execute<ReadUserData>();
                if (App.Player.IsLoggedIn)
                {
                    // The linked accounts aren't saved with the session. A session the server no
                    // longer accepts is logged out here (MobileGetTethers' code 13).
                    Commander.Execute<MobileGetTethers>();
                }
                if (!App.Player.IsLoggedIn)
                {
                    Commander.Execute<OpenAuthWindow>();
                    return;
                }

                var mainWindow = new MainWindow();
                Application.Current.MainWindow = mainWindow;
                mainWindow.Show();
            }
        }
    }
}
