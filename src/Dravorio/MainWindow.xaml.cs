/*
 * Drives the launcher's single window through three modes (install, play and download), each shown
 * by toggling which grids and buttons are visible. On load it registers progress and speed
 * updaters with the app's UI action executor, wires header buttons, chooses the starting mode from
 * whether the game is installed, and fades the window in. Entering play mode runs a TryUpdateGame
 * command that is handed SpeedFilter; the same filter is later read by UpdateDownloadSpeed. The
 * shared _currentState field decides both what RefreshState shows and what the install/play button
 * does when clicked, so it must be set before any refresh.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Windows.Input;
using Rk.Rubens;
using SimpleJSON;

using Launcher.Framework;

namespace Launcher.Dravorio
{
    public partial class MainWindow
    {
        /// <summary>
        /// Install shows path and shortcut options, Play shows only the main button, Download shows
        /// the progress grid and hides the main button.
        /// </summary>
        public enum MainWindowState
        {
            Install,
            Play,
            Download,
        }

        /// <summary>
        /// Read by RefreshState, RefreshInstallPlayButton and OnInstallPlayButtonClicked; change it
        /// through SetState so the view follows.
        /// </summary>
        private MainWindowState _currentState;
        /// <summary>
        /// Passed to TryUpdateGame as its DownloadSpeedHandler, and polled by UpdateDownloadSpeed
        /// for the figure shown in the progress label.
        /// </summary>
        public readonly SmoothFilter SpeedFilter = new SmoothFilter(200);

        public MainWindow()
        {
            InitializeComponent();
        }

        public void SetState(MainWindowState state)
        {
            _currentState = state;
            RefreshState();
        }

        /// <summary>
        /// Runs once from the Loaded handler, after the per-frame updaters are registered.
        /// RefreshState must run after _currentState is chosen, because entering Play starts the
        /// update command.
        /// </summary>
        private void Refresh()
        {
            MessageLabel.Text = LionKeys.CheckingUpdates;
            MinimizeButton.OnClick += () => { WindowState = WindowState.Minimized; };
            CloseButton.OnClick += Close;

            // An installed game starts in Play, which immediately triggers the update check in
            // RefreshAsPlay.
            _currentState = LauncherUtils.IsInstalled ? MainWindowState.Play : MainWindowState.Install;

            RefreshHeader();
            RefreshState();
            RefreshCopyrights();
            RefreshVersion();

            RefreshLogo();
        }

        private void RefreshLogo()
        {
            App.Log.Info("[MainWindow::SetLogo] Logo setup started...");
			
			string path;

            if (Translator.GetLanguage() == LocaleType.ru_RU)
            {
                path = "logo/triumph_logo_ru.png";
            }
            else
            {
                path = "logo/triumph_logo_en.png";
            }

			

            // If the URI cannot be built as absolute, an error is logged and Logo keeps whatever
            // source it already had.
            if (!string.IsNullOrEmpty(path))
            {
                string location = ViewUtils.ImagesPath + path;
                if (Uri.TryCreate(location, UriKind.Absolute, out var uri))
                {
                    Logo.Source = new BitmapImage(uri);
                }
                else
                {
                    App.Log.Error("[MainWindow::SetLogo] Error while creating URI to logo asset");
                }
            }
            else
            {
                App.Log.Error("[MainWindow::SetLogo] Path to logo asset is null or empty");
            }
        }

        /// <summary>
        /// Reads the installed build's version.txt as JSON and shows its "version" value with a dot
        /// inserted. Any missing piece (install path, file, key or value) hides the label instead.
        /// </summary>
        public void RefreshVersion()
        {
            string installPath = LauncherUtils.InstallPath;
            if (!string.IsNullOrEmpty(installPath))
            {
                string versionFile = Utils.CombinePath(installPath, $"{LauncherUtils.GameName}_Data",
                    "StreamingAssets", "version.txt");
                if (File.Exists(versionFile))
                {
                    string text = File.ReadAllText(versionFile);
                    var data = JSON.Parse(text);
                    if (data != null && data["version"] != null)
                    {
                        var version = data["version"].Value;
                        if (!string.IsNullOrEmpty(version))
                        {
                            // Two or three characters get a dot after the first, e.g. "123"
                            // becomes "1.23"; four or more get it before the last two, e.g. "1234"
                            // becomes "12.34"; a single character gets ".00", so "5" becomes
                            // "5.00".
                            if (version.Length > 1)
                            {
                                version = version.Length < 4 
                                    ? version.Insert(1, ".") 
                                    : version.Insert(version.Length - 2, ".");
                            }
                            else
                            {
                                version += ".00";
                            }
                            
                            VersionLabel.Visibility = Visibility.Visible;
                            VersionLabel.Text = $"v{version}";
                        }
                        else
                        {
                            VersionLabel.Visibility = Visibility.Hidden;
                        }
                    }
                    else
                    {
                        VersionLabel.Visibility = Visibility.Hidden;
                    }
                }
                else
                {
                    VersionLabel.Visibility = Visibility.Hidden;
                }
            }
            else
            {
                VersionLabel.Visibility = Visibility.Hidden;
            }
        }

        private void RefreshCopyrights()
        {
            Copyrights.Text = "Triumph: Dawn of Power / Триумф: Рождение Империй Copyright WELNETIX LIMITED 2018. All rights reserved to their respective owners.";
        }

        /// <summary>
        /// Download has no button text branch in RefreshInstallPlayButton, so that mode only
        /// toggles visibility.
        /// </summary>
        private void RefreshState()
        {
            switch (_currentState)
            {
                case MainWindowState.Install:
                    RefreshAsInstall();
                    break;
                case MainWindowState.Play:
                    RefreshAsPlay();
                    break;
                case MainWindowState.Download:
                    RefreshAsDownload();
                    break;
            }
        }

        private void RefreshHeader()
        {
            SupportButton.Text = LionKeys.MainButtonSupport;
            SettingsLabel.Text = LionKeys.AccountTextSettings;

            // Each header action also closes the language dropdown so it does not stay open behind
            // a browser or dialog.
            SupportButton.OnClick += () =>
            {
                Process.Start(LauncherUtils.SupportWebSite);
                LanguageDropdownGrid.Visibility = Visibility.Collapsed;
            };

            SettingsButton.OnClick += () =>
            {
                AccountWindow settingsWindow = new AccountWindow();
                settingsWindow.Owner = this;
                // ShowDialog blocks this handler until the account window closes, and only then is
                // the dropdown collapsed.
                settingsWindow.ShowDialog();
                LanguageDropdownGrid.Visibility = Visibility.Collapsed;
            };

            LanguageButton.OnClick += () =>
            {
                // Toggles the dropdown; clicks elsewhere on the window close it through
                // MainWindowNew_OnMouseDown.
                LanguageDropdownGrid.Visibility = LanguageDropdownGrid.Visibility == Visibility.Collapsed ? Visibility.Visible : Visibility.Collapsed;
            };

            RefreshLanguageGrid();
        }

        private void RefreshLanguageGrid()
        {
            CurrentLanguageName.Text = LocaleTypeUtils.ToISO(Translator.GetLanguage());
            foreach (var lang in Translator.AvailableLanguages)
            {
                // Adds one LanguageButton per available language to the list.
                LanguagesList.Children.Add(new LanguageButton(lang));
            }
        }

        private void RefreshAsInstall()
        {
            InstallInfoGrid.Visibility = Visibility.Visible;
            InstallProcessGrid.Visibility = Visibility.Collapsed;
            InstallPlayButton.Visibility = Visibility.Visible;
            RefreshInstallInfoGrid();
            RefreshInstallPlayButton();
        }

        private void RefreshAsPlay()
        {
            InstallInfoGrid.Visibility = Visibility.Collapsed;
            InstallProcessGrid.Visibility = Visibility.Collapsed;
            InstallPlayButton.Visibility = Visibility.Visible;
            try
            {
                // Errors thrown while starting the update command are logged, and the play button
                // is still refreshed below.
                Commander.Execute(new TryUpdateGame()
                {
                    DownloadSpeedHandler = SpeedFilter
                });
            }
            catch (Exception e)
            {
                App.Log.Error(e);
            }
            RefreshInstallPlayButton();
        }

        private void RefreshAsDownload()
        {
            InstallInfoGrid.Visibility = Visibility.Collapsed;
            InstallProcessGrid.Visibility = Visibility.Visible;
            InstallPlayButton.Visibility = Visibility.Collapsed;
        }

        private void RefreshInstallInfoGrid()
        {
            StartupShortcutCheckbox.Text = LionKeys.DirectoryStartMenu;
            DesktopShortcutCheckbox.Text = LionKeys.DirectoryCreateShortcut;
            // The suggested path falls back to AppDataPath when no install path is known, and the
            // company and game folders are appended, giving base/CompanyName/GameName. An empty
            // base leaves the input blank.
            string basePath = LauncherUtils.InstallPath;
            if (string.IsNullOrEmpty(basePath))
            {
                basePath = LauncherUtils.AppDataPath;
            }

            if (string.IsNullOrEmpty(basePath))
            {
                InstallPathInput.Text = string.Empty;
            }
            else
            {
                InstallPathInput.Text = Utils.CombinePath(basePath, LauncherUtils.CompanyName, LauncherUtils.GameName);
            }

            SelectInstallPathButton.OnClick += () => 
            {
                using (FolderBrowserDialog folderBrowser = new FolderBrowserDialog())
                {
                    // The browser opens at the x86 Program Files folder; a chosen folder gets only
                    // GameName appended, not the company folder.
                    folderBrowser.SelectedPath = Utils.ProgramFilesx86();
                    System.Windows.Forms.DialogResult result = folderBrowser.ShowDialog();
                    if (result == System.Windows.Forms.DialogResult.OK && !string.IsNullOrEmpty(folderBrowser.SelectedPath))
                    {
                        InstallPathInput.Text = Utils.CombinePath(folderBrowser.SelectedPath, LauncherUtils.GameName);
                    }
                }
            };
        }

        /// <summary>
        /// Called on every entry to Install or Play. Removing the handler before adding it keeps
        /// exactly one subscription however many times the state is refreshed.
        /// </summary>
        private void RefreshInstallPlayButton()
        {
            if (_currentState == MainWindowState.Play)
            {
                InstallPlayButton.TextContent = LionKeys.MainButtonPlay.ToUpper();
            }
            else if (_currentState == MainWindowState.Install)
            {
                InstallPlayButton.TextContent = LionKeys.MainButtonDownload.ToUpper();
            }
            InstallPlayButton.OnClick -= OnInstallPlayButtonClicked;
            InstallPlayButton.OnClick += OnInstallPlayButtonClicked;
        }

        private void UpdateDownloadProgress()
        {
            if (InstallProcessBar == null)
                return;
            
            // Shows a fraction from 0 to 1, e.g. 50 MB of 200 MB gives 0.25; a zero total shows 0
            // rather than dividing by zero.
            InstallProcessBar.Value = App.TotalSize > 0 ? (double) App.CurrentSize / App.TotalSize : 0;
        }

        private void UpdateDownloadSpeed()
        {
            if (InstallProcessLabel == null)
                return;
            
            // Converts the filtered byte rate to whole megabytes, rounded up, so 1.5 MB/s shows as
            // 2.
            int speed = (int) Math.Ceiling(SpeedFilter.Get() / 1024f / 1024); 
            
            // Integer division truncates sizes to whole megabytes for the label.
            int current = App.CurrentSize / 1024 / 1024;
            int total = App.TotalSize / 1024 / 1024;

            // Once the truncated current size equals the total, which includes both being zero,
            // the label switches to the unpacking text with file counts instead of megabytes.
            if (current != total)
            {
                InstallProcessLabel.Text = LionKeys.LoadingAssetsDownload.ToString().Replace("%current%", current.ToString()).Replace("%total%", total.ToString()).Replace("%speed%", speed.ToString());
            }
            else
            {
                InstallProcessLabel.Text = LionKeys.LoadingUnpacking.ToString().Replace("%current%", App.UnpackedFiles.ToString()).Replace("%total%", App.TotalFiles.ToString());
            }
        }

        /// <summary>
        /// The Download state has no branch, so clicks in that state do nothing.
        /// </summary>
        private void OnInstallPlayButtonClicked()
        {
            if (_currentState == MainWindowState.Play)
            {
                OnInstallPlayButtonClickedAsPlay();
            } 
            else if (_currentState == MainWindowState.Install)
            {
                OnInstallPlayButtonClickedAsInstall();
            }
        }
        
        private void OnInstallPlayButtonClickedAsPlay()
        {
            string installPath = LauncherUtils.InstallPath;
            if (!string.IsNullOrEmpty(installPath))
            {
                string startFile = Utils.CombinePath(installPath, "Triumph.exe");
                App.Log.Info("[MainWindow::OnPlayButtonPressed] Starting game at path: " + startFile);
                // Process.Start throws if the executable is missing; that is logged and Shutdown
                // is not reached. The application only exits after a successful start.
                try
                {
                    // The "--launcher" argument is passed to the game executable at the root of
                    // the install path.
                    Process.Start(startFile, "--launcher");
                    System.Windows.Application.Current.Shutdown();
                }
                catch (Exception exception)
                {
                    App.Log.Error(exception);
                }
            }
            else
            {
                App.Log.Error("[MainWindow::OnPlayButtonPressed] installLocation is null or empty");
            }

            // Runs whether or not the game started, so a failed launch still closes the dropdown.
            LanguageDropdownGrid.Visibility = Visibility.Collapsed;
        }

        private void OnInstallPlayButtonClickedAsInstall()
        {
            // Uses the path currently in the input and the two checkbox values, then switches to
            // Play, which starts TryUpdateGame through RefreshAsPlay.
            Commander.Execute<InstallLauncher>(new InstallLauncher(InstallPathInput.Text, DesktopShortcutCheckbox.Value, StartupShortcutCheckbox.Value), null, null);
            LanguageDropdownGrid.Visibility = Visibility.Collapsed;
            SetState(MainWindowState.Play);
        }

        
        /// <summary>
        /// Any mouse press on the window closes the language dropdown.
        /// </summary>
        private void MainWindowNew_OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            LanguageDropdownGrid.Visibility = Visibility.Collapsed;
        }

        private void DragRect_OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove throws unless the left button is down, so other buttons are ignored.
            if (e.ChangedButton == MouseButton.Left)
            {
                DragMove();
            }
        }

        private void MainWindowNew_OnLoaded(object sender, RoutedEventArgs e)
        {
            // For Arabic the whole layout flows right to left and the background is flipped
            // horizontally with a -1 x scale.
            if (Translator.GetLanguage() == LocaleType.ar_AR)
            {
                FlowDirection = System.Windows.FlowDirection.RightToLeft;
                Background.LayoutTransform = new ScaleTransform( -1, 1 );
            }
            // The updaters are registered before Refresh so progress and speed display are in
            // place before the update command can start.
            App.UIActionsExecutor.AddPermamentNonSafeAction(UpdateDownloadSpeed);
            App.UIActionsExecutor.AddPermamentNonSafeAction(UpdateDownloadProgress);
            Refresh();
            
            // Fades the window from fully transparent to opaque over 0.2 seconds after its content
            // is set up.
            var showAnimation = new DoubleAnimation
            {
                From = 0,
                To = 1f,
                Duration = TimeSpan.FromSeconds(0.2),
            };
            BeginAnimation(OpacityProperty, showAnimation);
        }
    }
}
