/*
 * Provides a command that hides the main window's loading indicator by running
 * SetVisibleLoadingInMainWindow(false). Its data struct is empty and HandleInit always accepts it,
 * and the factory builds a new command on each Create.
 */
using Launcher.Framework;

namespace Launcher.Dravorio
{
    public struct HideLoadingInMainWindow
    {
    }

    public class HideLoadingInMainWindowFactory : IFactory<ICommand>
    {
        public ICommand Create()
        {
            return new HideLoadingInMainWindowCommand();
        }

        private class HideLoadingInMainWindowCommand : LocalCommand<HideLoadingInMainWindow>
        {
            protected override bool HandleInit(ref HideLoadingInMainWindow data)
            {
                return true;
            }

            protected override void HandleExecute()
            {
                Commander.Execute(new SetVisibleLoadingInMainWindow(false));
            }
        }
    }
}
