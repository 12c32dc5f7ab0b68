using System;
using System.Collections.Generic;
using System.Windows.Threading;

namespace Launcher.Framework
{
    /// <summary>
    /// Runs the registered actions on the UI thread ten times a second, so views can follow values
    /// that other threads change, such as the download progress.
    /// </summary>
    public class UIActionsExecutor
    {
        private readonly List<Action> _permanentActions = new List<Action>();
        private DispatcherTimer _timer;

        public void Init()
        {
            _timer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(100) };
            _timer.Tick += (sender, args) =>
            {
                foreach (Action action in _permanentActions)
                {
                    action();
                }
            };
            _timer.Start();
        }

        /// <summary>
        /// The action runs on every tick for as long as the launcher runs. It is not guarded:
        /// an exception from it is not caught here.
        /// </summary>
        public void AddPermamentNonSafeAction(Action action)
        {
            _permanentActions.Add(action);
        }
    }
}
