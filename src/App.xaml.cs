/*
 * Starts the launcher and holds the state its commands share. Logging is set up first, since every
 * later step writes to App.Log, and TLS 1.2 is then forced for outgoing web requests. With the
 * hard-relaunch argument, the launcher starts the game executable in the install folder and exits.
 * Otherwise it builds the UI action executor, loads the web config from an application resource
 * and registers every command with Commander. It then runs the startup commands in a fixed order
 * that ends in a launcher update check or the main window. The static properties carry loggers,
 * configs, the player and progress counters between commands.
 */
using System;
using System.Windows;
using Launcher.Framework;
using Launcher.Dravorio;
using Microsoft.Win32;
using System.IO;
using System.Net;
using System.Text;
using System.Security.Policy;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Diagnostics;
using Valrorix.Dravorio;
using Valrorix.Dravorio.Generated;
using System.Reflection;
using Window = System.Windows.Window;

namespace Launcher;

/// <summary>
///     Interaction logic for App.xaml
/// </summary>
public partial class App
{
    private const string LauncherLogFileName = "launcher_log.txt";
    // 3072 = TLS1.2
    private const int TLS_VERSION = 3072;

    /// <summary>
    /// Assigned by InitLog; it stays null until InitLog has run.
    /// </summary>
    public static Framework.Logger Log { get; private set; }
    public static GetText GetText { get; private set; }
    /// <summary>
    /// Stays null when the resource is missing or fails to parse, because InitWebConfig only logs
    /// those failures.
    /// </summary>
    public static UnityConfig WebConfig { get; private set; }

    public static UIActionsExecutor UIActionsExecutor { get; private set; }

    /// <summary>
    /// These are get-only and created once at type initialisation, so commands change their
    /// contents instead of replacing them; SetGameVersion, for example, sets
    /// LocalVersionConfig.CurrentGameVersion.
    /// </summary>
    public static NetworksManager NetworkManager { get; } = new();
    public static LocalVersionConfig LocalVersionConfig { get; } = new();
    public static RemoteVersionConfig RemoteVersionConfig { get; } = new();

    /// <summary>
    /// ResetPlayer replaces the instance, so a reference taken earlier still points at the old
    /// player.
    /// </summary>
    public static Player Player { get; private set; } = new();

    /// <summary>
    /// Plain static ints with public setters, so any code can write them; each tops out at
    /// 2,147,483,647.
    /// </summary>
    public static int TotalSize { get; set; }
    public static int CurrentSize { get; set; }
    public static int TotalFiles { get; set; }
    public static int UnpackedFiles { get; set; }
    
