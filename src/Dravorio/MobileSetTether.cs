/*
 * Request payload that carries a single email field.
 */
namespace Launcher.Dravorio
{
	public struct MobileSetTether
	{

		public string Email;

	}
}
