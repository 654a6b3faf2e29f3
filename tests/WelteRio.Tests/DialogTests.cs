/*
 * UI tests that drive the login and fill dialogs against a ServerFixture shared through the
 * "server" collection. Ui.Run runs each block on a UI thread. Ui.Get finds controls by name, and
 * Ui.WaitFor polls until a condition holds, because login replies arrive later. The fill tests
 * connect with server tables, choose options and items as a user would, and check the object array
 * that the dialog's ConfigComplete event passes on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using GGUserForm;
using PriroTra;
using PriroTra.protoSrc;
using VelriRa;
using Xunit;

namespace WelteRio.Tests
{
    [Collection("server")]
    public class DialogTests
    {
        private readonly ServerFixture fx;

        /// <summary>
        /// xUnit builds a new instance for each test, so the grant runs before every test.
        /// </summary>
        public DialogTests(ServerFixture fixture)
        {
            fx = fixture;
            // Gives the demo account its three server-side limits.
            fx.Server.Grant("demo", 50, 20, 100000);
        }

        /// <summary>
        /// Fills the user and password boxes and clicks login, as a user would.
        /// </summary>
        private static void LogIn(LoginForm form, string user, string password)
        {
            Ui.Get<GGTextBox>(form, "Ui_UserText").Text = user;
            Ui.Get<GGTextBox>(form, "Ui_PasswdText").Text = password;
            Ui.Get<Button>(form, "LoginButton").PerformClick();
        }

        [Fact]
        public void TheLoginDialogLogsInRemembersThePasswordAndClosesWithOk()
        {
            // The proxy is saved before the dialog is built, because the dialog reads it while it
            // is being built.
            IniConfig.WriteIniData("main", "ProxyAddress", "127.0.0.2");
            IniConfig.WriteIniData("main", "ProxyPort", "3128");
            Ui.Run(() =>
            {
                var form = new LoginForm();
                // A saved proxy is in force as soon as the dialog has read it.
                Assert.Equal("127.0.0.2", Common.mProxySettings.ProxyAddress);
                // Clears the saved and active proxy so the login reaches the test server directly.
                IniConfig.WriteIniData("main", "ProxyAddress", null);
                Common.mProxySettings.Init("", 0, "", "");
                form.Show();
                LogIn(form, "demo", "wrong");
                // The wrong password leaves the dialog open with the error text.
                Assert.Equal("账号或密码错误", Ui.Get<Label>(form, "errorLabel").Text);
                Ui.Get<GGCheckBox>(form, "remenberCheckBox").Checked = true;
                LogIn(form, "demo", "demo123");
                // The reply is asynchronous, so the test waits for the dialog result instead of
                // checking it at once.
                Ui.WaitFor(() => form.DialogResult == DialogResult.OK, "the dialog closes with OK");
                form.Close();
                Assert.True(Common.mWebSocket.IsConnect());
                Assert.Equal("demo", IniConfig.ReadIniData("main", "accountName"));
                // The password is stored encrypted and decrypts back to the one typed.
                Assert.Equal("demo123", Common.DecryptString(IniConfig.ReadIniData("main", "passwd")));
                // The next dialog offers the remembered password.
                var again = new LoginForm();
                Assert.Equal("demo123", Ui.Get<GGTextBox>(again, "Ui_PasswdText").Text);
                // The second dialog was never shown, so it is disposed instead of closed.
                again.Dispose();
            });
        }

        [Fact]
        public void TheLoginDialogShowsTheRefusalOfAnAccountWithoutPermission()
        {
            Ui.Run(() =>
            {
                var form = new LoginForm();
                form.Show();
                LogIn(form, "trial", "trial123");
                Ui.WaitFor(() => Ui.Get<Label>(form, "errorLabel").Text == "抱歉，您没有使用权限！", "the refusal is shown");
                // A refused account leaves the token empty and the dialog without an OK result.
                Assert.Equal("", Common.mToken);
                Assert.NotEqual(DialogResult.OK, form.DialogResult);
                form.Close();
            });
        }

        /// <summary>
        /// Opens the fill dialog for a type, picks tree leaves and rows of the selection page as a
        /// user does, and returns what Fill hands on.
        /// </summary>
        private static object[,] Fill(FillDataType type, Action<FillDataForm, BaseSelectForm> choose, params string[] radios)
        {
            // Stays null unless ConfigComplete is raised.
            object[,] got = null;
            Ui.Run(() =>
            {
                var form = new FillDataForm();
                form.ConfigComplete += a => got = (object[,])a;
                // The form is initialized twice. The single-page assert below checks that the
                // second Init replaces the first page.
                form.Init(FillDataType.DateFillType);
                form.Init(type);
                form.Show();
                var pages = Ui.Get<Panel>(form, "fillPanel").Controls;
                Assert.Equal(1, pages.Count);
                // The radio names pick layout, content and order.
                foreach (var radio in radios)
                {
                    Ui.Get<RadioButton>(form, radio).Checked = true;
                }
                choose(form, pages[0] as BaseSelectForm);
                // Clicking fill raises ConfigComplete, whose array is captured in got.
                Ui.Get<Button>(form, "fillBtn").PerformClick();
                form.Close();
            });
            return got;
        }

        /// <summary>
        /// Reads one column as strings, one value per row.
        /// </summary>
        private static string[] Column(object[,] a, int col)
        {
            return Enumerable.Range(0, a.GetLength(0)).Select(r => (string)a[r, col]).ToArray();
        }

        [Fact]
        public void FillingStockCodesFromTheTreeAndTheSearchBox()
        {
            fx.ConnectWithTables();
            var got = Fill(FillDataType.StockCodeType, (form, page) =>
            {
                var tree = Ui.Get<TreeView>(page, "treeViewToBeElected1");
                // Selects the node with code 801780 under the industry path, which lists its
                // stocks on the right.
                tree.SelectedNode = Ui.Node(tree.Nodes, "行业", "申银万国一级").Nodes.Cast<TreeNode>().Single(n => n.Name == "801780");
                var rows = Ui.Get<ListView>(page, "listViewToBeElected");
                rows.Items["600036"].Selected = true;
                // Adds the selected row to the chosen list.
                Ui.Get<Button>(page, "buttonAddOne").PerformClick();
                var search = Ui.Get<SearchTextBox>(page, "searchTextBox");
                search.Text = "gzmt";
                // Picks a search result by its display text: code, name and type.
                search.SearchResultSelected("", "600519 贵州茅台 股票");
            }, "codeNameRadioBtn", "verticalRadioBtn", "descRadioBtn");
            // Codes carry a leading apostrophe. In descending order 600519 comes before 600036.
            Assert.Equal(new[] { "'600519", "'600036" }, Column(got, 0));
            Assert.Equal(new[] { "贵州茅台", "招商银行" }, Column(got, 1));
        }

        [Fact]
        public void FillingIndustryAndIndexCodesListsWhatTheDataHolds()
        {
            fx.ConnectWithTables();
            var industries = Fill(FillDataType.EstateIndustryCodeType, (f, page) => Ui.PickAll(page, "行业", "申银万国一级"), "codeRadioBtn", "horizontalRadioBtn", "ascRadioBtn");
            // The horizontal layout gives one row with three columns.
            Assert.Equal(new[] { 1, 3 }, new[] { industries.GetLength(0), industries.GetLength(1) });
            Assert.Equal(new object[] { "'801120", "'801180", "'801780" }, industries.Cast<object>().ToArray());
            var indexes = Fill(FillDataType.StockIndexCodeType, (f, page) => Ui.PickAll(page, "指数"), "nameRadioBtn", "verticalRadioBtn", "ascRadioBtn");
            Assert.Equal(new[] { "沪深300", "中证500", "深证成指" }, Column(indexes, 0));
        }

        [Fact]
        public void FillingOrganisationsAndResearchers()
        {
            fx.ConnectWithTables();
            var organs = Fill(FillDataType.OrgCodeType, (f, page) => Ui.PickAll(page, "机构", "所有机构"), "verticalRadioBtn");
            // The test sorts the organ names, so it does not depend on the fill order.
            Assert.Equal(new[] { "'华东证券研究所", "'南方证券研究所", "'长江基金" }, Column(organs, 0).OrderBy(s => s).ToArray());
            var researchers = Fill(FillDataType.ResearchCodeType, (f, page) =>
            {
                Ui.Get<CheckBox>(page, "optionCheck").Checked = true;
                Ui.PickAll(page, "券商研究所", "华东证券研究所");
            }, "codeNameRadioBtn", "verticalRadioBtn");
            // Only core researchers while the option is ticked.
            Assert.Equal(new[] { "'70" }, Column(researchers, 0));
            Assert.Equal(new[] { "张明" }, Column(researchers, 1));
        }

        [Fact]
        public void FillingADateSeriesOnTheTradingDaysOfOneExchange()
        {
            fx.ConnectWithTables();
            var got = Fill(FillDataType.DateFillType, (form, _) =>
            {
                var page = Ui.Get<Panel>(form, "fillPanel").Controls[0];
                // Picks the exchange by value, so the trading days of 001002 are used.
                Ui.Get<ComboBox>(page, "comboBoxExchange").SelectedValue = "001002";
                Ui.Get<DateTimePicker>(page, "dateTimePickerStart").Value = new DateTime(2024, 2, 5);
                Ui.Get<DateTimePicker>(page, "dateTimePickerEnd").Value = new DateTime(2024, 2, 20);
            }, "horizontalRadioBtn", "descRadioBtn");
            // The expected dates come from the server's own calendar, reversed for descending
            // order.
            var expected = fx.Server.Data.TradingDays["001002"].Where(d => d >= new DateTime(2024, 2, 5) && d <= new DateTime(2024, 2, 20))
                .Select(d => d.ToString("yyyy-MM-dd")).Reverse().ToArray();
            // Checks that the range holds trading days, so the comparison that follows is not
            // empty.
            Assert.Equal(6, expected.Length);
            Assert.Equal(expected, got.Cast<object>().ToArray());
            // Quarter ends on calendar days reach into the end date's year.
            got = Fill(FillDataType.DateFillType, (form, _) =>
            {
                var page = Ui.Get<Panel>(form, "fillPanel").Controls[0];
                Ui.Get<RadioButton>(page, "radioButtonCalendarDay").Checked = true;
                Ui.Get<RadioButton>(page, "radioButtonQuarter").Checked = true;
                Ui.Get<DateTimePicker>(page, "dateTimePickerStart").Value = new DateTime(2023, 12, 15);
                Ui.Get<DateTimePicker>(page, "dateTimePickerEnd").Value = new DateTime(2024, 4, 30);
            }, "horizontalRadioBtn", "ascRadioBtn");
            // The list holds the start date, each quarter end in between, and the end date.
            Assert.Equal(new[] { "2023-12-15", "2023-12-31", "2024-03-31", "2024-04-30" }, got.Cast<object>().ToArray());
        }
    }
}
