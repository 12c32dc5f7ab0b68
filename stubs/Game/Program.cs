// Stand-in for the game's executable (Triumph.exe), which the launcher starts as
// "Triumph.exe --launcher" from the install folder. It only records the arguments it got.
using System;
using System.IO;

namespace Game
{
    internal static class Program
    {
        /// <summary>
        /// Appends "timestamp arguments" to launch_args.txt next to the exe, prints it, exits 0.
        /// </summary>
        private static int Main(string[] args)
        {
            string line = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + string.Join(" ", args);
            File.AppendAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "launch_args.txt"), line + Environment.NewLine);
            Console.WriteLine(line);
            return 0;
        }
    }
}
