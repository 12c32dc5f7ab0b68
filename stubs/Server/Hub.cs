// Stand-in for the game's web server: the in-memory accounts and the /hub web commands.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using SimpleJSON;
using Xxtea;

namespace Server
{
    /// <summary>
    /// A failed web command; answered as {"code":Code,"message":Message}.
    /// </summary>
    class HubError : Exception
    {
        public readonly int Code;

        public HubError(int code, string message) : base(message)
        {
            Code = code;
        }
    }

    class Account
    {
        public int Id;
        public string Suid;
        /// <summary>True for e-mail ("site") accounts, false for Facebook accounts.</summary>
        public bool IsSite;
        public string Email;
        public string Password;
        public string FbUserId;
        public string Name = string.Empty;
        public int Group;
        public readonly HashSet<string> Tokens = new HashSet<string>();
    }

    class PendingTether
    {
        public string Suid;
        public string Email;
        public string Pin;
    }

    /// <summary>
    /// Accounts, tokens and the web commands. Not thread-safe: the server handles one request
    /// at a time.
    /// </summary>
    class Hub
    {
        readonly string _encryptKey;
        readonly List<Account> _accounts = new List<Account>();
        readonly Dictionary<string, PendingTether> _pendingTethers = new Dictionary<string, PendingTether>();
        readonly Dictionary<string, string> _fbIdsByName = new Dictionary<string, string>();
        readonly Dictionary<string, string> _fbNamesById = new Dictionary<string, string>();
        /// <summary>Access tokens issued by /fb/authorize, mapped to their fb user id.</summary>
        readonly Dictionary<string, string> _fbAccessTokens = new Dictionary<string, string>();
        readonly Dictionary<string, Func<JSONNode, JSONNode>> _commands;
        readonly Random _random = new Random();
        int _nextAccountId = 1;

        public Hub(string encryptKey)
        {
            _encryptKey = encryptKey;
            _commands = new Dictionary<string, Func<JSONNode, JSONNode>>
            {
                { "MobileRegisterEmailPassword", RegisterEmailPassword },
                { "MobileGetTokenEmail", GetTokenEmail },
                { "MobileGetTokenFb", GetTokenFb },
                { "MobileGetTethers", GetTethers },
                { "MobileSetTether", SetTether },
                { "MobileTetherConfirm", TetherConfirm },
                { "MobileChangeEmailPassword", ChangeEmailPassword },
                { "MobileResetEmailPassword", ResetEmailPassword },
            };
        }

        /// <summary>
        /// Runs a web command on a request body and returns the reply JSON and its code.
        /// </summary>
        public JSONNode Run(string command, string body, out int code)
        {
            var reply = new JSONObject();
            try
            {
                if (!_commands.TryGetValue(command, out var handler))
                {
                    throw new HubError(400, "Unknown command " + command);
                }
                JSONNode request;
                try
                {
                    request = JSON.Parse(body);
                }
                catch (FormatException)
                {
                    request = null;
                }
                if (!(request is JSONObject))
                {
                    throw new HubError(400, "The request body must be a JSON object");
                }
                JSONNode data = handler(request);
                code = 0;
                reply.Add("code", new JSONNumber(0));
                reply.Add("data", data);
            }
            catch (HubError e)
            {
                code = e.Code;
                reply.Add("code", new JSONNumber(e.Code));
                reply.Add("message", new JSONString(e.Message));
            }
            return reply;
        }

        /// <summary>
        /// Gives a Facebook name its user id (the same id for the same name) and issues an access
        /// token for it.
        /// </summary>
        public string AuthorizeFb(string name, out string userId)
        {
            // Any non-empty name signs in with no password, and the user id is a sequential number
            // counted from 100000000001 in order of first sign-in. Facebook, by contrast,
            // authenticates the user and assigns its own ids.
            if (!_fbIdsByName.TryGetValue(name, out userId))
            {
                userId = (100000000000L + _fbIdsByName.Count + 1).ToString();
                _fbIdsByName[name] = userId;
                _fbNamesById[userId] = name;
            }
            string token = NewHex(16);
            _fbAccessTokens[token] = userId;
            return token;
        }

        JSONNode RegisterEmailPassword(JSONNode request)
        {
            string email = CheckNewEmail(Str(request, "email"));
            string password = Str(request, "password");
            CheckPassword(password);
            var account = CreateAccount(true, 0);
            account.Email = email;
            account.Password = password;
            return new JSONObject();
        }

        JSONNode GetTokenEmail(JSONNode request)
        {
            string password = XXTEA.DecryptBase64StringToString(Str(request, "password"), _encryptKey);
            if (password == null)
            {
                throw new HubError(16, "The password could not be decrypted");
            }
            var account = FindByEmail(Str(request, "email"));
            if (account == null)
            {
                throw new HubError(16, "Unknown e-mail");
            }
            if (account.Password == null || account.Password != password)
            {
                throw new HubError(9, "Wrong password");
            }
            return SignInData(account);
        }

        JSONNode GetTokenFb(JSONNode request)
        {
            string accessToken = XXTEA.DecryptBase64StringToString(Str(request, "access_token"), _encryptKey);
            string uid = Str(request, "uid");
            if (accessToken == null || !_fbAccessTokens.TryGetValue(accessToken, out string tokenUid) || tokenUid != uid)
            {
                throw new HubError(16, "Invalid Facebook access token");
            }
            var account = _accounts.FirstOrDefault(a => !a.IsSite && a.FbUserId == uid);
            if (account == null)
            {
                account = CreateAccount(false, 0);
                account.FbUserId = uid;
                account.Name = _fbNamesById[uid];
            }
            return SignInData(account);
        }

