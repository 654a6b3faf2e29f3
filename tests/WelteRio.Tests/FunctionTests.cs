/*
 * Drives the add-in's function-insertion and update windows against the shared test server. Each
 * test connects with the tables loaded, builds a form inside Ui.Run, works its controls by their
 * field names and checks what the form produces. Results come either from the controls themselves
 * or from the array the form passes to ConfigComplete.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using PriroTra;
using VelriRa;
using Xunit;

namespace WelteRio.Tests
{
    /// <summary>
    /// Being in the "server" xUnit collection keeps these tests from running in parallel with the
    /// other classes there, which share the fixture and the add-in's static state.
    /// </summary>
    [Collection("server")]
    public class FunctionTests
    {
        private readonly ServerFixture fx;

        public FunctionTests(ServerFixture fixture)
        {
            fx = fixture;
            // xUnit builds a new instance for each test, so the grant is set again before every
            // one.
            fx.Server.Grant("demo", 50, 20, 100000);
        }

        [Fact]
        public void TheIndicatorSearchWalksTheWholeTreeWhereverItIsScrolled()
        {
            fx.ConnectWithTables();
            Ui.Run(() =>
            {
                var form = new InsertFunctionForm();
                form.Show();
                var select = Ui.Get<FunctionSelectForm>(form, "functionSelect");
                var tree = Ui.Get<TreeView>(select, "treeViewIndicator");
                tree.ExpandAll();
                tree.TopNode = tree.Nodes[tree.Nodes.Count - 1];
                // Guards the premise: if scrolling had left the first node on top, the search
                // would not be tried from a scrolled position.
                Assert.NotSame(tree.Nodes[0], tree.TopNode);
                Ui.Get<TextBox>(select, "textBoxSearchKeyword").Text = "收盘价";
                Ui.Get<Button>(select, "buttonSearch").PerformClick();
                var results = Ui.Get<ListView>(select, "listViewSearchResult");
                Assert.Contains("1", results.Items.Cast<ListViewItem>().Select(i => i.Name));
                form.Close();
            });
        }

        [Fact]
        public void InsertFunctionWritesTheFormulaOfTheChosenIndicatorAndItsParameters()
        {
            fx.ConnectWithTables();
            var got = new List<string>();
            Ui.Run(() =>
            {
                // The first path is a section indicator and the second a series one; begin marks
                // the series, which has separate start and end date pickers.
                foreach (var (path, begin) in new[] { (new[] { "股票指标", "截面报表", "截面指标", "收盘价" }, false), (new[] { "股票指标", "时间序列报表", "序列指标", "收盘价" }, true) })
                {
                    var form = new InsertFunctionForm();
                    form.ConfigComplete += a => got.Add((string)a.GetValue(0, 0));
                    form.Show();
                    var tree = Ui.Get<TreeView>(Ui.Get<FunctionSelectForm>(form, "functionSelect"), "treeViewIndicator");
                    tree.SelectedNode = Ui.Node(tree.Nodes, path);
                    var edit = Ui.Get<FunctionEditForm>(form, "functionEdit");
                    // Parameter controls are looked up by key in the edit form's own map, so each
                    // cast below must match the control type that key holds.
                    var controls = Ui.Get<Dictionary<long, Control>>(edit, "mapValueControl");
                    // The stock is found by its spelling and taken from the result list.
                    var code = (SearchTextBox)controls[(int)LocalParamCode.StockId];
                    code.Text = "zsyh";
                    var popup = Ui.Get<StockSearchResultForm>(edit, "mResultWnd");
                    Assert.Equal(new[] { "600036" }, Ui.Get<ListView>(popup, "listViewResult").Items.Cast<ListViewItem>().Select(i => i.Name).ToArray());
                    // Down, then Enter, in the box.
                    popup.SelectNext();
                    popup.KeyEnter();
                    // The date is picked last: its own change must reach the formula.
                    ((ComboBox)controls[110]).SelectedValue = "2";
                    ((DateTimePicker)controls[begin ? 115 : 101]).Value = new DateTime(2024, 3, 1);
                    if (begin)
                        ((DateTimePicker)controls[116]).Value = new DateTime(2024, 3, 8);
                    // ConfigComplete fires on OK and cell [0,0] of its array is added, so got
                    // collects the formulas in loop order: section first, then series.
                    Ui.Get<Button>(form, "buttonOk").PerformClick();
                }
            });
            // The combo value "2" appears as adjust=2 in both formulas, and only the series
            // formula carries the end date and the series options.
            Assert.Equal(new[]
            {
                "=ZY_S_SS(\"600036\",\"close\",\"2024-03-01\",\"adjust=2\")",
                "=ZY_S_SD(\"600036\",\"close\",\"2024-03-01\",\"2024-03-08\",\"adjust=2,date_type=1,exchange=001001,fill=1,interval=1,date_sort=1,show_date=1,layout=1\")"
            }, got);
        }

        [Fact]
        public void TheUpdateDialogFetchesThePackageAndRefusesAWrongMd5()
        {
            // Notice 1004 announces the newer version that the data names.
            fx.ConnectWithTables();
            ServerFixture.WaitFor(() => Common.AddInUpdateInfo.Version == "4.1.0", "update announced");
            // The package is deleted first so that its existence afterwards proves the click
            // downloaded it.
            string package = Common.GetUpdateDirPath() + "WelteRio-4.1.0.zip";
            File.Delete(package);
            string announced = Common.AddInUpdateInfo.Md5;
            Ui.Run(() =>
            {
                var wnd = new UpdateTipWnd();
                wnd.Show();
                Ui.Get<Button>(wnd, "buttonUpdate").PerformClick();
                Assert.True(File.Exists(package));
                // Hex checksums may differ in letter case, hence the case-insensitive comparison.
                Assert.Equal(announced, Common.GetFileMd5Code(package), StringComparer.OrdinalIgnoreCase);
                Assert.StartsWith("更新包已下载到", Ui.Get<Label>(wnd, "labelState").Text);
                wnd.Close();

                File.Delete(package);
                Common.AddInUpdateInfo.Md5 = "00000000000000000000000000000000";
                wnd = new UpdateTipWnd();
                wnd.Show();
                Ui.Get<Button>(wnd, "buttonUpdate").PerformClick();
                // With the announced checksum replaced, the window must show the failure text and
                // leave no package behind.
                Assert.Equal("更新包校验失败，请稍后重试", Ui.Get<Label>(wnd, "labelState").Text);
                Assert.False(File.Exists(package));
                wnd.Close();
            });
            // Common is static and shared by every test in the process, so the announced checksum
            // is put back.
            Common.AddInUpdateInfo.Md5 = announced;
        }
    }
}
