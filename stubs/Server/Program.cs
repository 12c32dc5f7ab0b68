// Stand-in for the game's web server: serves version.json, the newest launcher, the game
// archive, the /hub web commands and a Facebook sign-in page, on 127.0.0.1 only.
using System;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Reflection;
using System.Text;
using SimpleJSON;

namespace Server
{
    static class Program
    {
        static int _port;
        static string _launcherFile;
        static string _actualLauncherVersion;
        static string _gameVersion;
        static byte[] _gameZip;
        static Hub _hub;

        static int Main(string[] args)
        {
            string settingsPath = args.Length > 0
                ? Path.GetFullPath(args[0])
                : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "server.json");
            JSONNode settings = JSON.Parse(File.ReadAllText(settingsPath, Encoding.UTF8));
            if (!(settings is JSONObject))
            {
                Console.Error.WriteLine("{0} must hold a JSON object.", settingsPath);
                return 1;
            }

            _port = int.Parse(Setting(settings, "port"));
            _gameVersion = Setting(settings, "gameVersion");
            _hub = new Hub(Setting(settings, "hubEncryptKey"));

            string launcherFile = Setting(settings, "launcherFile");
            if (launcherFile.Length > 0)
            {
                launcherFile = Path.Combine(Path.GetDirectoryName(settingsPath), launcherFile);
            }
            if (launcherFile.Length > 0 && File.Exists(launcherFile))
            {
                _launcherFile = launcherFile;
                _actualLauncherVersion = AssemblyName.GetAssemblyName(launcherFile).Version.ToString();
            }
            else
            {
                _actualLauncherVersion = Setting(settings, "launcherVersion");
            }

            _gameZip = BuildGameZip();

            var listener = new HttpListener();
            listener.Prefixes.Add(BaseUri);
            listener.Start();
            Console.WriteLine("Listening on {0}", BaseUri);
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                try
                {
                    Handle(context);
                }
                catch (Exception e)
                {
                    Console.WriteLine("{0} {1} failed: {2}", context.Request.HttpMethod, context.Request.Url.AbsolutePath, e);
                    try
                    {
                        context.Response.StatusCode = 500;
                        context.Response.Close();
                    }
                    catch (Exception)
                    {
                        // The client is gone; nothing left to answer.
                    }
                }
            }
        }

        static string BaseUri
        {
            get { return "http://127.0.0.1:" + _port + "/"; }
        }

        static string Setting(JSONNode settings, string key)
        {
            JSONNode node = settings[key];
            return node == null ? string.Empty : node.Value;
        }

        /// <summary>
        /// The game archive: Triumph.exe from beside this server and the version file.
        /// </summary>
        static byte[] BuildGameZip()
        {
            byte[] game = File.ReadAllBytes(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Triumph.exe"));
            var version = new JSONObject();
            version.Add("version", new JSONString(_gameVersion));
            using (var stream = new MemoryStream())
            {
                using (var zip = new ZipArchive(stream, ZipArchiveMode.Create, true))
                {
                    using (Stream entry = zip.CreateEntry("Triumph.exe").Open())
                    {
                        entry.Write(game, 0, game.Length);
                    }
                    using (var writer = new StreamWriter(zip.CreateEntry("Triumph_Data/StreamingAssets/version.txt").Open(), new UTF8Encoding(false)))
                    {
                        writer.Write(version.ToString());
                    }
                }
                return stream.ToArray();
            }
        }

        static void Handle(HttpListenerContext context)
        {
            HttpListenerRequest request = context.Request;
            string path = request.Url.AbsolutePath;
            string[] parts = path.Trim('/').Split('/');
            bool get = request.HttpMethod == "GET";

            if (get && path == "/version.json")
            {
                var version = new JSONObject();
                version.Add("actualLauncherVersion", new JSONString(_actualLauncherVersion));
                version.Add("friendlyLauncherName", new JSONString("Launcher.exe"));
                version.Add("launcherStaticUri", new JSONString(BaseUri + "launcher"));
                version.Add("actualGameVersion", new JSONString(_gameVersion));
                version.Add("gameArchiveUri", new JSONString(BaseUri + "game/Triumph.zip"));
                Reply(context, 200, "application/json; charset=utf-8", Encoding.UTF8.GetBytes(version.ToString()));
            }
            else if (get && parts.Length == 3 && parts[0] == "launcher" && parts[2] == "Launcher.exe"
                     && _launcherFile != null && parts[1] == _actualLauncherVersion)
            {
                Reply(context, 200, "application/octet-stream", File.ReadAllBytes(_launcherFile));
            }
            else if (get && path == "/game/Triumph.zip")
            {
                Reply(context, 200, "application/zip", _gameZip);
            }
            else if (request.HttpMethod == "POST" && parts.Length == 2 && parts[0] == "hub")
            {
                string body;
                using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
                {
                    body = reader.ReadToEnd();
                }
                JSONNode reply = _hub.Run(parts[1], body, out int code);
                Console.WriteLine("{0} -> {1}", parts[1], code);
                Reply(context, 200, "application/json; charset=utf-8", Encoding.UTF8.GetBytes(reply.ToString()));
            }
            else if (get && path == "/fb/login")
            {
                // This page is the whole sign-in: a single name field that is sent to
                // /fb/authorize, with no password. Facebook's own login dialog asks for the
                // account's credentials.
                ReplyHtml(context, "Facebook sign-in",
                    "<h1>Facebook sign-in</h1>\n" +
                    "<form method=\"get\" action=\"/fb/authorize\">\n" +
                    "<label>Name: <input type=\"text\" name=\"name\"></label>\n" +
                    "<input type=\"submit\" value=\"Sign in\">\n" +
                    "</form>");
            }
            else if (get && path == "/fb/authorize")
            {
                string name = (request.QueryString["name"] ?? string.Empty).Trim();
                if (name.Length == 0)
                {
                    Redirect(context, BaseUri + "fb/login");
                    return;
                }
                string token = _hub.AuthorizeFb(name, out string userId);
                Console.WriteLine("fb/authorize {0} -> user {1}", name, userId);
                Redirect(context, BaseUri + "fb/done?access_token=" + Uri.EscapeDataString(token) + "&user_id=" + userId);
            }
            else if (get && path == "/fb/done")
            {
                ReplyHtml(context, "Signed in",
                    "<h1>Sign-in finished</h1>\n<p>You may close this window.</p>");
            }
            else
            {
                Reply(context, 404, "text/plain; charset=utf-8", Encoding.UTF8.GetBytes("Not found"));
            }
        }

        static void ReplyHtml(HttpListenerContext context, string title, string body)
        {
            string html = "<!DOCTYPE html>\n<html><head><meta charset=\"utf-8\"><title>" + title
                + "</title></head>\n<body>\n" + body + "\n</body></html>\n";
            Reply(context, 200, "text/html; charset=utf-8", Encoding.UTF8.GetBytes(html));
        }

        static void Redirect(HttpListenerContext context, string location)
        {
            context.Response.RedirectLocation = location;
            Reply(context, 302, "text/plain; charset=utf-8", Encoding.UTF8.GetBytes("Redirecting to " + location));
        }

        static void Reply(HttpListenerContext context, int status, string contentType, byte[] body)
        {
            HttpListenerResponse response = context.Response;
            response.StatusCode = status;
            response.ContentType = contentType;
            response.ContentLength64 = body.Length;
            response.OutputStream.Write(body, 0, body.Length);
            response.Close();
        }
    }
}
