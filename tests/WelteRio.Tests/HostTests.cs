using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ExcelHost;
using PriroTra;
using Xunit;

namespace WelteRio.Tests
{
    /// <summary>
    /// The add-in as ExcelHost, Excel's stand-in, loads and drives it.
    /// </summary>
    [Collection("server")]
    public class HostTests
    {
        private readonly ServerFixture fx;
        private static readonly DateTime March1 = new DateTime(2024, 3, 1);

        public HostTests(ServerFixture fixture)
        {
            fx = fixture;
            fx.Server.Grant("demo", 50, 20, 100000);
        }

        private static HostForm Open()
        {
            // As in a fresh Excel: nobody is logged in.
            Common.mToken = "";
            var host = new HostForm();
            // The user declines the update that notice 1004 offers at each connection.
            var decline = new System.Windows.Forms.Timer { Interval = 50 };
            // The timer polls every 50 ms and closes any open UpdateTipWnd, so an update prompt
            // shown at a later connection cannot block the test.
            decline.Tick += (s, e) => Application.OpenForms.OfType<UpdateTipWnd>().ToList().ForEach(f => f.Close());
            decline.Start();
            // Disposing it with the host keeps the timer from outliving the test and closing
            // update windows that a later test opens itself.
            host.FormClosed += (s, e) => decline.Dispose();
            host.Show();
            host.LoadAddIn(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "WelteRio.dll"), "WelteRio.Connect");
            return host;
        }

        /// <summary>
        /// The ribbon's log-in button, with the user at the dialog.
        /// </summary>
        private static void LogIn(HostForm host)
        {
            // The answer is registered before the click, because the click is what opens the
            // dialog; forms other than LoginForm are declined with false.
            Ui.Answer(f =>
            {
                if (!(f is LoginForm))
                    return false;
                Ui.Get<GGUserForm.GGTextBox>(f, "Ui_UserText").Text = "demo";
                Ui.Get<GGUserForm.GGTextBox>(f, "Ui_PasswdText").Text = "demo123";
                Ui.Get<Button>(f, "LoginButton").PerformClick();
                return true;
            });
            host.Button("loginBtn").PerformClick();
        }

        /// <summary>
        /// Logs out, as a user would before closing: the session's handlers go with it, and the
        /// next host in this process has the socket to itself, as Excel would.
        /// </summary>
        private static void Quit(HostForm host)
        {
            // The same button logs in and out, so it is only clicked while a token is held;
            // clicking it otherwise would open the login dialog.
            if (Common.mToken != "")
                host.Button("loginBtn").PerformClick();
            host.Close();
        }

        private static object Cell(HostForm host, string address)
        {
            return ((HostRange)host.App.Active.get_Range(address, null)).Value2;
        }

        [Fact]
        public void LoggingInAndOutFromTheRibbonSetsItsLabelsAndEnabledStates()
        {
            Ui.Run(() =>
            {
                var host = Open();
                Assert.Equal("登录", host.Button("loginBtn").Text);
                Assert.False(host.Button("insertBtn").Enabled);
                LogIn(host);
                Assert.NotEqual("", Common.mToken);
                Assert.Equal("退出", host.Button("loginBtn").Text);
                Assert.True(host.Button("freshSheetBtn").Enabled);
                Assert.True(host.Button("helpBtn").Enabled);
                host.Button("loginBtn").PerformClick();
                Assert.Equal("", Common.mToken);
                Assert.Equal("登录", host.Button("loginBtn").Text);
                Assert.False(host.Button("insertBtn").Enabled);
                host.Close();
            });
        }

