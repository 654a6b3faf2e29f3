// GGServer: stand-in for the service's HTTP API and websocket push server, which cannot be had
// here. It answers what the add-in sends (log-in, token check, watch-list groups, the reference
// tables, indicator values, notices) by computing from data.txt beside it. Written from the
// add-in's callers.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Text;
using Com.Dallerel.Plugin.Proto;
using Google.Protobuf;
using Newtonsoft.Json;
using WebSocketSharp.Server;

namespace GGServer
{
    public partial class Server
    {
        public ServerData Data;
        private HttpServer http;
        private readonly string filesDir;
        /// <summary>token to account name</summary>
        public ConcurrentDictionary<string, string> Tokens = new ConcurrentDictionary<string, string>();
        /// <summary>account to code_count, index_count, sheet_count; only Grant adds to it.</summary>
        private readonly ConcurrentDictionary<string, int[]> grants = new ConcurrentDictionary<string, int[]>();
        private readonly List<PushSession> sessions = new List<PushSession>();

        public string BaseUrl { get; private set; }

        public Server(string dataPath)
        {
            Data = new ServerData(dataPath);
            filesDir = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(dataPath)), "files");
        }

        public void Start(int port)
        {
            BaseUrl = string.Format("http://127.0.0.1:{0}/", port);
            http = new HttpServer(IPAddress.Loopback, port);
            http.OnGet += (s, e) => Answer(e.Request, e.Response);
            http.OnPost += (s, e) => Answer(e.Request, e.Response);
            http.AddWebSocketService("/ws", () => new PushSession(this));
            http.Start();
        }

        public void Stop()
        {
            http?.Stop();
        }

        /// <summary>
        /// The service's permission for an account, with its limits. Only a caller in this process
        /// (a test) can give it; a plain start gives none.
        /// </summary>
        public void Grant(string account, int codeCount, int indexCount, int sheetCount)
        {
            grants[account] = new[] { codeCount, indexCount, sheetCount };
        }

        public void Revoke(string account)
        {
            grants.TryRemove(account, out _);
        }

        public string PermissionNotice(string account)
        {
            if (grants.TryGetValue(account, out var g))
                return JsonConvert.SerializeObject(new { permission = 1, code_count = g[0], index_count = g[1], sheet_count = g[2] });
            return JsonConvert.SerializeObject(new { permission = 0 });
        }

        /// <summary>
        /// The newest version's notice when it is newer than the client's, else null.
        /// </summary>
        public string UpdateNotice(string clientVersion)
        {
            var v = Data.Row("meta", "version");
            if (v == null || !(Version.TryParse(clientVersion, out var client) && new Version(v[1]) > client))
                return null;
            return JsonConvert.SerializeObject(new { version = v[1], description = v[2], md5 = v[3], addr = BaseUrl + v[4] });
        }

        public void AddSession(PushSession s) { lock (sessions) sessions.Add(s); }

        public void RemoveSession(PushSession s) { lock (sessions) sessions.Remove(s); }

        /// <summary>
        /// Pushes notice 1001 (log in again), 1002 (permission), 1003 (logged out) or 1004 (update)
        /// to every open session of the account.
        /// </summary>
        public void SendNotice(string account, int code)
        {
            List<PushSession> targets;
            lock (sessions) targets = sessions.Where(s => s.Account == account).ToList();
            foreach (var s in targets)
            {
                string content = code == 1002 ? PermissionNotice(account) : code == 1004 ? UpdateNotice(s.ClientVersion) : "{}";
                s.SendNotice(code, content ?? "{}");
            }
        }

        public static byte[] Gzip(IMessage msg)
        {
            using (var ms = new MemoryStream())
            {
                using (var gz = new GZipStream(ms, CompressionMode.Compress, true))
                {
                    msg.WriteTo(gz);
                }
                return ms.ToArray();
            }
        }

        private void Answer(WebSocketSharp.Net.HttpListenerRequest req, WebSocketSharp.Net.HttpListenerResponse res)
        {
            string path = req.Url.AbsolutePath.Trim('/');
            var query = req.QueryString;
            if (req.HttpMethod == "POST")
            {
                using (var reader = new StreamReader(req.InputStream, Encoding.UTF8))
                    query = System.Web.HttpUtility.ParseQueryString(reader.ReadToEnd());
            }
            object reply;
            if (path.StartsWith("files/"))
            {
                string file = Path.Combine(filesDir, Path.GetFileName(path));
                if (!File.Exists(file))
                {
                    res.StatusCode = 404;
                    res.Close();
                    return;
                }
                res.ContentType = "application/octet-stream";
                Reply(res, File.ReadAllBytes(file));
                return;
            }
            switch (path)
            {
                case "v1/ft_account_login/login_by_password":
                    reply = Login(query["login_name"], query["password"]);
                    break;
                case "v1/ft_account_info/get_token_status":
                    reply = new { code = 0, message = "", data = new { code = Tokens.ContainsKey(query["token"] ?? "") ? 0 : 1 } };
                    break;
                case "v1/ft_stock_group/get_groups":
                    reply = Groups(query["token"]);
                    break;
                default:
                    reply = new { code = 404, message = "unknown api " + path };
                    break;
            }
            res.ContentType = "application/json; charset=utf-8";
            Reply(res, Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(reply)));
        }

        private static void Reply(WebSocketSharp.Net.HttpListenerResponse res, byte[] body)
        {
            res.ContentLength64 = body.Length;
            res.Close(body, true);
        }

        private object Login(string name, string password)
        {
            var account = Data.Row("accounts", name ?? "");
            if (account == null || account[1] != password)
                return new { code = 0, message = "", data = new { code = 1001, message = "账号或密码错误" } };
            string token = Guid.NewGuid().ToString("N");
            Tokens[token] = name;
            return new { code = 0, message = "", data = new { code = 0, token = token, account_id = account[2] } };
        }

        private object Groups(string token)
        {
            if (token == null || !Tokens.TryGetValue(token, out var account))
                return new { code = 1002, message = "token无效" };
            var groups = Data.Table("groups").Where(r => r[0] == account)
                .Select(r => new { groupId = int.Parse(r[1]), groupName = r[2], codes = r[3].Split(',') });
            return new { code = 0, message = "", data = groups };
        }
    }
}
