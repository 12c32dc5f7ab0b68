/*
 * Defines the account commands the launcher sends to the web backend, each a WebCommand created by
 * a small IFactory class. A command copies its input in HandleInit, turns it into a JSON request
 * in BuildRequest, and reacts through HandleSuccess or through HandleFail with a code. The email
 * and Fb token commands share MobileGetToken. Its success path loads the response into App.Player,
 * saves it with WriteUserData and then fetches tethers with MobileGetTethers. App.Player holds the
 * Suid and Token that later commands read.
 */
using Launcher.Framework;
using Valrorix.Dravorio;
using Valrorix.Dravorio.Generated;
using Xxtea;

namespace Launcher.Dravorio
{
	public class MobileChangeEmailPasswordFactory : IFactory<ICommand>
	{
		public ICommand Create()
		{
			return new MobileChangeEmailPasswordCommand();
		}

		/// <summary>
		/// Only the new password is copied at init. Suid and Token are read from App.Player when
		/// the request is built, so they reflect the player state at that moment. HandleFail
		/// returns false for every code.
		/// </summary>
		class MobileChangeEmailPasswordCommand : WebCommand<MobileChangeEmailPassword, MobileChangeEmailPasswordRequest, MobileChangeEmailPasswordResponse>
		{
			public MobileChangeEmailPasswordCommand() : base( "MobileChangeEmailPassword" ) { }

			string _password;

			protected override bool HandleCheck()
			{
				return true;
			}

			protected override bool HandleInit(ref MobileChangeEmailPassword data)
			{
				_password = data.Password;

				return true;
			}

			protected override void HandleExecute()
			{
				
			}

			protected override IJsonSerializable BuildRequest()
			{
				return new MobileChangeEmailPasswordRequest
					   {
						   Password = _password,
						   Locale = "ru_RU",
						   Suid = App.Player.Suid,
						   Token = App.Player.Token
					   };
			}

			protected override bool HandleFail(uint code, string message)
			{
				return false;
			}

			protected override void HandleSuccess()
			{
			}
		}
	}

	public class MobileGetTethersFactory : IFactory<ICommand>
	{
		public ICommand Create()
		{
			return new MobileGetTethersCommand();
		}

		class MobileGetTethersCommand : WebCommand<MobileGetTethers, MobileGetTethersRequest, MobileGetTethersResponse>
		{
			public MobileGetTethersCommand() : base( "MobileGetTethers" )
			{
			}

			string _suid;
			string _token;

			/// <summary>
			/// Refuses to run unless the player already has both a Suid and a Token. That is why
			/// MobileGetToken parses its response into App.Player before executing this command.
			/// </summary>
			protected override bool HandleCheck()
			{
				return !string.IsNullOrEmpty( App.Player.Suid ) && !string.IsNullOrEmpty( App.Player.Token );
			}

			/// <summary>
			/// Snapshots the credentials at init, so the request carries the values present then
			/// even if App.Player changes before BuildRequest.
			/// </summary>
			protected override bool HandleInit(ref MobileGetTethers data)
			{
				_suid = App.Player.Suid;
				_token = App.Player.Token;

				return true;
			}

			protected override IJsonSerializable BuildRequest()
			{
				return new MobileGetTethersRequest()
					   {
						   Suid = _suid,
						   Token = _token,
						   Current_entry_point = "desktop2"
					   };
			}

			protected override void HandleExecute()
			{
			}

			/// <summary>
			/// Appends every tether in the response to the player; an empty list leaves the player
			/// unchanged.
			/// </summary>
			protected override void HandleSuccess()
			{
				Player player = App.Player;

				foreach (MobileTether mobileTether in Response.Tethers) {
					player.AddTether( mobileTether );
				}
			}

			/// <summary>
			/// Code 666 returns true and does nothing else. Code 13 also returns true, but first
			/// runs Logout, which deletes the saved user file and reopens the auth window. Any
			/// other code returns false.
			/// </summary>
			protected override bool HandleFail(uint code, string message)
			{
				if(code == 666) {
					return true;
				}

				if(code == 13) {
					Commander.Execute<Logout>();
					return true;
				}

				return false;
			}
		}
	}

