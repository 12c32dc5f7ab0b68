using System;

namespace Launcher.Framework
{
    /// <summary>
    /// Base of every command. Run goes HandleCheck, HandleInit, HandleExecute; the command then
    /// ends with Success (HandleSuccess, then onSuccess) or Fail (HandleFail, then onError). A
    /// command that calls neither from HandleExecute succeeds.
    /// </summary>
    public abstract class Command<TData> : ICommand where TData : struct
    {
        private Action _onSuccess;
        private Action<uint, string> _onError;
        private bool _finished;
        private bool _succeeded;

        public virtual Type CommandType => typeof(ICommand);

        protected abstract bool HandleCheck();

        protected abstract bool HandleInit(ref TData data);

        protected abstract void HandleExecute();

        /// <summary>
        /// Returns true when the failure is handled here; an unhandled one reaches the player.
        /// </summary>
        protected abstract bool HandleFail(uint code, string message);

        protected abstract void HandleSuccess();

        /// <summary>
        /// Runs the command and returns its outcome. HandleCheck or HandleInit returning false
        /// stops it before HandleExecute, with false and no callback.
        /// </summary>
        internal bool Run(TData data, Action onSuccess, Action<uint, string> onError)
        {
            _onSuccess = onSuccess;
            _onError = onError;

            if (!HandleCheck() || !HandleInit(ref data))
            {
                return false;
            }

            Execute();
            if (!_finished)
            {
                Success();
            }
            return _succeeded;
        }

        /// <summary>
        /// The work of the command; WebCommand adds the request to the server.
        /// </summary>
        internal virtual void Execute()
        {
            HandleExecute();
        }

        protected bool IsFinished => _finished;

        protected void Success()
        {
            if (_finished)
            {
                return;
            }
            _finished = true;
            _succeeded = true;

            HandleSuccess();
            _onSuccess?.Invoke();
        }

        protected void Fail(uint code, string message)
        {
            if (_finished)
            {
                return;
            }
            _finished = true;

            if (!HandleFail(code, message))
            {
                Commander.ReportUnhandledFail(message);
            }
            _onError?.Invoke(code, message);
        }
    }
}
