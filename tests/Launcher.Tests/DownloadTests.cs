/*
 * Tests Utils.Download against a throwaway local HTTP server, and tests Utils.CombinePath. Each
 * download test starts a Server that answers every request on a background thread and counts the
 * requests. It then calls Download and disposes the server. Only after that does it check the
 * written file, the speed samples gathered by SpeedRecorder and the last progress values.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Launcher.Framework;
using Xunit;

namespace Launcher.Tests
{
    public class DownloadTests
    {
        /// <summary>
        /// Collects every speed sample that Download passes in, so a test can check that at least
        /// one positive rate was reported.
        /// </summary>
        private class SpeedRecorder : IDownloadSpeedHandler
        {
            public readonly List<float> Speeds = new List<float>();

            public void Add(float bytesPerSecond)
            {
                Speeds.Add(bytesPerSecond);
            }
        }

        /// <summary>
        /// Serves body (or 404 when null) on 127.0.0.1 to every request and counts them.
        /// </summary>
        private sealed class Server : IDisposable
        {
            private readonly HttpListener _listener = new HttpListener();
            public readonly string Url;
            public int Requests;

            public Server(byte[] body)
            {
                // Binding port 0 lets the OS pick a free loopback port. The probe is stopped right
                // away so that HttpListener can take that port number.
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                int port = ((IPEndPoint) probe.LocalEndpoint).Port;
                probe.Stop();

                Url = $"http://127.0.0.1:{port}/file.bin";
                // The prefix covers /file.bin and every other path on the port, so every request
                // reaches the loop below.
                _listener.Prefixes.Add($"http://127.0.0.1:{port}/");
                _listener.Start();
                // The loop runs on a background thread so it never keeps the test process alive.
                // It ends when Dispose closes the listener and GetContext throws.
                new Thread(() =>
                {
                    try
                    {
                        while (true)
                        {
                            HttpListenerContext context = _listener.GetContext();
                            // Uses Interlocked because this thread increments the counter while
                            // the test thread reads Requests.
                            Interlocked.Increment(ref Requests);
                            if (body == null)
                            {
                                context.Response.StatusCode = 404;
                            }
                            else
                            {
                                // Set before the body is written. This length is the total the
                                // first test expects the progress callback to report.
                                context.Response.ContentLength64 = body.Length;
                                context.Response.OutputStream.Write(body, 0, body.Length);
                            }
                            context.Response.Close();
                        }
                    }
                    catch (Exception)
                    {
                        // The listener was stopped.
                    }
                }) { IsBackground = true }.Start();
            }

            public void Dispose()
            {
                _listener.Close();
            }
        }

        [Fact]
        public void Download_WritesBytes_AndReportsSpeedAndProgress()
        {
            var body = new byte[300 * 1024];
            new Random(1).NextBytes(body);
            string path = Path.GetTempFileName();
            var speed = new SpeedRecorder();
            long received = 0, total = 0;

            try
            {
                using (var server = new Server(body))
                {
                    // The 404 test expects a fourth argument of 1 to mean two requests in all. The
                    // callback keeps only the latest (received, total) pair.
                    Utils.Download(server.Url, path, speed, 0, (r, t) => { received = r; total = t; });
                }

                Assert.Equal(body, File.ReadAllBytes(path));
                Assert.Contains(speed.Speeds, s => s > 0);
                Assert.Equal(body.Length, received);
                Assert.Equal(body.Length, total);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void Download_Of404_ThrowsAfterRetries()
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

            using (var server = new Server(null))
            {
                Assert.Throws<WebException>(() => Utils.Download(server.Url, path, new SpeedRecorder(), 1));
                // One first attempt plus one retry: the 404 is requested exactly twice before the
                // exception.
                Assert.Equal(2, server.Requests);
            }
        }

        [Fact]
        public void CombinePath_JoinsUrlsWithSlash_AndFoldersWithPathCombine()
        {
            // The base's trailing slash and the slashes around b collapse into single separators.
            Assert.Equal("http://host/a/b/c.exe", Utils.CombinePath("http://host/a/", "/b/", "c.exe"));
            // Parts that are not URLs go through Path.Combine, so the expected separator follows
            // the platform.
            Assert.Equal(Path.Combine("games", "Triumph", "Triumph.exe"), Utils.CombinePath("games", "Triumph", "Triumph.exe"));
        }
    }
}