    private void App_Startup(object sender, StartupEventArgs e)
    {
        // Registered before anything else so that exceptions escaping later steps are still
        // logged.
        AppDomain.CurrentDomain.UnhandledException += UnhandledExceptionTrapper;
        try
        {
	        // A false result means the logger failed and the user has already seen an error box,
	        // so startup stops here.
	        if (!InitLog())
	        {
		        Shutdown(1);
		        return;
	        }
        }
        catch (Exception exception)
        {
	        // App.Log may not exist at this point, so the error goes to a message box instead of
	        // the log.
	        var result = MessageBox.Show("Something goes wrong while initializing logger " + exception.Message,
				"ERROR", MessageBoxButton.OK, MessageBoxImage.Error);
	        if (result == MessageBoxResult.OK)
		        Shutdown(1);
	        return;
        }

        try
        {
            // Applies process-wide through ServicePointManager; a failure is only logged so that
            // startup goes on.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
        }
        catch (Exception exception)
        {
	        Log.Error(exception);
        }
        
        try
        {
            var hardRelaunch = false;
            // Every argument is checked for an exact, case-sensitive match, and one match anywhere
            // is enough.
            for (int i = 0; i < e.Args.Length; ++i)
            {
                if (e.Args[i] == "/--hardRelaunch")
                {
                    Log.Info("Start game with hard relaunch");
                    hardRelaunch = true;
                }
            }

            if (hardRelaunch)
            {
                var installLocation = LauncherUtils.InstallPath;
                if (!string.IsNullOrEmpty(installLocation))
                {
                    var startGameFilePath = Utils.CombinePath(installLocation, "Triumph.exe");
                    Log.Info("Starting game at path: " + startGameFilePath);
                    // The game is started with the "--launcher" argument. If Process.Start throws,
                    // for example because the file is missing, the outer catch logs the error and
                    // exits with code 1.
                    Process.Start(startGameFilePath, "--launcher");
                    Current.Shutdown();
                }
                else
                    Log.Error("[MainWindow::OnPlayButtonPressed] installLocation is null or empty");
            }
            else
            {
                InitUIActionsExecutor();

                InitWebConfig();
                InitCommander();
                InitGetText();
                // The order matters. The registry install folder is copied to the install-info
                // file first, other launcher processes are killed, the file is unblocked, and the
                // local version is loaded before the remote one.
                Commander.Execute<CopyRegistryData>();
                Commander.Execute<CheckAlreadyRunning>();
                Commander.Execute<UnblockApplication>();
                Commander.Execute<LoadCurrentVersionConfig>();
                // The callback runs only when the remote config loads. The main window opens only
                // when TryUpdateLauncher returns false; on true, no window is opened here.
                Commander.Execute<LoadRemoteVersionConfig>(onSuccess: () =>
                {
                    if (!Commander.Execute<TryUpdateLauncher>())
                    {
                        Commander.Execute<OpenMainWindow>();
                    }
                });
            }
        }
        catch (Exception exception)
        {
			// Any exception from the startup steps ends the process with exit code 1.
			Log.Error(exception);
			Shutdown(1);
        }

        
    }

    private bool InitLog()
    {
		var gameDataFolderPath = LauncherUtils.GameDataFolderPath;
		// The log folder is "LogsLauncher" under the game data folder.
		var logPath = Utils.CombinePath(gameDataFolderPath, "LogsLauncher");
		var error = new Error();

		Log = new Framework.Logger(LauncherLogFileName);
		if (!Log.Init(logPath, ref error))
		{
			var result = MessageBox.Show("Error while initializing logger: " + error.Message,
					"ERROR", MessageBoxButton.OK, MessageBoxImage.Error);
			if (result == MessageBoxResult.OK)
				Shutdown();
			return false;
		}
		Log.Info($"Launcher started at {DateTime.Now}");
		Log.Info($"Launcher version \"{Assembly.GetExecutingAssembly().GetName().Version}\"");

		return true;
    }