	/// <summary>
	/// Shared base for commands whose response is a MobileGetTokenResponse; subclasses supply
	/// HandleInit and BuildRequest and may extend HandleSuccess.
	/// </summary>
	public abstract class MobileGetToken<TData, TRequest> : WebCommand<TData, TRequest, MobileGetTokenResponse>
		where TData : struct
		where TRequest : struct, IJsonSerializable
	{
		public MobileGetToken(string commandCode) : base( commandCode )
		{
		}

		protected override bool HandleCheck()
		{
			return true;
		}

		protected override void HandleExecute()
		{
			
		}

		/// <summary>
		/// Order matters: the response is parsed into App.Player first, so WriteUserData saves the
		/// new Suid and Token, and MobileGetTethers passes its check that both are non-empty.
		/// </summary>
		protected override void HandleSuccess()
		{			
			App.Player.Parse( ref Response );

			Commander.Execute<WriteUserData>();
			Commander.Execute<MobileGetTethers>();
		}

		protected override bool HandleFail(uint code, string message)
		{
			// Codes 9, 13, 16 and 400 return true; every other code returns false.
			switch(code) {
				case 9:
				case 13:
				case 16:
				case 400:
					return true;
			}
			return false;
		}
	}

	public class MobileGetTokenEmailFactory : IFactory<ICommand>
	{
		public ICommand Create()
		{
			return new MobileGetTokenEmailCommand();
		}

		class MobileGetTokenEmailCommand : MobileGetToken<MobileGetTokenEmail, MobileGetTokenEmailRequest>
		{
			public MobileGetTokenEmailCommand() : base( "MobileGetTokenEmail" )
			{
			}

			string _email;
			string _password;

			protected override bool HandleInit(ref MobileGetTokenEmail data)
			{
				_email = data.Email;
				_password = data.Password;

				return true;
			}

			/// <summary>
			/// The password is XXTEA-encrypted with HubEncryptKey and Base64-encoded here, at
			/// request time, while _password keeps the plain text.
			/// </summary>
			protected override IJsonSerializable BuildRequest()
			{
				return new MobileGetTokenEmailRequest()
					   {
						   Email = _email,
						   Password = XXTEA.EncryptToBase64String( _password, HubEncryptKey ),
						   Current_entry_point = "desktop2",
						   Locale = "ru_RU"
					   };
			}

			/// <summary>
			/// Runs the shared success path first, then adds the response tether and makes it the
			/// current one. An empty User_name falls back to the email typed at login.
			/// </summary>
			protected override void HandleSuccess()
			{
				base.HandleSuccess();

				MobileTether mobileTether = Response.Tether;
				if(string.IsNullOrEmpty( mobileTether.User_name )) {
					mobileTether.User_name = _email;
				}

				App.Player.AddTether( mobileTether );
				App.Player.SetTether( mobileTether );
			}
		}
	}

	public class MobileGetTokenFbFactory : IFactory<ICommand>
	{
		public ICommand Create()
		{
			return new MobileGetTokenFbCommand();
		}

		class MobileGetTokenFbCommand : MobileGetToken<MobileGetTokenFb, MobileGetTokenVkRequest>
		{
			public MobileGetTokenFbCommand() : base( "MobileGetTokenFb" )
			{
			}

			string _accessToken;
			string _userId;

			protected override bool HandleInit(ref MobileGetTokenFb data)
			{
				// Unlike the email command, the access token is encrypted at init, so _accessToken
				// only ever holds the encrypted Base64 form.
				_accessToken = XXTEA.EncryptToBase64String( data.AccessToken, HubEncryptKey );
				_userId = data.UserId;

				return true;
			}

			protected override IJsonSerializable BuildRequest()
			{
				return new MobileGetTokenVkRequest()
					   {
						   Access_token = _accessToken,
						   Current_entry_point = "desktop2",
						   Locale = "ru_RU",
						   Uid = _userId
					   };
			}
		}
	}

	public class MobileRegisterEmailPasswordFactory : IFactory<ICommand>
	{
		public ICommand Create()
		{
			return new MobileRegisterEmailPasswordCommand();
		}

		/// <summary>
		/// Sends the email and password as given, without Suid or Token, and expects no response
		/// body; success triggers nothing further.
		/// </summary>
		class MobileRegisterEmailPasswordCommand : WebCommand<MobileRegisterEmailPassword, MobileRegisterEmailPasswordRequest, NullResponse>
		{
			public MobileRegisterEmailPasswordCommand() : base( "MobileRegisterEmailPassword" ) { }

			string _email;
			string _password;

			protected override bool HandleInit(ref MobileRegisterEmailPassword data)
			{
				_email = data.Email;
				_password = data.Password;

				return true;
			}

			protected override bool HandleCheck()
			{
				return true;
			}

			protected override IJsonSerializable BuildRequest()
			{
				return new MobileRegisterEmailPasswordRequest
					   {
						   Email = _email,
						   Password = _password
					   };
			}

			protected override void HandleExecute()
			{
			}

			protected override void HandleSuccess()
			{
			}

			protected override bool HandleFail(uint code, string message)
			{
				// Codes 16, 18, 19 and 21 return true; all others return false.
				switch(code) {
					case 18:
					case 16:
					case 19:
					case 21:
						return true;
				}

				return false;
			}
		}
	}
}
