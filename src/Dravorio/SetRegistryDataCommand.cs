/*
 * Writes a per-user compatibility-layer entry that maps the launcher's path to RUNASINVOKER.
 * Windows then starts that executable with the caller's rights instead of asking for elevation.
 * Failures are only logged.
 */
using System;
using Launcher.Framework;
using Microsoft.Win32;

namespace Launcher.Dravorio
{
    public struct SetRegistryData
    {
       public readonly string InstallLocation;

       public SetRegistryData(string installLocation)
       {
           this.InstallLocation = installLocation;
       }
    }
    
    public class SetRegistryDataFactory : IFactory<ICommand>
    {
        public ICommand Create()
        {
            return new SetRegistryDataCommand();
        }

        class SetRegistryDataCommand : LocalCommand<SetRegistryData>
        {
            private string _installLocation;
            
            protected override bool HandleInit(ref SetRegistryData data)
            {
                _installLocation = data.InstallLocation;
                return true;
            }

            protected override void HandleExecute()
            {
                try
                {
                    App.Log.Info($"[SetRegistryData::HandleExecute] Trying to add registry key for 'RUNASINVOKER'");
                    const string keyName = @"HKEY_CURRENT_USER\Software\Microsoft\Windows NT\CurrentVersion\AppCompatFlags\Layers";
                    // The value name is the executable path, so it has to match how Windows sees
                    // that path. For example, "C:\Games\X" gives "C:\Games\X\Launcher.exe".
                    // Registry.SetValue creates the key if it is missing.
                    var fullPathToLauncher = _installLocation + @"\Launcher.exe";
                    const string value = "RUNASINVOKER";
                    Registry.SetValue(keyName, fullPathToLauncher, value);
                }
                catch (Exception exception)
                {
                    App.Log.Error(exception);
                }
            }
        }
    }
}
