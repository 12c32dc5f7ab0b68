using System;

namespace Launcher.Dravorio
{
    /// <summary>
    /// Where an account comes from: the text before ':' in its Suid, e.g. "site:1" or "fb:2".
    /// </summary>
    public enum EntryPointType
    {
        Unknown,
        Site,
        Fb
    }

    public static class EntryPointTypeUtils
    {
        /// <summary>
        /// The entry point of a Suid prefix; a prefix that names none gives Unknown.
        /// </summary>
        public static EntryPointType FromString(string value)
        {
            switch (value)
            {
                case "site":
                    return EntryPointType.Site;
                case "fb":
                    return EntryPointType.Fb;
                default:
                    return EntryPointType.Unknown;
            }
        }

        /// <summary>
        /// The network an entry point signs in through; Site and Unknown have none and throw.
        /// </summary>
        public static NetworksManager.NetworkType ToNetworkType(EntryPointType entryPoint)
        {
            switch (entryPoint)
            {
                case EntryPointType.Fb:
                    return NetworksManager.NetworkType.Fb;
                default:
                    throw new ArgumentOutOfRangeException(nameof(entryPoint), entryPoint, "No network for this entry point");
            }
        }

        public static EntryPointType FromNetworkType(NetworksManager.NetworkType networkType)
        {
            switch (networkType)
            {
                case NetworksManager.NetworkType.Fb:
                    return EntryPointType.Fb;
                default:
                    throw new ArgumentOutOfRangeException(nameof(networkType), networkType, "Unknown network");
            }
        }
    }
}
