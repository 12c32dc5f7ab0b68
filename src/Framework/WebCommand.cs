/*
 * Runs a server-backed command in one blocking pass. The subclass's HandleExecute goes first and
 * may finish the command itself; otherwise the request is built, posted and its reply turned into
 * Fail or Success. The constructor's command code is appended to HubUrl as it is.
 */
using System;
using System.Net;
using System.Text;
using Valrorix.Dravorio;

namespace Launcher.Framework
{
    /// <summary>
    /// A command answered by the game's server. After HandleExecute it posts BuildRequest() as
    /// JSON to App.WebConfig.HubUrl + the command code. The server answers {"code":0,"data":{...}},
    /// read into Response, or {"code":N,"message":"..."}, which becomes Fail(N, message).
    /// </summary>
    public abstract class WebCommand<TData, TRequest, TResponse> : Command<TData>
        where TData : struct
        where TRequest : struct, IJsonSerializable
        where TResponse : struct, IJsonDeserializable
    {
        private readonly string _commandCode;

        protected TResponse Response;

        protected WebCommand(string commandCode)
        {
            _commandCode = commandCode;
        }

        protected string HubEncryptKey => App.WebConfig.HubEncryptKey;

        protected abstract IJsonSerializable BuildRequest();

        internal override void Execute()
        {
            HandleExecute();
            // A command that already called Fail or Success in HandleExecute, e.g. after a local
            // check, sends nothing.
            if (IsFinished)
            {
                return;
            }

            string body = BuildRequest().Serialize(new JsonSerializer()).ToString();
            string reply;
            try
            {
                reply = Post(App.WebConfig.HubUrl + _commandCode, body);
            }
            catch (WebException exception)
            {
                // An HTTP error reply such as 404 gives code 404. A failure with no reply at all,
                // such as a timeout, gives code 0.
                var status = (exception.Response as HttpWebResponse)?.StatusCode;
                Fail(status == null ? 0u : (uint) status.Value, exception.Message);
                return;
            }

            SimpleJSON.JSONNode json = SimpleJSON.JSON.Parse(reply);
            uint code = uint.Parse(json["code"].Value);
            if (code != 0)
            {
                Fail(code, json["message"]?.Value);
                return;
            }

            SimpleJSON.JSONNode data = json["data"];
            if (data != null)
            {
                // Deserialize is called on the field itself, not on a copy, so the struct keeps
                // the values read. With no data member, Response keeps its previous value and the
                // command still succeeds.
                Response.Deserialize(new JsonDeserializer(), data);
            }
            Success();
        }

        private static string Post(string url, string body)
        {
            using (var client = new WebClient { Encoding = Encoding.UTF8 })
            {
                client.Headers[HttpRequestHeader.ContentType] = "application/json; charset=utf-8";
                return client.UploadString(url, body);
            }
        }
    }
}
