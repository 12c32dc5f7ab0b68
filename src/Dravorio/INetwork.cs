using System;
using Launcher.Dravorio;

namespace Rk.Dravorio
{
    /// <summary>
    /// A social network whose sign-in page opens in BrowserWindow.
    /// </summary>
    public interface INetwork
    {
        /// <summary>
        /// File name of the network's icon under Assets/Images/networks.
        /// </summary>
        string Icon { get; }

        /// <summary>
        /// The sign-in page.
        /// </summary>
        string Url { get; }

        NetworksManager.NetworkType Type { get; }

        /// <summary>
        /// Reads the sign-in result from a page the browser has loaded; true once it is there.
        /// </summary>
        bool Execute(Uri uri);
    }
}