    private void InitUIActionsExecutor()
    {
        Log.Info("[App::InitUIActionsExecutor] Initializing UIActionExecutor");
        UIActionsExecutor = new UIActionsExecutor();
        UIActionsExecutor.Init();
    }
    private void InitWebConfig()
    {
        Log.Info("[App::InitWebConfig] Initializing WebConfig");

        // Built by string concatenation, so AssetsPath must end in a separator and form an
        // absolute URI. For a game name of "X", the path ends in "Data/WebConfig/X.json". new Uri
        // throws on a relative path; that exception is caught below and logged.
        var filepath = LauncherUtils.AssetsPath + "Data/WebConfig/" + LauncherUtils.GameName + ".json";
        try
        {
            Uri uri = new Uri(filepath);
            var result = Application.GetResourceStream(uri);
            using (var stream = result?.Stream)
            {
                if (stream != null)
                {
                    // The buffer is sized to the whole resource, which is decoded as UTF-8 and
                    // parsed into UnityConfig.
                    var buffer = new byte[stream.Length];
                    stream.Read(buffer, 0, (int)stream.Length);
                    var configContent = Encoding.UTF8.GetString(buffer, 0, (int)stream.Length);
                    WebConfig = new Json<UnityConfig>(configContent).Data;
                }
                else
                {
                    Log.Error("[App::InitWebConfig] stream is null");
                }
            }
        }
        catch (Exception exception)
        {
            Log.Error(exception);
        }
    }
    /// <summary>
    /// Must run after InitCommander, because InitLion is only registered there.
    /// </summary>
    private void InitGetText()
    {
        Log.Info("[App::InitGetText] Initializing GetText");
        GetText = new GetText();
        Commander.Execute<InitLion>();
    }
    /// <summary>
    /// Pairs each command data type with the factory whose Create builds its handler.
    /// Commander.Init runs before any registration.
    /// </summary>
    private void InitCommander()
    {
        Log.Info("[App::IntCommander] Initializing commander");
        Commander.Init();

        Log.Info("[App::IntCommander] Registering commands");
        Commander.RegisterCommand<OpenPopupWindow>(new OpenPopupWindowFactory());
        Commander.RegisterCommand<OpenMainWindow>(new OpenMainWindowFactory());
        Commander.RegisterCommand<CopyRegistryData>(new CopyRegistryDataFactory());
        Commander.RegisterCommand<SetRegistryData>(new SetRegistryDataFactory());
        Commander.RegisterCommand<InstallLauncher>(new InstallLauncherFactory());
        Commander.RegisterCommand<TryUpdateLauncher>(new TryUpdateLauncherFactory());
        Commander.RegisterCommand<TryUpdateGame>(new TryUpdateGameFactory());
        Commander.RegisterCommand<CheckAlreadyRunning>(new CheckAlreadyRunningFactory());
        Commander.RegisterCommand<UnblockApplication>(new UnblockApplicationFactory());
        Commander.RegisterCommand<RestartLauncher>(new RestartLauncherFactory());
        Commander.RegisterCommand<SetGameVersion>(new SetGameVersionFactory());
        Commander.RegisterCommand<DeleteGame>(new DeleteGameFactory());
        Commander.RegisterCommand<InitLion>(new InitLionFactory());
        Commander.RegisterCommand<SetLocale>(new SetLocaleFactory());
        Commander.RegisterCommand<LoadCurrentVersionConfig>(new LoadCurrentVersionConfigFactory());
        Commander.RegisterCommand<LoadRemoteVersionConfig>(new LoadRemoteVersionConfigFactory());
        Commander.RegisterCommand<HideLoadingInMainWindow>(new HideLoadingInMainWindowFactory());
        Commander.RegisterCommand<SetVisibleLoadingInMainWindow>(new SetVisibleLoadingInMainWindowFactory());
        Commander.RegisterCommand<MobileGetTokenEmail>(new MobileGetTokenEmailFactory());
        Commander.RegisterCommand<MobileGetTokenFb>(new MobileGetTokenFbFactory());
        Commander.RegisterCommand<MobileRegisterEmailPassword>(new MobileRegisterEmailPasswordFactory());
        Commander.RegisterCommand<MobileGetTethers>(new MobileGetTethersFactory());
        Commander.RegisterCommand<MobileChangeEmailPassword>(new MobileChangeEmailPasswordFactory());
        Commander.RegisterCommand<MobileResetEmailPassword>(new MobileResetEmailPasswordFactory());
        Commander.RegisterCommand<MobileSetTether>(new MobileSetTetherFactory());
        Commander.RegisterCommand<MobileTetherConfirm>(new MobileTetherConfirmFactory());
        Commander.RegisterCommand<Logout>(new LogoutFactory());
        Commander.RegisterCommand<OpenAuthWindow>(new OpenAuthWindowFactory());
        Commander.RegisterCommand<OpenForgotWindow>(new OpenForgotWindowFactory());
        Commander.RegisterCommand<WriteUserData>(new WriteUserDataFactory());
        Commander.RegisterCommand<ReadUserData>(new ReadUserDataFactory());
    }

    /// <summary>
    /// Forgets the signed-in player, e.g. at log-out.
    /// </summary>
    public static void ResetPlayer()
    {
        Player = new Player();
    }
    private void UnhandledExceptionTrapper(object sender, UnhandledExceptionEventArgs e)
    {
        // Only logs the exception; it cannot keep the process from ending.
        Log.Error((Exception)e.ExceptionObject);
    }
}
