/*
 * Carries a version string into a command that writes it to the game version file and then updates
 * App.LocalVersionConfig, so the running launcher and the next start see the same version.
 */
using System;
using Launcher.Framework;

namespace Launcher.Dravorio
{
    public struct SetGameVersion
    {
        public readonly string Version;

        public SetGameVersion(string version)
        {
            Version = version;
        }
    }

    public class SetGameVersionFactory : IFactory<ICommand>
    {
        public ICommand Create()
        {
            return new SetGameVersionCommand();
        }

        /// <summary>
        /// Records the installed game's version in the install folder, where
        /// LoadCurrentVersionConfig reads it at the next start.
        /// </summary>
        private class SetGameVersionCommand : LocalCommand<SetGameVersion>
        {
            private string _version;

            protected override bool HandleInit(ref SetGameVersion data)
            {
                _version = data.Version;
                return true;
            }

            protected override void HandleExecute()
            {
                // The file is written before memory is updated. If the write throws, nothing here
                // catches it, and CurrentGameVersion keeps its old value.
                System.IO.File.WriteAllText(LocalVersionConfig.GameVersionFilePath, _version);
                App.LocalVersionConfig.CurrentGameVersion = _version;
            }
        }
    }
}
