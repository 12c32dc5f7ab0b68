/*
 * Shows a message in a modal PopupWindow and also writes it to the log at error level. HandleInit
 * copies the message out of the data struct so that HandleExecute can use it later.
 */
using Launcher.Framework;

namespace Launcher.Dravorio
{
    public struct OpenPopupWindow
    {
        public string Message;

        public OpenPopupWindow(string message)
        {
            Message = message;
        }
    }

    public class OpenPopupWindowFactory : IFactory<ICommand>
    {
        public ICommand Create()
        {
            return new OpenPopupWindowCommand();
        }

        private class OpenPopupWindowCommand : LocalCommand<OpenPopupWindow>
        {
            private string _message;

            protected override bool HandleInit(ref OpenPopupWindow data)
            {
                _message = data.Message;
                return true;
            }

            /// <summary>
            /// The popup is modal, so the player reads the message before going on.
            /// </summary>
            protected override void HandleExecute()
            {
                App.Log.Error("[OpenPopupWindow] " + _message);
                // ShowDialog blocks until the popup closes, so the command only finishes after the
                // player dismisses it.
                new PopupWindow(_message).ShowDialog();
            }
        }
    }
}
