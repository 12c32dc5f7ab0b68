/*
 * An empty struct: it carries no data, only a distinct type.
 */
namespace Launcher.Dravorio
{
    public struct CheckAlreadyRunning
    {
    }
}
