using System;

namespace Launcher.Framework
{
    /// <summary>
    /// A command that Commander creates from its factory and runs once.
    /// </summary>
    public interface ICommand
    {
        /// <summary>
        /// The category of the command, e.g. typeof(ILocalCommand) for every local command.
        /// </summary>
        Type CommandType { get; }
    }
}
