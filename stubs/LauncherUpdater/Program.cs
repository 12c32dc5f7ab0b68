// Stand-in for the launcher's updater tool (LauncherUpdater.exe). The launcher starts it as
// LauncherUpdater.exe {pid} "{currentLauncherPath}" "{downloadedNewLauncherPath}" and exits;
// this waits for that process to end, puts the new launcher in place and starts it again.
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace LauncherUpdater
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length != 3 || !int.TryParse(args[0], out int pid))
            {
                Console.WriteLine("Usage: LauncherUpdater.exe <pid> <currentLauncherPath> <downloadedNewLauncherPath>");
                return 2;
            }
            string currentPath = args[1];
            string downloadedPath = args[2];

            try
            {
                WaitForExit(pid);
                CopyWithRetry(downloadedPath, currentPath);
                File.Delete(downloadedPath);
                Console.WriteLine("Updated " + currentPath);
                Process.Start(currentPath);
                return 0;
            }
            catch (Exception e)
            {
                Console.WriteLine("Update failed: " + e.Message);
                return 1;
            }
        }

        /// <summary>
        /// Waits at most 60 s for the process with the given id to end; returns at once if there is none.
        /// </summary>
        private static void WaitForExit(int pid)
        {
            Process process;
            try
            {
                process = Process.GetProcessById(pid);
            }
            catch (ArgumentException)
            {
                return;
            }
            using (process)
            {
                // Polls instead of WaitForExit, which under Mono returns at once for a process it did not start.
                DateTime deadline = DateTime.Now.AddSeconds(60);
                while (!process.HasExited && DateTime.Now < deadline)
                {
                    Thread.Sleep(200);
                }
            }
        }

        /// <summary>
        /// Copies source over target, retrying for about 10 s while the target is locked.
        /// </summary>
        private static void CopyWithRetry(string source, string target)
        {
            for (int attempt = 1; ; attempt++)
            {
                try
                {
                    File.Copy(source, target, true);
                    return;
                }
                catch (IOException) when (attempt < 20)
                {
                    Thread.Sleep(500);
                }
                catch (UnauthorizedAccessException) when (attempt < 20)
                {
                    Thread.Sleep(500);
                }
            }
        }
    }
}
