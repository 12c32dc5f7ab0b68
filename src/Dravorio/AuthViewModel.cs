/*
 * Local launcher commands that manage the saved user file and switch between windows.
 * WriteUserData serializes App.Player into User.json under GameDataFolderPath, ReadUserData loads
 * it back into App.Player, and Logout deletes it and resets the player. Each command pairs an
 * empty marker struct with a factory that creates a LocalCommand, and the marker type is what
 * Commander.Execute receives.
 */
using System;
using System.IO;
using System.Windows;
using Launcher.Framework;
using Valrorix.Dravorio;
using Valrorix.Dravorio.Generated;

namespace Launcher.Dravorio
{
	public struct Logout
	{
	}

	public struct OpenForgotWindow
	{
	}

	public struct OpenAuthWindow
	{
	}

	public struct WriteUserData
	{
	}

	public struct ReadUserData
	{
	}

	class LogoutFactory : IFactory<ICommand>
	{
		public ICommand Create()
		{
			return new LogoutCommand();
		}

		class LogoutCommand : LocalCommand<Logout>
		{
			protected override bool HandleInit(ref Logout data)
			{
				return true;
			}

			/// <summary>
			/// The file is removed before App.ResetPlayer, and the auth window is opened before any
			/// MainWindow is closed. A missing file is simply skipped.
			/// </summary>
			protected override void HandleExecute()
			{
				string gameFolderPath = LauncherUtils.GameDataFolderPath;
				string userFile = Utils.CombinePath( gameFolderPath, "User.json" );
				if (File.Exists(userFile)) {
					File.Delete(userFile);
				}
				App.ResetPlayer();
				Commander.Execute(new OpenAuthWindow());

				foreach (Window w in Application.Current.Windows ) {
					if(w is MainWindow) {
						w.Close();
					}
				}
			}
		}
	}

	public class OpenForgotWindowFactory : IFactory<ICommand>
	{
		public ICommand Create()
		{
			return new OpenForgotWindowCommand();
		}

		class OpenForgotWindowCommand : LocalCommand<OpenForgotWindow>
		{
			protected override bool HandleInit(ref OpenForgotWindow data)
			{
				return true;
			}

			/// <summary>
			/// The new window is shown before the loop, which closes every open window that is not
			/// a ForgetPasswordWindow. The one just shown stays open, and so does any earlier one.
			/// </summary>
			protected override void HandleExecute()
			{
				ForgetPasswordWindow forgetWindow = new ForgetPasswordWindow();
				forgetWindow.Show();
				foreach (Window w in Application.Current.Windows ) {
					if(! (w is ForgetPasswordWindow) ) {
						w.Close();
					}
				}
			}
		}
	}

	public class OpenAuthWindowFactory : IFactory<ICommand>
	{
		public ICommand Create()
		{
			return new OpenAuthWindowCommand();
		}

		class OpenAuthWindowCommand : LocalCommand<OpenAuthWindow>
		{
			protected override bool HandleInit(ref OpenAuthWindow data)
			{
				return true;
			}

			protected override void HandleExecute()
			{
				AuthWindow authWindow = new AuthWindow();
				authWindow.Show();
			}
		}
	}

	public class WriteUserDataFactory : IFactory<ICommand>
	{
		public ICommand Create()
		{
			return new WriteUserDataCommand();
		}

		class WriteUserDataCommand : LocalCommand<WriteUserData>
		{
			protected override bool HandleInit(ref WriteUserData data)
			{
				return true;
			}

			protected override void HandleExecute()
			{
				// An empty AppDataPath fails the command with code 0 and writes nothing. The file
				// itself goes under GameDataFolderPath, which is created if missing.
				string userDataFolderPath = LauncherUtils.AppDataPath;

				if(string.IsNullOrEmpty(userDataFolderPath)) {
					Fail(0, "GameUtils::AppDataPath is null or empty");
					return;
				}

				string gameFolderPath = LauncherUtils.GameDataFolderPath;
				if(!Directory.Exists(gameFolderPath)) {
					Directory.CreateDirectory(gameFolderPath);
				}

				string filePath = Utils.CombinePath( gameFolderPath, "User.json" );

				Player player = App.Player;

				// The device identifier is stored with the player fields so ReadUserData can hand
				// it back to DeviceUtils.SetDeviceIdentifier.
				UnityUserData userData = new UnityUserData
										 {
											 Avatar = player.Avatar,
											 Name = player.Name,
											 RegistrationTs = player.RegistrationTs,
											 Suid = player.Suid,
											 SuidSimulate = player.SuidSimulate,
											 Token = player.Token,
											 DeviceIdentifier = DeviceUtils.GetDeviceIdentifier(),
											 Version = player.Version,
											 Auth = player.Auth
										 };

				JsonSerializer jsonSerializer = new JsonSerializer();
				SimpleJSON.JSONNode jsonArray = userData.Serialize(jsonSerializer);

				string content = jsonArray.ToString();
				// WriteAllText replaces any existing file, so only the latest player state is
				// kept.
				File.WriteAllText( filePath, content );
			}
		}
	}

	public class ReadUserDataFactory : IFactory<ICommand>
	{
		public ICommand Create()
		{
			return new ReadUserDataCommand();
		}

		class ReadUserDataCommand : LocalCommand<ReadUserData>
		{
			protected override bool HandleInit(ref ReadUserData data)
			{
				return true;
			}

			protected override void HandleExecute()
			{
				// UserDataPath is the file that WriteUserData and Logout build from
				// GameDataFolderPath and "User.json".
				string filePath = LauncherUtils.UserDataPath;
				// With no saved file nothing is loaded and App.Player stays as it is.
				if(!File.Exists(filePath)) {
					return;
				}

				string content = File.ReadAllText( filePath );
				SimpleJSON.JSONNode json = SimpleJSON.JSONNode.Parse( content );

				UnityUserData userData = new UnityUserData();
				JsonDeserializer jsonDeserializer = new JsonDeserializer();
				userData.Deserialize( jsonDeserializer, json );

				App.Player.Parse( ref userData );

				string deviceIdentifier = userData.DeviceIdentifier;
				// An empty or absent identifier in the file leaves the current device identifier
				// untouched.
				if(!string.IsNullOrEmpty( deviceIdentifier )) {
					DeviceUtils.SetDeviceIdentifier( deviceIdentifier );
				}
			}
		}
	}
}
