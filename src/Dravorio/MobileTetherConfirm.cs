/*
 * Request payload that pairs an email with a pin.
 */
namespace Launcher.Dravorio
{
	public struct MobileTetherConfirm
	{
		public string Email;
		public string Pin;
	}
}
