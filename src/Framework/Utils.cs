using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;

namespace Launcher.Framework
{
    public static class Utils
    {
        /// <summary>
        /// Joins folders and files with Path.Combine; a first part holding "://" (an http or pack
        /// URI) is joined with '/' instead.
        /// </summary>
        public static string CombinePath(params string[] parts)
        {
            if (parts.Length > 0 && parts[0] != null && parts[0].Contains("://"))
            {
                return string.Join("/", parts.Select((part, i) => i == 0 ? part.TrimEnd('/') : part.Trim('/')));
            }
            return Path.Combine(parts);
        }

        /// <summary>
        /// Downloads url into path, trying again up to retries more times on a network error.
        /// The speed goes to speedHandler while the data comes in and once more at the end;
        /// onProgress gets the bytes received and the total the server announced (-1 if none).
        /// </summary>
        public static void Download(string url, string path, IDownloadSpeedHandler speedHandler, int retries,
            Action<long, long> onProgress = null)
        {
            for (int attempt = 0; ; attempt++)
            {
                try
                {
                    DownloadOnce(url, path, speedHandler, onProgress);
                    return;
                }
                catch (WebException) when (attempt < retries)
                {
                }
            }
        }

        private static void DownloadOnce(string url, string path, IDownloadSpeedHandler speedHandler,
            Action<long, long> onProgress)
        {
            var request = (HttpWebRequest) WebRequest.Create(url);
            using (var response = (HttpWebResponse) request.GetResponse())
            using (Stream input = response.GetResponseStream())
            using (FileStream output = File.Create(path))
            {
                long total = response.ContentLength;
                long received = 0;
                long sampleBytes = 0;
                var watch = Stopwatch.StartNew();
                var sampleWatch = Stopwatch.StartNew();
                var buffer = new byte[81920];
                int read;
                while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
                {
                    output.Write(buffer, 0, read);
                    received += read;
                    sampleBytes += read;
                    onProgress?.Invoke(received, total);
                    if (sampleWatch.ElapsedMilliseconds >= 100)
                    {
                        speedHandler?.Add((float) (sampleBytes / sampleWatch.Elapsed.TotalSeconds));
                        sampleBytes = 0;
                        sampleWatch.Restart();
                    }
                }
                speedHandler?.Add((float) (received / Math.Max(watch.Elapsed.TotalSeconds, 0.001)));
            }
        }

        public static void CopyTo(Stream source, Stream destination)
        {
            source.CopyTo(destination);
        }

        /// <summary>
        /// The 32-bit Program Files folder; on a 32-bit Windows, the only Program Files folder.
        /// </summary>
        public static string ProgramFilesx86()
        {
            string path = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86);
            return string.IsNullOrEmpty(path) ? Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) : path;
        }
    }
}
