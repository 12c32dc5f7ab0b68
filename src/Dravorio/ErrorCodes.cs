namespace Launcher.Codes
{
    /// <summary>
    /// Codes of the launcher's own failures. The server's codes (e.g. 9 wrong password) are read
    /// where they are handled.
    /// </summary>
    public static class ErrorCodes
    {
        public const uint WebUnavailable = 1;

        /// <summary>
        /// This Windows can't open the secure channel the server needs (no TLS 1.2).
        /// </summary>
        public const uint SecureChannelFailure = 2;
    }
}
