/*
 * Appends lines to one file whose path is fixed by Init. Each write opens, appends and closes the
 * file, so every line already written stays on disk if the process ends.
 */
using System;
using System.IO;

namespace Launcher.Framework
{
    /// <summary>
    /// Appends timestamped lines to the log file in the folder given to Init. Lines may come from
    /// any thread.
    /// </summary>
    public class Logger
    {
        private readonly object _lock = new object();
        private readonly string _fileName;
        private string _filePath;

        public Logger(string fileName)
        {
            _fileName = fileName;
        }

        public bool Init(string folder, ref Error error)
        {
            try
            {
                Directory.CreateDirectory(folder);
                _filePath = Path.Combine(folder, _fileName);
                // Appending nothing creates the file or leaves it unchanged. This way an
                // unwritable folder or file is reported here, inside the try, and not at the first
                // log line.
                File.AppendAllText(_filePath, string.Empty);
                return true;
            }
            catch (Exception exception)
            {
                error.Message = exception.Message;
                return false;
            }
        }

        public void Info(string message)
        {
            Write("INFO", message);
        }

        public void Error(string message)
        {
            Write("ERROR", message);
        }

        public void Error(Exception exception)
        {
            Write("ERROR", exception.ToString());
        }

        private void Write(string level, string message)
        {
            // The lock only orders writers that share this Logger instance. Until Init succeeds,
            // _filePath is null and a write throws.
            lock (_lock)
            {
                File.AppendAllText(_filePath, $"{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff} [{level}] {message}{Environment.NewLine}");
            }
        }
    }
}
