/*
 * An empty struct with no fields; only its type carries meaning.
 */
namespace Launcher.Dravorio
{
    public struct DeleteGame
    {
    }
}