        [Fact]
        public void TypedFormulasGetTheirValuesAndSeriesAndRefreshAsksAgain()
        {
            Ui.Run(() =>
            {
                var host = Open();
                var sheet = host.App.Active;
                sheet.Enter(1, 2, "=ZY_S_SS(\"600000\",\"close\",\"2024-03-01\",\"adjust=1\")");
                // Before log-in the formula evaluates to Common.ADDIN_UNLOGIN, so after log-in it
                // is entered again to be sent to the server.
                Assert.Equal(Common.ADDIN_UNLOGIN, Cell(host, "B1"));
                LogIn(host);
                sheet.Enter(1, 2, "=ZY_S_SS(\"600000\",\"close\",\"2024-03-01\",\"adjust=1\")");
                sheet.Enter(2, 2, "=ZY_S_SD(\"600036\",\"close\",\"2024-03-01\",\"2024-03-08\",\"adjust=1,date_type=1,exchange=001001,fill=1,interval=1,date_sort=1,show_date=1,layout=1\")");
                // Sheets[1] is the book's second sheet; its A1 is what the book-wide refresh is
                // checked against below.
                host.App.Book.Sheets[1].Enter(1, 1, "=ZY_S_SS(\"600036\",\"close\",\"2024-03-01\")");
                // B7 is the last of the six trading days the series fills from B2 down.
                Ui.WaitFor(() => Cell(host, "B1") is double && Cell(host, "B2") is double && Cell(host, "B7") != null, "values come in");
                Assert.Equal(fx.Close("600000", March1), (double)Cell(host, "B1"), 6);
                // The series runs down from its cell, its dates beside it.
                var days = new[] { 1, 4, 5, 6, 7, 8 }.Select(d => new DateTime(2024, 3, d)).ToArray();
                Assert.Equal(days.Select(d => fx.Close("600036", d)).ToArray(), Enumerable.Range(2, 6).Select(r => Convert.ToDouble(Cell(host, "B" + r))).ToArray());
                Assert.Equal(days.Select(d => d.ToString("yyyy-MM-dd")).ToArray(), Enumerable.Range(2, 6).Select(r => Cell(host, "A" + r)).ToArray());

                // Each refresh asks the server again and shows what it now holds.
                var grid = host.Grid(sheet);
                // DataGridView's indexer takes column then row, so this selects B1, the area that
                // freshAreaBtn refreshes.
                grid.CurrentCell = grid[1, 0];
                foreach (var (button, book, address) in new[] { ("freshAreaBtn", 0, "B1"), ("freshSheetBtn", 0, "B1"), ("freshBookBtn", 1, "A1") })
                {
                    string code = book == 0 ? "600000" : "600036";
                    // Each step raises the stored close for March 1 by one, so the cell passes the
                    // wait only once the button has fetched the new value.
                    fx.Server.Data.Values[(code, "close")][March1] += 1;
                    host.Button(button).PerformClick();
                    Ui.WaitFor(() => ((HostRange)host.App.Book.Sheets[book].get_Range(address, null)).Value2 is double v && Math.Abs(v - fx.Close(code, March1)) < 1e-6, button + " shows the new value");
                }
                Quit(host);
            });
        }

        [Fact]
        public void InsertExcelDataWritesSmallArraysAtOnceAndLargeOnesInChunks()
        {
            Ui.Run(() =>
            {
                var host = Open();
                var connect = (Connect)host.AddIn;
                // Chunks come back to the ribbon's thread, which the log-in captures.
                LogIn(host);
                host.App.Current = host.App.Active.Cell(3, 3);
                // The 2x2 array anchored at C3 ends at D4, and its last value "d" is there as soon
                // as the call returns, with no wait.
                Assert.True(connect.InsertExcelData(new object[,] { { "a", "b" }, { "c", "d" } }));
                Assert.Equal("d", Cell(host, "D4"));
                var large = new object[100, 60];
                for (int r = 0; r < 100; r++)
                    for (int c = 0; c < 60; c++)
                        large[r, c] = r * 100 + c;
                host.App.Current = host.App.Active.Cell(10, 1);
                // A 100x60 array anchored at A10 spans A10:BH109, with element [r,c] holding
                // r*100+c.
                Assert.True(connect.InsertExcelData(large));
                // An insert made while the chunks are still being written leaves their anchor.
                host.App.Current = host.App.Active.Cell(3, 3);
                Assert.True(connect.InsertExcelData(new object[,] { { "x" } }));
                // The last element, 99*100+59 = 9959, landing at BH109 shows that every chunk has
                // been written.
                Ui.WaitFor(() => Equals(Cell(host, "BH109"), 9959), "the last chunk is written");
                // A10 holds [0,0] = 0 and BH93 holds [83,59] = 8359, so the chunks stayed anchored
                // at A10 despite the later insert at C3.
                Assert.Equal(0, Cell(host, "A10"));
                Assert.Equal(8359, Cell(host, "BH93"));
                Quit(host);
            });
        }

        [Fact]
        public void SessionNoticesLogInAgainOrEndTheSessionWithTheirMessages()
        {
            Ui.Run(() =>
            {
                var host = Open();
                LogIn(host);
                string token = Common.mToken;
                fx.Server.SendNotice("demo", 1001);
                // Notice 1001 is done once the token has changed and the socket is connected
                // again; the ribbon stays logged in throughout.
                Ui.WaitFor(() => Common.mToken != token && Common.mWebSocket.IsConnect(), "logged in again");
                Assert.Equal("退出", host.Button("loginBtn").Text);

                foreach (var (notice, message) in new[] { (1003, "抱歉, 您的账号被踢出!"), (1002, "抱歉, 您的权限到期了!") })
                {
                    // Notice 1003 ends the session, so before 1002 the user logs in again and the
                    // grant is then revoked.
                    if (notice == 1002)
                    {
                        LogIn(host);
                        fx.Server.Revoke("demo");
                    }
                    string shown = null;
                    // The answer records the text of the message box and closes it; it accepts
                    // only a form whose message text could be read.
                    Ui.Answer(f =>
                    {
                        shown = Ui.MessageText(f);
                        f.Close();
                        return shown != null;
                    });
                    fx.Server.SendNotice("demo", notice);
                    Ui.WaitFor(() => shown != null, "notice " + notice + " is shown");
                    Assert.Equal(message, shown);
                    // Both notices leave no token and put the ribbon back on its log-in label.
                    Assert.Equal("", Common.mToken);
                    Assert.Equal("登录", host.Button("loginBtn").Text);
                }
                host.Close();
            });
        }
    }
}
