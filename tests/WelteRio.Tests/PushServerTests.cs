/*
 * Tests the add-in's server-facing calls directly, with no window: HTTP log-in and token checks
 * through GeneralApi, the socket session that fx.Connect opens, the table download that fills
 * ConfigData, and data requests sent as ReqData through fx.Ask. Expected values are taken from the
 * fixture's own data through fx.Close and fx.Server.Data, so the checks follow whatever that data
 * holds.
 */
extern alias server;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using PriroTra;
using PriroTra.protoSrc;
using Xunit;

namespace WelteRio.Tests
{
    [Collection("server")]
    public class PushServerTests
    {
        private readonly ServerFixture fx;
        private static readonly DateTime March1 = new DateTime(2024, 3, 1);

        public PushServerTests(ServerFixture fixture)
        {
            fx = fixture;
            // The grant's first argument is the code-count limit, which the connection reports
            // back as ConfigData.PermissionInfo.MaxSingleCodes.
            fx.Server.Grant("demo", 50, 20, 100000);
        }

        [Fact]
        public void LoginServerTakesTheRightPasswordAndRefusesAWrongOne()
        {
            string msg = "";
            Assert.False(GeneralApi.LoginServer("demo", "wrong", ref msg));
            Assert.Equal("账号或密码错误", msg);
            // A non-zero code in the reply's envelope is a refusal with the server's message.
            IniConfig.WriteIniData("main", "HttpServer", fx.Server.BaseUrl + "old/");
            Assert.False(GeneralApi.LoginServer("demo", "demo123", ref msg));
            // The setting is restored before the assertion, so a failing check cannot leave later
            // log-ins pointed at the wrong path.
            IniConfig.WriteIniData("main", "HttpServer", fx.Server.BaseUrl);
            Assert.StartsWith("unknown api", msg);
            Assert.True(GeneralApi.LoginServer("demo", "demo123", ref msg));
            // A successful log-in stores its token in Common.mToken, and the server must recognise
            // it.
            Assert.True(fx.Server.Tokens.ContainsKey(Common.mToken));
            Assert.True(GeneralApi.CheckTokenStatus());
            Assert.True(GeneralApi.GetPrivateGroup());
            // GetPrivateGroup fills ConfigData.PrivateStockGroupInfoList; the codes of its third
            // entry are checked in order.
            Assert.Equal(new[] { "600036", "000001" }, ConfigData.PrivateStockGroupInfoList[2].Codes.ToArray());
        }

        [Fact]
        public void AGrantedAccountConnectsAndGetsEveryTable()
        {
            Assert.Equal(ConnectStatus.Success, fx.Connect("demo", "demo123"));
            Assert.True(Common.mWebSocket.IsConnect());
            Assert.Equal(50, ConfigData.PermissionInfo.MaxSingleCodes);
            // Each table records the timestamp it was loaded with, and the wait ends once all
            // eight match the server's, meaning every table has arrived.
            long ts = fx.Server.Data.Timestamp;
            ServerFixture.WaitFor(() => new[] { ConfigData.IndexLevelTimestamp, ConfigData.IndexInfoTimestamp, ConfigData.StockInfoTimestamp, ConfigData.BelongCodeTimeStamp,
                ConfigData.DateInfoTimeStamp, ConfigData.ParamsTimeStamp, ConfigData.OrganTimeStamp, ConfigData.ResearcherTimeStamp }.All(t => t == ts), "tables loaded");
            Assert.Equal("浦发银行", ConfigData.StockInfoDic[101]["600000"].Name);
            Assert.False(ConfigData.StockInfoDic[101].ContainsKey("600087"));
            // 801780 has three member codes, the same three that the report and index-industry
            // checks rely on.
            Assert.Equal(3, ConfigData.GetBelongsCodes("801780").Count);
            Assert.Equal("1", ConfigData.TradeInfoDic["001002"]["20240301"].IsTradingDay.ToString());
            // Date keys are yyyyMMdd strings in TradeInfoDic but integers in DateInfoDic.
            Assert.Equal(0, ConfigData.DateInfoDic["001001"].Single(d => d.Date == 20240209).IsTradingDay);
            Assert.Equal("end_date", ConfigData.ParamsInfoDic[116].Ename);
            Assert.Equal(4, ConfigData.IndexLevelOrderDic.Count);
            Assert.Equal(42, ConfigData.IndexNameSearchDic["ZY_IH_SS"]["count"].Id);
            Assert.Equal("张明", ConfigData.ResearcherInfoDic[7][70].Name);
            Assert.Equal("长江基金", ConfigData.OrganInfoDic[3][9].Name);
        }

        [Fact]
        public void WithoutAGrantTheSessionIsRefusedAndClosed()
        {
            // An account without a grant gets NoPermisson back, and its socket is expected to
            // close afterwards.
            Assert.Equal(ConnectStatus.NoPermisson, fx.Connect("trial", "trial123"));
            ServerFixture.WaitFor(() => !Common.mWebSocket.IsConnect(), "socket closed");
        }

