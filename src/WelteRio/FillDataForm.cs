/*
 * Hosts one selection panel at a time inside fillPanel and turns the user's choice into a
 * two-dimensional object array that it hands to ConfigComplete subscribers. Init picks the panel
 * for a FillDataType: a cached StockSelectForm set to stocks, industries, indexes, analysts or
 * institutions, or one shared TimeSeriesSettingsForm for dates. It also enables only the option
 * groups that type uses. The fill button goes through InsertFillData to one of two paths.
 * FillCodeData sorts the codes and names and lays them out. FillDateData builds a yyyyMMdd date
 * list, using GetDate for period ends, and passes it to SetDateFillArray. The content, order and
 * direction radio groups are read only at fill time, and Init must have run before the button is
 * clicked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using PriroTra;
using PriroTra.protoSrc;
using GGUserForm;

namespace WelteRio
{
    public partial class FillDataForm : Form
    {
        /// <summary>
        /// Receives the finished array. It is always two-dimensional, with one row or one column
        /// per item depending on the direction option.
        /// </summary>
        public delegate void E_ConfigComplete(Array data);
        /// <summary>
        /// Raised by FillCodeData and SetDateFillArray only when the built array has at least one
        /// element.
        /// </summary>
        public event E_ConfigComplete ConfigComplete;
        /// <summary>
        /// One selection form per fill type, created on first use and reused on later Init calls
        /// for the same type unless it has been disposed.
        /// </summary>
        private Dictionary<FillDataType, BaseSelectForm> codeSelWndDic;
        /// <summary>
        /// Set by Init and read later by OnCodeListChanged and InsertFillData to find which cached
        /// form or date path is active.
        /// </summary>
        private FillDataType mCurFillDataType;
        /// <summary>
        /// The single date settings form, created lazily by Init and read by FillDateData. It is
        /// not kept in codeSelWndDic.
        /// </summary>
        private TimeSeriesSettingsForm mTimeSettingsForm;
        public FillDataForm()
        {
            InitializeComponent();
            // The dictionary starts empty. Init fills it, so each fill type gets its form only
            // when it is first shown.
            codeSelWndDic = new Dictionary<FillDataType, BaseSelectForm>();
        }

        public void Init(FillDataType type)
        {
            // Every code type starts with the button disabled. OnCodeListChanged turns it back on
            // once the active form reports a non-empty code list. The date type enables it
            // directly below.
            fillBtn.Enabled = false;
            // Controls.Clear detaches the previous panel without disposing it, so the form cached
            // for another type stays usable when that type is shown again.
            fillPanel.Controls.Clear();
            BaseSelectForm form;
            // When the type has no entry yet, TryGetValue leaves form null, which the creation
            // checks below treat the same as a disposed form.
            codeSelWndDic.TryGetValue(type, out form);
            mCurFillDataType = type;
            switch (type)
            {
                case FillDataType.StockCodeType:
                    Text = "个股选择";
                    // The CodeListChanged handler is attached only when a form is created. A
                    // reused form therefore stays subscribed once and never gets a second handler.
                    if (form == null ||
                        form.IsDisposed)
                    {
                        form = new StockSelectForm();
                        form.CodeListChanged += this.OnCodeListChanged;
                        codeSelWndDic[type] = form;
                    }
                    // The three flags enable content, ordering and direction. Stocks, industries
                    // and indexes use all three, analysts drop ordering, institutions keep only
                    // direction, and dates drop the content choice.
                    InitOptionCheck(true,true,true);
                    // The report config type is set again on every Init, whether the form was just
                    // created or taken from the cache.
                    form.SetReportConfigType(ReportConfigType.Stock_Point_Data);
                    fillPanel.Controls.Add(form);
                    break;
                case FillDataType.EstateIndustryCodeType:
                    Text = "行业选择";
                    if (form == null || form.IsDisposed)
                    {
                        form = new StockSelectForm();
                        form.CodeListChanged += this.OnCodeListChanged;
                        codeSelWndDic[type] = form;
                    }
                    InitOptionCheck(true, true, true);
                    form.SetReportConfigType(ReportConfigType.Industry_Point_Data);
                    fillPanel.Controls.Add(form);
                    break;
                case FillDataType.StockIndexCodeType:
                    Text = "指数选择";
                    if (form == null || form.IsDisposed)
                    {
                        form = new StockSelectForm();
                        form.CodeListChanged += this.OnCodeListChanged;
                        codeSelWndDic[type] = form;
                    }
                    InitOptionCheck(true, true, true);
                    form.SetReportConfigType(ReportConfigType.Index_Point_Data);
                    fillPanel.Controls.Add(form);
                    break;
                case FillDataType.ResearchCodeType:
                    Text = "研究员填充";
                    if (form == null || form.IsDisposed)
                    {
                        form = new StockSelectForm();
                        form.CodeListChanged += this.OnCodeListChanged;
                        codeSelWndDic[type] = form;
                    }
                    InitOptionCheck(true, false, true);
                    form.SetReportConfigType(ReportConfigType.AnalystType);
                    fillPanel.Controls.Add(form);
                    break;
                case FillDataType.DateFillType:
                    Text = "日期填充";
                    fillBtn.Enabled = true;
                    // The date form is recreated only after disposal, so its earlier settings
                    // carry over between Init calls on the same instance.
                    if (mTimeSettingsForm == null || mTimeSettingsForm.IsDisposed)
                    {
                        mTimeSettingsForm = new TimeSeriesSettingsForm(true);
                    }
                    InitOptionCheck(false, true, true);
                    fillPanel.Controls.Add(mTimeSettingsForm);
                    break;
                case FillDataType.OrgCodeType:
                    Text = "机构填充";
                    if (form == null || form.IsDisposed)
                    {
                        form = new StockSelectForm();
                        form.CodeListChanged += this.OnCodeListChanged;
                        codeSelWndDic[type] = form;
                    }
                    InitOptionCheck(false, false, true);
                    form.SetReportConfigType(ReportConfigType.InstitutionType);
                    fillPanel.Controls.Add(form);
                    break;
            }
        }

        /// <summary>
        /// Disabled panels still keep their checked radio button. FillCodeData looks at each
        /// panel's Enabled state, not only at its buttons, to decide which options apply.
        /// </summary>
        private void InitOptionCheck(bool hasContent = true, bool hasOrder = true, bool hasLayout = true)
        {
            contectPanel.Enabled = hasContent;
            orderPanel.Enabled = hasOrder;
            layoutPanel.Enabled = hasLayout;
        }
        private void fillBtn_Click(object sender, EventArgs e)
        {
            InsertFillData();
        }

        /// <summary>
        /// Only the form of the current type matters. Events from a cached form of another type
        /// look up the current one instead, so they cannot enable the button for the wrong
        /// selection.
        /// </summary>
        private void OnCodeListChanged()
        {
            BaseSelectForm form;
            codeSelWndDic.TryGetValue(mCurFillDataType, out form);
            if (form != null &&
                !form.IsDisposed)
            {
                var lst = form.GetCodeList();
                // An empty code list disables the button again, so FillCodeData is normally
                // reached with at least one entry.
                fillBtn.Enabled = lst.Count > 0;
            }
        }

        private void InsertFillData()
        {
            switch (mCurFillDataType)
            {
                case FillDataType.StockCodeType:
                case FillDataType.EstateIndustryCodeType:
                case FillDataType.StockIndexCodeType:
                case FillDataType.OrgCodeType:
                case FillDataType.ResearchCodeType:
                {
                    BaseSelectForm form;
                    codeSelWndDic.TryGetValue(mCurFillDataType, out form);
                    // The button is enabled from GetCodeList, but the filled values come from
                    // GetSelectionList, whose items supply both Code and Name.
                    FillCodeData(form.GetSelectionList());
                    break;
                }
                case FillDataType.DateFillType:
                {
                    FillDateData();
                    break;
                }
            }
        }

        /// <summary>
        /// Writes one item per column in horizontal mode and one per row in vertical mode. With
        /// both fields, the code takes slot 0 and the name slot 1. With only one field, that field
        /// takes slot 0. For example, three items, horizontal, with code and name fill a 2×3 array,
        /// and item 1 lands at [0,1] (apostrophe plus code) and [1,1] (name). Codes always get a
        /// leading apostrophe, names never do.
        /// </summary>
        private void SetArrayData(ref Array fillArray, List<SelectionData> dataDic, bool hasCode = true, bool hasName = true)
        {
            int index = 0;
            foreach (var data in dataDic)
            {
                // The direction is read for each item, so the array passed in must already have
                // the shape that matches the current radio button.
                if(horizontalRadioBtn.Checked)
                {
                    if (hasCode)
                    {
                        fillArray.SetValue("'" + data.Code, 0, index);
                    }
                    if(hasName)
                    {
                        fillArray.SetValue(data.Name, hasCode ? 1 : 0, index);
                    }
                }
                else
                {
                    if (hasCode)
                    {
                        fillArray.SetValue("'" + data.Code, index, 0);
                    }
                    if (hasName)
                    {
                        fillArray.SetValue(data.Name, index, hasCode ? 1 : 0);
                    }
                }
                index++;
            }
        }

        /// <summary>
        /// Picks the array shape from the content option, optionally sorts dataList in place, fills
        /// the array through SetArrayData and raises ConfigComplete. An empty list returns before
        /// any array is built or any event is raised.
        /// </summary>
        private void FillCodeData(List<SelectionData> dataList)
        {
            Array fillArray = null;
            int count = dataList.Count;
            if (count <= 0)
            {
                return;
            }
            // The two-field layout applies only while the content panel is enabled. With the panel
            // disabled, as for institutions, the else branch is taken even when the code-and-name
            // button is still checked.
            if (codeNameRadioBtn.Checked && contectPanel.Enabled)
            {
                if(horizontalRadioBtn.Checked)
                {
                    // Horizontal means 2 rows by count columns. Vertical means count rows by 2
                    // columns, which matches the slot indexes SetArrayData writes.
                    fillArray = System.Array.CreateInstance(typeof(object), 2, count);
                }
                else
                {
                    fillArray = System.Array.CreateInstance(typeof(object), count, 2);
                }
                // Sorting happens only when the order panel is enabled. Analysts and institutions
                // therefore keep the selection order even if ascending or descending is checked.
                if (orderPanel.Enabled)
                {
                    if (ascRadioBtn.Checked)
                    {
                        SelectionDataCompare sdc = new SelectionDataCompare();
                        dataList.Sort(sdc);
                    }
                    else if (descRadioBtn.Checked)
                    {
                        // Descending is produced by sorting ascending with the same comparer and
                        // then reversing the list.
                        SelectionDataCompare sdc = new SelectionDataCompare();
                        dataList.Sort(sdc);
                        dataList.Reverse();
                    }
                }

                SetArrayData(ref fillArray, dataList);
            }
            else if (codeRadioBtn.Checked ||
                         nameRadioBtn.Checked || !contectPanel.Enabled)
            {
                if (horizontalRadioBtn.Checked)
                {
                    fillArray = System.Array.CreateInstance(typeof(object), 1, count);
                }
                else
                {
                    fillArray = System.Array.CreateInstance(typeof(object), count, 1);
                }
                if (orderPanel.Enabled)
                {
                    if (ascRadioBtn.Checked)
                    {
                        SelectionDataCompare sdc = new SelectionDataCompare();
                        dataList.Sort(sdc);
                    }
                    else if (descRadioBtn.Checked)
                    {
                        SelectionDataCompare sdc = new SelectionDataCompare();
                        dataList.Sort(sdc);
                        dataList.Reverse();
                    }
                }

                // With the content panel enabled, exactly one of the code or name flags is true
                // here, so one slot per item is written at index 0.
                if (contectPanel.Enabled)
                {
                    SetArrayData(ref fillArray, dataList, codeRadioBtn.Checked, nameRadioBtn.Checked);
                }
                else
                {
                    // When the content option does not apply, only codes are written.
                    SetArrayData(ref fillArray, dataList, true, false);
                }
            }
            if (fillArray.Length > 0)
            {
                ConfigComplete(fillArray);
            }
        }

        /// <summary>
        /// Adds one candidate period-end date to dateList, skipping duplicates. The candidate must
        /// lie after firstDate and on or before endDate. For the calendar type the candidate is
        /// used as it is. For trading types, a candidate that is not in the trade dictionary is
        /// replaced by the nearest earlier trading day found by walking back one day at a time.
        /// </summary>
        private void GetDate(ref List<string> dateList,DateTime endDate,DateTime firstDate,DateTime tmpDate,DateType type = DateType.AllDateType)
        {
            if(type == DateType.AllDateType)
            {
                // The endDate bound is inclusive and the firstDate bound is exclusive. Callers add
                // the start date themselves, so a period end equal to the start date is not added
                // twice.
                if (tmpDate > endDate)
                {
                    return;
                }
                if (tmpDate > firstDate)
                {
                    var tmpDateStr = tmpDate.ToString("yyyyMMdd");
                    if (!dateList.Contains(tmpDateStr))
                    {
                        dateList.Add(tmpDateStr);
                    }
                }
            }
            else
            {
                Dictionary<string, DateInfo> dateItemDic;
                // ShenzhenDateType selects one key in ConfigData.TradeInfoDic and every other
                // non-calendar type selects the other. When the key is absent, nothing is added.
                var tradeId = type == DateType.ShenzhenDateType ? "001002" : "001001";
                if (ConfigData.TradeInfoDic.TryGetValue(tradeId, out dateItemDic))
                {
                    if (tmpDate > endDate)
                    {
                        return;
                    }
                    if (tmpDate > firstDate)
                    {
                        var tmpDateStr = tmpDate.ToString("yyyyMMdd");
                        if (dateItemDic.ContainsKey(tmpDateStr))
                        {
                            if (!dateList.Contains(tmpDateStr))
                            {
                                dateList.Add(tmpDateStr);
                            }
                        }
                        else
                        {
                            // Each earlier day is looked up before the stop tests run. The walk
                            // can therefore still take firstDate itself, or the last day of the
                            // previous month. For example, if no day from the 1st through the 30th
                            // of a month ending on the 31st is in the dictionary, the last day of
                            // the previous month is checked and taken if present, and then the
                            // loop stops.
                            DateTime tmpDateCopy = tmpDate;
                            var tmpMonth = tmpDate.Month;
                            while (true)
                            {
                                tmpDateCopy = tmpDateCopy.AddDays(-1);
                                var tmpDateStr2 = tmpDateCopy.ToString("yyyyMMdd");
                                if (dateItemDic.ContainsKey(tmpDateStr2)) 
                                {
                                    if (!dateList.Contains(tmpDateStr2))
                                    {
                                        dateList.Add(tmpDateStr2);
                                    }
                                    break;
                                }

                                if(tmpMonth != tmpDateCopy.Month ||
                                    tmpDateCopy <= firstDate)
                                {
                                    break;
                                }
                            }
                            
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Lays the yyyyMMdd strings out as a single row (horizontal) or a single column (vertical)
        /// of yyyy-MM-dd strings. An empty list gives a zero-length array, and then no event is
        /// raised.
        /// </summary>
        private void SetDateFillArray(List<string> dateList)
        {
            var count = dateList.Count;
            Array fillArray = null;
            if (horizontalRadioBtn.Checked)
            {
                fillArray = System.Array.CreateInstance(typeof(object), 1, count);
                // Descending reverses the order in which FillDateData built the list. Any other
                // order option keeps that order unchanged.
                if (descRadioBtn.Checked)
                {
                    dateList.Reverse();
                }
                for (var i = 0; i < dateList.Count; i++)
                {
                    // Every entry was produced with the yyyyMMdd format, so this exact parse reads
                    // it back and only the separators change.
                    var tmp = DateTime.ParseExact(dateList[i], "yyyyMMdd", System.Globalization.CultureInfo.CurrentCulture);
                    fillArray.SetValue(tmp.ToString("yyyy-MM-dd"), 0, i);
                }
            }
            else
            {
                fillArray = System.Array.CreateInstance(typeof(object), count, 1);
                if (descRadioBtn.Checked)
                {
                    dateList.Reverse();
                }
                for (var i = 0; i < dateList.Count; i++)
                {
                    var tmp = DateTime.ParseExact(dateList[i], "yyyyMMdd", System.Globalization.CultureInfo.CurrentCulture);
                    fillArray.SetValue(tmp.ToString("yyyy-MM-dd"), i, 0);
                }
            }

            if (fillArray.Length > 0)
            {
                ConfigComplete(fillArray);
            }
        }

        /// <summary>
        /// Builds the date list from the settings form and passes it to SetDateFillArray. Nothing
        /// happens if the settings form has not been created or has been disposed. For the calendar
        /// type, the start date is always the first entry and the end date the last. For trading
        /// types, both are included only when they are trading days.
        /// </summary>
        private void FillDateData()
        {
            if (mTimeSettingsForm != null && !mTimeSettingsForm.IsDisposed)
            {
                TimeFillSetting mTimeSetting = new TimeFillSetting();
                List<string> dateList = new List<string>();
                mTimeSettingsForm.GetTimeSettings(ref mTimeSetting);
                // The start and end strings from the settings are converted with
                // Convert.ToDateTime, so their format must be one the current culture can parse.
                var tmp = Convert.ToDateTime(mTimeSetting.StartDate);
                var todayDate = Convert.ToDateTime(mTimeSetting.EndDate);
                // firstDate keeps the original start date for GetDate and the fallback walks,
                // while tmp is advanced by each interval loop.
                DateTime firstDate = tmp;
                if (mTimeSetting.TypeId == DateType.AllDateType)
                {
                    //全部日期
                    dateList.Add(tmp.ToString("yyyyMMdd"));
                    switch (mTimeSetting.Interval)
                    {
                        case DateIntervalType.DayIntervalType:
                        case DateIntervalType.CusDayIntervalType:
                        {
                            // Steps are taken in whole days, strictly before the end date, and the
                            // end date is appended after the switch. For example, a start of Jan
                            // 1, a custom step of 3 and an end of Jan 10 give Jan 1, 4, 7 and then
                            // 10.
                            var addRang = mTimeSetting.Interval == DateIntervalType.DayIntervalType ? 1 : mTimeSetting.CusDay;
                                tmp = tmp.AddDays(addRang);
                                while (tmp < todayDate)
                                {
                                    var tmpDate = tmp.ToString("yyyyMMdd");
                                    if (!dateList.Contains(tmpDate))
                                    {
                                        dateList.Add(tmpDate);
                                    }
                                    tmp = tmp.AddDays(addRang);
                                }
                                break;
                            }
                        case DateIntervalType.WeekIntervalType:
                        {
                                // Each day after the start and before the end is tested one by
                                // one, so a start or end that falls on a Sunday is not listed by
                                // this loop.
                                tmp = tmp.AddDays(1);
                                while (tmp < todayDate)
                                {
                                    // The weekly calendar series lists the Sundays strictly
                                    // between the start and end dates. The trading series below
                                    // uses Fridays instead.
                                    if (tmp.DayOfWeek == System.DayOfWeek.Sunday)
                                    {
                                        var tmpDate = tmp.ToString("yyyyMMdd");
                                        if (!dateList.Contains(tmpDate))
                                        {
                                            dateList.Add(tmpDate);
                                        }
                                    }
                                    tmp = tmp.AddDays(1);
                                }
                                break;
                            }
                        case DateIntervalType.MouthIntervalType:
                        {
                                // Moves to the first of tmp's month, adds one month and steps back
                                // a day, which gives the last day of tmp's month. A start on Jan
                                // 15, 2024 gives Jan 31.
                                var next = tmp.AddDays(1 - tmp.Day);
                                next = next.AddMonths(1);
                                tmp = next.AddDays(-1);
                                while (tmp < todayDate)
                                {
                                    var tmpDate = tmp.ToString("yyyyMMdd");
                                    if (!dateList.Contains(tmpDate))
                                    {
                                        dateList.Add(tmpDate);
                                    }
                                    // AddMonths alone would drift: Feb 29 plus one month is Mar
                                    // 29. Recomputing from the first of the month brings it back
                                    // to Mar 31.
                                    tmp = tmp.AddMonths(1);
                                    next = tmp.AddDays(1 - tmp.Day);
                                    next = next.AddMonths(1);
                                    tmp = next.AddDays(-1);
                                }
                                break;
                            }
                        case DateIntervalType.SeasonIntervalType:
                        {
                                // Visits each calendar year from the start date's to the end
                                // date's. GetDate drops the period ends on or before the start
                                // date or after the end date.
                                while (tmp.Year <= todayDate.Year)
                                {
                                    GetDate(ref dateList, todayDate, firstDate, new DateTime(tmp.Year, 3, 31));
                                    GetDate(ref dateList, todayDate, firstDate, new DateTime(tmp.Year, 6, 30));
                                    GetDate(ref dateList, todayDate, firstDate, new DateTime(tmp.Year, 9, 30));
                                    GetDate(ref dateList, todayDate, firstDate, new DateTime(tmp.Year, 12, 31));

                                    tmp = tmp.AddYears(1);
                                }
                                break;
                            }
                        case DateIntervalType.HalfYearIntervalType:
                            {
                                while (tmp.Year <= todayDate.Year)
                                {
                                    // Uses the same yearly walk and filtering as the season case,
                                    // with only the two half-year ends.
                                    GetDate(ref dateList, todayDate, firstDate, new DateTime(tmp.Year, 6, 30));
                                    GetDate(ref dateList, todayDate, firstDate, new DateTime(tmp.Year, 12, 31));

                                    tmp = tmp.AddYears(1);
                                }
                                break;
                            }
                        case DateIntervalType.YearIntervalType:
                            {
                                // Takes Dec 31 of each year while tmp is before the end date. For
                                // example, a start of 2022-06-01 and an end of 2024-03-01 give
                                // 20221231 and 20231231, and then the end date is appended.
                                while (tmp < todayDate)
                                {
                                    GetDate(ref dateList, todayDate, firstDate, new DateTime(tmp.Year, 12, 31));
                                    tmp = tmp.AddYears(1);
                                }
                                break;
                            }
                    }

                    // The list always holds at least the start date here, so Last is safe. The end
                    // date is appended unless an interval already finished on it, for example when
                    // the start and end are equal.
                    if(dateList.Last() != todayDate.ToString("yyyyMMdd"))
                    {
                        dateList.Add(todayDate.ToString("yyyyMMdd"));
                    }
                }
                else
                {
                    Dictionary<string, DateInfo> dateItemDic;
                    var tradeId = mTimeSetting.TypeId == DateType.ShenzhenDateType ? "001002" : "001001";
                    if (ConfigData.TradeInfoDic.TryGetValue(tradeId, out dateItemDic))
                    {
                        // A trade calendar with one entry or fewer ends the fill here, before
                        // SetDateFillArray, so no event is raised.
                        if (dateItemDic.Count <= 1)
                        {
                            return;
                        }
                        string tmpDate;
                        // Unlike the calendar path, the start date is added only if it is itself a
                        // trading day. No earlier day is substituted for it.
                        if (dateItemDic.ContainsKey(tmp.ToString("yyyyMMdd")))
                        {
                            tmpDate = tmp.ToString("yyyyMMdd");
                            dateList.Add(tmpDate);
                        }
                        switch (mTimeSetting.Interval)
                        {
                            // Lists every trading day strictly between the start and end dates.
                            // Non-trading days are simply skipped, with no fallback.
                            case DateIntervalType.DayIntervalType:
                                {
                                    tmp = tmp.AddDays(1);
                                    while (tmp < todayDate)
                                    {
                                        tmpDate = tmp.ToString("yyyyMMdd");
                                        if (dateItemDic.ContainsKey(tmpDate))
                                        {
                                            if (!dateList.Contains(tmpDate))
                                            {
                                                dateList.Add(tmpDate);
                                            }
                                        }
                                        tmp = tmp.AddDays(1);
                                    }
                                    break;
                                }
                            case DateIntervalType.CusDayIntervalType:
                            {
                                // Counts the trading days after the start and keeps every
                                // CusDay-th one. For example, with CusDay 3 and seven trading days
                                // after the start, the 3rd and 6th are added. Calendar days that
                                // are not trading days are not counted.
                                var addRang = mTimeSetting.CusDay;
                                var cusTmpCount = 0;
                                tmp = tmp.AddDays(1);
                                while (tmp < todayDate)
                                {
                                    tmpDate = tmp.ToString("yyyyMMdd");
                                    if (dateItemDic.ContainsKey(tmpDate))
                                    {
                                        cusTmpCount++;
                                        if (!dateList.Contains(tmpDate) &&
                                            cusTmpCount == addRang)
                                        {
                                            dateList.Add(tmpDate);
                                            cusTmpCount = 0;
                                        }
                                    }
                                    tmp = tmp.AddDays(1);
                                }
                                break;
                            }
                            case DateIntervalType.WeekIntervalType:
                                {
                                    tmp = tmp.AddDays(1);
                                    while (tmp < todayDate)
                                    {
                                        tmpDate = tmp.ToString("yyyyMMdd");
                                        // Only Fridays are candidates. Each other day in the loop
                                        // is only advanced past.
                                        if (tmp.DayOfWeek == System.DayOfWeek.Friday)
                                        {
                                            if (dateItemDic.ContainsKey(tmpDate))
                                            {
                                                if (!dateList.Contains(tmpDate))
                                                {
                                                    dateList.Add(tmpDate);
                                                }
                                            }
                                            else
                                            {
                                                // A Friday that is not a trading day falls back to
                                                // the first earlier trading day. The walk goes back
                                                // through Thursday and stops once Sunday has been
                                                // checked (Sunday ends the loop) or firstDate
                                                // is reached.
                                                var tmpDateCopy = tmp;
                                                var tmpIndex = System.DayOfWeek.Friday;
                                                while (tmpIndex > System.DayOfWeek.Sunday)
                                                {
                                                    tmpDateCopy = tmpDateCopy.AddDays(-1);
                                                    var tmpDateStr2 = tmpDateCopy.ToString("yyyyMMdd");
                                                    if (dateItemDic.ContainsKey(tmpDateStr2))
                                                    {
                                                        if (!dateList.Contains(tmpDateStr2))
                                                        {
                                                            dateList.Add(tmpDateStr2);
                                                        }
                                                        break;
                                                    }
                                                    else if (tmpDateCopy <= firstDate)
                                                    {
                                                        break;
                                                    }
                                                    tmpIndex = tmpDateCopy.DayOfWeek;
                                                }
                                            }
                                        }
                                        tmp = tmp.AddDays(1);
                                    }
                                    break;
                                }
                            case DateIntervalType.MouthIntervalType:
                                {
                                    // Uses the same month-end stepping as the calendar path. A
                                    // month end that is not a trading day falls back to an earlier
                                    // trading day in the same way GetDate does.
                                    var next = tmp.AddDays(1 - tmp.Day);
                                    next = next.AddMonths(1);
                                    tmp = next.AddDays(-1);
                                    while (tmp < todayDate)
                                    {
                                        tmpDate = tmp.ToString("yyyyMMdd");
                                        if (dateItemDic.ContainsKey(tmpDate))
                                        {
                                            if (!dateList.Contains(tmpDate))
                                            {
                                                dateList.Add(tmpDate);
                                            }
                                        }
                                        else
                                        {
                                            DateTime tmpDateCopy = tmp;
                                            var tmpMonth = tmpDateCopy.Month;
                                            while (true)
                                            {
                                                tmpDateCopy = tmpDateCopy.AddDays(-1);
                                                var tmpDateStr2 = tmpDateCopy.ToString("yyyyMMdd");
                                                if (dateItemDic.ContainsKey(tmpDateStr2))
                                                {
                                                    if (!dateList.Contains(tmpDateStr2))
                                                    {
                                                        dateList.Add(tmpDateStr2);
                                                    }
                                                    break;
                                                }

                                                if (tmpMonth != tmpDateCopy.Month ||
                                                    tmpDateCopy <= firstDate)
                                                {
                                                    break;
                                                }
                                            }

                                        }
                                        tmp = tmp.AddMonths(1);
                                        next = tmp.AddDays(1 - tmp.Day);
                                        next = next.AddMonths(1);
                                        tmp = next.AddDays(-1);
                                    }
                                    break;
                                }
                            case DateIntervalType.SeasonIntervalType:
                                {
                                    while (tmp.Year <= todayDate.Year)
                                    {
                                        // Passing TypeId makes GetDate use the trading calendar,
                                        // including its fallback walk for period ends that are not
                                        // trading days.
                                        GetDate(ref dateList, todayDate, firstDate, new DateTime(tmp.Year, 3, 31), mTimeSetting.TypeId);
                                        GetDate(ref dateList, todayDate, firstDate, new DateTime(tmp.Year, 6, 30), mTimeSetting.TypeId);
                                        GetDate(ref dateList, todayDate, firstDate, new DateTime(tmp.Year, 9, 30), mTimeSetting.TypeId);
                                        GetDate(ref dateList, todayDate, firstDate, new DateTime(tmp.Year, 12, 31), mTimeSetting.TypeId);

                                        tmp = tmp.AddYears(1);
                                    }
                                    break;
                                }
                            case DateIntervalType.HalfYearIntervalType:
                                {
                                    while (tmp.Year <= todayDate.Year)
                                    {
                                        GetDate(ref dateList, todayDate, firstDate, new DateTime(tmp.Year, 6, 30), mTimeSetting.TypeId);
                                        GetDate(ref dateList, todayDate, firstDate, new DateTime(tmp.Year, 12, 31), mTimeSetting.TypeId);

                                        tmp = tmp.AddYears(1);
                                    }
                                    break;
                                }
                            case DateIntervalType.YearIntervalType:
                                {
                                    while (tmp < todayDate)
                                    {
                                        // The yearly walk matches the calendar path, but each Dec
                                        // 31 goes through the trading-day check and fallback in
                                        // GetDate.
                                        GetDate(ref dateList, todayDate, firstDate, new DateTime(tmp.Year, 12, 31), mTimeSetting.TypeId);
                                        tmp = tmp.AddYears(1);
                                    }
                                    break;
                                }
                        }
                        // The end date is appended only if it is a trading day and not already the
                        // last entry. The extra Count check is needed because this list can still
                        // be empty when the start date was not a trading day.
                        var tmpDateStr = todayDate.ToString("yyyyMMdd");
                        if (dateItemDic.ContainsKey(tmpDateStr))
                        {
                            if(dateList.Count > 0)
                            {
                                if (dateList.Last() != tmpDateStr)
                                {
                                    dateList.Add(tmpDateStr);
                                }
                            }
                            else
                            {
                                dateList.Add(tmpDateStr);
                            }
                            
                        }
                    }
                }
                // Also reached with an empty list for trading types. SetDateFillArray then builds
                // a zero-length array and raises nothing.
                SetDateFillArray(dateList);
            }
        }
        
    }
}