        JSONNode GetTethers(JSONNode request)
        {
            var caller = Authorize(request);
            var tethers = new JSONArray();
            foreach (var account in _accounts.Where(a => a.Group == caller.Group))
            {
                tethers.Add(Tether(account));
            }
            var data = new JSONObject();
            data.Add("tethers", tethers);
            return data;
        }

        JSONNode SetTether(JSONNode request)
        {
            var caller = Authorize(request);
            string email = CheckNewEmail(Str(request, "email"));
            string pin = _random.Next(0, 10000).ToString("D4");
            Console.WriteLine("PIN for {0}: {1}", email, pin);
            string payload = NewHex(16);
            _pendingTethers[payload] = new PendingTether { Suid = caller.Suid, Email = email, Pin = pin };
            var data = new JSONObject();
            data.Add("payload", new JSONString(payload));
            return data;
        }

        JSONNode TetherConfirm(JSONNode request)
        {
            string payload = Str(request, "payload");
            if (!_pendingTethers.TryGetValue(payload, out var pending)
                || pending.Suid != Str(request, "suid")
                || pending.Email != Str(request, "email")
                || pending.Pin != Str(request, "pin"))
            {
                throw new HubError(20, "Wrong PIN");
            }
            string email = CheckNewEmail(pending.Email);
            var caller = _accounts.First(a => a.Suid == pending.Suid);
            var account = CreateAccount(true, caller.Group);
            account.Email = email;
            _pendingTethers.Remove(payload);
            return new JSONObject();
        }

        JSONNode ChangeEmailPassword(JSONNode request)
        {
            var account = Authorize(request);
            if (!account.IsSite)
            {
                throw new HubError(16, "Not an e-mail account");
            }
            string password = Str(request, "password");
            CheckPassword(password);
            account.Password = password;
            return new JSONObject();
        }

        JSONNode ResetEmailPassword(JSONNode request)
        {
            string email = Str(request, "email");
            if (!email.Contains("@"))
            {
                throw new HubError(16, "Invalid e-mail");
            }
            var account = FindByEmail(email);
            if (account == null)
            {
                throw new HubError(17, "Unknown e-mail");
            }
            const string letters = "abcdefghijkmnpqrstuvwxyzABCDEFGHJKLMNPQRSTUVWXYZ23456789";
            account.Password = new string(Enumerable.Range(0, 8).Select(_ => letters[_random.Next(letters.Length)]).ToArray());
            Console.WriteLine("New password for {0}: {1}", email, account.Password);
            return new JSONObject();
        }

        /// <summary>
        /// A string member of the request; empty when missing or null.
        /// </summary>
        static string Str(JSONNode request, string key)
        {
            JSONNode node = request[key];
            return node == null || node is JSONNull ? string.Empty : node.Value;
        }

        static void CheckPassword(string password)
        {
            if (password.Length < 6)
            {
                throw new HubError(21, "The password is too short");
            }
        }

        /// <summary>
        /// Checks that the e-mail looks valid (16) and has no account yet (18).
        /// </summary>
        string CheckNewEmail(string email)
        {
            if (!email.Contains("@"))
            {
                throw new HubError(16, "Invalid e-mail");
            }
            if (FindByEmail(email) != null)
            {
                throw new HubError(18, "This e-mail already has an account");
            }
            return email;
        }

        Account FindByEmail(string email)
        {
            return _accounts.FirstOrDefault(a => a.IsSite && string.Equals(a.Email, email, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// The account named by the request's suid, when the request's token is valid for it;
        /// otherwise code 13.
        /// </summary>
        Account Authorize(JSONNode request)
        {
            string suid = Str(request, "suid");
            var account = _accounts.FirstOrDefault(a => a.Suid == suid);
            if (account == null || !account.Tokens.Contains(Str(request, "token")))
            {
                throw new HubError(13, "Invalid token");
            }
            return account;
        }

        /// <summary>
        /// Creates an account; group 0 starts a new group of its own.
        /// </summary>
        Account CreateAccount(bool isSite, int group)
        {
            int id = _nextAccountId++;
            var account = new Account
            {
                Id = id,
                Suid = (isSite ? "site:" : "fb:") + id,
                IsSite = isSite,
                Group = group == 0 ? id : group,
            };
            _accounts.Add(account);
            return account;
        }

        /// <summary>
        /// A tether object for the account, with a freshly issued token.
        /// </summary>
        JSONObject Tether(Account account)
        {
            string token = NewHex(16);
            account.Tokens.Add(token);
            var tether = new JSONObject();
            tether.Add("suid", new JSONString(account.Suid));
            tether.Add("token", new JSONString(token));
            tether.Add("user_name", new JSONString(account.Name));
            tether.Add("user_avatar", new JSONString(string.Empty));
            return tether;
        }

        JSONNode SignInData(Account account)
        {
            var data = new JSONObject();
            data.Add("tether", Tether(account));
            data.Add("currency", new JSONString("USD"));
            data.Add("country", new JSONString("US"));
            return data;
        }

        static string NewHex(int byteCount)
        {
            byte[] bytes = new byte[byteCount];
            using (var rng = RandomNumberGenerator.Create())
            {
                rng.GetBytes(bytes);
            }
            return BitConverter.ToString(bytes).Replace("-", string.Empty).ToLowerInvariant();
        }
    }
}
