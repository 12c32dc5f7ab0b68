/*
 * Uninstalls the game by handing off to a separate program. The factory yields a command whose
 * execute step writes an embedded uninstaller to the temp folder, starts it with the install and
 * game data paths, and shuts the launcher down.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Windows;
using Launcher.Framework;
using Path = System.IO.Path;

namespace Launcher.Dravorio
{
    public class DeleteGameFactory : IFactory<ICommand>
    {
        public ICommand Create()
        {
            return new DeleteGameCommand();
        }

        private class DeleteGameCommand : LocalCommand<DeleteGame>
        {
            protected override bool HandleInit(ref DeleteGame data)
            {
                return true;
            }

            protected override void HandleExecute()
            {
                string installPath = LauncherUtils.InstallPath;
                string gameDataPath = LauncherUtils.GameDataFolderPath;

                string tmpPath = Path.GetTempPath();
                string uninstallerPath = Utils.CombinePath(tmpPath, "GameUninstaller.exe");

                if (File.Exists(uninstallerPath))
                {
                    File.Delete(uninstallerPath);
                }

                using (Stream uninstallerExe = Application.GetResourceStream(new Uri("pack://application:,,,/Tools/GameUninstaller.exe"))?.Stream)
                {
                    if (uninstallerExe != null)
                    {
                        using (var fs = File.Create(uninstallerPath))
                        {
                            uninstallerExe.Seek(0, SeekOrigin.Begin);
                            Utils.CopyTo(uninstallerExe, fs);
                        }
                    }
                    else
                    {
                        // If the embedded uninstaller is missing, the command returns without
                        // starting anything or calling Fail.
                        return;
                    }
                }

                try
                {
                    Process.Start(uninstallerPath, $"--gamePath {QuoteArgument(installPath)} --gameDataPath {QuoteArgument(gameDataPath)}");
                    // Shutdown runs only if Process.Start did not throw. A start failure goes to
                    // Fail instead, and the launcher stays open.
                    Application.Current.Shutdown();
                }
                catch (Exception ex)
                {
                    Fail(0, ex.Message);
                }
            }

            /// <summary>
            /// Wraps the value in double quotes for Windows command-line parsing, where backslashes
            /// are literal unless they precede a quote. A null value becomes a pair of quotes. For
            /// example, C:\a b\ becomes "C:\a b\\".
            /// </summary>
            private static string QuoteArgument(string value)
            {
                var sb = new StringBuilder("\"");
                int backslashes = 0;

                foreach (char ch in value ?? string.Empty)
                {
                    if (ch == '\\')
                    {
                        backslashes++;
                        continue;
                    }

                    if (ch == '"')
                    {
                        // A run of backslashes before a quote is doubled, plus one to escape the
                        // quote. Two backslashes become five.
                        sb.Append('\\', backslashes * 2 + 1);
                    }
                    else
                    {
                        sb.Append('\\', backslashes);
                    }

                    backslashes = 0;
                    sb.Append(ch);
                }

                // A trailing run is doubled so the closing quote still ends the argument.
                sb.Append('\\', backslashes * 2);
                sb.Append('"');
                return sb.ToString();
            }
        }
    }
}
