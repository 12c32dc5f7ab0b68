/*
 * Copies the install folder recorded in the registry value "Location" under a fixed HKCU key into
 * the install-info file, but only when that file does not exist yet. Every failure is logged and
 * nothing calls Fail, so startup continues regardless of the outcome.
 */
using System;
using System.Linq;
using Launcher.Framework;
using Microsoft.Win32;

namespace Launcher.Dravorio
{
    /// <summary>
    /// Carries no data; the type only selects the command in Commander.
    /// </summary>
    public struct CopyRegistryData
    {
       
    }
    
    public class CopyRegistryDataFactory : IFactory<ICommand>
    {
        public ICommand Create()
        {
            return new CopyRegistryDataCommand();
        }

        class CopyRegistryDataCommand : LocalCommand<CopyRegistryData>
        {
            protected override bool HandleInit(ref CopyRegistryData data)
            {
                return true;
            }

            protected override void HandleExecute()
            {
                try
                {
                    App.Log.Info($"[CopyRegistryData::HandleExecute] Trying to remove all information from registry");
                    const string keyName = @"HKEY_CURRENT_USER\SOFTWARE\Welnetix\Triumph";
                    // Registry.GetValue returns null when the key itself is missing, and the
                    // empty-string default when the key exists without that value. A missing key
                    // therefore takes the null branch, and a missing value takes the empty branch.
                    object pathToFolder = Registry.GetValue(keyName, "Location", string.Empty);
                    if (pathToFolder != null)
                    {
                        var installLocation = pathToFolder.ToString();
                        if (!string.IsNullOrEmpty(installLocation))
                        {
                            // An existing install-info file is never overwritten, so a folder
                            // written by InstallLauncher wins over the registry.
                            if (!System.IO.File.Exists(LauncherUtils.InstallInfoFilePath))
                            {
                                // The folder is created first because File.WriteAllText throws
                                // when the target directory is missing. GetDirectoryName returns
                                // null for a root path, which is why the null check is there.
                                var dirPath = System.IO.Path.GetDirectoryName(LauncherUtils.InstallInfoFilePath);
                                if (dirPath != null && System.IO.Directory.Exists(dirPath) == false)
                                {
                                    System.IO.Directory.CreateDirectory(dirPath);
                                }

                                System.IO.File.WriteAllText(LauncherUtils.InstallInfoFilePath, installLocation);
                            }
                            else
                            {
                                App.Log.Info($"[CopyRegistryData::HandleExecute] Registry contains GameLocationKey and there is install file already exists");
                            }
                        }
                        else
                        {
                            App.Log.Info($"[CopyRegistryData::HandleExecute] Registry contains GameLocationKey, but it's value is null or empty");
                        }
                    }
                    else
                    {
                        App.Log.Info($"[CopyRegistryData::HandleExecute] Registry doesn't contain Location key at path {keyName}");
                    }
                }
                catch (Exception exception)
                {
                    App.Log.Error(exception);
                }
            }
        }  
    }
}
