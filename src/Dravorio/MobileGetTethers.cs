namespace Launcher.Dravorio
{
	/// <summary>
	/// No fields: the request is built from App.Player.
	/// </summary>
	public struct MobileGetTethers
	{
	}
}
