/*
 * Previews a report layout in a grid and builds the object array that fills a sheet in that same
 * arrangement. SetReportType picks the section or time-series option form, hosts it in the panel
 * and listens to its ParamChange event. SetPreviewParams stores the code list, the indicator list
 * and, for time series, the date settings, then redraws. Preview and GetFillData both read the
 * current OutputSettings from the hosted form and place code/name cells, indicator header text and
 * dates by orientation and grouping. The preview shows at most 10 codes, indicators, pairs or
 * dates and no formulas, while GetFillData writes formula strings from GetFunctionParams.
 * SetReportType has to run first, because without a hosted form both paths produce nothing.
 */
namespace WelteRio
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Globalization;
    using System.Windows.Forms;
    using PriroTra;

    /// <summary>
    /// Holds three children: a fixed-size panel that takes one option form at a time, a read-only
    /// grid for the preview, and a label. Each public setter ends in a redraw except SetReportType,
    /// which only swaps the option form; later redraws come from that form's ParamChange event.
    /// </summary>
    public class OutputForm : UserControl
    {
        private IContainer components;
        private Label label1;
        /// <summary>
        /// Chooses the branch in every method. IndexIndustry_Point_Data and IndexIndustry_Time_Data
        /// add Code2 and Name2 to every layout, so their code/name block is four cells wide instead
        /// of two.
        /// </summary>
        private ReportConfigType mReportType;
        private Panel panel;
        /// <summary>
        /// Created on first need by InitOutputOption and kept while hidden, so its OutputSettings
        /// survive a switch to a time-series type and back. GetFillData and PreviewSection read
        /// their settings from it.
        /// </summary>
        private SectionOutputForm mSectionOutput;
        /// <summary>
        /// Same life cycle as mSectionOutput; GetFillData and PreviewTimeSeries read orientation,
        /// grouping, date display and date sort from its OutputSettings.
        /// </summary>
        private TimeSeriesOutputForm mTimeSeriesOutput;
        /// <summary>
        /// Preview surface only. Every redraw clears its rows first, and each layout branch then
        /// sets ColumnCount for its own shape.
        /// </summary>
        private DataGridView dataGridView;
        /// <summary>
        /// The list passed to SetPreviewParams is stored by reference, so changes a caller makes to
        /// it later show up in the next Preview or GetFillData.
        /// </summary>
        public List<SelectionData> mCodeList;
        /// <summary>
        /// Each entry's mId is parsed as a number wherever it is used, so a non-empty id that is
        /// not numeric throws FormatException; most loops skip an empty mId.
        /// </summary>
        public List<IndexParam> mIndicatorParams;
        /// <summary>
        /// Set only by the three-argument SetPreviewParams. Time-series paths read its dates, which
        /// the preview parses as yyyy-MM-dd, and its date type, exchange, fill type and interval,
        /// which go into headers and formulas.
        /// </summary>
        private TimeSeriesSettings mTimeSeriesSettings;

        public OutputForm()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Only swaps the hosted option form and does not redraw. The new form's first ParamChange,
        /// or the next SetPreviewParams, produces the preview.
        /// </summary>
        public void SetReportType(ReportConfigType reportType)
        {
            this.mReportType = reportType;
            this.InitOutputOption();
        }

        public ReportConfigType GetReportType()
        {
            return this.mReportType;
        }

        /// <summary>
        /// Leaves mTimeSeriesSettings as it was. A time-series preview after this overload
        /// therefore uses whatever settings an earlier three-argument call stored, or shows nothing
        /// if none was stored.
        /// </summary>
        public void SetPreviewParams(List<SelectionData> codeList, List<IndexParam> indicatorParams)
        {
            this.mCodeList = codeList;
            this.mIndicatorParams = indicatorParams;
            this.Preview();
        }

        /// <summary>
        /// Stores all three inputs before redrawing, because the preview and fill code for
        /// time-series types both read mTimeSeriesSettings.
        /// </summary>
        public void SetPreviewParams(List<SelectionData> codeList, List<IndexParam> indicatorParams, TimeSeriesSettings settings)
        {
            this.mCodeList = codeList;
            this.mTimeSeriesSettings = settings;
            this.mIndicatorParams = indicatorParams;
            this.Preview();
        }

        /// <summary>
        /// Keeps exactly one option form in the panel. A form is built only when it is missing or
        /// disposed, so its ParamChange handler is attached once per instance and one change raises
        /// one redraw.
        /// </summary>
        private void InitOutputOption()
        {
            switch (this.mReportType)
            {
                // These four values share the time-series form; every other report type, including
                // the point types, falls to default and uses the section form.
                case ReportConfigType.Stock_Time_Data:
                case ReportConfigType.Industry_Time_Data:
                case ReportConfigType.Index_Time_Data:
                case ReportConfigType.IndexIndustry_Time_Data:
                    if ((this.mSectionOutput != null) && !this.mSectionOutput.IsDisposed)
                    {
                        this.mSectionOutput.Hide();
                    }
                    if ((this.mTimeSeriesOutput == null) || this.mTimeSeriesOutput.IsDisposed)
                    {
                        this.mTimeSeriesOutput = new TimeSeriesOutputForm();
                        this.mTimeSeriesOutput.ParamChange += new TimeSeriesOutputForm.E_ParamChange(this.OnParamChange);
                    }
                    this.mTimeSeriesOutput.Show();
                    // Controls.Clear detaches the previous child without disposing it, so the
                    // field for the hidden form still points to a usable form on the next switch.
                    this.panel.Controls.Clear();
                    this.panel.Controls.Add(this.mTimeSeriesOutput);
                    break;

                default:
                    if ((this.mTimeSeriesOutput != null) && !this.mTimeSeriesOutput.IsDisposed)
                    {
                        this.mTimeSeriesOutput.Hide();
                    }
                    if ((this.mSectionOutput == null) || this.mSectionOutput.IsDisposed)
                    {
                        this.mSectionOutput = new SectionOutputForm();
                        this.mSectionOutput.ParamChange += new SectionOutputForm.E_ParamChange(this.OnParamChange);
                    }
                    this.mSectionOutput.Show();
                    // Same swap as the time-series case, with the roles of the two forms
                    // exchanged.
                    this.panel.Controls.Clear();
                    this.panel.Controls.Add(this.mSectionOutput);
                    break;
            }
        }

        /// <summary>
        /// Only time-series reports are checked, using the code count, the indicator count and the
        /// date range. Every other type returns an empty string with no check. A time-series check
        /// needs mCodeList, mIndicatorParams and mTimeSeriesSettings to be set.
        /// </summary>
        public string CheckRange()
        {
            if (GGGlobal.IsTimeSeriesReportType(this.mReportType))
            {
                return Common.CheckOutOfPermissionRange(this.mCodeList.Count, this.mIndicatorParams.Count, this.mTimeSeriesSettings.mBeginDate, this.mTimeSeriesSettings.mEndDate);
            }
            return "";
        }

        /// <summary>
        /// Returns a two-dimensional object array with formula strings in the data cells and no
        /// limit of 10. It returns null when the matching option form or inputs are missing, when
        /// the orientation is neither value, or when a computed dimension is zero. Code cells get a
        /// leading apostrophe, which spreadsheet software takes as a mark to keep the value as
        /// text.
        /// </summary>
        public Array GetFillData()
        {
            Array sourceArray = null;
            if (GGGlobal.IsSectionReportType(this.mReportType))
            {
                // With any of these unset the result stays null, so the caller gets no array
                // rather than an empty one.
                if (((this.mSectionOutput != null) && (this.mCodeList != null)) && (this.mIndicatorParams != null))
                {
                    int count;
                    int length;
                    OutputSettings outputSetting = this.mSectionOutput.GetOutputSettings();
                    // Horizontal layout: one row per code plus a header row on top, and columns
                    // for code/name followed by one per indicator. Example: 3 codes, 2 indicators,
                    // a header and non-dual code/name give a 4 x 4 array, with header text in
                    // (0,2) and (0,3), codes in rows 1 to 3 of columns 0 and 1, and formulas in
                    // rows 1 to 3 of columns 2 and 3.
                    if (outputSetting.mOrientatio == Orientatio.Horizontally)
                    {
                        // An empty code list still reserves one row, so count is at least 1 here.
                        count = (this.mCodeList.Count == 0) ? 1 : this.mCodeList.Count;
                        if ((outputSetting.mShowIndicatorName || outputSetting.mShowParams) || outputSetting.mShowUnit)
                        {
                            count++;
                        }
                        length = this.mIndicatorParams.Count;
                        if (outputSetting.mShowCodeAndName)
                        {
                            // IndexIndustry_Point_Data takes four leading columns for Code, Name,
                            // Code2 and Name2; other section types take two.
                            if (this.mReportType == ReportConfigType.IndexIndustry_Point_Data)
                            {
                                length += 4;
                            }
                            else
                            {
                                length += 2;
                            }
                        }
                        // count is at least 1 by now, so this test fails only when there are no
                        // indicators and code/name is off, and null is returned.
                        if ((count > 0) && (length > 0))
                        {
                            sourceArray = Array.CreateInstance(typeof(object), new int[] { count, length });
                            if ((outputSetting.mShowIndicatorName || outputSetting.mShowParams) || outputSetting.mShowUnit)
                            {
                                // Header cells start right after the code/name columns, at length
                                // minus the indicator count.
                                int headerColumn = length - this.mIndicatorParams.Count;
                                foreach (IndexParam param in this.mIndicatorParams)
                                {
                                    string indicatorFillData = this.GetIndicatorFillData(param, outputSetting);
                                    sourceArray.SetValue(indicatorFillData, 0, headerColumn);
                                    headerColumn++;
                                }
                            }
                            if (outputSetting.mShowCodeAndName)
                            {
                                // count - mCodeList.Count is 1 when there is a header row and 0
                                // otherwise, so the code rows sit just under it.
                                int index = count - this.mCodeList.Count;
                                foreach (SelectionData stock in this.mCodeList)
                                {
                                    if (this.mReportType == ReportConfigType.IndexIndustry_Point_Data)
                                    {
                                        sourceArray.SetValue("'" + stock.Code, index, 0);
                                        sourceArray.SetValue(stock.Name, index, 1);
                                        sourceArray.SetValue("'" + stock.Code2, index, 2);
                                        sourceArray.SetValue(stock.Name2, index, 3);
                                    }
                                    else
                                    {
                                        sourceArray.SetValue("'" + stock.Code, index, 0);
                                        sourceArray.SetValue(stock.Name, index, 1);
                                    }
                                    index++;
                                }
                            }
                            // Every indicator gets a cell here, even one with an empty or unknown
                            // id; for those GetFunctionParams returns the bare "=" string.
                            int row = count - this.mCodeList.Count;
                            foreach (SelectionData stock in this.mCodeList)
                            {
                                int column = length - this.mIndicatorParams.Count;
                                foreach (IndexParam param in this.mIndicatorParams)
                                {
                                    // Section formulas always pass true, so parameter 306 gets 1
                                    // whenever mShowDate is set.
                                    string functionParams = this.GetFunctionParams(param, stock, outputSetting, true);
                                    sourceArray.SetValue(functionParams, row, column);
                                    column++;
                                }
                                row++;
                            }
                        }
                        return sourceArray;
                    }
                    // An orientation other than horizontal or vertical yields null.
                    if (outputSetting.mOrientatio != Orientatio.Vertically)
                    {
                        return sourceArray;
                    }
                    // Vertical layout is the transpose, with rows first: code/name rows, then one
                    // row per indicator, and a header column followed by one column per code.
                    // Example: 3 codes, 2 indicators, a header and non-dual code/name give a 4 x 4
                    // array, with codes in rows 0 and 1 of columns 1 to 3, headers in column 0 of
                    // rows 2 and 3, and formulas in rows 2 and 3 of columns 1 to 3.
                    length = (this.mIndicatorParams.Count == 0) ? 1 : this.mIndicatorParams.Count;
                    if (outputSetting.mShowCodeAndName)
                    {
                        if (this.mReportType == ReportConfigType.IndexIndustry_Point_Data)
                        {
                            length += 4;
                        }
                        else
                        {
                            length += 2;
                        }
                    }
                    count = this.mCodeList.Count;
                    if ((outputSetting.mShowIndicatorName || outputSetting.mShowParams) || outputSetting.mShowUnit)
                    {
                        count++;
                    }
                    // length is at least 1, so only an empty code list without a header column
                    // gives count 0 and a null result.
                    if ((length > 0) && (count > 0))
                    {
                        sourceArray = Array.CreateInstance(typeof(object), new int[] { length, count });
                        if (outputSetting.mShowCodeAndName)
                        {
                            int column = count - this.mCodeList.Count;
                            foreach (SelectionData stock in this.mCodeList)
                            {
                                if (this.mReportType == ReportConfigType.IndexIndustry_Point_Data)
                                {
                                    sourceArray.SetValue("'" + stock.Code, 0, column);
                                    sourceArray.SetValue(stock.Name, 1, column);
                                    sourceArray.SetValue("'" + stock.Code2, 2, column);
                                    sourceArray.SetValue(stock.Name2, 3, column);
                                }
                                else
                                {
                                    sourceArray.SetValue("'" + stock.Code, 0, column);
                                    sourceArray.SetValue(stock.Name, 1, column);
                                }
                                column++;
                            }
                        }
                        if ((outputSetting.mShowIndicatorName || outputSetting.mShowParams) || outputSetting.mShowUnit)
                        {
                            int index = length - this.mIndicatorParams.Count;
                            foreach (IndexParam param in this.mIndicatorParams)
                            {
                                string indicatorFillData = this.GetIndicatorFillData(param, outputSetting);
                                sourceArray.SetValue(indicatorFillData, index, 0);
                                index++;
                            }
                        }
                        // The IndexInfoDic lookup below guards only the formula cells. The header
                        // cells for the same rows were already written by GetIndicatorFillData,
                        // which returns "" for such ids.
                        int row = length - this.mIndicatorParams.Count;
                        foreach (IndexParam param in this.mIndicatorParams)
                        {
                            IndexInfo info = null;
                            // An empty id, like an indicator not in IndexInfoDic, keeps its row but
                            // its data cells stay null.
                            if (param.mId != string.Empty)
                                PriroTra.protoSrc.ConfigData.IndexInfoDic.TryGetValue(int.Parse(param.mId), out info);
                            if (info != null)
                            {
                                int column = count - this.mCodeList.Count;
                                foreach (SelectionData stock in this.mCodeList)
                                {
                                    string functionParams = this.GetFunctionParams(param, stock, outputSetting, true);
                                    sourceArray.SetValue(functionParams, row, column);
                                    column++;
                                }
                            }
                            row++;
                        }
                    }
                    return sourceArray;
                }
                return sourceArray;
            }
            // Time-series layouts place one cell per code-indicator pair rather than a grid of
            // codes against indicators, and a single formula row or column holds every pair.
            if (GGGlobal.IsTimeSeriesReportType(this.mReportType) && ((this.mTimeSeriesOutput != null) && (this.mCodeList != null)) && (this.mTimeSeriesSettings != null))
            {
                int length;
                OutputSettings outputSetting = this.mTimeSeriesOutput.GetOutputSettings();
                // Horizontal layout: one column per pair plus an optional date column 0, and rows
                // for code/name, the header and one formula row at the bottom. Example: 2 codes, 3
                // indicators, non-dual code/name, a header and a date column give rowCount 1 + 2 +
                // 1 = 4 and length 6 + 1 = 7.
                if (outputSetting.mOrientatio == Orientatio.Horizontally)
                {
                    int rowCount = 1;
                    if (outputSetting.mShowCodeAndName)
                    {
                        // IndexIndustry_Time_Data carries Code2 and Name2, so it takes four code/name rows
                        // instead of two.
                        if (this.mReportType == ReportConfigType.IndexIndustry_Time_Data)
                        {
                            rowCount += 4;
                        }
                        else
                        {
                            rowCount += 2;
                        }
                    }
                    if ((outputSetting.mShowIndicatorName || outputSetting.mShowParams) || outputSetting.mShowUnit)
                    {
                        rowCount++;
                    }
                    // The array is sized for every pair, including pairs whose indicator id is
                    // empty. Those pairs are skipped below, so the last columns stay null when any
                    // id is empty.
                    length = this.mCodeList.Count * this.mIndicatorParams.Count;
                    if (outputSetting.mShowDate)
                    {
                        length++;
                    }
                    // rowCount is always at least 1, so this test fails only when there are no
                    // pairs and no date column, and null is returned.
                    if ((rowCount > 0) && (length > 0))
                    {
                        sourceArray = Array.CreateInstance(typeof(object), new int[] { rowCount, length });
                        // GroupIndicators walks codes in the outer loop, so each code's indicators
                        // sit in adjacent columns: with codes A and B and indicators x and y, the
                        // columns run Ax, Ay, Bx, By. Code/name fill rows 0 to 1, or 0 to 3, and
                        // the header goes in the row just below them.
                        if (outputSetting.mGroupingMethod == GroupingMethod.GroupIndicators)
                        {
                            // Column 0 is left empty when mShowDate is set, and the pair cells
                            // start after it.
                            int column = outputSetting.mShowDate ? 1 : 0;
                            int headerRow = 0;
                            int formulaRow = rowCount - 1;
                            if (outputSetting.mShowCodeAndName)
                            {
                                if (this.mReportType == ReportConfigType.IndexIndustry_Time_Data)
                                {
                                    headerRow = 4;
                                }
                                else
                                {
                                    headerRow = 2;
                                }
                            }
                            // Only the first formula written gets bNeedDisplay true and every
                            // later one gets false, so parameter 306 can be 1 in at most one cell
                            // of the array.
                            bool needDisplay = true;
                            foreach (SelectionData stock in this.mCodeList)
                            {
                                foreach (IndexParam param in this.mIndicatorParams)
                                {
                                    if (param.mId != string.Empty)
                                    {
                                        if (outputSetting.mShowCodeAndName)
                                        {
                                            if (this.mReportType == ReportConfigType.IndexIndustry_Time_Data)
                                            {
                                                sourceArray.SetValue("'" + stock.Code, 0, column);
                                                sourceArray.SetValue(stock.Name, 1, column);
                                                sourceArray.SetValue("'" + stock.Code2, 2, column);
                                                sourceArray.SetValue(stock.Name2, 3, column);
                                            }
                                            else
                                            {
                                                sourceArray.SetValue("'" + stock.Code, 0, column);
                                                sourceArray.SetValue(stock.Name, 1, column);
                                            }
                                        }
                                        if ((outputSetting.mShowIndicatorName || outputSetting.mShowParams) || outputSetting.mShowUnit)
                                        {
                                            string indicatorFillData = this.GetIndicatorFillData(param, outputSetting);
                                            sourceArray.SetValue(indicatorFillData, headerRow, column);
                                        }
                                        string functionParams = this.GetFunctionParams(param, stock, outputSetting, needDisplay);
                                        sourceArray.SetValue(functionParams, formulaRow, column);
                                        needDisplay = false;
                                        column++;
                                    }
                                }
                            }
                        }
                        else if (outputSetting.mGroupingMethod == GroupingMethod.GroupCodes)
                        {
                            int column = outputSetting.mShowDate ? 1 : 0;
                            int codeRow = 0;
                            int formulaRow = rowCount - 1;
                            // codeRow is the first code/name row. With the header on, a dual-code
                            // layout uses rows 1 to 4, and the formula row is rowCount - 1 = 5.
                            if ((outputSetting.mShowIndicatorName || outputSetting.mShowParams) || outputSetting.mShowUnit)
                            {
                                codeRow = 1;
                            }
                            bool needDisplay = true;
                            foreach (IndexParam param in this.mIndicatorParams)
                            {
                                if (param.mId != string.Empty)
                                {
                                    foreach (SelectionData stock in this.mCodeList)
                                    {
                                        if (outputSetting.mShowCodeAndName)
                                        {
                                            if (this.mReportType == ReportConfigType.IndexIndustry_Time_Data)
                                            {
                                                sourceArray.SetValue("'" + stock.Code, codeRow, column);
                                                sourceArray.SetValue(stock.Name, codeRow + 1, column);
                                                sourceArray.SetValue("'" + stock.Code2, codeRow + 2, column);
                                                sourceArray.SetValue(stock.Name2, codeRow + 3, column);
                                            }
                                            else
                                            {
                                                sourceArray.SetValue("'" + stock.Code, codeRow, column);
                                                sourceArray.SetValue(stock.Name, codeRow + 1, column);
                                            }
                                        }
                                        if ((outputSetting.mShowIndicatorName || outputSetting.mShowParams) || outputSetting.mShowUnit)
                                        {
                                            string indicatorFillData = this.GetIndicatorFillData(param, outputSetting);
                                            sourceArray.SetValue(indicatorFillData, 0, column);
                                        }
                                        string functionParams = this.GetFunctionParams(param, stock, outputSetting, needDisplay);
                                        sourceArray.SetValue(functionParams, formulaRow, column);
                                        needDisplay = false;
                                        column++;
                                    }
                                }
                            }
                        }
                    }
                    return sourceArray;
                }
                if (outputSetting.mOrientatio != Orientatio.Vertically)
                {
                    return sourceArray;
                }
                // Vertical time-series fill transposes the horizontal one: one row per pair plus
                // an optional date row 0, and columns for code/name, the header and a final
                // formula column. Example: 2 codes, 3 indicators, a header, non-dual code/name and
                // a date row give 7 rows and 1 + 2 + 1 = 4 columns.
                length = 1;
                if (outputSetting.mShowCodeAndName)
                {
                    if (this.mReportType == ReportConfigType.IndexIndustry_Time_Data)
                    {
                        length += 4;
                    }
                    else
                    {
                        length += 2;
                    }
                }
                if ((outputSetting.mShowIndicatorName || outputSetting.mShowParams) || outputSetting.mShowUnit)
                {
                    length++;
                }
                int pairRowCount = this.mCodeList.Count * this.mIndicatorParams.Count;
                if (outputSetting.mShowDate)
                {
                    pairRowCount++;
                }
                // length is at least 1, so null is returned here only when there are no pairs and
                // no date row.
                if ((length > 0) && (pairRowCount > 0))
                {
                    sourceArray = Array.CreateInstance(typeof(object), new int[] { pairRowCount, length });
                    // Code/name go in columns 0 to 1, or 0 to 3 for IndexIndustry_Time_Data. The header
                    // column comes right after them.
                    if (outputSetting.mGroupingMethod == GroupingMethod.GroupIndicators)
                    {
                        // formulaColumn is always the last column, whatever else is shown. With a
                        // header but no code/name, length is 2 and the formulas go in column 1.
                        int headerColumn = 0;
                        int formulaColumn = length - 1;
                        // Row 0 stays empty when mShowDate is set, and the pair rows start at row
                        // 1.
                        int row = outputSetting.mShowDate ? 1 : 0;
                        if (outputSetting.mShowCodeAndName)
                        {
                            if (this.mReportType == ReportConfigType.IndexIndustry_Time_Data)
                            {
                                headerColumn = 4;
                            }
                            else
                            {
                                headerColumn = 2;
                            }
                        }
                        bool needDisplay = true;
                        foreach (SelectionData stock in this.mCodeList)
                        {
                            foreach (IndexParam param in this.mIndicatorParams)
                            {
                                if (param.mId != string.Empty)
                                {
                                    if (outputSetting.mShowCodeAndName)
                                    {
                                        if (this.mReportType == ReportConfigType.IndexIndustry_Time_Data)
                                        {
                                            sourceArray.SetValue("'" + stock.Code, row, 0);
                                            sourceArray.SetValue(stock.Name, row, 1);
                                            sourceArray.SetValue("'" + stock.Code2, row, 2);
                                            sourceArray.SetValue(stock.Name2, row, 3);
                                        }
                                        else
                                        {
                                            sourceArray.SetValue("'" + stock.Code, row, 0);
                                            sourceArray.SetValue(stock.Name, row, 1);
                                        }
                                    }
                                    if ((outputSetting.mShowIndicatorName || outputSetting.mShowParams) || outputSetting.mShowUnit)
                                    {
                                        string indicatorFillData = this.GetIndicatorFillData(param, outputSetting);
                                        sourceArray.SetValue(indicatorFillData, row, headerColumn);
                                    }
                                    string functionParams = this.GetFunctionParams(param, stock, outputSetting, needDisplay);
                                    sourceArray.SetValue(functionParams, row, formulaColumn);
                                    needDisplay = false;
                                    row++;
                                }
                            }
                        }
                    }
                    else if (outputSetting.mGroupingMethod == GroupingMethod.GroupCodes)
                    {
                        // In this branch the header takes column 0, and code/name start at
                        // codeColumn, which is 1 with a header and 0 without.
                        int codeColumn = 0;
                        int formulaColumn = length - 1;
                        int row = outputSetting.mShowDate ? 1 : 0;
                        if ((outputSetting.mShowIndicatorName || outputSetting.mShowParams) || outputSetting.mShowUnit)
                        {
                            codeColumn = 1;
                        }
                        bool needDisplay = true;
                        // Indicators are outer and codes inner, so all pairs for one indicator
                        // fill consecutive rows before the next indicator starts.
                        foreach (IndexParam param in this.mIndicatorParams)
                        {
                            if (param.mId != string.Empty)
                            {
                                foreach (SelectionData stock in this.mCodeList)
                                {
                                    if (outputSetting.mShowCodeAndName)
                                    {
                                        if (this.mReportType == ReportConfigType.IndexIndustry_Time_Data)
                                        {
                                            sourceArray.SetValue("'" + stock.Code, row, codeColumn);
                                            sourceArray.SetValue(stock.Name, row, codeColumn + 1);
                                            sourceArray.SetValue("'" + stock.Code2, row, codeColumn + 2);
                                            sourceArray.SetValue(stock.Name2, row, codeColumn + 3);
                                        }
                                        else
                                        {
                                            sourceArray.SetValue("'" + stock.Code, row, codeColumn);
                                            sourceArray.SetValue(stock.Name, row, codeColumn + 1);
                                        }
                                    }
                                    if ((outputSetting.mShowIndicatorName || outputSetting.mShowParams) || outputSetting.mShowUnit)
                                    {
                                        string indicatorFillData = this.GetIndicatorFillData(param, outputSetting);
                                        sourceArray.SetValue(indicatorFillData, row, 0);
                                    }
                                    string functionParams = this.GetFunctionParams(param, stock, outputSetting, needDisplay);
                                    sourceArray.SetValue(functionParams, row, formulaColumn);
                                    needDisplay = false;
                                    row++;
                                }
                            }
                        }
                    }
                }
                return sourceArray;
            }
            return sourceArray;
        }

        /// <summary>
        /// Builds one sheet formula from these parts in order: "=", FunctionName, "(", the local
        /// arguments from GetLocalParamList, one quoted argument per date parameter, one quoted
        /// "Name=value,..." string for all other parameters, then ")". Returns "=" alone when an
        /// argument is null or the indicator id is empty or not in IndexInfoDic. Example: with local
        /// arguments code and index name, one date parameter, and two other parameters A and B, the
        /// result is =F("code","name","dateValue","A=1,B=2").
        /// </summary>
        private string GetFunctionParams(IndexParam indexParam, SelectionData stockData, OutputSettings outputSetting, bool bNeedDisplay = true)
        {
            // Every early exit returns this value, so callers get "=" rather than null or an empty
            // string.
            string formula = "=";
            if ((indexParam != null) && (stockData != null) && (indexParam.mId != string.Empty))
            {
                IndexInfo info;
                // int.Parse throws FormatException for a non-numeric mId; the check above has
                // already ruled out the empty case.
                PriroTra.protoSrc.ConfigData.IndexInfoDic.TryGetValue(int.Parse(indexParam.mId), out info);
                if (info == null)
                {
                    return formula;
                }
                Dictionary<string, string> paramValues = new Dictionary<string, string>();
                // mParam, when set, must be a two-dimensional Array whose rows become id/value
                // pairs keyed by the id's ToString. An array whose second dimension is not 2 is
                // ignored, and a one-dimensional array throws from GetUpperBound(1).
                object mParam = indexParam.mParam;
                if (mParam != null)
                {
                    Array array = (Array) mParam;
                    int rowCount = array.GetUpperBound(0) + 1;
                    if (array.GetUpperBound(1) + 1 == 2)
                    {
                        for (int i = 0; i < rowCount; i++)
                        {
                            // Dictionary.Add throws ArgumentException on a repeated id, so each id
                            // may appear only once in mParam. Lookups later use int.ToString() of
                            // the parsed id, so a key written as 07 in mParam would not match 7.
                            paramValues.Add(array.GetValue(i, 0).ToString(), array.GetValue(i, 1).ToString());
                        }
                    }
                }
                // For time-series types these six ids take their values from mTimeSeriesSettings.
                // Because Add is used, an mParam row that has one of these ids makes this throw
                // rather than being overwritten.
                if (GGGlobal.IsTimeSeriesReportType(this.mReportType))
                {
                    paramValues.Add("115", this.mTimeSeriesSettings.mBeginDate);
                    paramValues.Add("116", this.mTimeSeriesSettings.mEndDate);
                    paramValues.Add("301", this.mTimeSeriesSettings.mDateType.ToString());
                    paramValues.Add("302", this.mTimeSeriesSettings.mExchangeId);
                    paramValues.Add("303", this.mTimeSeriesSettings.mFillType.ToString());
                    paramValues.Add("304", this.mTimeSeriesSettings.mDateInterval.ToString());
                }
                formula = formula + info.FunctionName;
                formula = formula + "(";
                // The local argument list depends only on the function name, and its order fixes
                // the order of the first arguments.
                List<LocalParamCode> localParamList = GGGlobal.GetLocalParamList(info.FunctionName);
                foreach (LocalParamCode code in localParamList)
                {
                    // Every entry after the first is preceded by a comma, so the list produces no
                    // leading comma.
                    if (localParamList.IndexOf(code) > 0)
                    {
                        formula = formula + ",";
                    }
                    // IndexName puts the indicator's Ename in quotes; every other local code,
                    // apart from the dual-type IndustryId case below, takes stockData.Code.
                    if (code == LocalParamCode.IndexName)
                    {
                        formula = formula + string.Format("\"{0}\"", info.Ename);
                    }
                    else if ((code == LocalParamCode.IndustryId) && ((this.mReportType == ReportConfigType.IndexIndustry_Time_Data) || (this.mReportType == ReportConfigType.IndexIndustry_Point_Data)))
                    {
                        // For the two dual-code report types the block argument takes Code2. For
                        // other types IndustryId falls through to Code.
                        formula = formula + string.Format("\"{0}\"", stockData.Code2);
                    }
                    else
                    {
                        formula = formula + string.Format("\"{0}\"", stockData.Code);
                    }
                }
                string optionParams = "";
                // ParamList order sets the argument order within each kind. Date parameters go
                // into the formula at once, while the rest are buffered in optionParams, so every date
                // argument comes before the combined string. Ids not in ParamsInfoDic are dropped.
                // Empty entries are skipped, and a non-numeric entry throws FormatException.
                foreach (string paramId in info.ParamList)
                {
                    if (paramId != "")
                    {
                        int id = int.Parse(paramId);
                        // paramName falls back to the numeric id text when ParamsInfoDic holds a
                        // null entry for the id.
                        string paramName = id.ToString();
                        ParamsInfo paramInfo = null;
                        if (PriroTra.protoSrc.ConfigData.ParamsInfoDic.TryGetValue(id, out paramInfo))
                        {
                            if (paramInfo != null)
                            {
                                paramName = paramInfo.Ename;
                            }
                            string value = "";
                            // An absent id leaves value null, which string.Format renders as empty;
                            // for a date parameter that gives ,"".
                            paramValues.TryGetValue(id.ToString(), out value);
                            if (GGGlobal.IsDateParam(id))
                            {
                                formula = formula + string.Format(",\"{0}\"", value);
                            }
                            else
                            {
                                // The first option opens the quoted string with a comma and a
                                // quote, and later options add only a comma; the closing quote is
                                // added after the loop. Example: options A=1 then B=2 build ,"A=1
                                // and then ,"A=1,B=2, so the formula ends in ,"A=1,B=2").
                                if (optionParams == string.Empty)
                                {
                                    optionParams = optionParams + ",\"";
                                }
                                else
                                {
                                    optionParams = optionParams + ",";
                                }
                                // These three ids ignore any value in paramValues and take
                                // theirs from the output settings. 305 takes mDateSort. 306 takes
                                // 1 or 2 from mShowDate and bNeedDisplay. 307 takes 1 for
                                // horizontal and 2 otherwise.
                                if (paramId == "305")
                                {
                                    optionParams = optionParams + string.Format("{0}={1}", paramName, outputSetting.mDateSort);
                                }
                                else if (paramId == "306")
                                {
                                    optionParams = optionParams + string.Format("{0}={1}", paramName, (outputSetting.mShowDate & bNeedDisplay) ? 1 : 2);
                                }
                                else if (paramId == "307")
                                {
                                    int layout = 0;
                                    if (outputSetting.mOrientatio == Orientatio.Horizontally)
                                    {
                                        layout = 1;
                                    }
                                    else
                                    {
                                        layout = 2;
                                    }
                                    optionParams = optionParams + string.Format("{0}={1}", paramName, layout);
                                }
                                else
                                {
                                    // Any other parameter takes its value from paramValues, which
                                    // holds the mParam rows and, for time series, the six settings
                                    // ids. An absent id writes the name and an equals sign with
                                    // nothing after it.
                                    optionParams = optionParams + string.Format("{0}={1}", paramName, value);
                                }
                            }
                        }
                    }
                }
                // Without any non-date parameter no quoted option string is added, and the formula
                // closes right after the local and date arguments.
                if (optionParams != string.Empty)
                {
                    formula = (formula + optionParams) + "\"";
                }
                formula = formula + ")";
            }
            return formula;
        }

        /// <summary>
        /// Builds the header text for one indicator, one item per line joined with CRLF: the name,
        /// the unit line, and with mShowParams the time-series settings and each mParam entry known
        /// to ParamsInfoDic. Returns "" when the indicator id is empty or unknown or nothing is
        /// selected.
        /// </summary>
        private string GetIndicatorFillData(IndexParam indexParam, OutputSettings outputSetting)
        {
            string text = "";
            if ((outputSetting == null) || (indexParam == null) || (indexParam.mId == string.Empty))
            {
                return text;
            }
            IndexInfo info = null;
            // int.Parse throws FormatException on a non-numeric id here as well. An id not found
            // leaves info null, and the method returns empty text.
            PriroTra.protoSrc.ConfigData.IndexInfoDic.TryGetValue(int.Parse(indexParam.mId), out info);
            if (info != null)
            {
                if (outputSetting.mShowIndicatorName)
                {
                    text = text + info.Name;
                }
                if (outputSetting.mShowUnit)
                {
                    // Each part after the first is joined with CRLF. The separator is skipped
                    // while the text is still empty, so a header with only the unit starts
                    // directly with its label. Example: with name X and unit Y the text is X, then
                    // CRLF, then the unit label followed by Y.
                    text = (text + (!(text == string.Empty) ? "\r\n" : "")) + "[单位]" + info.Unit;
                }
                if (outputSetting.mShowParams)
                {
                    // For time-series types the shared settings come first as one [label]value
                    // line each, so every indicator's header repeats the same dates, fill type and
                    // interval.
                    if (GGGlobal.IsTimeSeriesReportType(this.mReportType))
                    {
                        text = (text + (!(text == string.Empty) ? "\r\n" : "")) + string.Format("[{0}]{1}", "日期类型", this.mTimeSeriesSettings.mDateType);
                        // The exchange line is added only when mDateType equals 1.
                        if (this.mTimeSeriesSettings.mDateType == 1)
                        {
                            text = text + string.Format("\r\n[{0}]{1}", "交易所", this.mTimeSeriesSettings.mExchangeId);
                        }
                        text = text + string.Format("\r\n[{0}]{1}", "起始日期", this.mTimeSeriesSettings.mBeginDate);
                        text = text + string.Format("\r\n[{0}]{1}", "截止日期", this.mTimeSeriesSettings.mEndDate);
                        text = text + string.Format("\r\n[{0}]{1}", "填充方式", this.mTimeSeriesSettings.mFillType);
                        text = text + string.Format("\r\n[{0}]{1}", "日期间隔", this.mTimeSeriesSettings.mDateInterval);
                    }
                    // mParam is read as in GetFunctionParams, but here entries whose id is not in
                    // ParamsInfoDic are left out, and each line uses ParamsInfo.Name where the
                    // formula uses Ename.
                    object mParam = indexParam.mParam;
                    if (mParam != null)
                    {
                        Array array = (Array) mParam;
                        int rowCount = array.GetUpperBound(0) + 1;
                        if (array.GetUpperBound(1) + 1 == 2)
                        {
                            for (int i = 0; i < rowCount; i++)
                            {
                                string paramId = array.GetValue(i, 0).ToString();
                                ParamsInfo paramInfo = null;
                                // An empty id is looked up as -1, so int.Parse is never called on
                                // it, and such an entry is skipped unless -1 is a key.
                                PriroTra.protoSrc.ConfigData.ParamsInfoDic.TryGetValue((paramId != string.Empty) ? int.Parse(paramId) : -1, out paramInfo);
                                if (paramInfo != null)
                                {
                                    text = (text + (!(text == string.Empty) ? "\r\n" : "")) + string.Format("[{0}]{1}", paramInfo.Name, array.GetValue(i, 1));
                                }
                            }
                        }
                    }
                }
            }
            return text;
        }

        /// <summary>
        /// components is never assigned in InitializeComponent, so only base.Dispose runs here; the
        /// base class disposes the controls held in Controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a label, a panel whose minimum and maximum sizes equal its size so that layout
        /// never resizes it, and a read-only grid with no row or column headers. WrapMode True
        /// together with AllCells row and column sizing lets the CRLF-joined header text show on
        /// several lines inside one cell.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.panel = new Panel();
            this.dataGridView = new DataGridView();
            ((ISupportInitialize) this.dataGridView).BeginInit();
            base.SuspendLayout();
            this.label1.AutoSize = true;
            this.label1.Location = new Point(0x2e8, 0x14);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(0x3a, 0x18);
            this.label1.TabIndex = 1;
            this.label1.Text = "预览";
            this.panel.BorderStyle = BorderStyle.FixedSingle;
            this.panel.Location = new Point(20, 20);
            this.panel.MaximumSize = new System.Drawing.Size(0x2ac, 0x347);
            this.panel.MinimumSize = new System.Drawing.Size(0x2ac, 0x347);
            this.panel.Name = "panel";
            this.panel.Size = new System.Drawing.Size(0x2ac, 0x347);
            this.panel.TabIndex = 2;
            // A read-only grid shows no new-row line on .NET; Mono's grid keeps one and fails
            // sizing its cells, so it is turned off outright.
            this.dataGridView.AllowUserToAddRows = false;
            this.dataGridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            this.dataGridView.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            this.dataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView.ColumnHeadersVisible = false;
            DataGridViewCellStyle style = new DataGridViewCellStyle();
            style.Alignment = DataGridViewContentAlignment.MiddleLeft;
            style.BackColor = SystemColors.Window;
            style.Font = new Font("宋体", 9f, FontStyle.Regular, GraphicsUnit.Point, 0x86);
            style.ForeColor = SystemColors.ControlText;
            style.SelectionBackColor = SystemColors.Highlight;
            style.SelectionForeColor = SystemColors.HighlightText;
            style.WrapMode = DataGridViewTriState.True;
            this.dataGridView.DefaultCellStyle = style;
            this.dataGridView.Location = new Point(0x2dc, 0x38);
            this.dataGridView.MultiSelect = false;
            this.dataGridView.Name = "dataGridView";
            this.dataGridView.ReadOnly = true;
            this.dataGridView.RowHeadersVisible = false;
            this.dataGridView.RowTemplate.Height = 0x25;
            this.dataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView.Size = new System.Drawing.Size(0x284, 0x323);
            this.dataGridView.TabIndex = 3;
            base.AutoScaleDimensions = new SizeF(12f, 24f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.Controls.Add(this.dataGridView);
            base.Controls.Add(this.panel);
            base.Controls.Add(this.label1);
            base.Name = "OutputForm";
            base.Size = new System.Drawing.Size(0x57e, 0x36c);
            ((ISupportInitialize) this.dataGridView).EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        /// <summary>
        /// Raised by either option form, so every option change redraws the preview from the stored
        /// lists.
        /// </summary>
        private void OnParamChange()
        {
            this.Preview();
        }

        /// <summary>
        /// Dispatches on report type. A type that is neither a section nor a time-series type
        /// leaves the grid with no rows.
        /// </summary>
        private void Preview()
        {
            this.dataGridView.Rows.Clear();
            if (GGGlobal.IsSectionReportType(this.mReportType))
            {
                this.PreviewSection();
            }
            else if (GGGlobal.IsTimeSeriesReportType(this.mReportType))
            {
                this.PreviewTimeSeries();
            }
        }

        /// <summary>
        /// The section preview shows labels only, meaning code/name cells and indicator header
        /// text, capped at 10 indicators and 10 codes, with no formulas or data.
        /// </summary>
        private void PreviewSection()
        {
            if (((this.mSectionOutput != null) && (this.mCodeList != null)) && (this.mIndicatorParams != null))
            {
                int position;
                int index;
                int count;
                OutputSettings outputSetting = this.mSectionOutput.GetOutputSettings();
                // Horizontal preview: one header row across the top, then one row per code.
                // Example: 12 indicators and 15 codes with a header and non-dual code/name give 10
                // + 2 = 12 columns, headers in columns 2 to 11 of row 0, and 10 code rows below.
                if (outputSetting.mOrientatio == Orientatio.Horizontally)
                {
                    // Without any header field no indicator columns are made, so only the
                    // code/name columns remain.
                    count = 0;
                    if ((outputSetting.mShowIndicatorName || outputSetting.mShowParams) || outputSetting.mShowUnit)
                    {
                        // The cap uses the full list size, empty ids included, while the loop
                        // below counts only non-empty ids; the loop cannot pass the column count
                        // because non-empty ids never outnumber the list.
                        count = (this.mIndicatorParams.Count > 10) ? 10 : this.mIndicatorParams.Count;
                    }
                    if (outputSetting.mShowCodeAndName)
                    {
                        if (this.mReportType == ReportConfigType.IndexIndustry_Point_Data)
                        {
                            count += 4;
                        }
                        else
                        {
                            count += 2;
                        }
                    }
                    this.dataGridView.ColumnCount = count;
                    if ((outputSetting.mShowIndicatorName || outputSetting.mShowParams) || outputSetting.mShowUnit)
                    {
                        position = 0;
                        if (outputSetting.mShowCodeAndName)
                        {
                            if (this.mReportType == ReportConfigType.IndexIndustry_Point_Data)
                            {
                                position = 4;
                            }
                            else
                            {
                                position = 2;
                            }
                        }
                        // Rows.Add returns the new row's index. The header row is added before any
                        // code row, so it stays at the top.
                        index = this.dataGridView.Rows.Add();
                        int shownIndicators = 0;
                        foreach (IndexParam param in this.mIndicatorParams)
                        {
                            // Empty ids neither count toward the cap nor take a column. position
                            // advances even for an unknown id, so later headers stay in their own
                            // column.
                            if (param.mId != string.Empty)
                            {
                                shownIndicators++;
                                if (shownIndicators > 10)
                                {
                                    break;
                                }
                                IndexInfo info;
                                // long.Parse is used here and int.Parse in the fill methods; both
                                // throw FormatException for a non-numeric id.
                                PriroTra.protoSrc.ConfigData.IndexInfoDic.TryGetValue(long.Parse(param.mId), out info);
                                if (info != null)
                                {
                                    string header = "";
                                    if (outputSetting.mShowIndicatorName)
                                    {
                                        header = header + info.Name;
                                    }
                                    if (outputSetting.mShowUnit)
                                    {
                                        header = (header + (!(header == string.Empty) ? "\r\n" : "")) + "[单位]" + info.Unit;
                                    }
                                    // Section headers list only the indicator's own known mParam
                                    // entries and carry no time-series settings.
                                    if (outputSetting.mShowParams)
                                    {
                                        object mParam = param.mParam;
                                        if (mParam != null)
                                        {
                                            Array array = (Array) mParam;
                                            int paramCount = array.GetUpperBound(0) + 1;
                                            if (array.GetUpperBound(1) + 1 == 2)
                                            {
                                                for (int i = 0; i < paramCount; i++)
                                                {
                                                    string paramId = array.GetValue(i, 0).ToString();
                                                    ParamsInfo paramInfo = null;
                                                    PriroTra.protoSrc.ConfigData.ParamsInfoDic.TryGetValue((paramId != string.Empty) ? int.Parse(paramId) : -1, out paramInfo);
                                                    if (paramInfo != null)
                                                    {
                                                        header = (header + (!(header == string.Empty) ? "\r\n" : "")) + string.Format("[{0}]{1}", paramInfo.Name, array.GetValue(i, 1));
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    this.dataGridView.Rows[index].Cells[position].Value = header;
                                }
                                position++;
                            }
                        }
                    }
                    if (outputSetting.mShowCodeAndName)
                    {
                        // position is reused as a count of codes shown. The eleventh code returns
                        // from the method, which has no work left at that point.
                        position = 0;
                        foreach (SelectionData data in this.mCodeList)
                        {
                            if (this.mReportType == ReportConfigType.IndexIndustry_Point_Data)
                            {
                                position++;
                                if (position > 10)
                                {
                                    return;
                                }
                                index = this.dataGridView.Rows.Add();
                                this.dataGridView.Rows[index].Cells[0].Value = data.Code;
                                this.dataGridView.Rows[index].Cells[1].Value = data.Name;
                                this.dataGridView.Rows[index].Cells[2].Value = data.Code2;
                                this.dataGridView.Rows[index].Cells[3].Value = data.Name2;
                                continue;
                            }
                            position++;
                            if (position > 10)
                            {
                                return;
                            }
                            index = this.dataGridView.Rows.Add();
                            this.dataGridView.Rows[index].Cells[0].Value = data.Code;
                            this.dataGridView.Rows[index].Cells[1].Value = data.Name;
                        }
                        return;
                    }
                }
                else
                {
                    if (outputSetting.mOrientatio != Orientatio.Vertically)
                    {
                        return;
                    }
                    // Vertical preview: code/name rows on top with one column per code, then one
                    // row per indicator with its header in column 0. Example: 4 codes, a header
                    // and non-dual code/name give 4 + 1 = 5 columns, with codes in columns 1 to 4
                    // of rows 0 and 1.
                    int columnCount = 0;
                    if (outputSetting.mShowCodeAndName)
                    {
                        columnCount = (this.mCodeList.Count > 10) ? 10 : this.mCodeList.Count;
                    }
                    // codeColumn is where the first code goes; it becomes 1 when column 0 is taken
                    // by the indicator headers.
                    int codeColumn = 0;
                    if ((outputSetting.mShowIndicatorName || outputSetting.mShowParams) || outputSetting.mShowUnit)
                    {
                        columnCount++;
                        codeColumn = 1;
                    }
                    this.dataGridView.ColumnCount = columnCount;
                    // With no columns there is nothing to show the codes in.
                    if (outputSetting.mShowCodeAndName && columnCount > 0)
                    {
                        int shownCodes = 0;
                        // Code and name rows are added before any header rows so that they sit on
                        // top. For non-dual types code2Row and name2Row point at the name row and are
                        // never written.
                        int codeRow = this.dataGridView.Rows.Add();
                        int nameRow = this.dataGridView.Rows.Add();
                        int code2Row = nameRow;
                        int name2Row = nameRow;
                        if (this.mReportType == ReportConfigType.IndexIndustry_Point_Data)
                        {
                            code2Row = this.dataGridView.Rows.Add();
                            name2Row = this.dataGridView.Rows.Add();
                        }
                        foreach (SelectionData data in this.mCodeList)
                        {
                            if (this.mReportType == ReportConfigType.IndexIndustry_Point_Data)
                            {
                                shownCodes++;
                                if (shownCodes > 10)
                                {
                                    break;
                                }
                                this.dataGridView.Rows[codeRow].Cells[codeColumn].Value = data.Code;
                                this.dataGridView.Rows[nameRow].Cells[codeColumn].Value = data.Name;
                                this.dataGridView.Rows[code2Row].Cells[codeColumn].Value = data.Code2;
                                this.dataGridView.Rows[name2Row].Cells[codeColumn].Value = data.Name2;
                                codeColumn++;
                            }
                            else
                            {
                                shownCodes++;
                                if (shownCodes > 10)
                                {
                                    break;
                                }
                                this.dataGridView.Rows[codeRow].Cells[codeColumn].Value = data.Code;
                                this.dataGridView.Rows[nameRow].Cells[codeColumn].Value = data.Name;
                                codeColumn++;
                            }
                        }
                    }
                    // Header rows are appended below the code/name rows, one per shown indicator.
                    // An id missing from IndexInfoDic adds no row but still uses up one of the 10
                    // places.
                    if ((outputSetting.mShowIndicatorName || outputSetting.mShowParams) || outputSetting.mShowUnit)
                    {
                        position = 0;
                        foreach (IndexParam param in this.mIndicatorParams)
                        {
                            if (param.mId != string.Empty)
                            {
                                position++;
                                if (position > 10)
                                {
                                    return;
                                }
                                IndexInfo info;
                                PriroTra.protoSrc.ConfigData.IndexInfoDic.TryGetValue(long.Parse(param.mId), out info);
                                if (info != null)
                                {
                                    string header = "";
                                    if (outputSetting.mShowIndicatorName)
                                    {
                                        header = header + info.Name;
                                    }
                                    if (outputSetting.mShowUnit)
                                    {
                                        header = (header + (!(header == string.Empty) ? "\r\n" : "")) + "[单位]" + info.Unit;
                                    }
                                    if (outputSetting.mShowParams)
                                    {
                                        object mParam = param.mParam;
                                        if (mParam != null)
                                        {
                                            Array array = (Array) mParam;
                                            int paramCount = array.GetUpperBound(0) + 1;
                                            if (array.GetUpperBound(1) + 1 == 2)
                                            {
                                                for (int j = 0; j < paramCount; j++)
                                                {
                                                    string paramId = array.GetValue(j, 0).ToString();
                                                    ParamsInfo paramInfo = null;
                                                    PriroTra.protoSrc.ConfigData.ParamsInfoDic.TryGetValue((paramId != string.Empty) ? int.Parse(paramId) : -1, out paramInfo);
                                                    if (paramInfo != null)
                                                    {
                                                        header = (header + (!(header == string.Empty) ? "\r\n" : "")) + string.Format("[{0}]{1}", paramInfo.Name, array.GetValue(j, 1));
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    // count is reused as the new row's index, since its earlier
                                    // meaning as a column count is no longer needed.
                                    count = this.dataGridView.Rows.Add();
                                    this.dataGridView.Rows[count].Cells[0].Value = header;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The time-series preview shows code/name and header labels for at most 10 code-indicator
        /// pairs and at most 10 dates, with the labels placed as GetFillData places them and no
        /// formulas.
        /// </summary>
        private void PreviewTimeSeries()
        {
            // Without the time-series form, the code list or the settings, the grid keeps no rows.
            if (((this.mTimeSeriesOutput != null) && (this.mCodeList != null)) && (this.mTimeSeriesSettings != null))
            {
                OutputSettings outputSetting = this.mTimeSeriesOutput.GetOutputSettings();
                // Horizontal preview: one column per pair plus an optional date column 0, label
                // rows on top and, with dates on, up to 10 date rows below them.
                if (outputSetting.mOrientatio == Orientatio.Horizontally)
                {
                    int pairCount;
                    int index;
                    int thirdRow;
                    int fourthRow;
                    int fifthRow;
                    int columnIndex;
                    int shownIndicatorPairs;
                    int shownCodePairs;
                    int dateRow;
                    // count is the smaller of the pair count and 10 when any label is shown, plus
                    // 1 for the date column. Example: 3 codes x 5 indicators = 15 pairs, capped to
                    // 10, plus the date column gives 11 columns. With no label shown, only the
                    // date column is made.
                    int count = 0;
                    if (((outputSetting.mShowCodeAndName || outputSetting.mShowIndicatorName) || outputSetting.mShowParams) || outputSetting.mShowUnit)
                    {
                        pairCount = this.mCodeList.Count * this.mIndicatorParams.Count;
                        count = (pairCount > 10) ? 10 : pairCount;
                    }
                    if (outputSetting.mShowDate)
                    {
                        count++;
                    }
                    if (count <= 0)
                    {
                        return;
                    }
                    this.dataGridView.ColumnCount = count;
                    // -1 marks a row that has not been added yet. Rows are created in the order
                    // they are first needed, so their grid order follows the grouping, and a row
                    // that is never used is never added.
                    int firstRow = -1;
                    int secondRow = -1;
                    thirdRow = -1;
                    fourthRow = -1;
                    fifthRow = -1;
                    // Pair columns start after the date column when dates are shown.
                    columnIndex = outputSetting.mShowDate ? 1 : 0;
                    if (outputSetting.mGroupingMethod == GroupingMethod.GroupIndicators)
                    {
                        shownIndicatorPairs = 0;
                        foreach (SelectionData data in this.mCodeList)
                        {
                            foreach (IndexParam param in this.mIndicatorParams)
                            {
                                if (param.mId != string.Empty)
                                {
                                    shownIndicatorPairs++;
                                    // break leaves only the inner loop. The outer loop keeps
                                    // going, but the counter stays above 10, so each later code
                                    // breaks out at its first non-empty indicator and writes
                                    // nothing.
                                    if (shownIndicatorPairs > 10)
                                    {
                                        break;
                                    }
                                    if (outputSetting.mShowCodeAndName)
                                    {
                                        if (this.mReportType == ReportConfigType.IndexIndustry_Time_Data)
                                        {
                                            // GroupIndicators adds the code/name rows before the
                                            // header row (fifthRow), matching the row order
                                            // GetFillData writes.
                                            if (firstRow == -1)
                                            {
                                                firstRow = this.dataGridView.Rows.Add();
                                            }
                                            if (secondRow == -1)
                                            {
                                                secondRow = this.dataGridView.Rows.Add();
                                            }
                                            if (thirdRow == -1)
                                            {
                                                thirdRow = this.dataGridView.Rows.Add();
                                            }
                                            if (fourthRow == -1)
                                            {
                                                fourthRow = this.dataGridView.Rows.Add();
                                            }
                                            this.dataGridView.Rows[firstRow].Cells[columnIndex].Value = data.Code;
                                            this.dataGridView.Rows[secondRow].Cells[columnIndex].Value = data.Name;
                                            this.dataGridView.Rows[thirdRow].Cells[columnIndex].Value = data.Code2;
                                            this.dataGridView.Rows[fourthRow].Cells[columnIndex].Value = data.Name2;
                                        }
                                        else
                                        {
                                            if (firstRow == -1)
                                            {
                                                firstRow = this.dataGridView.Rows.Add();
                                            }
                                            if (secondRow == -1)
                                            {
                                                secondRow = this.dataGridView.Rows.Add();
                                            }
                                            this.dataGridView.Rows[firstRow].Cells[columnIndex].Value = data.Code;
                                            this.dataGridView.Rows[secondRow].Cells[columnIndex].Value = data.Name;
                                        }
                                    }
                                    // The header text is built inline in the same form as
                                    // GetIndicatorFillData's time-series branch: name, unit line,
                                    // settings lines, then the indicator's own known mParam
                                    // entries.
                                    if ((outputSetting.mShowIndicatorName || outputSetting.mShowParams) || outputSetting.mShowUnit)
                                    {
                                        IndexInfo info;
                                        PriroTra.protoSrc.ConfigData.IndexInfoDic.TryGetValue(long.Parse(param.mId), out info);
                                        if (info != null)
                                        {
                                            string header = "";
                                            if (outputSetting.mShowIndicatorName)
                                            {
                                                header = header + info.Name;
                                            }
                                            if (outputSetting.mShowUnit)
                                            {
                                                header = (header + (!(header == string.Empty) ? "\r\n" : "")) + "[单位]" + info.Unit;
                                            }
                                            if (outputSetting.mShowParams)
                                            {
                                                header = (header + (!(header == string.Empty) ? "\r\n" : "")) + string.Format("[{0}]{1}", "日期类型", this.mTimeSeriesSettings.mDateType);
                                                if (this.mTimeSeriesSettings.mDateType == 1)
                                                {
                                                    header = header + string.Format("\r\n[{0}]{1}", "交易所", this.mTimeSeriesSettings.mExchangeId);
                                                }
                                                header = header + string.Format("\r\n[{0}]{1}", "起始日期", this.mTimeSeriesSettings.mBeginDate);
                                                header = header + string.Format("\r\n[{0}]{1}", "截止日期", this.mTimeSeriesSettings.mEndDate);
                                                header = header + string.Format("\r\n[{0}]{1}", "填充方式", this.mTimeSeriesSettings.mFillType);
                                                header = header + string.Format("\r\n[{0}]{1}", "日期间隔", this.mTimeSeriesSettings.mDateInterval);
                                                if (this.mIndicatorParams != null)
                                                {
                                                    object mParam = param.mParam;
                                                    if (mParam != null)
                                                    {
                                                        Array array = (Array) mParam;
                                                        int paramCount = array.GetUpperBound(0) + 1;
                                                        if (array.GetUpperBound(1) + 1 == 2)
                                                        {
                                                            for (int j = 0; j < paramCount; j++)
                                                            {
                                                                string paramId = array.GetValue(j, 0).ToString();
                                                                ParamsInfo paramInfo = null;
                                                                PriroTra.protoSrc.ConfigData.ParamsInfoDic.TryGetValue((paramId != string.Empty) ? int.Parse(paramId) : -1, out paramInfo);
                                                                if (paramInfo != null)
                                                                {
                                                                    header = (header + (!(header == string.Empty) ? "\r\n" : "")) + string.Format("[{0}]{1}", paramInfo.Name, array.GetValue(j, 1));
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                            // The header row is added after the code/name rows
                                            // here, so with code/name on it ends up below them.
                                            if (fifthRow == -1)
                                            {
                                                fifthRow = this.dataGridView.Rows.Add();
                                            }
                                            this.dataGridView.Rows[fifthRow].Cells[columnIndex].Value = header;
                                        }
                                    }
                                    // columnIndex advances for every non-empty id, even when its
                                    // header lookup fails, so each pair keeps its own column.
                                    columnIndex++;
                                }
                            }
                        }
                    }
                    else if (outputSetting.mGroupingMethod == GroupingMethod.GroupCodes)
                    {
                        // Indicators are outer and codes inner here, so each indicator's header
                        // repeats over its codes. When the first indicator is known, the header
                        // row is added before any code/name row.
                        shownCodePairs = 0;
                        foreach (IndexParam param in this.mIndicatorParams)
                        {
                            if (param.mId != string.Empty)
                            {
                                foreach (SelectionData data in this.mCodeList)
                                {
                                    shownCodePairs++;
                                    // As in the GroupIndicators branch, break exits only the code
                                    // loop, and each later indicator stops at its first code.
                                    if (shownCodePairs > 10)
                                    {
                                        break;
                                    }
                                    if ((outputSetting.mShowIndicatorName || outputSetting.mShowParams) || outputSetting.mShowUnit)
                                    {
                                        IndexInfo info;
                                        PriroTra.protoSrc.ConfigData.IndexInfoDic.TryGetValue(long.Parse(param.mId), out info);
                                        if (info != null)
                                        {
                                            string header = "";
                                            if (outputSetting.mShowIndicatorName)
                                            {
                                                header = header + info.Name;
                                            }
                                            if (outputSetting.mShowUnit)
                                            {
                                                header = (header + (!(header == string.Empty) ? "\r\n" : "")) + "[单位]" + info.Unit;
                                            }
                                            if (outputSetting.mShowParams)
                                            {
                                                header = (header + (!(header == string.Empty) ? "\r\n" : "")) + string.Format("[{0}]{1}", "日期类型", this.mTimeSeriesSettings.mDateType);
                                                if (this.mTimeSeriesSettings.mDateType == 1)
                                                {
                                                    header = header + string.Format("\r\n[{0}]{1}", "交易所", this.mTimeSeriesSettings.mExchangeId);
                                                }
                                                header = header + string.Format("\r\n[{0}]{1}", "起始日期", this.mTimeSeriesSettings.mBeginDate);
                                                header = header + string.Format("\r\n[{0}]{1}", "截止日期", this.mTimeSeriesSettings.mEndDate);
                                                header = header + string.Format("\r\n[{0}]{1}", "填充方式", this.mTimeSeriesSettings.mFillType);
                                                header = header + string.Format("\r\n[{0}]{1}", "日期间隔", this.mTimeSeriesSettings.mDateInterval);
                                                if (this.mIndicatorParams != null)
                                                {
                                                    object mParam = param.mParam;
                                                    if (mParam != null)
                                                    {
                                                        Array array = (Array) mParam;
                                                        int paramCount = array.GetUpperBound(0) + 1;
                                                        if (array.GetUpperBound(1) + 1 == 2)
                                                        {
                                                            for (int j = 0; j < paramCount; j++)
                                                            {
                                                                string paramId = array.GetValue(j, 0).ToString();
                                                                ParamsInfo paramInfo = null;
                                                                PriroTra.protoSrc.ConfigData.ParamsInfoDic.TryGetValue((paramId != string.Empty) ? int.Parse(paramId) : -1, out paramInfo);
                                                                if (paramInfo != null)
                                                                {
                                                                    header = (header + (!(header == string.Empty) ? "\r\n" : "")) + string.Format("[{0}]{1}", paramInfo.Name, array.GetValue(j, 1));
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                            // GroupCodes adds the header row first as firstRow and the
                                            // code/name rows after it, again matching GetFillData.
                                            // The same index variables therefore mean different
                                            // rows in the two groupings.
                                            if (firstRow == -1)
                                            {
                                                firstRow = this.dataGridView.Rows.Add();
                                            }
                                            this.dataGridView.Rows[firstRow].Cells[columnIndex].Value = header;
                                        }
                                    }
                                    if (outputSetting.mShowCodeAndName)
                                    {
                                        if (this.mReportType == ReportConfigType.IndexIndustry_Time_Data)
                                        {
                                            if (secondRow == -1)
                                            {
                                                secondRow = this.dataGridView.Rows.Add();
                                            }
                                            if (thirdRow == -1)
                                            {
                                                thirdRow = this.dataGridView.Rows.Add();
                                            }
                                            if (fourthRow == -1)
                                            {
                                                fourthRow = this.dataGridView.Rows.Add();
                                            }
                                            if (fifthRow == -1)
                                            {
                                                fifthRow = this.dataGridView.Rows.Add();
                                            }
                                            this.dataGridView.Rows[secondRow].Cells[columnIndex].Value = data.Code;
                                            this.dataGridView.Rows[thirdRow].Cells[columnIndex].Value = data.Name;
                                            this.dataGridView.Rows[fourthRow].Cells[columnIndex].Value = data.Code2;
                                            this.dataGridView.Rows[fifthRow].Cells[columnIndex].Value = data.Name2;
                                        }
                                        else
                                        {
                                            if (secondRow == -1)
                                            {
                                                secondRow = this.dataGridView.Rows.Add();
                                            }
                                            if (thirdRow == -1)
                                            {
                                                thirdRow = this.dataGridView.Rows.Add();
                                            }
                                            this.dataGridView.Rows[secondRow].Cells[columnIndex].Value = data.Code;
                                            this.dataGridView.Rows[thirdRow].Cells[columnIndex].Value = data.Name;
                                        }
                                    }
                                    columnIndex++;
                                }
                            }
                        }
                    }
                    // Date rows come after all label rows, one date per row in column 0.
                    if (!outputSetting.mShowDate)
                    {
                        return;
                    }
                    // ParseExact with yyyy-MM-dd throws FormatException for any other form. The
                    // preview steps one calendar day at a time whatever mDateType or mDateInterval
                    // hold.
                    DateTime beginDate = DateTime.ParseExact(this.mTimeSeriesSettings.mBeginDate, "yyyy-MM-dd", CultureInfo.CurrentCulture);
                    DateTime endDate = DateTime.ParseExact(this.mTimeSeriesSettings.mEndDate, "yyyy-MM-dd", CultureInfo.CurrentCulture);
                    index = 0;
                    // mDateSort 1 lists dates from the begin date forward, 2 lists them from the
                    // end date backward, and any other value adds no date rows. Example: a 15-day
                    // range with sort 2 shows the end date and the 9 days before it.
                    if (outputSetting.mDateSort != 1)
                    {
                        if (outputSetting.mDateSort != 2)
                        {
                            return;
                        }
                        for (DateTime date = endDate; (date >= beginDate) && (index < 10); date = date.AddDays(-1.0))
                        {
                            dateRow = this.dataGridView.Rows.Add();
                            this.dataGridView.Rows[dateRow].Cells[0].Value = date.ToString("yyyy-MM-dd");
                            index++;
                        }
                        return;
                    }
                    // A begin date after the end date adds no rows.
                    for (DateTime date = beginDate; (date <= endDate) && (index < 10); date = date.AddDays(1.0))
                    {
                        dateRow = this.dataGridView.Rows.Add();
                        this.dataGridView.Rows[dateRow].Cells[0].Value = date.ToString("yyyy-MM-dd");
                        index++;
                    }
                    return;
                }
                if (outputSetting.mOrientatio != Orientatio.Vertically)
                {
                    return;
                }
                // labelColumns counts the header column and the code/name columns; the grouping
                // below decides which of the two comes first.
                int labelColumns = 0;
                if ((outputSetting.mShowIndicatorName || outputSetting.mShowParams) || outputSetting.mShowUnit)
                {
                    labelColumns++;
                }
                if (outputSetting.mShowCodeAndName)
                {
                    if (this.mReportType == ReportConfigType.IndexIndustry_Time_Data)
                    {
                        labelColumns += 4;
                    }
                    else
                    {
                        labelColumns += 2;
                    }
                }
                // At least one column is kept, so the date row has a cell to start in when no
                // label is shown.
                this.dataGridView.ColumnCount = (labelColumns == 0) ? 1 : labelColumns;
                if (outputSetting.mShowDate)
                {
                    DateTime beginDate = DateTime.ParseExact(this.mTimeSeriesSettings.mBeginDate, "yyyy-MM-dd", CultureInfo.CurrentCulture);
                    DateTime endDate = DateTime.ParseExact(this.mTimeSeriesSettings.mEndDate, "yyyy-MM-dd", CultureInfo.CurrentCulture);
                    int index = 0;
                    // Dates start right after the label columns. Example: a header plus non-dual
                    // code/name give labelColumns 3, and a 4-day range grows ColumnCount to 7 with
                    // dates in columns 3 to 6.
                    int columnIndex = labelColumns;
                    int dateRow = this.dataGridView.Rows.Add();
                    if (outputSetting.mDateSort == 1)
                    {
                        for (DateTime date = beginDate; (date <= endDate) && (index < 10); index++)
                        {
                            // ColumnCount grows one step per date, so the grid is exactly as wide
                            // as the dates shown, at most labelColumns + 10.
                            this.dataGridView.ColumnCount = columnIndex + 1;
                            this.dataGridView.Rows[dateRow].Cells[columnIndex].Value = date.ToString("yyyy-MM-dd");
                            date = date.AddDays(1.0);
                            columnIndex++;
                        }
                    }
                    else if (outputSetting.mDateSort == 2)
                    {
                        for (DateTime date = endDate; (date >= beginDate) && (index < 10); index++)
                        {
                            this.dataGridView.ColumnCount = columnIndex + 1;
                            this.dataGridView.Rows[dateRow].Cells[columnIndex].Value = date.ToString("yyyy-MM-dd");
                            date = date.AddDays(-1.0);
                            columnIndex++;
                        }
                    }
                }
                // Each pair adds its own row below the date row. With GroupIndicators the
                // code/name cells take the first columns and the header follows at headerColumn.
                if (outputSetting.mGroupingMethod == GroupingMethod.GroupIndicators)
                {
                    int shownPairs = 0;
                    foreach (SelectionData data in this.mCodeList)
                    {
                        foreach (IndexParam param in this.mIndicatorParams)
                        {
                            if (param.mId != string.Empty)
                            {
                                shownPairs++;
                                if (shownPairs > 10)
                                {
                                    break;
                                }
                                // The row is added before the header lookup, so a pair whose
                                // indicator is missing from IndexInfoDic still gets a row holding
                                // only its code/name cells.
                                int row = this.dataGridView.Rows.Add();
                                // headerColumn is 0 without code/name, otherwise 2, or 4 for
                                // IndexIndustry_Time_Data.
                                int headerColumn = 0;
                                if (outputSetting.mShowCodeAndName)
                                {
                                    if (this.mReportType == ReportConfigType.IndexIndustry_Time_Data)
                                    {
                                        this.dataGridView.Rows[row].Cells[0].Value = data.Code;
                                        this.dataGridView.Rows[row].Cells[1].Value = data.Name;
                                        this.dataGridView.Rows[row].Cells[2].Value = data.Code2;
                                        this.dataGridView.Rows[row].Cells[3].Value = data.Name2;
                                        headerColumn = 4;
                                    }
                                    else
                                    {
                                        this.dataGridView.Rows[row].Cells[0].Value = data.Code;
                                        this.dataGridView.Rows[row].Cells[1].Value = data.Name;
                                        headerColumn = 2;
                                    }
                                }
                                if ((outputSetting.mShowIndicatorName || outputSetting.mShowParams) || outputSetting.mShowUnit)
                                {
                                    IndexInfo info;
                                    PriroTra.protoSrc.ConfigData.IndexInfoDic.TryGetValue(long.Parse(param.mId), out info);
                                    if (info != null)
                                    {
                                        string header = "";
                                        if (outputSetting.mShowIndicatorName)
                                        {
                                            header = header + info.Name;
                                        }
                                        if (outputSetting.mShowUnit)
                                        {
                                            header = (header + (!(header == string.Empty) ? "\r\n" : "")) + "[单位]" + info.Unit;
                                        }
                                        if (outputSetting.mShowParams)
                                        {
                                            header = (header + (!(header == string.Empty) ? "\r\n" : "")) + string.Format("[{0}]{1}", "日期类型", this.mTimeSeriesSettings.mDateType);
                                            if (this.mTimeSeriesSettings.mDateType == 1)
                                            {
                                                header = header + string.Format("\r\n[{0}]{1}", "交易所", this.mTimeSeriesSettings.mExchangeId);
                                            }
                                            header = header + string.Format("\r\n[{0}]{1}", "起始日期", this.mTimeSeriesSettings.mBeginDate);
                                            header = header + string.Format("\r\n[{0}]{1}", "截止日期", this.mTimeSeriesSettings.mEndDate);
                                            header = header + string.Format("\r\n[{0}]{1}", "填充方式", this.mTimeSeriesSettings.mFillType);
                                            header = header + string.Format("\r\n[{0}]{1}", "日期间隔", this.mTimeSeriesSettings.mDateInterval);
                                            if (this.mIndicatorParams != null)
                                            {
                                                object mParam = param.mParam;
                                                if (mParam != null)
                                                {
                                                    Array array = (Array) mParam;
                                                    int paramCount = array.GetUpperBound(0) + 1;
                                                    if (array.GetUpperBound(1) + 1 == 2)
                                                    {
                                                        for (int j = 0; j < paramCount; j++)
                                                        {
                                                            string paramId = array.GetValue(j, 0).ToString();
                                                            ParamsInfo paramInfo = null;
                                                            PriroTra.protoSrc.ConfigData.ParamsInfoDic.TryGetValue((paramId != string.Empty) ? int.Parse(paramId) : -1, out paramInfo);
                                                            if (paramInfo != null)
                                                            {
                                                                header = (header + (!(header == string.Empty) ? "\r\n" : "")) + string.Format("[{0}]{1}", paramInfo.Name, array.GetValue(j, 1));
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        this.dataGridView.Rows[row].Cells[headerColumn].Value = header;
                                    }
                                }
                            }
                        }
                    }
                }
                else if (outputSetting.mGroupingMethod == GroupingMethod.GroupCodes)
                {
                    // GroupCodes puts the header first, in column 0, and the code/name cells after
                    // it.
                    int shownPairs = 0;
                    foreach (IndexParam param in this.mIndicatorParams)
                    {
                        if (param.mId != string.Empty)
                        {
                            foreach (SelectionData data in this.mCodeList)
                            {
                                shownPairs++;
                                if (shownPairs > 10)
                                {
                                    break;
                                }
                                int row = this.dataGridView.Rows.Add();
                                // codeColumn moves to 1 only after a header has been written into
                                // column 0 of this row.
                                int codeColumn = 0;
                                if ((outputSetting.mShowIndicatorName || outputSetting.mShowParams) || outputSetting.mShowUnit)
                                {
                                    IndexInfo info;
                                    PriroTra.protoSrc.ConfigData.IndexInfoDic.TryGetValue(long.Parse(param.mId), out info);
                                    if (info != null)
                                    {
                                        string header = "";
                                        if (outputSetting.mShowIndicatorName)
                                        {
                                            header = header + info.Name;
                                        }
                                        if (outputSetting.mShowUnit)
                                        {
                                            header = (header + (!(header == string.Empty) ? "\r\n" : "")) + "[单位]" + info.Unit;
                                        }
                                        if (outputSetting.mShowParams)
                                        {
                                            header = (header + (!(header == string.Empty) ? "\r\n" : "")) + string.Format("[{0}]{1}", "日期类型", this.mTimeSeriesSettings.mDateType);
                                            if (this.mTimeSeriesSettings.mDateType == 1)
                                            {
                                                header = header + string.Format("\r\n[{0}]{1}", "交易所", this.mTimeSeriesSettings.mExchangeId);
                                            }
                                            header = header + string.Format("\r\n[{0}]{1}", "起始日期", this.mTimeSeriesSettings.mBeginDate);
                                            header = header + string.Format("\r\n[{0}]{1}", "截止日期", this.mTimeSeriesSettings.mEndDate);
                                            header = header + string.Format("\r\n[{0}]{1}", "填充方式", this.mTimeSeriesSettings.mFillType);
                                            header = header + string.Format("\r\n[{0}]{1}", "日期间隔", this.mTimeSeriesSettings.mDateInterval);
                                            if (this.mIndicatorParams != null)
                                            {
                                                object mParam = param.mParam;
                                                if (mParam != null)
                                                {
                                                    Array array = (Array) mParam;
                                                    int paramCount = array.GetUpperBound(0) + 1;
                                                    if (array.GetUpperBound(1) + 1 == 2)
                                                    {
                                                        for (int j = 0; j < paramCount; j++)
                                                        {
                                                            string paramId = array.GetValue(j, 0).ToString();
                                                            ParamsInfo paramInfo = null;
                                                            PriroTra.protoSrc.ConfigData.ParamsInfoDic.TryGetValue((paramId != string.Empty) ? int.Parse(paramId) : -1, out paramInfo);
                                                            if (paramInfo != null)
                                                            {
                                                                header = (header + (!(header == string.Empty) ? "\r\n" : "")) + string.Format("[{0}]{1}", paramInfo.Name, array.GetValue(j, 1));
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        this.dataGridView.Rows[row].Cells[0].Value = header;
                                        codeColumn = 1;
                                    }
                                }
                                if (outputSetting.mShowCodeAndName)
                                {
                                    if (this.mReportType == ReportConfigType.IndexIndustry_Time_Data)
                                    {
                                        this.dataGridView.Rows[row].Cells[codeColumn].Value = data.Code;
                                        this.dataGridView.Rows[row].Cells[codeColumn + 1].Value = data.Name;
                                        this.dataGridView.Rows[row].Cells[codeColumn + 2].Value = data.Code2;
                                        this.dataGridView.Rows[row].Cells[codeColumn + 3].Value = data.Name2;
                                    }
                                    else
                                    {
                                        this.dataGridView.Rows[row].Cells[codeColumn].Value = data.Code;
                                        this.dataGridView.Rows[row].Cells[codeColumn + 1].Value = data.Name;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
