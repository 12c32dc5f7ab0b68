/*
 * Creates a Windows .lnk shortcut through the shell's COM ShellLink object. CreateShellLink
 * instantiates the coclass and views it as IShellLinkW, which sets the description, target and
 * arguments. The same object, cast to IPersistFile, saves the link to PathToLink. The IShellLinkW
 * methods return raw HRESULTs, so each setter's result is passed through
 * Marshal.ThrowExceptionForHR, which throws on a failure code and does nothing on success.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Text;

namespace Launcher
{
    public static partial class ShortCut
    {
        /// <summary>
        /// Arguments and Description default to empty strings, and PathToLink is where the .lnk
        /// file is written.
        /// </summary>
        public static void Create(string PathToFile, string PathToLink, string Arguments = "", string Description = "")
        {
            ShellLink.IShellLinkW link = ShellLink.CreateShellLink();

            // setup shortcut information
            Marshal.ThrowExceptionForHR(link.SetDescription(Description));
            // The target must be an absolute path, because the link stores exactly what is passed.
            Marshal.ThrowExceptionForHR(link.SetPath(PathToFile));
            Marshal.ThrowExceptionForHR(link.SetArguments(Arguments));

            // save it
            IPersistFile file = (IPersistFile)link;
            // False means the object does not adopt PathToLink as its current file. This Save is
            // not PreserveSig, so a failure throws.
            file.Save(PathToLink, false);
        }

        #region ShellLink
        static partial class ShellLink
        {
            internal static ShellLink.IShellLinkW CreateShellLink()
            {
                // Using new on a ComImport class creates the COM object from the class GUID, and
                // the cast then asks it for IShellLinkW.
                return (ShellLink.IShellLinkW)(new ShellLink.CShellLink());
            }

            /// <summary>
            /// The shell's ShellLink COM class (CLSID_ShellLink).
            /// </summary>
            [ComImport]
            [Guid("00021401-0000-0000-C000-000000000046")]
            internal class CShellLink
            {
            }

            /// <summary>
            /// The GUID must match the native interface, and the methods must follow its vtable
            /// order after IUnknown's. Reordering or removing any member, even one never called,
            /// shifts every later slot.
            /// </summary>
            [ComImport]
            [Guid("000214F9-0000-0000-C000-000000000046")]
            [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
            internal interface IShellLinkW
            {
                /// <summary>
                /// PreserveSig returns the HRESULT unchanged instead of throwing, which is why
                /// Create checks each result.
                /// </summary>
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int GetPath([Out][MarshalAs(UnmanagedType.LPWStr)] StringBuilder pszFile, int cch, ref IntPtr pfd, uint fFlags);

                [MethodImpl(MethodImplOptions.PreserveSig)]
                int GetIDList(out IntPtr ppidl);

                [MethodImpl(MethodImplOptions.PreserveSig)]
                int SetIDList(IntPtr pidl);

                [MethodImpl(MethodImplOptions.PreserveSig)]
                int GetDescription([Out][MarshalAs(UnmanagedType.LPWStr)] StringBuilder pszName, int cch);

                [MethodImpl(MethodImplOptions.PreserveSig)]
                int SetDescription([MarshalAs(UnmanagedType.LPWStr)] string pszName);

                [MethodImpl(MethodImplOptions.PreserveSig)]
                int GetWorkingDirectory([Out][MarshalAs(UnmanagedType.LPWStr)] StringBuilder pszDir, int cch);

                [MethodImpl(MethodImplOptions.PreserveSig)]
                int SetWorkingDirectory([MarshalAs(UnmanagedType.LPWStr)] string pszDir);

                [MethodImpl(MethodImplOptions.PreserveSig)]
                int GetArguments([Out][MarshalAs(UnmanagedType.LPWStr)] StringBuilder pszArgs, int cch);

                [MethodImpl(MethodImplOptions.PreserveSig)]
                int SetArguments([MarshalAs(UnmanagedType.LPWStr)] string pszArgs);

                [MethodImpl(MethodImplOptions.PreserveSig)]
                int GetHotkey(out ushort pwHotkey);

                [MethodImpl(MethodImplOptions.PreserveSig)]
                int SetHotkey(ushort wHotkey);

                [MethodImpl(MethodImplOptions.PreserveSig)]
                int GetShowCmd(out int piShowCmd);

                [MethodImpl(MethodImplOptions.PreserveSig)]
                int SetShowCmd(int iShowCmd);

                [MethodImpl(MethodImplOptions.PreserveSig)]
                int GetIconLocation([Out][MarshalAs(UnmanagedType.LPWStr)] StringBuilder pszIconPath, int cch, out int piIcon);

                [MethodImpl(MethodImplOptions.PreserveSig)]
                int SetIconLocation([MarshalAs(UnmanagedType.LPWStr)] string pszIconPath, int iIcon);

                [MethodImpl(MethodImplOptions.PreserveSig)]
                int SetRelativePath([MarshalAs(UnmanagedType.LPWStr)] string pszPathRel, uint dwReserved);

                [MethodImpl(MethodImplOptions.PreserveSig)]
                int Resolve(IntPtr hwnd, uint fFlags);

                /// <summary>
                /// SetPath is the last slot in the native vtable, so it has to stay last here.
                /// </summary>
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int SetPath([MarshalAs(UnmanagedType.LPWStr)] string pszFile);

            }
        }
        #endregion
    }
}
