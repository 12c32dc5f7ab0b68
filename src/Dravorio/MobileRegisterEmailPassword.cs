/*
 * Registration payload that pairs an email with a password.
 */
namespace Launcher.Dravorio
{
    public struct MobileRegisterEmailPassword
    {
        public string Email;

        public string Password;
    }
}
