/*
 * Drives the report wizards, SectionReportForm and TimeSeriesReportForm, page by page for several
 * ReportConfigType values, and checks the array of titles, codes, names and formulas each one
 * passes to ConfigComplete. Section and Series walk the pages in a fixed order and take callbacks
 * for the page-specific choices. ChooseIndicators answers the parameter dialog that each chosen
 * indicator opens. Request turns a produced formula back into a ReqData, so fx.Ask can confirm
 * that the server answers it with the data's values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using PriroTra;
using VelriRa;
using Xunit;

namespace WelteRio.Tests
{
    [Collection("server")]
    public class ReportTests
    {
        private readonly ServerFixture fx;

        public ReportTests(ServerFixture fixture)
        {
            fx = fixture;
            fx.Server.Grant("demo", 50, 20, 100000);
        }

        private static void Click(Control form, string button)
        {
            Ui.Get<Button>(form, button).PerformClick();
        }

        private static Control Page(Form form)
        {
            // Each wizard shows its current page as the first control of its panel, so the page
            // must be read again after every Next.
            return Ui.Get<Panel>(form, "panel").Controls[0];
        }

        /// <summary>
        /// Chooses indicators by their '/'-joined tree paths through the search box, confirming the
        /// parameter dialog each opens with the date (and adjustment) given.
        /// </summary>
        private static void ChooseIndicators(Control page, DateTime date, params string[] paths)
        {
            foreach (var path in paths)
            {
                // The answer is registered before SearchResultSelected, which is what opens the
                // parameter dialog; other forms are declined with false.
                Ui.Answer(f =>
                {
                    if (!(f is ParamEditForm))
                        return false;
                    var controls = Ui.Get<Dictionary<long, Control>>(f, "mapValueControl");
                    // Every date picker and combo box is set alike, so all dates of one indicator
                    // get the same value and each combo gets "1", which the formulas show as
                    // adjust=1.
                    foreach (var picker in controls.Values.OfType<DateTimePicker>())
                        picker.Value = date;
                    foreach (var combo in controls.Values.OfType<ComboBox>())
                        combo.SelectedValue = "1";
                    Click(f, "buttonConfirm");
                    return true;
                });
                Ui.Get<SearchTextBox>(page, "searchTextBox").SearchResultSelected("", path);
            }
        }

        private static object[,] Section(ReportConfigType type, Action<Control> chooseCodes, DateTime date, params string[] indicators)
        {
            object[,] got = null;
            Ui.Run(() =>
            {
                var form = new SectionReportForm();
                // got stays null if ConfigComplete never fires.
                form.ConfigComplete += a => got = (object[,])a;
                form.SetReportConfigType(type);
                form.Show();
                // Pages in order: codes, then indicators, then completion; got is filled by
                // ConfigComplete.
                chooseCodes(Page(form));
                Click(form, "buttonNext");
                ChooseIndicators(Page(form), date, indicators);
                Click(form, "buttonNext");
                Click(form, "buttonComplete");
            });
            return got;
        }

        private static object[,] Series(ReportConfigType type, Action<Control> chooseCodes, Action<Control> settings, Action<Control> output, params string[] indicators)
        {
            object[,] got = null;
            Ui.Run(() =>
            {
                var form = new TimeSeriesReportForm();
                form.ConfigComplete += a => got = (object[,])a;
                form.SetReportConfigType(type);
                form.Show();
                // The series wizard has two more pages than the section one: time settings after
                // the codes and output layout before completion. Indicators get today's date here,
                // yet the formulas carry the start and end dates set on the settings page.
                chooseCodes(Page(form));
                Click(form, "buttonNext");
                settings(Page(form));
                Click(form, "buttonNext");
                ChooseIndicators(Page(form), DateTime.Today, indicators);
                Click(form, "buttonNext");
                output(Page(form));
                Click(form, "buttonComplete");
            });
            return got;
        }

        private static void Banks(Control page)
        {
            var tree = Ui.Get<TreeView>(page, "treeViewToBeElected1");
            // Picks industry 801780 under the 行业/申银万国一级 branch and adds all its members; the rows
            // checked below show these are 000001, 600000 and 600036.
            tree.SelectedNode = Ui.Node(tree.Nodes, "行业", "申银万国一级").Nodes.Cast<TreeNode>().Single(n => n.Name == "801780");
            Click(page, "buttonAddAll");
        }

        private static string[] Row(object[,] a, int row)
        {
            // Cells that are not strings, such as the empty top-left corner, come out null.
            return Enumerable.Range(0, a.GetLength(1)).Select(c => a[row, c] as string).ToArray();
        }

        /// <summary>
        /// What the worksheet function of a formula asks the server: =F("code"[,"code2"],"ename",
        /// "date"...[,"ename=value,..."]).
        /// </summary>
        private static ReqData Request(string formula)
        {
            // For =ZY_IH_SS("000300","801780","count","2024-03-01") the groups are ZY_IH_SS and
            // the argument list, and the quoted values are 000300, 801780, count and 2024-03-01.
            var m = Regex.Match(formula, @"^=(\w+)\((.*)\)$");
            string func = m.Groups[1].Value;
            var args = Regex.Matches(m.Groups[2].Value, "\"([^\"]*)\"").Cast<Match>().Select(a => a.Groups[1].Value).ToList();
            var req = new ReqData { FuncName = func, Code = args[0] };
            // The code is removed first and, for ZY_IH_ functions, the industry code next, so
            // args[0] is the indicator when Index is set.
            args.RemoveAt(0);
            if (func.StartsWith("ZY_IH_"))
            {
                req.IndustryCode = args[0];
                args.RemoveAt(0);
            }
            req.Index = args[0];
            // After the indicator, an argument with '=' is the option list, split on ',' then '='
            // (adjust=1,fill=0 gives adjust set to 1 and fill to 0); any other argument is a date,
            // kept in order.
            foreach (var arg in args.Skip(1))
            {
                if (arg.Contains("="))
                    foreach (var pair in arg.Split(','))
                        req.OptionParamDic[pair.Split('=')[0]] = pair.Split('=')[1];
                else
                    req.DateParamsList.Add(arg);
            }
            return req;
        }

        [Fact]
        public void TheStockSectionReportWritesTitlesCodesNamesAndFormulas()
        {
            fx.ConnectWithTables();
            var march1 = new DateTime(2024, 3, 1);
            var got = Section(ReportConfigType.Stock_Point_Data, Banks, march1, "股票指标/截面指标/收盘价", "股票指标/截面指标/证券简称");
            // Vertical by default: codes and names across, an indicator a row.
            Assert.Equal(new[] { null, "'000001", "'600000", "'600036" }, Row(got, 0));
            Assert.Equal(new[] { null, "平安银行", "浦发银行", "招商银行" }, Row(got, 1));
            Assert.Equal(new[] { "收盘价", "=ZY_S_SS(\"000001\",\"close\",\"2024-03-01\",\"adjust=1\")",
                "=ZY_S_SS(\"600000\",\"close\",\"2024-03-01\",\"adjust=1\")", "=ZY_S_SS(\"600036\",\"close\",\"2024-03-01\",\"adjust=1\")" }, Row(got, 2));
            Assert.Equal(new[] { "证券简称", "=ZY_S_SS(\"000001\",\"sname\")", "=ZY_S_SS(\"600000\",\"sname\")", "=ZY_S_SS(\"600036\",\"sname\")" }, Row(got, 3));
            // got[2,3] is the close formula for 600036 and got[3,1] the name formula for 000001;
            // asking the server what they encode checks the formulas, not just their text.
            var values = fx.Ask(Request((string)got[2, 3]), Request((string)got[3, 1]));
            Assert.Equal(fx.Close("600036", march1), (double)values[0].Display, 6);
            Assert.Equal("平安银行", values[1].Display);
        }

        [Fact]
        public void TheStockSeriesReportWritesTheDatesAndTheSettingsOfItsPages()
        {
            fx.ConnectWithTables();
            var got = Series(ReportConfigType.Stock_Time_Data, Banks, page =>
            {
                Ui.Get<ComboBox>(page, "comboBoxExchange").SelectedValue = "001002";
                Ui.Get<DateTimePicker>(page, "dateTimePickerStart").Value = new DateTime(2024, 3, 1);
                Ui.Get<DateTimePicker>(page, "dateTimePickerEnd").Value = new DateTime(2024, 3, 8);
                Ui.Get<RadioButton>(page, "radioButtonBeforeUse").Checked = true;
                Ui.Get<RadioButton>(page, "radioButtonWeek").Checked = true;
            }, page =>
            {
                var output = Ui.Get<TimeSeriesOutputForm>(page, "mTimeSeriesOutput");
                Ui.Get<RadioButton>(output, "radioButtonHorizontal").Checked = true;
                Ui.Get<RadioButton>(output, "radioButtonDescendingOrder").Checked = true;
            }, "股票指标/序列指标/收盘价");
            // Horizontal output puts indicator titles in row 0, codes in row 1, names in row 2 and
            // formulas in row 3, one column per code.
            Assert.Equal(new[] { null, "收盘价", "收盘价", "收盘价" }, Row(got, 0));
            Assert.Equal(new[] { null, "'000001", "'600000", "'600036" }, Row(got, 1));
            Assert.Equal(new[] { null, "平安银行", "浦发银行", "招商银行" }, Row(got, 2));
            // Only the first series shows the dates; the others sit beside it.
            const string settings = "adjust=1,date_type=1,exchange=001002,fill=0,interval=-1,date_sort=2,show_date={0},layout=1";
            Assert.Equal(new[] { null, "=ZY_S_SD(\"000001\",\"close\",\"2024-03-01\",\"2024-03-08\",\"" + string.Format(settings, 1) + "\")",
                "=ZY_S_SD(\"600000\",\"close\",\"2024-03-01\",\"2024-03-08\",\"" + string.Format(settings, 2) + "\")",
                "=ZY_S_SD(\"600036\",\"close\",\"2024-03-01\",\"2024-03-08\",\"" + string.Format(settings, 2) + "\")" }, Row(got, 3));
            // Weekly on Shenzhen's trading days, newest first: the last trading day of each week.
            var series = fx.Ask(Request((string)got[3, 3]))[0];
            Assert.Equal(new[] { "2024-03-08", "2024-03-01" }, series.ResponseDate.Cast<object>().ToArray());
            // With the newest first, Display is March 8's close.
            Assert.Equal(fx.Close("600036", new DateTime(2024, 3, 8)), (double)series.Display, 6);
        }

        [Fact]
        public void TheIndustryIndexAndIndexIndustryWizardsListTheirSecuritiesAndWriteTheirFunctions()
        {
            fx.ConnectWithTables();
            // Callbacks for the code pages: all industries of one branch, all indexes, one
            // index-industry pair, and that pair plus a second index.
            Action<Control> industries = page => Ui.PickAll(page, "行业", "申银万国一级");
            Action<Control> indexes = page => Ui.PickAll(page, "指数");
            Action<Control> pair = page =>
            {
                Ui.Get<ComboBox>(page, "comboBoxIndustry").SelectedValue = "202";
                Ui.Get<ListView>(page, "listViewIndex").Items["000300"].Selected = true;
                Ui.Get<ListView>(page, "listViewIndustry").Items["801780"].Selected = true;
                Click(page, "buttonAddOne");
            };
            // A pair already chosen is skipped and the rest are added.
            Action<Control> pairs = page =>
            {
                pair(page);
                Ui.Get<ListView>(page, "listViewIndex").Items["000905"].Selected = true;
                Click(page, "buttonAddOne");
            };
            var march1 = new DateTime(2024, 3, 1);
            Action<Control> none = page => { };
            var got = Section(ReportConfigType.Industry_Point_Data, industries, march1, "行业板块指标/截面指标/收盘点位");
            Assert.Equal(new[] { "收盘点位", "=ZY_H_SS(\"801120\",\"close\",\"2024-03-01\")", "=ZY_H_SS(\"801180\",\"close\",\"2024-03-01\")", "=ZY_H_SS(\"801780\",\"close\",\"2024-03-01\")" }, Row(got, 2));
            got = Section(ReportConfigType.Index_Point_Data, indexes, march1, "指数指标/截面指标/收盘点位");
            Assert.Equal(new[] { null, "沪深300", "中证500", "深证成指" }, Row(got, 1));
            Assert.Equal("=ZY_I_SS(\"000300\",\"close\",\"2024-03-01\")", got[2, 1]);
            // Only the last row holds formulas, and membership is checked rather than position,
            // since both pairs are expected somewhere in it.
            got = Section(ReportConfigType.IndexIndustry_Point_Data, pairs, march1, "指数行业指标/截面指标/成分股数量");
            var formulas = Row(got, got.GetLength(0) - 1);
            Assert.Contains("=ZY_IH_SS(\"000905\",\"801780\",\"count\",\"2024-03-01\")", formulas);
            Assert.Contains("=ZY_IH_SS(\"000300\",\"801780\",\"count\",\"2024-03-01\")", formulas);
            // Asking one of those formulas gives the member count of 801780, 3.0.
            Assert.Equal(3.0, fx.Ask(Request("=ZY_IH_SS(\"000300\",\"801780\",\"count\",\"2024-03-01\")"))[0].Display);
            foreach (var (type, codes, indicator, formula) in new[]
            {
                (ReportConfigType.Industry_Time_Data, industries, "行业板块指标/序列指标/收盘点位", "=ZY_H_SD(\"801780\",\"close\""),
                (ReportConfigType.Index_Time_Data, indexes, "指数指标/序列指标/收盘点位", "=ZY_I_SD(\"399001\",\"close\""),
                (ReportConfigType.IndexIndustry_Time_Data, pair, "指数行业指标/序列指标/成分股平均收盘价", "=ZY_IH_SD(\"000300\",\"801780\",\"close\""),
            })
            {
                // With no settings or output changes, the last cell of the last row is checked by
                // its prefix only, since its dates and options come from the page defaults.
                got = Series(type, codes, none, none, indicator);
                Assert.StartsWith(formula, (string)got[got.GetLength(0) - 1, got.GetLength(1) - 1]);
            }
        }

        [Fact]
        public void RowsMovedToTheTopKeepTheirOrderAndANewTypeStartsTheWizardOver()
        {
            fx.ConnectWithTables();
            Ui.Run(() =>
            {
                var form = new TimeSeriesReportForm();
                form.SetReportConfigType(ReportConfigType.Stock_Time_Data);
                form.Show();
                Banks(Page(form));
                Click(form, "buttonNext");
                Click(form, "buttonNext");
                ChooseIndicators(Page(form), DateTime.Today, "股票指标/序列指标/收盘价", "股票指标/序列指标/成交量");
                var selected = Ui.Get<ListView>(Page(form), "listViewSelected");
                // All chosen rows are selected before moving them to the top, so their relative
                // order is what gets checked.
                foreach (ListViewItem item in selected.Items)
                    item.Selected = true;
                Click(Page(form), "buttonMoveTop");
                // Item names begin with the indicator id before '-', here 11 and 12, in the order
                // they were chosen.
                Assert.Equal(new[] { "11", "12" }, selected.Items.Cast<ListViewItem>().Select(i => i.Name.Split('-')[0]).ToArray());
                // The ribbon hands an open wizard a new type: it is back on its code page.
                form.SetReportConfigType(ReportConfigType.Industry_Time_Data);
                // The return to the code page shows in the title and in the buttons: only Next is
                // visible.
                Assert.Equal("行业选择", form.Text);
                Assert.True(Ui.Get<Button>(form, "buttonNext").Visible);
                Assert.False(Ui.Get<Button>(form, "buttonPrev").Visible);
                Assert.False(Ui.Get<Button>(form, "buttonComplete").Visible);
                form.Close();
            });
        }

        [Fact]
        public void TheCodeCountLimitOfTheGrantStopsTheNextButton()
        {
            // This grant replaces the constructor's, which ran first, lowering the code limit to 2
            // while Banks adds three codes.
            fx.Server.Grant("demo", 2, 20, 100000);
            fx.ConnectWithTables();
            string message = null;
            Ui.Run(() =>
            {
                var form = new SectionReportForm();
                form.SetReportConfigType(ReportConfigType.Stock_Point_Data);
                form.Show();
                Banks(Page(form));
                // The answer captures the refusal's message box and closes it, and the wizard
                // stays on its code page.
                Ui.Answer(f =>
                {
                    message = Ui.MessageText(f);
                    f.Close();
                    return message != null;
                });
                Click(form, "buttonNext");
                Assert.Equal("个股选择", form.Text);
                form.Close();
            });
            Assert.Equal("抱歉，所选代码个数不能超过2", message);
        }
    }
}
