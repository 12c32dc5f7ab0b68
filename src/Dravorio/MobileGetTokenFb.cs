/*
 * Filled by NetworkButton from an FbNetwork's AccessToken and UserId.
 */
namespace Launcher.Dravorio
{
    public struct MobileGetTokenFb
    {
        public string AccessToken;

        public string UserId;
    }
}
