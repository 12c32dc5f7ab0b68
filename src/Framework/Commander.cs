using System;
using System.Collections.Generic;
using Launcher.Dravorio;

namespace Launcher.Framework
{
    /// <summary>
    /// Runs commands by their payload type. Each Execute makes a new command from the registered
    /// factory and returns its outcome at once, so callers can act on it.
    /// </summary>
    public static class Commander
    {
        private static readonly Dictionary<Type, IFactory<ICommand>> Factories = new Dictionary<Type, IFactory<ICommand>>();

        public static void Init()
        {
            Factories.Clear();
        }

        public static void RegisterCommand<T>(IFactory<ICommand> factory) where T : struct
        {
            Factories[typeof(T)] = factory;
        }

        public static bool Execute<T>(Action onSuccess = null, Action<uint, string> onError = null) where T : struct
        {
            return Execute(default(T), onSuccess, onError);
        }

        public static bool Execute<T>(T data, Action onSuccess = null, Action<uint, string> onError = null) where T : struct
        {
            if (!Factories.TryGetValue(typeof(T), out var factory))
            {
                throw new InvalidOperationException($"Command {typeof(T).Name} is not registered");
            }

            var command = (Command<T>) factory.Create();
            return command.Run(data, onSuccess, onError);
        }

        /// <summary>
        /// A failure that the command's HandleFail left unhandled is shown to the player.
        /// </summary>
        internal static void ReportUnhandledFail(string message)
        {
            Execute(new OpenPopupWindow(message));
        }
    }
}
