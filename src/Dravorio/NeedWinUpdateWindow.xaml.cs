/*
 * Shows instructions for installing two Windows updates and opens the download that matches the
 * current OS architecture. On load it closes every other application window. It then translates
 * its captions and prefixes three of them with step numbers. Each clicked update link passes its
 * download address to Process.Start.
 */
using System;
using System.Net.NetworkInformation;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using Launcher.Framework;

namespace Launcher.Dravorio
{
	public partial class NeedWinUpdateWindow : Window
	{
		public NeedWinUpdateWindow()
		{
            InitializeComponent();
		}

        /// <summary>
        /// The update package must match the OS, not the process: a 32-bit launcher on 64-bit
        /// Windows still gets the x64 package.
        /// </summary>
        private static readonly bool Is64BitOperatingSystem = Environment.Is64BitOperatingSystem;

        private void UpdateNET_MouseUp(object sender, MouseButtonEventArgs e)
        {
            String path = "http://download.microsoft.com/download/6/8/0/680ee424-358c-4fdf-a0de-b45dee07b711/windows6.1-kb3154518-x86.msu";
            // Starts from the x86 package and swaps in the x64 one only when the OS is 64-bit.
            if (Is64BitOperatingSystem)
            {
                path = "http://download.microsoft.com/download/6/8/0/680ee424-358c-4fdf-a0de-b45dee07b711/windows6.1-kb3154518-x64.msu";
            }
            // Passing a URL to Process.Start hands it to the shell, which opens it with the
            // default handler, typically the browser.
            System.Diagnostics.Process.Start(path);
        }

        private void UpdateD3D_MouseUp(object sender, MouseButtonEventArgs e)
        {
            String path = "https://download.microsoft.com/download/1/4/9/14936FE9-4D16-4019-A093-5E00182609EB/Windows6.1-KB2670838-x86.msu";
            if (Is64BitOperatingSystem)
            {
                path = "https://download.microsoft.com/download/1/4/9/14936FE9-4D16-4019-A093-5E00182609EB/Windows6.1-KB2670838-x64.msu";
            }
            System.Diagnostics.Process.Start(path);
        }

		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			foreach (Window window in App.Current.Windows)
			{
				if (window != this)
				{
					window.Close();
				}
			}

			Title = Translator.Translate(Title);
			IP1.Text = Translator.Translate(IP1.Text);
			IP2.Text = Translator.Translate(IP2.Text);
			IP3.Text = Translator.Translate(IP3.Text);
			// Step numbers are prepended after translating, so the lookup uses the bare XAML text.
			// IP4, IP7 and IP8 become steps 1, 2 and 3.
			IP4.Text = "1. " + Translator.Translate(IP4.Text);
			UpdateNET.Text = Translator.Translate(UpdateNET.Text);
			UpdateD3D.Text = Translator.Translate(UpdateD3D.Text);
			IP7.Text = "2. " + Translator.Translate(IP7.Text);
			IP8.Text = "3. " + Translator.Translate(IP8.Text);
			IP9.Text = Translator.Translate(IP9.Text);
			IP10.Text = Translator.Translate(IP10.Text);
		}
	}
}
