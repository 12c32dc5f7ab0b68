/*
 * Closes other running copies of the launcher. It walks every process, keeps those whose main
 * module's file description contains a fixed text, and kills each whose Id differs from the
 * current process. A failed kill is logged and the walk continues. An exception outside the
 * per-process handling goes to Fail, whose HandleFail logs it, shows an error box and shuts the
 * launcher down with code 1.
 */
using System;
using System.Linq;
using System.Windows;
using Launcher.Framework;
using MessageBox = System.Windows.MessageBox;

namespace Launcher.Dravorio
{
    public class CheckAlreadyRunningFactory : IFactory<ICommand>
    {

        public ICommand Create()
        {
	        return new CheckAlreadyRunningCommand();
        }

        class CheckAlreadyRunningCommand : LocalCommand<CheckAlreadyRunning>
        {
	        protected override bool HandleInit(ref CheckAlreadyRunning data)
	        {
		        return true;
	        }

	        protected override bool HandleFail(uint code, string message)
	        {
		        App.Log.Error(message);
		        var result = MessageBox.Show("Found already running game launcher but can't close" + message,
					"Error", MessageBoxButton.OK, MessageBoxImage.Error);
		        if (result == MessageBoxResult.OK)
			        Application.Current.Shutdown(1);
		        return true;
	        }


	        protected override void HandleExecute()
	        {
		        try
		        {
			        var currentProcess = System.Diagnostics.Process.GetCurrentProcess();
			        var processes = System.Diagnostics.Process.GetProcesses();
			        foreach (var process in processes)
			        {
				        try
				        {
					        // MainModule throws for processes that cannot be inspected, and
					        // FileDescription can be null. Both cases land in the catch and skip
					        // that process.
					        if (!process.MainModule.FileVersionInfo.FileDescription.Contains("MelleDor"))
						        continue;
				        }
				        catch (Exception)
				        {
					        continue;
				        }
				        // The current launcher matches the description too, so it is excluded by
				        // Id.
				        if (process.Id != currentProcess.Id)
				        {
					        try
					        {
						        process.Kill();
					        }
					        catch (Exception exception)
					        {
						        App.Log.Error(exception);
					        }
				        }
			        }
		        }
		        catch (Exception exception)
		        {
			        Fail(0, exception.Message);
		        }
			}
        }
    }
}
