extern alias server;
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using PriroTra;
using PriroTra.protoSrc;
using Xunit;

namespace WelteRio.Tests
{
    /// <summary>
    /// GGServer in this process on a free loopback port, with the add-in's HttpServer and
    /// PushServer settings pointing at it.
    /// </summary>
    public class ServerFixture : IDisposable
    {
        public server::GGServer.Server Server;

        public ServerFixture()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Server = new server::GGServer.Server(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data.txt"));
            Server.Start(port);
            IniConfig.WriteIniData("main", "HttpServer", Server.BaseUrl);
            IniConfig.WriteIniData("main", "PushServer", string.Format("ws://127.0.0.1:{0}/ws", port));
        }

        public void Dispose()
        {
            Common.mWebSocket.CloseConnect();
            Server.Stop();
        }

        /// <summary>
        /// Logs in and opens a new GGWebSocket as Common.mWebSocket, as the log-in dialog does, and
        /// returns the first status it reports. The reference tables are asked for anew.
        /// </summary>
        public ConnectStatus Connect(string account, string password)
        {
            string msg = "";
            Assert.True(GeneralApi.LoginServer(account, password, ref msg), msg);
            ConfigData.IndexLevelTimestamp = ConfigData.IndexInfoTimestamp = ConfigData.StockInfoTimestamp = ConfigData.BelongCodeTimeStamp = 0;
            ConfigData.DateInfoTimeStamp = ConfigData.ParamsTimeStamp = ConfigData.OrganTimeStamp = ConfigData.researcherTimeStamp = 0;
            Common.mWebSocket.CloseConnect();
            var statuses = new BlockingCollection<ConnectStatus>();
            Common.mWebSocket = new GGWebSocket();
            Common.mWebSocket.WebsocketStatusEvent += (s, e) => statuses.Add(e.Status);
            Common.mWebSocket.StartConnect(true);
            return NextStatus(statuses);
        }

        /// <summary>
        /// The next status other than Update: notice 1004 may be handled before notice 1002.
        /// </summary>
        public static ConnectStatus NextStatus(BlockingCollection<ConnectStatus> statuses)
        {
            ConnectStatus status;
            do
            {
                Assert.True(statuses.TryTake(out status, 10000), "no status from the push server");
            } while (status == ConnectStatus.Update);
            return status;
        }

        public static void WaitFor(Func<bool> condition, string what)
        {
            for (int i = 0; i < 200 && !condition(); i++)
            {
                Thread.Sleep(50);
            }
            Assert.True(condition(), what);
        }
    }

    [CollectionDefinition("server")]
    public class ServerCollection : ICollectionFixture<ServerFixture>
    {
    }
}
