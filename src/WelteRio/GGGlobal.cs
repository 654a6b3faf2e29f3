/*
 * Static helpers for parameter-driven input controls and formula metadata. SetValueRange reads a
 * ParamsInfo's Format, DefaultType, DefaultValue, Id and Range to fill and preselect a date
 * picker, text box or combo box. GetLocalParamList maps a formula name to the local parameter
 * codes it needs, GetLocalParamName gives each code its display label, and IsLocalParam recognises
 * the same seven codes. The remaining predicates sort function names through Common's lists, and
 * report types and parameter ids through fixed enum sets. An enum member added elsewhere is not
 * recognised until it is listed here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using PriroTra;
using Newtonsoft.Json;

namespace WelteRio
{
    public static class GGGlobal
    {
        /// <summary>
        /// Format picks the control type: 1 is a date picker, 2 a text box and 3 a combo box. Any
        /// other Format returns without touching the control. The control is cast directly, so a
        /// control of another type for that Format throws InvalidCastException. A null control or
        /// null parameter info is ignored.
        /// </summary>
        public static void SetValueRange(Control control, ParamsInfo paramInfo)
        {
            if (control == null || paramInfo == null)
            {
                return;
            }

            switch (paramInfo.Format)
            {
                case 1:
                    {
                        DateTimePicker dpControl = (DateTimePicker)control;
                        if (dpControl != null)
                        {
                            DefaultType defaultType = (DefaultType)paramInfo.DefaultType;
                            string defaultValue = paramInfo.DefaultValue;
                            // An empty DefaultValue or "N" leaves the picker unchanged. Any other
                            // value must be an integer offset, since int.Parse throws on other
                            // text, and an offset of 0 also returns without setting the picker.
                            if (defaultValue != string.Empty && defaultValue != "N")
                            {
                                int checkValue = int.Parse(defaultValue);
                                if (checkValue == 0)
                                {
                                    return;
                                }

                                // The offset is applied to the current local time in units set by
                                // DefaultType. For example, Week with -2 sets the picker 14 days
                                // back and Quarter with 1 sets it 3 months ahead. Any other
                                // DefaultType still sets the picker, to the current time with no
                                // shift.
                                DateTime dateTime = DateTime.Now;
                                switch (defaultType)
                                {
                                    case DefaultType.CustomDay:
                                    case DefaultType.Day:
                                        dateTime = dateTime.AddDays(checkValue);
                                        break;
                                    case DefaultType.Week:
                                        dateTime = dateTime.AddDays(checkValue * 7);
                                        break;
                                    case DefaultType.Month:
                                        // AddMonths clamps to the end of the target month, so a
                                        // one-month offset from the 31st of a month lands on the
                                        // last day of a shorter month.
                                        dateTime = dateTime.AddMonths(checkValue);
                                        break;
                                    case DefaultType.Quarter:
                                        dateTime = dateTime.AddMonths(checkValue * 3);
                                        break;
                                    case DefaultType.Year:
                                        dateTime = dateTime.AddYears(checkValue);
                                        break;
                                    default:
                                        break;
                                }

                                dpControl.Value = dateTime;
                                return;
                            }
                        }
                    }
                    break;
                case 2:
                    {
                        TextBox textBox = (TextBox)control;
                        if (textBox != null)
                        {
                            // Only a Fixed default copies DefaultValue into the box; other default
                            // types leave its text as it was.
                            if (paramInfo.DefaultType == (int)DefaultType.Fixed)
                            {
                                textBox.Text = paramInfo.DefaultValue;
                                return;
                            }
                        }
                    }
                    break;
                case 3:
                    {
                        ComboBox comboBox = (ComboBox)control;
                        if (comboBox != null)
                        {
                            DefaultType defaultType = (DefaultType)paramInfo.DefaultType;
                            string value = paramInfo.DefaultValue;

                            var rangeList = new List<ComboBoxItem>();

                            // Ids 109, 105 and 120 build year lists in code and force a Fixed
                            // default with a computed year, ignoring DefaultType, DefaultValue and
                            // Range. Every other id reads its choices from Range.
                            switch (paramInfo.Id)
                            {
                                case 109:
                                    {
                                        DateTime dateTime = DateTime.Now;
                                        // When the current year is Y, items run from 2003 to Y
                                        // with the year as both id and text, and Y is preselected.
                                        for (int i = 2003; i <= dateTime.Year; i++)
                                        {
                                            ComboBoxItem item = new ComboBoxItem();
                                            item.mId = i.ToString();
                                            item.mValue = item.mId;
                                            rangeList.Add(item);
                                        }

                                        defaultType = DefaultType.Fixed;

                                        value = dateTime.Year.ToString();
                                    }
                                    break;
                                case 105:
                                case 120:
                                    {
                                        DateTime SysDateTime = DateTime.Now;
                                        // The cutoff is midnight on 1 May of the current year.
                                        // Before it, items run from 2003 to Y+1 and Y-1 is
                                        // preselected. From 1 May on, items run to Y+2 and Y is
                                        // preselected. Either way the preselected year is in the
                                        // list.
                                        DateTime yearBeginTime = new DateTime(SysDateTime.Year, 5, 1);

                                        DateTime dateTime = DateTime.Now;
                                        int showYear = dateTime.Year;

                                        if (dateTime < yearBeginTime)
                                        {
                                            for (int i = 2003; i <= dateTime.Year + 1; i++)
                                            {
                                                ComboBoxItem item = new ComboBoxItem();

                                                item.mId = i.ToString();
                                                item.mValue = item.mId;

                                                rangeList.Add(item);
                                            }

                                            showYear = showYear - 1;
                                        }
                                        else
                                        {
                                            for (int i = 2003; i <= dateTime.Year + 2; i++)
                                            {
                                                ComboBoxItem item = new ComboBoxItem();

                                                item.mId = i.ToString();
                                                item.mValue = item.mId;

                                                rangeList.Add(item);
                                            }
                                        }

                                        defaultType = DefaultType.Fixed;

                                        value = showYear.ToString();
                                    }
                                    break;
                                default:
                                    // Range is read as a JSON object: its keys become item ids and
                                    // its values, converted with ToString, become the shown text.
                                    // Invalid JSON is swallowed and leaves the list empty, and
                                    // keys with null values are skipped.
                                    if (paramInfo.Range != string.Empty)
                                    {
                                        Dictionary<string, object> dict = null;
                                        try
                                        {
                                            // For example {"1":"Yes","0":"No"} yields two items
                                            // with ids "1" and "0", shown as Yes and No, in the
                                            // order the dictionary returns its keys.
                                            dict = JsonConvert.DeserializeObject<Dictionary<string, object>>(paramInfo.Range);
                                        }
                                        catch
                                        {

                                        }

                                        if (dict != null)
                                        {
                                            foreach (var key in dict.Keys)
                                            {
                                                object objValue = null;
                                                dict.TryGetValue(key, out objValue);

                                                if (objValue != null)
                                                {
                                                    ComboBoxItem item = new ComboBoxItem();
                                                    item.mId = key;
                                                    item.mValue = objValue.ToString();

                                                    rangeList.Add(item);
                                                }
                                            }
                                        }
                                    }
                                    break;
                            }

                            // The combo box binds to ComboBoxItem fields by name: mId is the
                            // selection value and mValue the shown text. SelectedValue below is
                            // matched against mId.
                            comboBox.DataSource = rangeList;
                            comboBox.ValueMember = "mId";
                            comboBox.DisplayMember = "mValue";

                            // Preselection happens only for Auto or Fixed defaults with a
                            // non-empty value. The year cases above always qualify because they
                            // force Fixed.
                            if (value != string.Empty && (defaultType == DefaultType.Auto || defaultType == DefaultType.Fixed))
                            {
                                comboBox.SelectedValue = value;
                            }
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Lists the local parameters a formula name needs, always ending with IndexName. An
        /// unknown name yields just IndexName and an empty name yields null.
        /// </summary>
        public static List<LocalParamCode> GetLocalParamList(string funName)
        {
            if (funName==string.Empty)
            {
                return null;
            }

            List<LocalParamCode> localParamList = new List<LocalParamCode>();

            // Matching is exact and case-sensitive. A null name falls through every case, so, like
            // an unknown name, it yields only IndexName. For example ZY_IH_SD gives IndexId,
            // IndustryId, IndexName in that order, and ZY_PFM_SS has no SD counterpart here.
            switch(funName)
            {
                case "ZY_S_SS" :
                case "ZY_S_SD" :
                    localParamList.Add(LocalParamCode.StockId);
                    break;
                case "ZY_H_SS" :
                case "ZY_H_SD" :
                    localParamList.Add(LocalParamCode.IndustryId);
                    break;
                case "ZY_I_SS" :
                case "ZY_I_SD" :
                    localParamList.Add(LocalParamCode.IndexId);
                    break;
                case "ZY_IH_SS" :
                case "ZY_IH_SD" :
                    localParamList.Add(LocalParamCode.IndexId);
                    localParamList.Add(LocalParamCode.IndustryId);
                    break;
                case "ZY_PF_SS":
                case "ZY_PF_SD":
                    localParamList.Add(LocalParamCode.FundId);
                    break;
                case "ZY_PFM_SS":
                    localParamList.Add(LocalParamCode.InsId);
                    break;
                case "ZY_PFI_SS":
                case "ZY_PFI_SD":
                    localParamList.Add(LocalParamCode.PrivateIdxId);
                    break;
            }
            localParamList.Add(LocalParamCode.IndexName);

            return localParamList;
        }

        /// <summary>
        /// Returns the display label for each local parameter code; a code with no case yields an
        /// empty string.
        /// </summary>
        public static string GetLocalParamName(LocalParamCode paramCode)
        {
            string paramName = "";

            switch (paramCode)
            {
                case LocalParamCode.StockId:
                    paramName = "股票代码";
                    break;
                case LocalParamCode.IndustryId:
                    paramName = "行业代码";
                    break;
                case LocalParamCode.IndexId:
                    paramName = "指数代码";
                    break;
                case LocalParamCode.FundId:
                    paramName = "基金代码";
                    break;
                case LocalParamCode.InsId:
                    paramName = "机构代码";
                    break;
                case LocalParamCode.PrivateIdxId:
                    paramName = "私募指数代码";
                    break;
                case LocalParamCode.IndexName:
                    paramName = "指标名称";
                    break;
            }

            return paramName;
        }

        public static bool IsLocalParam(int paramId)
        {
            bool isLocalParam = false;

            // The seven codes checked are exactly those GetLocalParamList can return. They are
            // compared as ints so that raw parameter ids can be tested.
            if (paramId == (int)LocalParamCode.StockId ||
                paramId == (int)LocalParamCode.IndustryId ||
                paramId == (int)LocalParamCode.IndexId ||
                paramId == (int)LocalParamCode.FundId ||
                paramId == (int)LocalParamCode.InsId ||
                paramId == (int)LocalParamCode.PrivateIdxId ||
                paramId == (int)LocalParamCode.IndexName)
            {
                isLocalParam = true;
            }

            return isLocalParam;
        }

        public static bool IsSectionFunction(string funName)
        {
            // Membership is decided entirely by Common.SectionFnc; the name is not trimmed or
            // normalised here.
            return Common.SectionFnc.Contains(funName);
        }

        public static bool IsTimeSeriesFunction(string funName)
        {
            // Works like IsSectionFunction but checks Common.TimeFnc.
            return Common.TimeFnc.Contains(funName);
        }

        public static bool IsSectionReportType(ReportConfigType type)
        {
            // The four Point_Data report kinds, for stocks, industries, indexes and index-industry
            // pairs, count as section reports; every other kind returns false.
            if (type == ReportConfigType.Stock_Point_Data ||
                type == ReportConfigType.Industry_Point_Data ||
                type == ReportConfigType.Index_Point_Data ||
                type == ReportConfigType.IndexIndustry_Point_Data)
            {
                return true;
            }

            return false;
        }

        public static bool IsTimeSeriesReportType(ReportConfigType type)
        {
            // These are the Time_Data counterparts of the section kinds, so a type can match at
            // most one of the two predicates.
            if (type == ReportConfigType.Stock_Time_Data ||
                type == ReportConfigType.Industry_Time_Data ||
                type == ReportConfigType.Index_Time_Data ||
                type == ReportConfigType.IndexIndustry_Time_Data)
            {
                return true;
            }

            return false;
        }

        public static bool IsTimeSeriesFixedParam(string paramId)
        {
            // An empty id counts as not fixed. Any other text must parse as an int, since
            // int.Parse throws FormatException on non-numeric input.
            if (paramId == string.Empty)
            {
                return false;
            }

            return IsTimeSeriesFixedParam(int.Parse(paramId));
        }

        public static bool IsTimeSeriesFixedParam(int paramId)
        {
            // Six ids count as fixed time-series parameters. START and END are also in the
            // IsDateParam set, so they satisfy both predicates.
            if (paramId == (int)ParamsListType.INCREASE_RATIO ||
                paramId == (int)ParamsListType.INCREASE_BASE ||
                paramId == (int)ParamsListType.DEC_SCALE ||
                paramId == (int)ParamsListType.GROWTH_MODE ||
                paramId == (int)ParamsListType.START ||
                paramId == (int)ParamsListType.END)
            {
                return true;
            }

            return false;
        }

        public static bool IsDateParam(int paramId)
        {
            // Ten ParamsListType ids are treated as dates; anything else, including ids outside
            // the enum, returns false.
            if (paramId == (int)ParamsListType.SFRQ ||            
                paramId == (int)ParamsListType.BFRQ ||
                paramId == (int)ParamsListType.PFRQ ||
                paramId == (int)ParamsListType.BBRQ ||
                paramId == (int)ParamsListType.BBRQZ ||
                paramId == (int)ParamsListType.START ||
                paramId == (int)ParamsListType.END ||
                paramId == (int)ParamsListType.DATA_DATE ||
                paramId == (int)ParamsListType.EFFECTIVE_DATE ||
                paramId == (int)ParamsListType.SDATE )
            {
                return true;
            }

            return false;
        }
    }
}
