/*
 * Request payload that carries only a password field.
 */
namespace Launcher.Dravorio
{
	public struct MobileChangeEmailPassword
	{
		public string Password;
	}
}
