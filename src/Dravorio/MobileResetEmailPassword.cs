/*
	Request a password reset
*/ 


namespace Launcher.Dravorio
{
	/// <summary>
	/// Sent through Commander.Execute by the forgot-password window. Email is not checked here.
	/// </summary>
	public struct MobileResetEmailPassword
	{
		public string Email;

		public MobileResetEmailPassword(string email)
		{
			Email = email;
		}
	}
}