        [Fact]
        public void Notice1001LogsInAgainAndReconnects()
        {
            Assert.Equal(ConnectStatus.Success, fx.Connect("demo", "demo123"));
            string token = Common.mToken;
            var statuses = new BlockingCollection<ConnectStatus>();
            // The handler is added after the first connection, so the only status it sees comes
            // from the reconnection that the notice causes.
            Common.mWebSocket.WebsocketStatusEvent += (s, e) => statuses.Add(e.Status);
            fx.Server.SendNotice("demo", 1001);
            Assert.Equal(ConnectStatus.Success, ServerFixture.NextStatus(statuses));
            Assert.NotEqual(token, Common.mToken);
            Assert.True(Common.mWebSocket.IsConnect());
        }

        [Fact]
        public void ASingleValueComesBackAsTheDataHoldsIt()
        {
            // The second request gives its date without dashes and the third gives none, so both
            // date forms and the dateless case are covered.
            var got = fx.Ask(new ReqData { FuncName = "ZY_S_SS", Code = "600000", Index = "close", DateParamsList = { "2024-03-01" }, OptionParamDic = { ["adjust"] = "1" } },
                new ReqData { FuncName = "ZY_S_SS", Code = "600004", Index = "isst", DateParamsList = { "20240301" } },
                new ReqData { FuncName = "ZY_S_SS", Code = "600519", Index = "sname" },
                new ReqData { FuncName = "ZY_IH_SS", Code = "000300", IndustryCode = "801780", Index = "count", DateParamsList = { "2024-03-01" } },
                new ReqData { FuncName = "ZY_IH_SS", Code = "000300", IndustryCode = "801780", Index = "close", DateParamsList = { "2024-03-01" } });
            Assert.Equal(fx.Close("600000", March1), (double)got[0].Display, 6);
            Assert.Equal("是", got[1].Display);
            Assert.Equal("贵州茅台", got[2].Display);
            // count for index 000300 and industry 801780 is the number of members, 3.0 as a
            // double.
            Assert.Equal(3.0, got[3].Display);
            // The industry close is the plain average of the three members' closes, compared to
            // two decimals.
            double mean = new[] { "600000", "600036", "000001" }.Average(c => fx.Close(c, March1));
            Assert.Equal(mean, (double)got[4].Display, 2);
        }

        [Fact]
        public void ASeriesComesBackInTheOrderAndLayoutThatItsParametersAsk()
        {
            // The first request sorts newest first (date_sort 2) in a row (layout 2); the second
            // copies these options and switches to ascending order, a column, interval -1 and
            // date_type 2.
            var options = new Dictionary<string, object> { ["date_type"] = "1", ["exchange"] = "001001", ["fill"] = "1", ["interval"] = "1", ["date_sort"] = "2", ["show_date"] = "1", ["layout"] = "2" };
            var got = fx.Ask(new ReqData { FuncName = "ZY_S_SD", Code = "600036", Index = "close", DateParamsList = { "2024-03-01", "2024-03-08" }, OptionParamDic = options },
                new ReqData { FuncName = "ZY_S_SD", Code = "600036", Index = "close", DateParamsList = { "2024-03-01", "2024-03-08" },
                    OptionParamDic = new Dictionary<string, object>(options) { ["date_sort"] = "1", ["layout"] = "1", ["interval"] = "-1", ["date_type"] = "2" } });
            var days = new[] { 1, 4, 5, 6, 7, 8 }.Select(d => new DateTime(2024, 3, d)).ToArray();
            // Reversed, in a row: the newest value is the cell's own, the rest follow it.
            Assert.Equal(fx.Close("600036", days[5]), (double)got[0].Display, 6);
            // Of six trading days, the newest (March 8) is Display and the other five fill a 1x5
            // Result, from March 7 back to March 1.
            Assert.Equal(new[] { 1, 5 }, new[] { got[0].Result.GetLength(0), got[0].Result.GetLength(1) });
            Assert.Equal(days.Take(5).Reverse().Select(d => fx.Close("600036", d)).ToArray(), got[0].Result.Cast<object>().Select(v => (double)v).ToArray());
            Assert.Equal("2024-03-08", got[0].ResponseDate.GetValue(0, 0));
            // Weekly on calendar days, in a column: the last day of each week (Sunday 3, then Friday 8).
            Assert.Equal(new[] { "2024-03-03", "2024-03-08" }, got[1].ResponseDate.Cast<object>().ToArray());
            // The second series starts at Sunday the 3rd, whose value shows as "NULL", leaving
            // only Friday the 8th for the 1x1 Result.
            Assert.Equal("NULL", got[1].Display);
            Assert.Equal(new[] { 1, 1 }, new[] { got[1].Result.GetLength(0), got[1].Result.GetLength(1) });
            Assert.Equal(fx.Close("600036", days[5]), (double)got[1].Result.GetValue(0, 0), 6);
        }

        [Fact]
        public void AnUnknownCodeAndAnUnknownIndicatorShowTheirMessages()
        {
            // Three failures: a code the data lacks, an indicator it lacks and a function name it
            // does not know.
            var got = fx.Ask(new ReqData { FuncName = "ZY_S_SS", Code = "999999", Index = "close", DateParamsList = { "2024-03-01" } },
                new ReqData { FuncName = "ZY_S_SS", Code = "600000", Index = "nosuch", DateParamsList = { "2024-03-01" } },
                new ReqData { FuncName = "ZY_X_SS", Code = "600000", Index = "close" });
            Assert.Equal("查询无数据", got[0].Display);
            Assert.Equal("未知指标", got[1].Display);
            Assert.Equal("未知函数", got[2].Display);
        }
    }
}
