/*
 * A user control that collects time-series query options: trading or calendar days with an
 * exchange, a date range, how non-trading days are filled, and a sampling interval.
 * GetTimeSettings fills a caller's TimeFillSetting and GetSettings builds a new
 * TimeSeriesSettings; both read the current control states and turn the range into yyyy-MM-dd
 * strings, either straight from the two pickers or by moving one picker date by a count and unit.
 * The CheckedChanged handlers only enable or disable the inputs that belong to the chosen option.
 * The blockEvent flag is shared by the constructor and the handlers and keeps the handlers idle
 * while defaults are set.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using PriroTra;

namespace WelteRio
{
    public partial class TimeSeriesSettingsForm : UserControl
    {
        /// <summary>
        /// While true, every handler except the empty fill-style one returns at once, so enabled
        /// states during setup come only from the constructor's own assignments.
        /// </summary>
        private bool blockEvent;

        /// <summary>
        /// When isFill is true the fill-style group is disabled, so the user cannot change it, but
        /// GetSettings still reports the default 空.
        /// </summary>
        public TimeSeriesSettingsForm(bool isFill = false)
        {
            InitializeComponent();

            // Checking the default radios below raises CheckedChanged, but the handlers skip while
            // the flag is set, which is why the push counts, units and custom count are disabled
            // by hand here to match the defaults.
            blockEvent = true;

            radioButtonTradingDay.Checked = true;
            radioButtonStartEndDate.Checked = true;
            radioButtonEmpty.Checked = true;
            radioButtonDay.Checked = true;
            numericUpDownCustom.Enabled = false;
            numericUpDownPushBack.Enabled = false;
            numericUpDownPushForward.Enabled = false;
            comboBoxPushBackUnit.Enabled = false;
            comboBoxPushForwardUnit.Enabled = false;

            // Binding is by member name: mId is the value member and mValue the shown text; both
            // readers compare mId with 001001 to tell the two exchanges apart.
            var exchangeItems = new List<ComboBoxItem>();
            exchangeItems.Add(new ComboBoxItem("001001", "上海证券交易所"));
            exchangeItems.Add(new ComboBoxItem("001002", "深圳证券交易所"));
            comboBoxExchange.DataSource = exchangeItems;
            comboBoxExchange.ValueMember = "mId";
            comboBoxExchange.DisplayMember = "mValue";
            comboBoxExchange.SelectedValue = "001001";

            // These unit strings are exactly what the switch statements in GetStartEndDate and
            // GetSettings match on; a text changed here but not there leaves the computed date
            // equal to the picker date.
            comboBoxPushBackUnit.Items.AddRange(new object[]
            {
                ("日"),
                ("周"),
                ("月"),
                ("季"),
                ("半年"),
                ("年")
            });
            comboBoxPushBackUnit.SelectedIndex = 0;
            comboBoxPushForwardUnit.Items.AddRange(new object[]
            {
                ("日"),
                ("周"),
                ("月"),
                ("季"),
                ("半年"),
                ("年")
            });
            comboBoxPushForwardUnit.SelectedIndex = 0;
            // The default range runs from 21 days before today to yesterday; the time of day from
            // Now is dropped by the yyyy-MM-dd formatting.
            dateTimePickerStart.Value = System.DateTime.Now.AddDays(-21);
            dateTimePickerEnd.Value = System.DateTime.Now.AddDays(-1);

            blockEvent = false;

            if (isFill)
                groupBox2.Enabled = false;
        }

        /// <summary>
        /// 获取时间参数
        /// </summary>
        /// <param name="set"></param>
        public void
        GetTimeSettings(ref TimeFillSetting set)
        {
            //独立日类型ID
            set.TypeId = DateType.AllDateType;
            // TypeId stays AllDateType for calendar days, and also for trading days when no
            // exchange item is selected; otherwise id 001001 gives the Shanghai type and any other
            // id the Shenzhen type.
            if (radioButtonTradingDay.Checked)
            {
                var selectedItem =
                    (ComboBoxItem)comboBoxExchange.SelectedItem;
                if (selectedItem != null)
                {
                    set.TypeId = selectedItem.mId == ("001001")
                        ? DateType.ShanghaiDateType
                        : DateType.ShenzhenDateType;
                }
            }

            //起止日期
            string startDate;
            string endDate;
            GetStartEndDate(out startDate, out endDate);
            set.StartDate = startDate;
            set.EndDate = endDate;

            //时间间隔
            if (radioButtonDay.Checked)
            {
                // Radio buttons in one group box uncheck each other and the constructor checks 日,
                // so exactly one branch assigns Interval; fields a branch does not touch, such as
                // CusDay, keep what the caller's object already held.
                set.Interval = DateIntervalType.DayIntervalType;
            }
            else if (radioButtonWeek.Checked)
            {
                set.Interval = DateIntervalType.WeekIntervalType;
            }
            else if (radioButtonMonth.Checked)
            {
                set.Interval = DateIntervalType.MouthIntervalType;
            }
            else if (radioButtonQuarter.Checked)
            {
                set.Interval = DateIntervalType.SeasonIntervalType;
            }
            else if (radioButtonHalfAYear.Checked)
            {
                set.Interval = DateIntervalType.HalfYearIntervalType;
            }
            else if (radioButtonYear.Checked)
            {
                set.Interval = DateIntervalType.YearIntervalType;
            }
            else if (radioButtonCustom.Checked)
            {
                set.Interval = DateIntervalType.CusDayIntervalType;
                // DecimalPlaces is left at 0 and Minimum is 1, so the cast yields a whole count of
                // at least 1.
                set.CusDay = (int)numericUpDownCustom.Value;
            }
        }

        /// <summary>
        /// 获取起始日期和截止日期
        /// </summary>
        private void
        GetStartEndDate(out string startDate, out string endDate)
        {
            // Both outputs start empty and stay empty if no range radio is checked; in each branch
            // one end comes straight from a picker and only the other end is computed.
            startDate = "";
            endDate = "";
            if (radioButtonStartEndDate.Checked)
            {
                startDate = dateTimePickerStart.Value.ToString("yyyy-MM-dd");
                endDate = dateTimePickerEnd.Value.ToString("yyyy-MM-dd");
            }
            else if (radioButtonStartPushBack.Checked)
            {
                System.DateTime dtStart = dateTimePickerStart.Value;
                System.DateTime dtEnd = dtStart;
                startDate = dtStart.ToString("yyyy-MM-dd");
                int number = (int)numericUpDownPushBack.Value;
                string unit = comboBoxPushBackUnit.SelectedItem.ToString();
                // Worked example: count 2 with 季 adds 6 months, and 3 with 周 adds 21 days.
                // AddMonths clamps the day to the target month's length, so a 31st plus one month
                // lands on the last day of a 30-day month. A count of 0, the control's minimum,
                // gives an end equal to the start, and a result outside the DateTime range makes
                // the Add call throw ArgumentOutOfRangeException.
                switch (unit)
                {
                    case ("日"):
                        dtEnd = dtStart.AddDays(number);
                        break;
                    case ("周"):
                        dtEnd = dtStart.AddDays(number * 7);
                        break;
                    case ("月"):
                        dtEnd = dtStart.AddMonths(number);
                        break;
                    case ("季"):
                        dtEnd = dtStart.AddMonths(number * 3);
                        break;
                    case ("半年"):
                        dtEnd = dtStart.AddMonths(number * 6);
                        break;
                    case ("年"):
                        dtEnd = dtStart.AddYears(number);
                        break;
                }
                endDate = dtEnd.ToString("yyyy-MM-dd");
            }
            else if (radioButtonEndPushForward.Checked)
            {
                System.DateTime dtEnd = dateTimePickerEnd.Value;
                System.DateTime dtStart = dtEnd;
                endDate = dtEnd.ToString("yyyy-MM-dd");
                // The count is negated so the same Add calls move the start backwards from the end
                // date; for example 3 with 周 becomes -21 days and 1 with 半年 becomes -6 months.
                int number = (int)numericUpDownPushForward.Value * -1;
                string unit = comboBoxPushForwardUnit.SelectedItem.ToString();
                switch (unit)
                {
                    case ("日"):
                        dtStart = dtStart.AddDays(number);
                        break;
                    case ("周"):
                        dtStart = dtStart.AddDays(number * 7);
                        break;
                    case ("月"):
                        dtStart = dtStart.AddMonths(number);
                        break;
                    case ("季"):
                        dtStart = dtStart.AddMonths(number * 3);
                        break;
                    case ("半年"):
                        dtStart = dtStart.AddMonths(number * 6);
                        break;
                    case ("年"):
                        dtStart = dtStart.AddYears(number);
                        break;
                }
                startDate = dtStart.ToString("yyyy-MM-dd");
            }
        }

        /// <summary>
        /// 获取设置
        /// </summary>
        public TimeSeriesSettings GetSettings()
        {
            var settings = new TimeSeriesSettings();

            // 日期类型：日历日、交易日
            if (radioButtonTradingDay.Checked)
            {
                // 1 marks trading days and 0 calendar days; the exchange id is copied only for
                // trading days with a selected item, otherwise it keeps its initial value.
                settings.mDateType = 1;
                var selectedItem =
                    (ComboBoxItem)comboBoxExchange.SelectedItem;
                if (selectedItem != null)
                {
                    settings.mExchangeId = selectedItem.mId;
                }
            }
            else
            {
                settings.mDateType = 0;
            }

            // 起止日期
            if (radioButtonStartEndDate.Checked)
            {
                settings.mBeginDate = dateTimePickerStart.Value
                    .ToString("yyyy-MM-dd");
                settings.mEndDate = dateTimePickerEnd.Value
                    .ToString("yyyy-MM-dd");
            }
            else if (radioButtonStartPushBack.Checked)
            {
                System.DateTime dtStart = dateTimePickerStart.Value;
                System.DateTime dtEnd = dtStart;
                settings.mBeginDate = dtStart.ToString("yyyy-MM-dd");
                int number = (int)numericUpDownPushBack.Value;
                string unit = comboBoxPushBackUnit.SelectedItem.ToString();
                switch (unit)
                {
                    case ("日"):
                        dtEnd = dtStart.AddDays(number);
                        break;
                    case ("周"):
                        dtEnd = dtStart.AddDays(number * 7);
                        break;
                    case ("月"):
                        dtEnd = dtStart.AddMonths(number);
                        break;
                    case ("季"):
                        dtEnd = dtStart.AddMonths(number * 3);
                        break;
                    case ("半年"):
                        dtEnd = dtStart.AddMonths(number * 6);
                        break;
                    case ("年"):
                        dtEnd = dtStart.AddYears(number);
                        break;
                }
                settings.mEndDate = dtEnd.ToString("yyyy-MM-dd");
            }
            else if (radioButtonEndPushForward.Checked)
            {
                System.DateTime dtEnd = dateTimePickerEnd.Value;
                System.DateTime dtStart = dtEnd;
                settings.mEndDate = dtEnd.ToString("yyyy-MM-dd");
                int number = (int)numericUpDownPushForward.Value * -1;
                string unit = comboBoxPushForwardUnit.SelectedItem.ToString();
                switch (unit)
                {
                    case ("日"):
                        dtStart = dtStart.AddDays(number);
                        break;
                    case ("周"):
                        dtStart = dtStart.AddDays(number * 7);
                        break;
                    case ("月"):
                        dtStart = dtStart.AddMonths(number);
                        break;
                    case ("季"):
                        dtStart = dtStart.AddMonths(number * 3);
                        break;
                    case ("半年"):
                        dtStart = dtStart.AddMonths(number * 6);
                        break;
                    case ("年"):
                        dtStart = dtStart.AddYears(number);
                        break;
                }
                settings.mBeginDate = dtStart.ToString("yyyy-MM-dd");
            }

            //沿用前值、NULL、空
            if (radioButtonBeforeUse.Checked)
            {
                // Fill codes: 0 carries the previous value forward, 1 is NULL and 2 is empty.
                settings.mFillType = 0;
            }
            else if (radioButtonNull.Checked)
            {
                settings.mFillType = 1;
            }
            else if (radioButtonEmpty.Checked)
            {
                settings.mFillType = 2;
            }

            // 日期间隔
            var dateInterval = 0;
            // Encoding: 1 for 日, -1 through -5 for 周, 月, 季, 半年 and 年, and the custom day count
            // itself otherwise, so custom 1 gives the same value as 日; the value would stay 0 only
            // if no interval radio were checked.
            if (radioButtonDay.Checked)
            {
                dateInterval = 1;
            }
            else if (radioButtonWeek.Checked)
            {
                dateInterval = -1;
            }
            else if (radioButtonMonth.Checked)
            {
                dateInterval = -2;
            }
            else if (radioButtonQuarter.Checked)
            {
                dateInterval = -3;
            }
            else if (radioButtonHalfAYear.Checked)
            {
                dateInterval = -4;
            }
            else if (radioButtonYear.Checked)
            {
                dateInterval = -5;
            }
            else if (radioButtonCustom.Checked)
            {
                dateInterval = (int)numericUpDownCustom.Value;
            }

            settings.mDateInterval = dateInterval;

            return settings;
        }

        #region -- UI Event --

        private void OnDateTypeChanged(object sender, System.EventArgs e)
        {
            if (blockEvent)
                return;

            var flag = sender as RadioButton;
            // CheckedChanged fires for both the button being unchecked and the one being checked;
            // acting only on the checked sender handles each switch once, with its final state.
            if (flag != null && flag.Checked)
            {
                // The exchange only matters for trading days, so any other checked sender, which
                // in this group can only be the trading-day button, enables the combo.
                if (flag == radioButtonCalendarDay)
                {
                    comboBoxExchange.Enabled = false;
                }
                else
                {
                    comboBoxExchange.Enabled = true;
                }
            }
        }

        private void OnDateRangeTypeChanged(object sender, System.EventArgs e)
        {
            if (blockEvent)
                return;

            var flag = sender as RadioButton;
            if (flag != null && flag.Checked)
            {
                // Each branch enables exactly the inputs the chosen mode reads when dates are
                // computed and disables the rest; disabled controls keep their values, which the
                // readers then ignore.
                if (flag == radioButtonStartEndDate)
                {
                    labelPushBack.Enabled = false;
                    labelPushForward.Enabled = false;
                    numericUpDownPushBack.Enabled = false;
                    numericUpDownPushForward.Enabled = false;
                    comboBoxPushBackUnit.Enabled = false;
                    comboBoxPushForwardUnit.Enabled = false;

                    labelStartDate.Enabled = true;
                    labelEndDate.Enabled = true;
                    dateTimePickerStart.Enabled = true;
                    dateTimePickerEnd.Enabled = true;
                }
                else if (flag == radioButtonStartPushBack)
                {
                    labelEndDate.Enabled = false;
                    dateTimePickerEnd.Enabled = false;
                    labelPushForward.Enabled = false;
                    numericUpDownPushForward.Enabled = false;
                    comboBoxPushForwardUnit.Enabled = false;

                    labelStartDate.Enabled = true;
                    dateTimePickerStart.Enabled = true;
                    labelPushBack.Enabled = true;
                    numericUpDownPushBack.Enabled = true;
                    comboBoxPushBackUnit.Enabled = true;
                }
                else if (flag == radioButtonEndPushForward)
                {
                    labelStartDate.Enabled = false;
                    dateTimePickerStart.Enabled = false;
                    labelPushBack.Enabled = false;
                    numericUpDownPushBack.Enabled = false;
                    comboBoxPushBackUnit.Enabled = false;

                    labelEndDate.Enabled = true;
                    dateTimePickerEnd.Enabled = true;
                    labelPushForward.Enabled = true;
                    numericUpDownPushForward.Enabled = true;
                    comboBoxPushForwardUnit.Enabled = true;
                }
            }
        }

        private void OnFillStyleChanged(object sender, System.EventArgs e)
        {
        }

        private void OnDateIntervalChanged(object sender, System.EventArgs e)
        {
            if (blockEvent)
                return;

            var flag = sender as RadioButton;
            if (flag != null && flag.Checked)
            {
                // The custom count is read only when 自定义 is checked, so it is editable only then.
                if (flag == radioButtonCustom)
                {
                    numericUpDownCustom.Enabled = true;
                }
                else
                {
                    numericUpDownCustom.Enabled = false;
                }
            }
        }

        #endregion
    }
}
