namespace Launcher.Framework
{
    /// <summary>
    /// Every command is registered as a factory, so each Execute gets a fresh command.
    /// </summary>
    public interface IFactory<out T>
    {
        T Create();
    }
}
