// Stand-in for the game's uninstaller tool (GameUninstaller.exe). The launcher starts it as
// GameUninstaller.exe --gamePath "{installFolder}" --gameDataPath "{gameDataFolder}" and exits at once;
// this deletes both folders with everything in them.
using System;
using System.IO;
using System.Threading;

namespace GameUninstaller
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            string gamePath = null;
            string gameDataPath = null;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--gamePath")
                {
                    gamePath = args[i + 1];
                }
                else if (args[i] == "--gameDataPath")
                {
                    gameDataPath = args[i + 1];
                }
                else
                {
                    return Usage();
                }
            }
            if (args.Length % 2 != 0 || gamePath == null || gameDataPath == null)
            {
                return Usage();
            }

            bool ok = DeleteFolder(gamePath);
            ok = DeleteFolder(gameDataPath) && ok;
            return ok ? 0 : 1;
        }

        private static int Usage()
        {
            Console.WriteLine("Usage: GameUninstaller.exe --gamePath <installFolder> --gameDataPath <gameDataFolder>");
            return 2;
        }

        /// <summary>
        /// Deletes the folder and its contents if it exists, retrying for about 10 s while files are locked.
        /// Returns false when the folder could not be deleted.
        /// </summary>
        private static bool DeleteFolder(string path)
        {
            for (int attempt = 1; ; attempt++)
            {
                if (!Directory.Exists(path))
                {
                    Console.WriteLine("Not found, skipped: " + path);
                    return true;
                }
                try
                {
                    Directory.Delete(path, true);
                    Console.WriteLine("Deleted: " + path);
                    return true;
                }
                catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
                {
                    if (attempt >= 20)
                    {
                        Console.WriteLine("Could not delete " + path + ": " + e.Message);
                        return false;
                    }
                    Thread.Sleep(500);
                }
            }
        }
    }
}
