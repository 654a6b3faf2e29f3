using System;
using Com.Dallerel.Plugin.Proto;
using Google.Protobuf;
using WebSocketSharp;
using WebSocketSharp.Server;

namespace GGServer
{
    /// <summary>
    /// One websocket client. The token in the signed query names the account; an unknown token is
    /// refused. Binary frames are PushRequests, text "{}" is a keep-alive.
    /// </summary>
    public class PushSession : WebSocketBehavior
    {
        private readonly Server server;
        public string Account { get; private set; }
        public string ClientVersion { get; private set; }

        public PushSession(Server s)
        {
            server = s;
        }

        protected override void OnOpen()
        {
            string token = Context.QueryString["token"] ?? "";
            if (!server.Tokens.TryGetValue(token, out string account))
            {
                Context.WebSocket.Close(CloseStatusCode.PolicyViolation, "unknown token");
                return;
            }
            Account = account;
            ClientVersion = Context.QueryString["product_version"] ?? "";
            server.AddSession(this);
            SendNotice(1002, server.PermissionNotice(account));
            string update = server.UpdateNotice(ClientVersion);
            if (update != null)
            {
                SendNotice(1004, update);
            }
        }

        protected override void OnClose(CloseEventArgs e)
        {
            server.RemoveSession(this);
        }

        protected override void OnMessage(MessageEventArgs e)
        {
            if (!e.IsBinary || Account == null)
                return;
            var req = PushRequest.Parser.ParseFrom(e.RawData);
            IMessage body = server.Answer(req);
            if (body != null)
            {
                Send(new PushResponse { ReqId = req.ReqId, MsgCode = req.MsgCode, Checksum = req.Checksum, Body = ByteString.CopyFrom(Server.Gzip(body)) }.ToByteArray());
            }
        }

        public void SendNotice(int code, string content)
        {
            var notice = new Notice { Code = code, Content = content };
            Send(new PushResponse { ReqId = "noticeReq", Body = ByteString.CopyFrom(Server.Gzip(notice)) }.ToByteArray());
        }
    }
}
