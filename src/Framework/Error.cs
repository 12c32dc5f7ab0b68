namespace Launcher.Framework
{
    /// <summary>
    /// What went wrong, for callers that take an Error by ref.
    /// </summary>
    public class Error
    {
        public string Message { get; set; }
    }
}
