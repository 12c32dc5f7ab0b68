using System;
using System.Web;
using Launcher;
using Launcher.Dravorio;

namespace Rk.Dravorio
{
    /// <summary>
    /// Facebook sign-in: its page sends the browser back with access_token and user_id in the
    /// query or the fragment of the address.
    /// </summary>
    public class FbNetwork : INetwork
    {
        public string Icon => "fb.png";

        public string Url => App.WebConfig.FbAuthUrl;

        public NetworksManager.NetworkType Type => NetworksManager.NetworkType.Fb;

        public string AccessToken { get; private set; }

        public string UserId { get; private set; }

        public bool Execute(Uri uri)
        {
            var values = HttpUtility.ParseQueryString(uri.Query.TrimStart('?') + "&" + uri.Fragment.TrimStart('#'));
            string accessToken = values["access_token"];
            string userId = values["user_id"];
            if (string.IsNullOrEmpty(accessToken) || string.IsNullOrEmpty(userId))
            {
                return false;
            }

            AccessToken = accessToken;
            UserId = userId;
            return true;
        }
    }
}
