/*
 * Request payload that pairs an email with a password.
 */
namespace Launcher.Dravorio
{
	public struct MobileGetTokenEmail
    {
		public string Email;

		public string Password;
    }
}
