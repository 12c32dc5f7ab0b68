namespace Launcher.Framework
{
    /// <summary>
    /// A command that runs on this machine without asking the server.
    /// </summary>
    public interface ILocalCommand : ICommand
    {
    }

    public interface ILocalCommand<TData> : ILocalCommand where TData : struct
    {
    }
}
