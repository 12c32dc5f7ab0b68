/*
 * Deletes the Zone.Identifier alternate data stream of the running assembly's file through
 * kernel32's DeleteFile, which accepts the path:stream form. Win32 error 2 means there is no
 * stream to remove and is ignored. Any other error is only logged, and the command never fails.
 */
using System.Reflection;
using System.Runtime.InteropServices;
using Launcher.Framework;

namespace Launcher.Dravorio
{
    public struct UnblockApplication
    {
    }

    public class UnblockApplicationFactory : IFactory<ICommand>
    {
        public ICommand Create()
        {
            return new UnblockApplicationCommand();
        }

        /// <summary>
        /// Removes the mark Windows puts on a downloaded file (its Zone.Identifier stream), so the
        /// launcher and the copies it makes start without the security warning.
        /// </summary>
        private class UnblockApplicationCommand : LocalCommand<UnblockApplication>
        {
            private const int ErrorFileNotFound = 2;

            /// <summary>
            /// SetLastError = true makes the runtime keep DeleteFile's error code for
            /// Marshal.GetLastWin32Error to read below.
            /// </summary>
            [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
            private static extern bool DeleteFile(string path);

            protected override bool HandleInit(ref UnblockApplication data)
            {
                return true;
            }

            protected override void HandleExecute()
            {
                string zoneStream = Assembly.GetExecutingAssembly().Location + ":Zone.Identifier";
                if (!DeleteFile(zoneStream))
                {
                    int error = Marshal.GetLastWin32Error();
                    if (error != ErrorFileNotFound)
                    {
                        App.Log.Error("[UnblockApplication::HandleExecute] Can't remove " + zoneStream + ", error " + error);
                    }
                }
            }
        }
    }
}
