extern alias server;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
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
            ConfigData.DateInfoTimeStamp = ConfigData.ParamsTimeStamp = ConfigData.OrganTimeStamp = ConfigData.ResearcherTimeStamp = 0;
            Common.mWebSocket.CloseConnect();
            var statuses = new BlockingCollection<ConnectStatus>();
            Common.mWebSocket = new GGWebSocket();
            Common.mWebSocket.WebsocketStatusEvent += (s, e) => statuses.Add(e.Status);
            Common.mWebSocket.StartConnect(true);
            return NextStatus(statuses);
        }

        /// <summary>
        /// The daily close the data holds for a security.
        /// </summary>
        public double Close(string code, DateTime day)
        {
            return Server.Data.Values[(code, "close")][day].Value;
        }

        /// <summary>
        /// Connects as demo and waits until the reference tables are loaded.
        /// </summary>
        public void ConnectWithTables()
        {
            Assert.Equal(ConnectStatus.Success, Connect("demo", "demo123"));
            WaitFor(() => new[] { ConfigData.IndexLevelTimestamp, ConfigData.IndexInfoTimestamp, ConfigData.StockInfoTimestamp, ConfigData.BelongCodeTimeStamp,
                ConfigData.DateInfoTimeStamp, ConfigData.ParamsTimeStamp, ConfigData.OrganTimeStamp, ConfigData.ResearcherTimeStamp }.All(t => t == Server.Data.Timestamp), "tables loaded");
        }

        /// <summary>
        /// Connects as demo and hands the requests to a new RequestData as the worksheet functions
        /// do; returns what comes back, in the requests' order.
        /// </summary>
        public List<ReqData> Ask(params ReqData[] reqs)
        {
            Assert.Equal(ConnectStatus.Success, Connect("demo", "demo123"));
            WaitFor(() => ConfigData.IndexInfoTimestamp == Server.Data.Timestamp && ConfigData.ParamsTimeStamp == Server.Data.Timestamp, "tables loaded");
            var rd = new RequestData();
            var fresh = new BlockingCollection<FreshType>();
            rd.mHandleFreshEvent += (s, e) => fresh.Add(e.mFreshType);
            int topic = 1;
            foreach (var r in reqs)
            {
                r.TopicId = topic;
                r.Address = "[Book1]Sheet1!$A$" + topic;
                rd.AddRequestData(topic++, r);
            }
            var got = new List<ReqData>();
            while (got.Count < reqs.Length && fresh.TryTake(out _, 10000))
            {
                got.AddRange(rd.GetFreshData());
                got.AddRange(rd.GetFreshErrorData());
            }
            return got.OrderBy(r => r.TopicId).ToList();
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
