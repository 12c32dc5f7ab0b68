using System.Collections.Generic;
using Rk.Dravorio;

namespace Launcher.Dravorio
{
    /// <summary>
    /// The social networks a player can sign in with; the sign-in windows show a button for each.
    /// </summary>
    public class NetworksManager
    {
        public enum NetworkType
        {
            Fb
        }

        public Dictionary<NetworkType, INetwork> Networks { get; } = new Dictionary<NetworkType, INetwork>
        {
            { NetworkType.Fb, new FbNetwork() }
        };
    }
}
