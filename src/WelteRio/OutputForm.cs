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
    /// Previews and builds the output layout for a report. Section reports place one formula per
    /// security and indicator. Time-series reports place one formula per security and indicator
    /// pair across a date range. The preview grid shows at most 10 securities, indicators or pairs.
    /// GetFillData builds the full object array that is written into the sheet.
    /// </summary>
    public class OutputForm : UserControl
    {
        private IContainer components;
        private Label label1;
        private ReportConfigType mReportType;
        private Panel panel;
        private SectionOutputForm mSectionOutput;
        private TimeSeriesOutputForm mTimeSeriesOutput;
        private DataGridView dataGridView;
        /// <summary>
        /// Both lists are assigned only by SetPreviewParams, so they stay null until its first
        /// call.
        /// </summary>
        public List<SelectionData> mCodeList;
        public List<IndexParam> mIndicatorParams;
        /// <summary>
        /// Only the three-argument SetPreviewParams assigns this. Time-series paths therefore
        /// depend on that overload having been called. The two-argument form leaves any earlier
        /// settings in place.
        /// </summary>
        private TimeSeriesSettings mTimeSeriseSettings;

        public OutputForm()
        {
            this.InitializeComponent();
        }

        public void SetReportType(ReportConfigType reportType)
        {
            this.mReportType = reportType;
            // InitOutputOption has to run before any Preview, because Preview reads its settings
            // from whichever child form this method shows.
            this.InitOutputOption();
        }

        /// <summary>
        /// Returns the report type last passed to SetReportType.
        /// </summary>
        public ReportConfigType SetConfigType()
        {
            return this.mReportType;
        }

        /// <summary>
        /// Used for section reports. It keeps whatever time-series settings were stored before.
        /// </summary>
        public void SetPreviewParams(List<SelectionData> codeList, List<IndexParam> indicatorParams)
        {
            this.mCodeList = codeList;
            this.mIndicatorParams = indicatorParams;
            // Refreshes at once so the grid always matches the stored lists.
            this.Preview();
        }

        /// <summary>
        /// The settings are stored before Preview runs because the time-series preview reads the
        /// date range from them.
        /// </summary>
        public void SetPreviewParams(List<SelectionData> codeList, List<IndexParam> indicatorParams, TimeSeriesSettings settings)
        {
            this.mCodeList = codeList;
            this.mTimeSeriseSettings = settings;
            this.mIndicatorParams = indicatorParams;
            this.Preview();
        }

        /// <summary>
        /// Shows the time-series child form for the four time-series types and the section child
        /// form for every other type. Each child form is created once and reused until it is
        /// disposed. ParamChange is attached only when the form is created, so one change never
        /// triggers Preview twice.
        /// </summary>
        private void InitOutputOption()
        {
            switch (this.mReportType)
            {
                case ReportConfigType.TimeSeriesIndex:
                case ReportConfigType.TimeSeriesIndex2:
                case ReportConfigType.TimeSeriesEX:
                case ReportConfigType.TimeSeriesEX2:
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
                    // Controls.Clear takes the other child form off the panel without disposing
                    // it. That is why the hidden instance can be shown again later.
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
                    this.panel.Controls.Clear();
                    this.panel.Controls.Add(this.mSectionOutput);
                    break;
            }
        }

        /// <summary>
        /// Only time-series reports are checked, using the code count, the indicator count and the
        /// date range. Every other type returns an empty string with no check. A time-series check
        /// needs mCodeList, mIndicatorParams and mTimeSeriseSettings to be set.
        /// </summary>
        public string CheckRange()
        {
            if (GGGlobal.IsTimeSeriesReportType(this.mReportType))
            {
                return Common.CheckOutOfPermissionRange(this.mCodeList.Count, this.mIndicatorParams.Count, this.mTimeSeriseSettings.mBeginDate, this.mTimeSeriseSettings.mEndDate);
            }
            return "";
        }

        /// <summary>
        /// Builds the 2-D object array written into the sheet: header texts, quoted codes with
        /// names, and one formula string per data cell. Returns null in these cases: a needed child
        /// form or list is null, the orientation is neither of the two handled, or a dimension
        /// works out to zero.
        /// </summary>
        public Array GetFillData()
        {
            Array sourceArray = null;
            if (GGGlobal.IsSectionReportType(this.mReportType))
            {
                if (((this.mSectionOutput != null) && (this.mCodeList != null)) && (this.mIndicatorParams != null))
                {
                    int count;
                    int length;
                    OutputSettings outputSetting = this.mSectionOutput.GetOutputSettings();
                    // Section, horizontal layout. There is one row per security below an optional
                    // header row, and one column per indicator to the right of the code/name
                    // columns. Example: 3 codes, 2 indicators, header and code/name shown,
                    // non-dual type. That gives a 4 by 4 array: headers in row 0, columns 2 and 3;
                    // codes and names in rows 1 to 3, columns 0 and 1; formulas in rows 1 to 3,
                    // columns 2 and 3.
                    if (outputSetting.mOrientatio == Orientatio.Horizontally)
                    {
                        // An empty code list still counts as one row, so the array is still
                        // created and can hold the header row.
                        count = (this.mCodeList.Count == 0) ? 1 : this.mCodeList.Count;
                        if ((outputSetting.mShowIndicatorName || outputSetting.mShowParams) || outputSetting.mShowUnit)
                        {
                            count++;
                        }
                        length = this.mIndicatorParams.Count;
                        if (outputSetting.mShowCodeAndName)
                        {
                            // This report type also carries Code2 and Name2, so it needs four
                            // leading columns instead of two.
                            if (this.mReportType == ReportConfigType.IndexSingleStockAndSingleBlock)
                            {
                                length += 4;
                            }
                            else
                            {
                                length += 2;
                            }
                        }
                        if ((count > 0) && (length > 0))
                        {
                            sourceArray = Array.CreateInstance(typeof(object), new int[] { count, length });
                            if ((outputSetting.mShowIndicatorName || outputSetting.mShowParams) || outputSetting.mShowUnit)
                            {
                                // Indicator headers start right after the code/name columns, at
                                // the width minus the indicator count.
                                int num4 = length - this.mIndicatorParams.Count;
                                foreach (IndexParam param in this.mIndicatorParams)
                                {
                                    string indicatorFillData = this.GetIndicatorFillData(param, outputSetting);
                                    sourceArray.SetValue(indicatorFillData, 0, num4);
                                    num4++;
                                }
                            }
                            if (outputSetting.mShowCodeAndName)
                            {
                                // Securities start below the header row when there is one. Row
                                // count minus code count is 1 with a header and 0 without.
                                int index = count - this.mCodeList.Count;
                                foreach (SelectionData data2 in this.mCodeList)
                                {
                                    if (this.mReportType == ReportConfigType.IndexSingleStockAndSingleBlock)
                                    {
                                        // In the sheet a leading apostrophe keeps the code as
                                        // text. A code made only of digits then keeps its leading
                                        // zeros instead of becoming a number.
                                        sourceArray.SetValue("'" + data2.Code, index, 0);
                                        sourceArray.SetValue(data2.Name, index, 1);
                                        sourceArray.SetValue("'" + data2.Code2, index, 2);
                                        sourceArray.SetValue(data2.Name2, index, 3);
                                    }
                                    else
                                    {
                                        sourceArray.SetValue("'" + data2.Code, index, 0);
                                        sourceArray.SetValue(data2.Name, index, 1);
                                    }
                                    index++;
                                }
                            }
                            // Every security and indicator cell gets a formula. For an indicator
                            // id not in IndexInfoDic, GetFunctionParams returns just "=".
                            int num6 = count - this.mCodeList.Count;
                            foreach (SelectionData data3 in this.mCodeList)
                            {
                                int num7 = length - this.mIndicatorParams.Count;
                                foreach (IndexParam param2 in this.mIndicatorParams)
                                {
                                    string functionParams = this.GetFunctionParams(param2, data3, outputSetting, true);
                                    sourceArray.SetValue(functionParams, num6, num7);
                                    num7++;
                                }
                                num6++;
                            }
                        }
                        return sourceArray;
                    }
                    // Any orientation other than the two handled returns null.
                    if (outputSetting.mOrientatio != Orientatio.Vertically)
                    {
                        return sourceArray;
                    }
                    // Section, vertical layout, the transpose of the horizontal one. The array is
                    // [indicators plus code/name rows, securities plus an optional header column].
                    // An empty indicator list still counts as one row. With no header and no
                    // securities the width is zero and null is returned.
                    length = (this.mIndicatorParams.Count == 0) ? 1 : this.mIndicatorParams.Count;
                    if (outputSetting.mShowCodeAndName)
                    {
                        if (this.mReportType == ReportConfigType.IndexSingleStockAndSingleBlock)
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
                    if ((length > 0) && (count > 0))
                    {
                        sourceArray = Array.CreateInstance(typeof(object), new int[] { length, count });
                        if (outputSetting.mShowCodeAndName)
                        {
                            // Securities fill columns from 1 when the header column is present,
                            // otherwise from 0. Code and name take the top two or four rows.
                            int num9 = count - this.mCodeList.Count;
                            foreach (SelectionData data4 in this.mCodeList)
                            {
                                if (this.mReportType == ReportConfigType.IndexSingleStockAndSingleBlock)
                                {
                                    sourceArray.SetValue("'" + data4.Code, 0, num9);
                                    sourceArray.SetValue(data4.Name, 1, num9);
                                    sourceArray.SetValue("'" + data4.Code2, 2, num9);
                                    sourceArray.SetValue(data4.Name2, 3, num9);
                                }
                                else
                                {
                                    sourceArray.SetValue("'" + data4.Code, 0, num9);
                                    sourceArray.SetValue(data4.Name, 1, num9);
                                }
                                num9++;
                            }
                        }
                        if ((outputSetting.mShowIndicatorName || outputSetting.mShowParams) || outputSetting.mShowUnit)
                        {
                            // Indicator headers go in column 0, below the code/name rows.
                            int index = length - this.mIndicatorParams.Count;
                            foreach (IndexParam param3 in this.mIndicatorParams)
                            {
                                string indicatorFillData = this.GetIndicatorFillData(param3, outputSetting);
                                sourceArray.SetValue(indicatorFillData, index, 0);
                                index++;
                            }
                        }
                        int num11 = length - this.mIndicatorParams.Count;
                        foreach (IndexParam param4 in this.mIndicatorParams)
                        {
                            IndexInfo info = null;
                            // An empty id, like an indicator not in IndexInfoDic, keeps its row but
                            // its data cells stay null.
                            if (param4.mId != string.Empty)
                                PriroTra.protoSrc.ConfigData.IndexInfoDic.TryGetValue(int.Parse(param4.mId), out info);
                            if (info != null)
                            {
                                int num12 = count - this.mCodeList.Count;
                                foreach (SelectionData data5 in this.mCodeList)
                                {
                                    string functionParams = this.GetFunctionParams(param4, data5, outputSetting, true);
                                    sourceArray.SetValue(functionParams, num11, num12);
                                    num12++;
                                }
                            }
                            num11++;
                        }
                    }
                    return sourceArray;
                }
                return sourceArray;
            }
            // Time-series output needs the time-series child form, the code list and the settings.
            // mIndicatorParams is read without a null check, so it must be set as well.
            if (GGGlobal.IsTimeSeriesReportType(this.mReportType) && ((this.mTimeSeriesOutput != null) && (this.mCodeList != null)) && (this.mTimeSeriseSettings != null))
            {
                int length;
                OutputSettings settings2 = this.mTimeSeriesOutput.GetOutputSettings();
                // Time series, horizontal layout. Each security and indicator pair is a column,
                // with an optional date column 0 on the left. The formula row is always last.
                // Example: 2 codes, 3 indicators, with dates, code/name and header shown, non-dual
                // type. That gives 4 rows by 7 columns, with formulas in row 3, columns 1 to 6.
                if (settings2.mOrientatio == Orientatio.Horizontally)
                {
                    int num13 = 1;
                    if (settings2.mShowCodeAndName)
                    {
                        // TimeSeriesEX2 carries Code2 and Name2, so it takes four code/name rows
                        // instead of two.
                        if (this.mReportType == ReportConfigType.TimeSeriesEX2)
                        {
                            num13 += 4;
                        }
                        else
                        {
                            num13 += 2;
                        }
                    }
                    if ((settings2.mShowIndicatorName || settings2.mShowParams) || settings2.mShowUnit)
                    {
                        num13++;
                    }
                    // The width counts every pair. Pairs with an empty mId are skipped below, so
                    // their trailing columns stay null.
                    length = this.mCodeList.Count * this.mIndicatorParams.Count;
                    if (settings2.mShowDate)
                    {
                        length++;
                    }
                    if ((num13 > 0) && (length > 0))
                    {
                        sourceArray = Array.CreateInstance(typeof(object), new int[] { num13, length });
                        // GroupIndicators loops over securities on the outside and indicators on
                        // the inside, so each security's indicators sit side by side. The
                        // code/name rows come first and the header row follows them.
                        if (settings2.mGroupingMethod == GroupingMethod.GroupIndicators)
                        {
                            int num15 = settings2.mShowDate ? 1 : 0;
                            int num16 = 0;
                            int num17 = num13 - 1;
                            if (settings2.mShowCodeAndName)
                            {
                                if (this.mReportType == ReportConfigType.TimeSeriesEX2)
                                {
                                    num16 = 4;
                                }
                                else
                                {
                                    num16 = 2;
                                }
                            }
                            // Only the first formula written gets bNeedDisplay true. With dates
                            // shown, only that first formula carries 1 for parameter 306, and
                            // every later formula carries 2.
                            bool flag = true;
                            foreach (SelectionData data7 in this.mCodeList)
                            {
                                foreach (IndexParam param5 in this.mIndicatorParams)
                                {
                                    if (param5.mId != string.Empty)
                                    {
                                        if (settings2.mShowCodeAndName)
                                        {
                                            if (this.mReportType == ReportConfigType.TimeSeriesEX2)
                                            {
                                                sourceArray.SetValue("'" + data7.Code, 0, num15);
                                                sourceArray.SetValue(data7.Name, 1, num15);
                                                sourceArray.SetValue("'" + data7.Code2, 2, num15);
                                                sourceArray.SetValue(data7.Name2, 3, num15);
                                            }
                                            else
                                            {
                                                sourceArray.SetValue("'" + data7.Code, 0, num15);
                                                sourceArray.SetValue(data7.Name, 1, num15);
                                            }
                                        }
                                        if ((settings2.mShowIndicatorName || settings2.mShowParams) || settings2.mShowUnit)
                                        {
                                            string indicatorFillData = this.GetIndicatorFillData(param5, settings2);
                                            sourceArray.SetValue(indicatorFillData, num16, num15);
                                        }
                                        string str3 = this.GetFunctionParams(param5, data7, settings2, flag);
                                        sourceArray.SetValue(str3, num17, num15);
                                        flag = false;
                                        num15++;
                                    }
                                }
                            }
                        }
                        else if (settings2.mGroupingMethod == GroupingMethod.GroupCodes)
                        {
                            // GroupCodes loops over indicators on the outside and securities on
                            // the inside, so each indicator's securities sit side by side. Here
                            // the header is row 0 and the code/name rows start after it.
                            int num18 = settings2.mShowDate ? 1 : 0;
                            int num19 = 0;
                            int num20 = num13 - 1;
                            if ((settings2.mShowIndicatorName || settings2.mShowParams) || settings2.mShowUnit)
                            {
                                num19 = 1;
                            }
                            bool flag2 = true;
                            foreach (IndexParam param6 in this.mIndicatorParams)
                            {
                                if (param6.mId != string.Empty)
                                {
                                    foreach (SelectionData data8 in this.mCodeList)
                                    {
                                        if (settings2.mShowCodeAndName)
                                        {
                                            if (this.mReportType == ReportConfigType.TimeSeriesEX2)
                                            {
                                                sourceArray.SetValue("'" + data8.Code, num19, num18);
                                                sourceArray.SetValue(data8.Name, num19 + 1, num18);
                                                sourceArray.SetValue("'" + data8.Code2, num19 + 2, num18);
                                                sourceArray.SetValue(data8.Name2, num19 + 3, num18);
                                            }
                                            else
                                            {
                                                sourceArray.SetValue("'" + data8.Code, num19, num18);
                                                sourceArray.SetValue(data8.Name, num19 + 1, num18);
                                            }
                                        }
                                        if ((settings2.mShowIndicatorName || settings2.mShowParams) || settings2.mShowUnit)
                                        {
                                            string indicatorFillData = this.GetIndicatorFillData(param6, settings2);
                                            sourceArray.SetValue(indicatorFillData, 0, num18);
                                        }
                                        string str5 = this.GetFunctionParams(param6, data8, settings2, flag2);
                                        sourceArray.SetValue(str5, num20, num18);
                                        flag2 = false;
                                        num18++;
                                    }
                                }
                            }
                        }
                    }
                    return sourceArray;
                }
                if (settings2.mOrientatio != Orientatio.Vertically)
                {
                    return sourceArray;
                }
                // Time series, vertical layout, the transpose of the horizontal one. Each pair is
                // a row below an optional date row 0, and the formula column is always last.
                length = 1;
                if (settings2.mShowCodeAndName)
                {
                    if (this.mReportType == ReportConfigType.TimeSeriesEX2)
                    {
                        length += 4;
                    }
                    else
                    {
                        length += 2;
                    }
                }
                if ((settings2.mShowIndicatorName || settings2.mShowParams) || settings2.mShowUnit)
                {
                    length++;
                }
                // One row per pair, plus the date row. Pairs with an empty mId are skipped and
                // leave trailing rows null.
                int num22 = this.mCodeList.Count * this.mIndicatorParams.Count;
                if (settings2.mShowDate)
                {
                    num22++;
                }
                if ((length > 0) && (num22 > 0))
                {
                    sourceArray = Array.CreateInstance(typeof(object), new int[] { num22, length });
                    // Code/name go in columns 0 to 1, or 0 to 3 for TimeSeriesEX2. The header
                    // column comes right after them.
                    if (settings2.mGroupingMethod == GroupingMethod.GroupIndicators)
                    {
                        int num24 = 0;
                        int num25 = length - 1;
                        int num26 = settings2.mShowDate ? 1 : 0;
                        if (settings2.mShowCodeAndName)
                        {
                            if (this.mReportType == ReportConfigType.TimeSeriesEX2)
                            {
                                num24 = 4;
                            }
                            else
                            {
                                num24 = 2;
                            }
                        }
                        bool flag3 = true;
                        foreach (SelectionData data9 in this.mCodeList)
                        {
                            foreach (IndexParam param7 in this.mIndicatorParams)
                            {
                                if (param7.mId != string.Empty)
                                {
                                    if (settings2.mShowCodeAndName)
                                    {
                                        if (this.mReportType == ReportConfigType.TimeSeriesEX2)
                                        {
                                            sourceArray.SetValue("'" + data9.Code, num26, 0);
                                            sourceArray.SetValue(data9.Name, num26, 1);
                                            sourceArray.SetValue("'" + data9.Code2, num26, 2);
                                            sourceArray.SetValue(data9.Name2, num26, 3);
                                        }
                                        else
                                        {
                                            sourceArray.SetValue("'" + data9.Code, num26, 0);
                                            sourceArray.SetValue(data9.Name, num26, 1);
                                        }
                                    }
                                    if ((settings2.mShowIndicatorName || settings2.mShowParams) || settings2.mShowUnit)
                                    {
                                        string indicatorFillData = this.GetIndicatorFillData(param7, settings2);
                                        sourceArray.SetValue(indicatorFillData, num26, num24);
                                    }
                                    string str7 = this.GetFunctionParams(param7, data9, settings2, flag3);
                                    sourceArray.SetValue(str7, num26, num25);
                                    flag3 = false;
                                    num26++;
                                }
                            }
                        }
                    }
                    else if (settings2.mGroupingMethod == GroupingMethod.GroupCodes)
                    {
                        // The header goes in column 0 when shown, and the code/name columns follow
                        // it.
                        int num28 = 0;
                        int num29 = length - 1;
                        int num30 = settings2.mShowDate ? 1 : 0;
                        if ((settings2.mShowIndicatorName || settings2.mShowParams) || settings2.mShowUnit)
                        {
                            num28 = 1;
                        }
                        bool flag4 = true;
                        foreach (IndexParam param8 in this.mIndicatorParams)
                        {
                            if (param8.mId != string.Empty)
                            {
                                foreach (SelectionData data10 in this.mCodeList)
                                {
                                    if (settings2.mShowCodeAndName)
                                    {
                                        if (this.mReportType == ReportConfigType.TimeSeriesEX2)
                                        {
                                            sourceArray.SetValue("'" + data10.Code, num30, num28);
                                            sourceArray.SetValue(data10.Name, num30, num28 + 1);
                                            sourceArray.SetValue("'" + data10.Code2, num30, num28 + 2);
                                            sourceArray.SetValue(data10.Name2, num30, num28 + 3);
                                        }
                                        else
                                        {
                                            sourceArray.SetValue("'" + data10.Code, num30, num28);
                                            sourceArray.SetValue(data10.Name, num30, num28 + 1);
                                        }
                                    }
                                    if ((settings2.mShowIndicatorName || settings2.mShowParams) || settings2.mShowUnit)
                                    {
                                        string indicatorFillData = this.GetIndicatorFillData(param8, settings2);
                                        sourceArray.SetValue(indicatorFillData, num30, 0);
                                    }
                                    string str9 = this.GetFunctionParams(param8, data10, settings2, flag4);
                                    sourceArray.SetValue(str9, num30, num29);
                                    flag4 = false;
                                    num30++;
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
            string str = "=";
            if ((indexParam != null) && (stockData != null) && (indexParam.mId != string.Empty))
            {
                IndexInfo info;
                PriroTra.protoSrc.ConfigData.IndexInfoDic.TryGetValue(int.Parse(indexParam.mId), out info);
                if (info == null)
                {
                    return str;
                }
                // Values come from mParam, a 2-D array holding the parameter id in column 0 and
                // the value in column 1. Any other shape is ignored. Ids must be unique, since
                // Dictionary.Add throws ArgumentException on a repeat.
                Dictionary<string, string> dictionary = new Dictionary<string, string>();
                object mParam = indexParam.mParam;
                if (mParam != null)
                {
                    Array array = (Array) mParam;
                    int num = array.GetUpperBound(0) + 1;
                    if (array.GetUpperBound(1) + 1 == 2)
                    {
                        for (int i = 0; i < num; i++)
                        {
                            dictionary.Add(array.GetValue(i, 0).ToString(), array.GetValue(i, 1).ToString());
                        }
                    }
                }
                // Time-series settings go in under fixed parameter ids so that ParamList picks
                // them up like any other value. If mParam already holds one of these ids, Add
                // throws.
                if (GGGlobal.IsTimeSeriesReportType(this.mReportType))
                {
                    dictionary.Add("115", this.mTimeSeriseSettings.mBeginDate);
                    dictionary.Add("116", this.mTimeSeriseSettings.mEndDate);
                    dictionary.Add("301", this.mTimeSeriseSettings.mDateType.ToString());
                    dictionary.Add("302", this.mTimeSeriseSettings.mExchangeId);
                    dictionary.Add("303", this.mTimeSeriseSettings.mFillType.ToString());
                    dictionary.Add("304", this.mTimeSeriseSettings.mDateInterval.ToString());
                }
                str = str + info.FunctionName;
                str = str + "(";
                List<LocalParamCode> localParamList = GGGlobal.GetLocalParamList(info.FunctionName);
                foreach (LocalParamCode code in localParamList)
                {
                    // A comma goes before every local argument after the first.
                    if (localParamList.IndexOf(code) > 0)
                    {
                        str = str + ",";
                    }
                    if (code == LocalParamCode.IndexName)
                    {
                        str = str + string.Format("\"{0}\"", info.Ename);
                    }
                    else if ((code == LocalParamCode.BlockCode) && ((this.mReportType == ReportConfigType.TimeSeriesEX2) || (this.mReportType == ReportConfigType.IndexSingleStockAndSingleBlock)))
                    {
                        // For the two dual-code report types the block argument takes Code2. For
                        // other types BlockCode falls through to Code.
                        str = str + string.Format("\"{0}\"", stockData.Code2);
                    }
                    else
                    {
                        str = str + string.Format("\"{0}\"", stockData.Code);
                    }
                }
                string str2 = "";
                // ParamList order sets the argument order within each kind. Date parameters go
                // into the formula at once, while the rest are buffered in str2, so every date
                // argument comes before the combined string. Ids not in ParamsInfoDic are dropped.
                // Empty entries are skipped, and a non-numeric entry throws FormatException.
                foreach (string str3 in info.ParamList)
                {
                    if (str3 != "")
                    {
                        int result = int.Parse(str3);
                        string resourceName = result.ToString();
                        ParamsInfo info2 = null;
                        if (PriroTra.protoSrc.ConfigData.ParamsInfoDic.TryGetValue(result, out info2))
                        {
                            if (info2 != null)
                            {
                                // The combined string uses Ename and falls back to the numeric id
                                // when the entry is null.
                                resourceName = info2.Ename;
                            }
                            string str5 = "";
                            // An absent id leaves str5 null, which string.Format renders as empty;
                            // for a date parameter that gives ,"".
                            dictionary.TryGetValue(result.ToString(), out str5);
                            if (GGGlobal.IsDateParam(result))
                            {
                                str = str + string.Format(",\"{0}\"", str5);
                            }
                            else
                            {
                                if (str2 == string.Empty)
                                {
                                    // The first buffered parameter opens the quoted string, and
                                    // later ones only add a comma. The closing quote is added
                                    // after the loop.
                                    str2 = str2 + ",\"";
                                }
                                else
                                {
                                    str2 = str2 + ",";
                                }
                                // These three ids ignore any value in the dictionary and take
                                // theirs from the output settings. 305 takes mDateSort. 306 takes
                                // 1 or 2 from mShowDate and bNeedDisplay. 307 takes 1 for
                                // horizontal and 2 otherwise.
                                if (str3 == "305")
                                {
                                    str2 = str2 + string.Format("{0}={1}", resourceName, outputSetting.mDateSort);
                                }
                                else if (str3 == "306")
                                {
                                    // On bools, & is a logical AND that evaluates both sides; both
                                    // must be true to give 1.
                                    str2 = str2 + string.Format("{0}={1}", resourceName, (outputSetting.mShowDate & bNeedDisplay) ? 1 : 2);
                                }
                                else if (str3 == "307")
                                {
                                    int num4 = 0;
                                    if (outputSetting.mOrientatio == Orientatio.Horizontally)
                                    {
                                        num4 = 1;
                                    }
                                    else
                                    {
                                        num4 = 2;
                                    }
                                    str2 = str2 + string.Format("{0}={1}", resourceName, num4);
                                }
                                else
                                {
                                    str2 = str2 + string.Format("{0}={1}", resourceName, str5);
                                }
                            }
                        }
                    }
                }
                // When there is no non-date parameter the combined string is left out entirely
                // rather than emitted as "".
                if (str2 != string.Empty)
                {
                    str = (str + str2) + "\"";
                }
                str = str + ")";
            }
            return str;
        }

        /// <summary>
        /// Builds the header text for one indicator, one item per line joined with CRLF: the name,
        /// the unit line, and with mShowParams the time-series settings and each mParam entry known
        /// to ParamsInfoDic. Returns "" when the indicator id is empty or unknown or nothing is
        /// selected.
        /// </summary>
        private string GetIndicatorFillData(IndexParam indexParam, OutputSettings outputSetting)
        {
            string str = "";
            if ((outputSetting == null) || (indexParam == null) || (indexParam.mId == string.Empty))
            {
                return str;
            }
            IndexInfo info = null;
            PriroTra.protoSrc.ConfigData.IndexInfoDic.TryGetValue(int.Parse(indexParam.mId), out info);
            if (info != null)
            {
                if (outputSetting.mShowIndicatorName)
                {
                    str = str + info.Name;
                }
                if (outputSetting.mShowUnit)
                {
                    // The CRLF separator is added only after existing text, so the first line
                    // never starts with a break.
                    str = (str + (!(str == string.Empty) ? "\r\n" : "")) + "[单位]" + info.Unit;
                }
                if (outputSetting.mShowParams)
                {
                    if (GGGlobal.IsTimeSeriesReportType(this.mReportType))
                    {
                        str = (str + (!(str == string.Empty) ? "\r\n" : "")) + string.Format("[{0}]{1}", "日期类型", this.mTimeSeriseSettings.mDateType);
                        // The exchange line appears only when mDateType is 1.
                        if (this.mTimeSeriseSettings.mDateType == 1)
                        {
                            str = str + string.Format("\r\n[{0}]{1}", "交易所", this.mTimeSeriseSettings.mExchangeId);
                        }
                        str = str + string.Format("\r\n[{0}]{1}", "起始日期", this.mTimeSeriseSettings.mBeginDate);
                        str = str + string.Format("\r\n[{0}]{1}", "截止日期", this.mTimeSeriseSettings.mEndDate);
                        str = str + string.Format("\r\n[{0}]{1}", "填充方式", this.mTimeSeriseSettings.mFillType);
                        str = str + string.Format("\r\n[{0}]{1}", "日期间隔", this.mTimeSeriseSettings.mDateInterval);
                    }
                    object mParam = indexParam.mParam;
                    if (mParam != null)
                    {
                        Array array = (Array) mParam;
                        int num = array.GetUpperBound(0) + 1;
                        if (array.GetUpperBound(1) + 1 == 2)
                        {
                            for (int i = 0; i < num; i++)
                            {
                                string str2 = array.GetValue(i, 0).ToString();
                                ParamsInfo info2 = null;
                                // An empty id is looked up as -1 instead of being parsed, so it is
                                // skipped rather than throwing. A non-empty, non-numeric id still
                                // throws FormatException.
                                PriroTra.protoSrc.ConfigData.ParamsInfoDic.TryGetValue((str2 != string.Empty) ? int.Parse(str2) : -1, out info2);
                                if (info2 != null)
                                {
                                    str = (str + (!(str == string.Empty) ? "\r\n" : "")) + string.Format("[{0}]{1}", info2.Name, array.GetValue(i, 1));
                                }
                            }
                        }
                    }
                }
            }
            return str;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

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
        /// Raised by either child output form when its settings change.
        /// </summary>
        private void OnParamChange()
        {
            this.Preview();
        }

        /// <summary>
        /// Rebuilds the preview from scratch. Rows are cleared here, and each branch sets
        /// ColumnCount again. Other report types leave the grid empty.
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
        /// Section preview, capped at 10 securities and 10 indicators. Horizontal puts indicator
        /// headers on the first row and one row per security below. Vertical puts securities in
        /// columns and one row per indicator header.
        /// </summary>
        private void PreviewSection()
        {
            if (((this.mSectionOutput != null) && (this.mCodeList != null)) && (this.mIndicatorParams != null))
            {
                int num2;
                int index;
                int count;
                OutputSettings outputSetting = this.mSectionOutput.GetOutputSettings();
                if (outputSetting.mOrientatio == Orientatio.Horizontally)
                {
                    count = 0;
                    if ((outputSetting.mShowIndicatorName || outputSetting.mShowParams) || outputSetting.mShowUnit)
                    {
                        // Indicator columns are needed only for the header row. Without a header
                        // the grid holds just the code/name columns.
                        count = (this.mIndicatorParams.Count > 10) ? 10 : this.mIndicatorParams.Count;
                    }
                    if (outputSetting.mShowCodeAndName)
                    {
                        if (this.mReportType == ReportConfigType.IndexSingleStockAndSingleBlock)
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
                        num2 = 0;
                        if (outputSetting.mShowCodeAndName)
                        {
                            if (this.mReportType == ReportConfigType.IndexSingleStockAndSingleBlock)
                            {
                                num2 = 4;
                            }
                            else
                            {
                                num2 = 2;
                            }
                        }
                        index = this.dataGridView.Rows.Add();
                        int num3 = 0;
                        foreach (IndexParam param in this.mIndicatorParams)
                        {
                            // Empty ids neither count toward the cap nor take a column. num2
                            // advances even for an unknown id, so later headers stay in their own
                            // column.
                            if (param.mId != string.Empty)
                            {
                                num3++;
                                if (num3 > 10)
                                {
                                    break;
                                }
                                IndexInfo info;
                                PriroTra.protoSrc.ConfigData.IndexInfoDic.TryGetValue(long.Parse(param.mId), out info);
                                if (info != null)
                                {
                                    // Builds the same text that GetIndicatorFillData produces for
                                    // section types, so the preview matches the sheet.
                                    string str2 = "";
                                    if (outputSetting.mShowIndicatorName)
                                    {
                                        str2 = str2 + info.Name;
                                    }
                                    if (outputSetting.mShowUnit)
                                    {
                                        str2 = (str2 + (!(str2 == string.Empty) ? "\r\n" : "")) + "[单位]" + info.Unit;
                                    }
                                    if (outputSetting.mShowParams)
                                    {
                                        object mParam = param.mParam;
                                        if (mParam != null)
                                        {
                                            Array array = (Array) mParam;
                                            int num4 = array.GetUpperBound(0) + 1;
                                            if (array.GetUpperBound(1) + 1 == 2)
                                            {
                                                for (int i = 0; i < num4; i++)
                                                {
                                                    string str3 = array.GetValue(i, 0).ToString();
                                                    ParamsInfo info2 = null;
                                                    PriroTra.protoSrc.ConfigData.ParamsInfoDic.TryGetValue((str3 != string.Empty) ? int.Parse(str3) : -1, out info2);
                                                    if (info2 != null)
                                                    {
                                                        str2 = (str2 + (!(str2 == string.Empty) ? "\r\n" : "")) + string.Format("[{0}]{1}", info2.Name, array.GetValue(i, 1));
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    this.dataGridView.Rows[index].Cells[num2].Value = str2;
                                }
                                num2++;
                            }
                        }
                    }
                    // Code rows go after the header row, up to 10. The 11th security returns from
                    // the method.
                    if (outputSetting.mShowCodeAndName)
                    {
                        num2 = 0;
                        foreach (SelectionData data in this.mCodeList)
                        {
                            if (this.mReportType == ReportConfigType.IndexSingleStockAndSingleBlock)
                            {
                                num2++;
                                if (num2 > 10)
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
                            num2++;
                            if (num2 > 10)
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
                    // Column 0 holds the indicator headers when they are shown, so securities
                    // start at column 1; without headers they start at column 0.
                    int num7 = 0;
                    if (outputSetting.mShowCodeAndName)
                    {
                        num7 = (this.mCodeList.Count > 10) ? 10 : this.mCodeList.Count;
                    }
                    int num8 = 0;
                    if ((outputSetting.mShowIndicatorName || outputSetting.mShowParams) || outputSetting.mShowUnit)
                    {
                        num7++;
                        num8 = 1;
                    }
                    this.dataGridView.ColumnCount = num7;
                    // With no columns there is nothing to show the codes in.
                    if (outputSetting.mShowCodeAndName && num7 > 0)
                    {
                        int num9 = 0;
                        // Code and name rows are added before any header rows so that they sit on
                        // top. For non-dual types num12 and num13 point at the name row and are
                        // never written.
                        int rowIndex = this.dataGridView.Rows.Add();
                        int num11 = this.dataGridView.Rows.Add();
                        int num12 = num11;
                        int num13 = num11;
                        if (this.mReportType == ReportConfigType.IndexSingleStockAndSingleBlock)
                        {
                            num12 = this.dataGridView.Rows.Add();
                            num13 = this.dataGridView.Rows.Add();
                        }
                        foreach (SelectionData data2 in this.mCodeList)
                        {
                            if (this.mReportType == ReportConfigType.IndexSingleStockAndSingleBlock)
                            {
                                num9++;
                                if (num9 > 10)
                                {
                                    break;
                                }
                                this.dataGridView.Rows[rowIndex].Cells[num8].Value = data2.Code;
                                this.dataGridView.Rows[num11].Cells[num8].Value = data2.Name;
                                this.dataGridView.Rows[num12].Cells[num8].Value = data2.Code2;
                                this.dataGridView.Rows[num13].Cells[num8].Value = data2.Name2;
                                num8++;
                            }
                            else
                            {
                                num9++;
                                if (num9 > 10)
                                {
                                    break;
                                }
                                this.dataGridView.Rows[rowIndex].Cells[num8].Value = data2.Code;
                                this.dataGridView.Rows[num11].Cells[num8].Value = data2.Name;
                                num8++;
                            }
                        }
                    }
                    // Each known indicator gets its own row below the code rows, with its header
                    // in column 0. Unknown ids count toward the cap of 10 but add no row.
                    if ((outputSetting.mShowIndicatorName || outputSetting.mShowParams) || outputSetting.mShowUnit)
                    {
                        num2 = 0;
                        foreach (IndexParam param2 in this.mIndicatorParams)
                        {
                            if (param2.mId != string.Empty)
                            {
                                num2++;
                                if (num2 > 10)
                                {
                                    return;
                                }
                                IndexInfo info3;
                                PriroTra.protoSrc.ConfigData.IndexInfoDic.TryGetValue(long.Parse(param2.mId), out info3);
                                if (info3 != null)
                                {
                                    string str4 = "";
                                    if (outputSetting.mShowIndicatorName)
                                    {
                                        str4 = str4 + info3.Name;
                                    }
                                    if (outputSetting.mShowUnit)
                                    {
                                        str4 = (str4 + (!(str4 == string.Empty) ? "\r\n" : "")) + "[单位]" + info3.Unit;
                                    }
                                    if (outputSetting.mShowParams)
                                    {
                                        object obj3 = param2.mParam;
                                        if (obj3 != null)
                                        {
                                            Array array2 = (Array) obj3;
                                            int num14 = array2.GetUpperBound(0) + 1;
                                            if (array2.GetUpperBound(1) + 1 == 2)
                                            {
                                                for (int j = 0; j < num14; j++)
                                                {
                                                    string str5 = array2.GetValue(j, 0).ToString();
                                                    ParamsInfo info4 = null;
                                                    PriroTra.protoSrc.ConfigData.ParamsInfoDic.TryGetValue((str5 != string.Empty) ? int.Parse(str5) : -1, out info4);
                                                    if (info4 != null)
                                                    {
                                                        str4 = (str4 + (!(str4 == string.Empty) ? "\r\n" : "")) + string.Format("[{0}]{1}", info4.Name, array2.GetValue(j, 1));
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    count = this.dataGridView.Rows.Add();
                                    this.dataGridView.Rows[count].Cells[0].Value = str4;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Time-series preview of up to 10 security and indicator pairs. Label rows are created
        /// lazily, with -1 meaning not yet added. Only rows that receive a value appear, and they
        /// appear in first-use order.
        /// </summary>
        private void PreviewTimeSeries()
        {
            if (((this.mTimeSeriesOutput != null) && (this.mCodeList != null)) && (this.mTimeSeriseSettings != null))
            {
                OutputSettings outputSetting = this.mTimeSeriesOutput.GetOutputSettings();
                if (outputSetting.mOrientatio == Orientatio.Horizontally)
                {
                    int num2;
                    int index;
                    int num6;
                    int num7;
                    int num8;
                    int columnIndex;
                    int num10;
                    int num11;
                    int num12;
                    int count = 0;
                    // Pair columns are shown only when some label is shown. With dates alone the
                    // grid has just the date column.
                    if (((outputSetting.mShowCodeAndName || outputSetting.mShowIndicatorName) || outputSetting.mShowParams) || outputSetting.mShowUnit)
                    {
                        num2 = this.mCodeList.Count * this.mIndicatorParams.Count;
                        count = (num2 > 10) ? 10 : num2;
                    }
                    if (outputSetting.mShowDate)
                    {
                        count++;
                    }
                    // With neither labels nor dates there is nothing to preview, so the method
                    // returns before touching ColumnCount.
                    if (count <= 0)
                    {
                        return;
                    }
                    this.dataGridView.ColumnCount = count;
                    int num4 = -1;
                    int num5 = -1;
                    num6 = -1;
                    num7 = -1;
                    num8 = -1;
                    // Column 0 is kept for dates when they are shown.
                    columnIndex = outputSetting.mShowDate ? 1 : 0;
                    if (outputSetting.mGroupingMethod == GroupingMethod.GroupIndicators)
                    {
                        num10 = 0;
                        foreach (SelectionData data2 in this.mCodeList)
                        {
                            foreach (IndexParam param in this.mIndicatorParams)
                            {
                                if (param.mId != string.Empty)
                                {
                                    num10++;
                                    // break leaves only the inner loop. The counter stays above
                                    // 10, so every later security breaks at once and the cap holds
                                    // across both loops.
                                    if (num10 > 10)
                                    {
                                        break;
                                    }
                                    if (outputSetting.mShowCodeAndName)
                                    {
                                        if (this.mReportType == ReportConfigType.TimeSeriesEX2)
                                        {
                                            // GroupIndicators adds the code/name rows before the
                                            // header row (num8), matching the row order
                                            // GetFillData writes.
                                            if (num4 == -1)
                                            {
                                                num4 = this.dataGridView.Rows.Add();
                                            }
                                            if (num5 == -1)
                                            {
                                                num5 = this.dataGridView.Rows.Add();
                                            }
                                            if (num6 == -1)
                                            {
                                                num6 = this.dataGridView.Rows.Add();
                                            }
                                            if (num7 == -1)
                                            {
                                                num7 = this.dataGridView.Rows.Add();
                                            }
                                            this.dataGridView.Rows[num4].Cells[columnIndex].Value = data2.Code;
                                            this.dataGridView.Rows[num5].Cells[columnIndex].Value = data2.Name;
                                            this.dataGridView.Rows[num6].Cells[columnIndex].Value = data2.Code2;
                                            this.dataGridView.Rows[num7].Cells[columnIndex].Value = data2.Name2;
                                        }
                                        else
                                        {
                                            if (num4 == -1)
                                            {
                                                num4 = this.dataGridView.Rows.Add();
                                            }
                                            if (num5 == -1)
                                            {
                                                num5 = this.dataGridView.Rows.Add();
                                            }
                                            this.dataGridView.Rows[num4].Cells[columnIndex].Value = data2.Code;
                                            this.dataGridView.Rows[num5].Cells[columnIndex].Value = data2.Name;
                                        }
                                    }
                                    // Builds the same text that GetIndicatorFillData produces for
                                    // time-series types.
                                    if ((outputSetting.mShowIndicatorName || outputSetting.mShowParams) || outputSetting.mShowUnit)
                                    {
                                        IndexInfo info;
                                        PriroTra.protoSrc.ConfigData.IndexInfoDic.TryGetValue(long.Parse(param.mId), out info);
                                        if (info != null)
                                        {
                                            string str2 = "";
                                            if (outputSetting.mShowIndicatorName)
                                            {
                                                str2 = str2 + info.Name;
                                            }
                                            if (outputSetting.mShowUnit)
                                            {
                                                str2 = (str2 + (!(str2 == string.Empty) ? "\r\n" : "")) + "[单位]" + info.Unit;
                                            }
                                            if (outputSetting.mShowParams)
                                            {
                                                str2 = (str2 + (!(str2 == string.Empty) ? "\r\n" : "")) + string.Format("[{0}]{1}", "日期类型", this.mTimeSeriseSettings.mDateType);
                                                if (this.mTimeSeriseSettings.mDateType == 1)
                                                {
                                                    str2 = str2 + string.Format("\r\n[{0}]{1}", "交易所", this.mTimeSeriseSettings.mExchangeId);
                                                }
                                                str2 = str2 + string.Format("\r\n[{0}]{1}", "起始日期", this.mTimeSeriseSettings.mBeginDate);
                                                str2 = str2 + string.Format("\r\n[{0}]{1}", "截止日期", this.mTimeSeriseSettings.mEndDate);
                                                str2 = str2 + string.Format("\r\n[{0}]{1}", "填充方式", this.mTimeSeriseSettings.mFillType);
                                                str2 = str2 + string.Format("\r\n[{0}]{1}", "日期间隔", this.mTimeSeriseSettings.mDateInterval);
                                                if (this.mIndicatorParams != null)
                                                {
                                                    object mParam = param.mParam;
                                                    if (mParam != null)
                                                    {
                                                        Array array = (Array) mParam;
                                                        int num13 = array.GetUpperBound(0) + 1;
                                                        if (array.GetUpperBound(1) + 1 == 2)
                                                        {
                                                            for (int j = 0; j < num13; j++)
                                                            {
                                                                string str3 = array.GetValue(j, 0).ToString();
                                                                ParamsInfo info2 = null;
                                                                PriroTra.protoSrc.ConfigData.ParamsInfoDic.TryGetValue((str3 != string.Empty) ? int.Parse(str3) : -1, out info2);
                                                                if (info2 != null)
                                                                {
                                                                    str2 = (str2 + (!(str2 == string.Empty) ? "\r\n" : "")) + string.Format("[{0}]{1}", info2.Name, array.GetValue(j, 1));
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                            if (num8 == -1)
                                            {
                                                num8 = this.dataGridView.Rows.Add();
                                            }
                                            this.dataGridView.Rows[num8].Cells[columnIndex].Value = str2;
                                        }
                                    }
                                    columnIndex++;
                                }
                            }
                        }
                    }
                    else if (outputSetting.mGroupingMethod == GroupingMethod.GroupCodes)
                    {
                        num11 = 0;
                        foreach (IndexParam param2 in this.mIndicatorParams)
                        {
                            if (param2.mId != string.Empty)
                            {
                                foreach (SelectionData data3 in this.mCodeList)
                                {
                                    num11++;
                                    if (num11 > 10)
                                    {
                                        break;
                                    }
                                    if ((outputSetting.mShowIndicatorName || outputSetting.mShowParams) || outputSetting.mShowUnit)
                                    {
                                        IndexInfo info3;
                                        PriroTra.protoSrc.ConfigData.IndexInfoDic.TryGetValue(long.Parse(param2.mId), out info3);
                                        if (info3 != null)
                                        {
                                            string str4 = "";
                                            if (outputSetting.mShowIndicatorName)
                                            {
                                                str4 = str4 + info3.Name;
                                            }
                                            if (outputSetting.mShowUnit)
                                            {
                                                str4 = (str4 + (!(str4 == string.Empty) ? "\r\n" : "")) + "[单位]" + info3.Unit;
                                            }
                                            if (outputSetting.mShowParams)
                                            {
                                                str4 = (str4 + (!(str4 == string.Empty) ? "\r\n" : "")) + string.Format("[{0}]{1}", "日期类型", this.mTimeSeriseSettings.mDateType);
                                                if (this.mTimeSeriseSettings.mDateType == 1)
                                                {
                                                    str4 = str4 + string.Format("\r\n[{0}]{1}", "交易所", this.mTimeSeriseSettings.mExchangeId);
                                                }
                                                str4 = str4 + string.Format("\r\n[{0}]{1}", "起始日期", this.mTimeSeriseSettings.mBeginDate);
                                                str4 = str4 + string.Format("\r\n[{0}]{1}", "截止日期", this.mTimeSeriseSettings.mEndDate);
                                                str4 = str4 + string.Format("\r\n[{0}]{1}", "填充方式", this.mTimeSeriseSettings.mFillType);
                                                str4 = str4 + string.Format("\r\n[{0}]{1}", "日期间隔", this.mTimeSeriseSettings.mDateInterval);
                                                if (this.mIndicatorParams != null)
                                                {
                                                    object obj3 = param2.mParam;
                                                    if (obj3 != null)
                                                    {
                                                        Array array2 = (Array) obj3;
                                                        int num14 = array2.GetUpperBound(0) + 1;
                                                        if (array2.GetUpperBound(1) + 1 == 2)
                                                        {
                                                            for (int j = 0; j < num14; j++)
                                                            {
                                                                string str5 = array2.GetValue(j, 0).ToString();
                                                                ParamsInfo info4 = null;
                                                                PriroTra.protoSrc.ConfigData.ParamsInfoDic.TryGetValue((str5 != string.Empty) ? int.Parse(str5) : -1, out info4);
                                                                if (info4 != null)
                                                                {
                                                                    str4 = (str4 + (!(str4 == string.Empty) ? "\r\n" : "")) + string.Format("[{0}]{1}", info4.Name, array2.GetValue(j, 1));
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                            // GroupCodes adds the header row first as num4 and the
                                            // code/name rows after it, again matching GetFillData.
                                            // The same index variables therefore mean different
                                            // rows in the two groupings.
                                            if (num4 == -1)
                                            {
                                                num4 = this.dataGridView.Rows.Add();
                                            }
                                            this.dataGridView.Rows[num4].Cells[columnIndex].Value = str4;
                                        }
                                    }
                                    if (outputSetting.mShowCodeAndName)
                                    {
                                        if (this.mReportType == ReportConfigType.TimeSeriesEX2)
                                        {
                                            if (num5 == -1)
                                            {
                                                num5 = this.dataGridView.Rows.Add();
                                            }
                                            if (num6 == -1)
                                            {
                                                num6 = this.dataGridView.Rows.Add();
                                            }
                                            if (num7 == -1)
                                            {
                                                num7 = this.dataGridView.Rows.Add();
                                            }
                                            if (num8 == -1)
                                            {
                                                num8 = this.dataGridView.Rows.Add();
                                            }
                                            this.dataGridView.Rows[num5].Cells[columnIndex].Value = data3.Code;
                                            this.dataGridView.Rows[num6].Cells[columnIndex].Value = data3.Name;
                                            this.dataGridView.Rows[num7].Cells[columnIndex].Value = data3.Code2;
                                            this.dataGridView.Rows[num8].Cells[columnIndex].Value = data3.Name2;
                                        }
                                        else
                                        {
                                            if (num5 == -1)
                                            {
                                                num5 = this.dataGridView.Rows.Add();
                                            }
                                            if (num6 == -1)
                                            {
                                                num6 = this.dataGridView.Rows.Add();
                                            }
                                            this.dataGridView.Rows[num5].Cells[columnIndex].Value = data3.Code;
                                            this.dataGridView.Rows[num6].Cells[columnIndex].Value = data3.Name;
                                        }
                                    }
                                    columnIndex++;
                                }
                            }
                        }
                    }
                    if (!outputSetting.mShowDate)
                    {
                        return;
                    }
                    // Both dates must be exactly yyyy-MM-dd, or ParseExact throws FormatException.
                    DateTime time = DateTime.ParseExact(this.mTimeSeriseSettings.mBeginDate, "yyyy-MM-dd", CultureInfo.CurrentCulture);
                    DateTime time2 = DateTime.ParseExact(this.mTimeSeriseSettings.mEndDate, "yyyy-MM-dd", CultureInfo.CurrentCulture);
                    index = 0;
                    // Dates run down column 0 below the label rows, one per calendar day, at most
                    // 10. Sort 1 runs ascending from the begin date, sort 2 runs descending from
                    // the end date, and any other value shows no dates. Example: a 3-day range
                    // gives 3 rows; a 30-day range shows only the first 10.
                    if (outputSetting.mDateSort != 1)
                    {
                        if (outputSetting.mDateSort != 2)
                        {
                            return;
                        }
                        for (DateTime time3 = time2.AddDays(0.0); (time3 >= time) && (index < 10); time3 = time3.AddDays(-1.0))
                        {
                            num12 = this.dataGridView.Rows.Add();
                            this.dataGridView.Rows[num12].Cells[0].Value = time3.ToString("yyyy-MM-dd");
                            index++;
                        }
                        return;
                    }
                    for (DateTime time4 = time.AddDays(0.0); (time4 <= time2) && (index < 10); time4 = time4.AddDays(1.0))
                    {
                        num12 = this.dataGridView.Rows.Add();
                        this.dataGridView.Rows[num12].Cells[0].Value = time4.ToString("yyyy-MM-dd");
                        index++;
                    }
                    return;
                }
                if (outputSetting.mOrientatio != Orientatio.Vertically)
                {
                    return;
                }
                int num = 0;
                if ((outputSetting.mShowIndicatorName || outputSetting.mShowParams) || outputSetting.mShowUnit)
                {
                    num++;
                }
                if (outputSetting.mShowCodeAndName)
                {
                    if (this.mReportType == ReportConfigType.TimeSeriesEX2)
                    {
                        num += 4;
                    }
                    else
                    {
                        num += 2;
                    }
                }
                // At least one column is kept, because a DataGridView cannot add a row while it
                // has no columns.
                this.dataGridView.ColumnCount = (num == 0) ? 1 : num;
                if (outputSetting.mShowDate)
                {
                    DateTime time5 = DateTime.ParseExact(this.mTimeSeriseSettings.mBeginDate, "yyyy-MM-dd", CultureInfo.CurrentCulture);
                    DateTime time6 = DateTime.ParseExact(this.mTimeSeriseSettings.mEndDate, "yyyy-MM-dd", CultureInfo.CurrentCulture);
                    int index = 0;
                    // Dates run along one row to the right of the label columns, widening the grid
                    // one column per date, at most 10.
                    int columnIndex = num;
                    int num3 = this.dataGridView.Rows.Add();
                    if (outputSetting.mDateSort == 1)
                    {
                        // index counts the dates; the date itself steps inside the loop body.
                        for (DateTime time7 = time5.AddDays(0.0); (time7 <= time6) && (index < 10); index++)
                        {
                            this.dataGridView.ColumnCount = columnIndex + 1;
                            this.dataGridView.Rows[num3].Cells[columnIndex].Value = time7.ToString("yyyy-MM-dd");
                            time7 = time7.AddDays(1.0);
                            columnIndex++;
                        }
                    }
                    else if (outputSetting.mDateSort == 2)
                    {
                        for (DateTime time8 = time6.AddDays(0.0); (time8 >= time5) && (index < 10); index++)
                        {
                            this.dataGridView.ColumnCount = columnIndex + 1;
                            this.dataGridView.Rows[num3].Cells[columnIndex].Value = time8.ToString("yyyy-MM-dd");
                            time8 = time8.AddDays(-1.0);
                            columnIndex++;
                        }
                    }
                }
                // One row per pair below the date row, capped at 10. Code/name columns come first,
                // and the header goes in the column after them.
                if (outputSetting.mGroupingMethod == GroupingMethod.GroupIndicators)
                {
                    int num13 = 0;
                    foreach (SelectionData data4 in this.mCodeList)
                    {
                        foreach (IndexParam param3 in this.mIndicatorParams)
                        {
                            if (param3.mId != string.Empty)
                            {
                                num13++;
                                if (num13 > 10)
                                {
                                    break;
                                }
                                int num14 = this.dataGridView.Rows.Add();
                                int num16 = 0;
                                if (outputSetting.mShowCodeAndName)
                                {
                                    if (this.mReportType == ReportConfigType.TimeSeriesEX2)
                                    {
                                        this.dataGridView.Rows[num14].Cells[0].Value = data4.Code;
                                        this.dataGridView.Rows[num14].Cells[1].Value = data4.Name;
                                        this.dataGridView.Rows[num14].Cells[2].Value = data4.Code2;
                                        this.dataGridView.Rows[num14].Cells[3].Value = data4.Name2;
                                        num16 = 4;
                                    }
                                    else
                                    {
                                        this.dataGridView.Rows[num14].Cells[0].Value = data4.Code;
                                        this.dataGridView.Rows[num14].Cells[1].Value = data4.Name;
                                        num16 = 2;
                                    }
                                }
                                if ((outputSetting.mShowIndicatorName || outputSetting.mShowParams) || outputSetting.mShowUnit)
                                {
                                    IndexInfo info5;
                                    PriroTra.protoSrc.ConfigData.IndexInfoDic.TryGetValue(long.Parse(param3.mId), out info5);
                                    if (info5 != null)
                                    {
                                        string str6 = "";
                                        if (outputSetting.mShowIndicatorName)
                                        {
                                            str6 = str6 + info5.Name;
                                        }
                                        if (outputSetting.mShowUnit)
                                        {
                                            str6 = (str6 + (!(str6 == string.Empty) ? "\r\n" : "")) + "[单位]" + info5.Unit;
                                        }
                                        if (outputSetting.mShowParams)
                                        {
                                            str6 = (str6 + (!(str6 == string.Empty) ? "\r\n" : "")) + string.Format("[{0}]{1}", "日期类型", this.mTimeSeriseSettings.mDateType);
                                            if (this.mTimeSeriseSettings.mDateType == 1)
                                            {
                                                str6 = str6 + string.Format("\r\n[{0}]{1}", "交易所", this.mTimeSeriseSettings.mExchangeId);
                                            }
                                            str6 = str6 + string.Format("\r\n[{0}]{1}", "起始日期", this.mTimeSeriseSettings.mBeginDate);
                                            str6 = str6 + string.Format("\r\n[{0}]{1}", "截止日期", this.mTimeSeriseSettings.mEndDate);
                                            str6 = str6 + string.Format("\r\n[{0}]{1}", "填充方式", this.mTimeSeriseSettings.mFillType);
                                            str6 = str6 + string.Format("\r\n[{0}]{1}", "日期间隔", this.mTimeSeriseSettings.mDateInterval);
                                            if (this.mIndicatorParams != null)
                                            {
                                                object mParam = param3.mParam;
                                                if (mParam != null)
                                                {
                                                    Array array3 = (Array) mParam;
                                                    int num17 = array3.GetUpperBound(0) + 1;
                                                    if (array3.GetUpperBound(1) + 1 == 2)
                                                    {
                                                        for (int j = 0; j < num17; j++)
                                                        {
                                                            string str7 = array3.GetValue(j, 0).ToString();
                                                            ParamsInfo info6 = null;
                                                            PriroTra.protoSrc.ConfigData.ParamsInfoDic.TryGetValue((str7 != string.Empty) ? int.Parse(str7) : -1, out info6);
                                                            if (info6 != null)
                                                            {
                                                                str6 = (str6 + (!(str6 == string.Empty) ? "\r\n" : "")) + string.Format("[{0}]{1}", info6.Name, array3.GetValue(j, 1));
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        this.dataGridView.Rows[num14].Cells[num16].Value = str6;
                                    }
                                }
                            }
                        }
                    }
                }
                else if (outputSetting.mGroupingMethod == GroupingMethod.GroupCodes)
                {
                    // The header takes column 0 only when the indicator is known. Only in that
                    // case do the code/name columns shift right by one.
                    int num18 = 0;
                    foreach (IndexParam param4 in this.mIndicatorParams)
                    {
                        if (param4.mId != string.Empty)
                        {
                            foreach (SelectionData data5 in this.mCodeList)
                            {
                                num18++;
                                if (num18 > 10)
                                {
                                    break;
                                }
                                int num19 = this.dataGridView.Rows.Add();
                                int num21 = 0;
                                if ((outputSetting.mShowIndicatorName || outputSetting.mShowParams) || outputSetting.mShowUnit)
                                {
                                    IndexInfo info7;
                                    PriroTra.protoSrc.ConfigData.IndexInfoDic.TryGetValue(long.Parse(param4.mId), out info7);
                                    if (info7 != null)
                                    {
                                        string str8 = "";
                                        if (outputSetting.mShowIndicatorName)
                                        {
                                            str8 = str8 + info7.Name;
                                        }
                                        if (outputSetting.mShowUnit)
                                        {
                                            str8 = (str8 + (!(str8 == string.Empty) ? "\r\n" : "")) + "[单位]" + info7.Unit;
                                        }
                                        if (outputSetting.mShowParams)
                                        {
                                            str8 = (str8 + (!(str8 == string.Empty) ? "\r\n" : "")) + string.Format("[{0}]{1}", "日期类型", this.mTimeSeriseSettings.mDateType);
                                            if (this.mTimeSeriseSettings.mDateType == 1)
                                            {
                                                str8 = str8 + string.Format("\r\n[{0}]{1}", "交易所", this.mTimeSeriseSettings.mExchangeId);
                                            }
                                            str8 = str8 + string.Format("\r\n[{0}]{1}", "起始日期", this.mTimeSeriseSettings.mBeginDate);
                                            str8 = str8 + string.Format("\r\n[{0}]{1}", "截止日期", this.mTimeSeriseSettings.mEndDate);
                                            str8 = str8 + string.Format("\r\n[{0}]{1}", "填充方式", this.mTimeSeriseSettings.mFillType);
                                            str8 = str8 + string.Format("\r\n[{0}]{1}", "日期间隔", this.mTimeSeriseSettings.mDateInterval);
                                            if (this.mIndicatorParams != null)
                                            {
                                                object obj3 = param4.mParam;
                                                if (obj3 != null)
                                                {
                                                    Array array4 = (Array) obj3;
                                                    int num22 = array4.GetUpperBound(0) + 1;
                                                    if (array4.GetUpperBound(1) + 1 == 2)
                                                    {
                                                        for (int j = 0; j < num22; j++)
                                                        {
                                                            string str9 = array4.GetValue(j, 0).ToString();
                                                            ParamsInfo info8 = null;
                                                            PriroTra.protoSrc.ConfigData.ParamsInfoDic.TryGetValue((str9 != string.Empty) ? int.Parse(str9) : -1, out info8);
                                                            if (info8 != null)
                                                            {
                                                                str8 = (str8 + (!(str8 == string.Empty) ? "\r\n" : "")) + string.Format("[{0}]{1}", info8.Name, array4.GetValue(j, 1));
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        this.dataGridView.Rows[num19].Cells[0].Value = str8;
                                        num21 = 1;
                                    }
                                }
                                if (outputSetting.mShowCodeAndName)
                                {
                                    if (this.mReportType == ReportConfigType.TimeSeriesEX2)
                                    {
                                        this.dataGridView.Rows[num19].Cells[num21].Value = data5.Code;
                                        this.dataGridView.Rows[num19].Cells[num21 + 1].Value = data5.Name;
                                        this.dataGridView.Rows[num19].Cells[num21 + 2].Value = data5.Code2;
                                        this.dataGridView.Rows[num19].Cells[num21 + 3].Value = data5.Name2;
                                    }
                                    else
                                    {
                                        this.dataGridView.Rows[num19].Cells[num21].Value = data5.Code;
                                        this.dataGridView.Rows[num19].Cells[num21 + 1].Value = data5.Name;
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
