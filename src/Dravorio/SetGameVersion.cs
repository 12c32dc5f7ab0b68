using System;
using Launcher.Framework;

namespace Launcher.Dravorio
{
    public struct SetGameVersion
    {
        public readonly string Version;

        /// <summary>
        /// Payload for SetGameVersion; Version cannot change after construction.
        /// </summary>
        public SetGameVersion(string version)
        {
            Version = version;
        }
    }
}
