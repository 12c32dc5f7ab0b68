using System;

namespace Launcher.Framework
{
    /// <summary>
    /// The identifier of this device, kept in the saved session: ReadUserData restores it, and a
    /// device without one gets a new one.
    /// </summary>
    public static class DeviceUtils
    {
        private static string _deviceIdentifier;

        public static string GetDeviceIdentifier()
        {
            return _deviceIdentifier ??= Guid.NewGuid().ToString("N");
        }

        public static void SetDeviceIdentifier(string deviceIdentifier)
        {
            _deviceIdentifier = deviceIdentifier;
        }
    }
}
