using System.IO;
using System.Reflection;
using Launcher.Framework;

namespace Launcher.Dravorio
{
    public struct LoadCurrentVersionConfig
    {
    }

    public class LoadCurrentVersionConfigFactory : IFactory<ICommand>
    {
        public ICommand Create()
        {
            return new LoadCurrentVersionConfigCommand();
        }

        /// <summary>
        /// The launcher's version is its assembly version, the one the server reports for the
        /// launcher file it offers; the game's is the one SetGameVersion recorded.
        /// </summary>
        private class LoadCurrentVersionConfigCommand : LocalCommand<LoadCurrentVersionConfig>
        {
            protected override bool HandleInit(ref LoadCurrentVersionConfig data)
            {
                return true;
            }

            protected override void HandleExecute()
            {
                LocalVersionConfig config = App.LocalVersionConfig;
                config.CurrentLauncherVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();

                string gameVersionFile = LocalVersionConfig.GameVersionFilePath;
                config.CurrentGameVersion = LauncherUtils.IsInstalled && File.Exists(gameVersionFile)
                    ? File.ReadAllText(gameVersionFile).Trim()
                    : null;
                App.Log.Info($"[LoadCurrentVersionConfig] launcher {config.CurrentLauncherVersion}, game {config.CurrentGameVersion}");
            }
        }
    }
}
