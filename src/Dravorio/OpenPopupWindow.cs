using Launcher.Framework;

namespace Launcher.Dravorio
{
    public struct OpenPopupWindow
    {
        public string Message;

        /// <summary>
        /// Payload for the OpenPopupWindow command; Message holds the text it carries.
        /// </summary>
        public OpenPopupWindow(string message)
        {
            Message = message;
        }
    }
}
