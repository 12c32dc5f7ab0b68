using System.Diagnostics;
using System.Reflection;
using System.Windows;
using Launcher.Framework;

namespace Launcher.Dravorio
{
    public struct RestartLauncher
    {
    }

    public class RestartLauncherFactory : IFactory<ICommand>
    {
        public ICommand Create()
        {
            return new RestartLauncherCommand();
        }

        /// <summary>
        /// Starts a new copy of the launcher, which reads the saved session again, and ends this one.
        /// </summary>
        private class RestartLauncherCommand : LocalCommand<RestartLauncher>
        {
            protected override bool HandleInit(ref RestartLauncher data)
            {
                return true;
            }

            protected override void HandleExecute()
            {
                Process.Start(Assembly.GetExecutingAssembly().Location);
                Application.Current.Shutdown();
            }
        }
    }
}
