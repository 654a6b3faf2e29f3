/*
 * A four-page wizard dialog that collects codes, time settings, indicators and output settings for
 * a time-series report, swapping one page at a time into the shared panel. The code page's class
 * and title depend on mReportType. SetReportConfigType or InitConfig must run before navigation,
 * because they create the pages the handlers use. OnNextClick and OnPrevClick move the steps
 * counter, and on the code and indicator pages they enable Next only when something is selected.
 * OnCompleteClick passes the output page's data to ConfigComplete and closes the dialog.
 */
using PriroTra;
using GGUserForm;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace WelteRio {
	public partial class TimeSeriesReportForm : Form {
		#region 成员变量
		/// <summary>
		/// Current wizard page: 0 code selection, 1 time-series settings, 2 indicator selection, 3
		/// output settings; the navigation handlers keep it within 0..3.
		/// </summary>
		int steps = 0;

        ReportConfigType mReportType = ReportConfigType.Stock_Time_Data;
        /// <summary>
        /// Holds one code selection form per report type, reused across InitConfig calls and
        /// recreated only after it has been disposed.
        /// </summary>
        Dictionary<ReportConfigType, BaseSelectForm> mCodeSelWndDic;

        TimeSeriesSettingsForm mTimeSettingsForm;
        IndicatorSelectForm mIndicatorSelForm;
        OutputForm mOutputForm;
		#endregion

		#region 构造函数
		public TimeSeriesReportForm() {
			InitializeComponent();
			steps = 0;
            mCodeSelWndDic = new Dictionary<ReportConfigType, BaseSelectForm>();
			buttonPrev.Hide();
			buttonComplete.Hide();
			// Next stays disabled until the code selection reports a non-empty list through
			// OnCodeListChanged.
			buttonNext.Enabled = false;
		}
		#endregion

		#region 公共方法
        /// <summary>
        /// Changing the type restarts the wizard at the first page.
        /// </summary>
        public void SetReportConfigType(ReportConfigType type) {
            mReportType = type;
            InitConfig();
        }

        public ReportConfigType GetReportConfigType() {
            return mReportType;
        }

		/// <summary>
		/// Resets to page 0 and shows the code selection form for mReportType, creating it when
		/// none is cached or the cached one is disposed; each switch arm pairs two report types
		/// that share a title and a form class. The later pages are created once, given the current
		/// type and hidden.
		/// </summary>
		public void InitConfig() {
			steps = 0;
			buttonPrev.Hide();
			buttonComplete.Hide();
			buttonNext.Show();

            BaseSelectForm stockForm = null;
            mCodeSelWndDic.TryGetValue(mReportType, out stockForm);
            switch (mReportType) {
                case ReportConfigType.Industry_Time_Data:
                case ReportConfigType.REPORT_TS_SECTOR_MEM: {
                    this.Text = "行业选择";
                    if (stockForm == null || stockForm.IsDisposed) {
                        stockForm = new StockSelectForm();
                        stockForm.CodeListChanged += OnCodeListChanged;
                        mCodeSelWndDic[mReportType] = stockForm;
                    }
                }
                    break;
                case ReportConfigType.Index_Time_Data:
                case ReportConfigType.REPORT_TS_MARKET_MEM: {
                    this.Text = "指数选择";
                    if (stockForm == null || stockForm.IsDisposed) {
                        stockForm = new StockSelectForm();
                        stockForm.CodeListChanged += OnCodeListChanged;
                        mCodeSelWndDic[mReportType] = stockForm;
                    }
                }
                    break;
                case ReportConfigType.IndexIndustry_Time_Data:
                case ReportConfigType.REPORT_TS_INDEXSECTOR_MEM: {
                    this.Text = "指数分行业选择";
                    if (stockForm == null || stockForm.IsDisposed) {
                        stockForm = new IndexIndustrySelectForm();
                        stockForm.CodeListChanged += OnCodeListChanged;
                        mCodeSelWndDic[mReportType] = stockForm;
                    }
                }
                    break;
                default: {
                    this.Text = "个股选择";
                    if (stockForm == null || stockForm.IsDisposed) {
                        stockForm = new StockSelectForm();
                        stockForm.CodeListChanged += OnCodeListChanged;
                        mCodeSelWndDic[mReportType] = stockForm;
                    }
                }
                    break;
            }
            
			stockForm.Show();
			panel.Controls.Clear();
			panel.Controls.Add(stockForm);
			stockForm.SetReportConfigType(mReportType);
			// Called directly so that Next reflects the list a reused form already holds, instead
			// of keeping its previous state.
			OnCodeListChanged();


			if (mTimeSettingsForm == null || mTimeSettingsForm.IsDisposed) {
				mTimeSettingsForm = new TimeSeriesSettingsForm(false);
			}
			mTimeSettingsForm.Hide();

			if (mIndicatorSelForm == null || mIndicatorSelForm.IsDisposed) {
				mIndicatorSelForm = new IndicatorSelectForm();
				mIndicatorSelForm.IndicatorListChanged += OnIndicatorListChanged;
			}
			mIndicatorSelForm.SetReportConfigType(mReportType);
			mIndicatorSelForm.Hide();

			if (mOutputForm == null || mOutputForm.IsDisposed) {
				mOutputForm = new OutputForm();
			}
			mOutputForm.SetReportType(mReportType);
			mOutputForm.Hide();
		}
		#endregion

		#region 回调函数
		/// <summary>
		/// Each branch shows the page before the current one. steps is lowered only afterwards, so
		/// each branch tests the page being left, and on page 0 nothing happens.
		/// </summary>
		private void OnPrevClick(object sender, EventArgs e) {
			if (steps == 3) {
				buttonComplete.Hide();
				mOutputForm.Hide();
				mIndicatorSelForm.Show();
				buttonPrev.Show();
				buttonNext.Show();
				panel.Controls.Clear();
				panel.Controls.Add(mIndicatorSelForm);
				this.Text = "指标选择";
			} else if (steps == 2) {
				mIndicatorSelForm.Hide();
				mTimeSettingsForm.Show();
				panel.Controls.Clear();
				panel.Controls.Add(mTimeSettingsForm);
				this.Text = "时间序列设置";
				// The time settings page needs no selection, so Next is always enabled there.
				buttonNext.Enabled = true;
			} else if (steps == 1) {
				buttonPrev.Hide();
				mTimeSettingsForm.Hide();

                BaseSelectForm stockForm = null;
                mCodeSelWndDic.TryGetValue(mReportType, out stockForm);
				if (stockForm != null && !stockForm.IsDisposed) {
					stockForm.Show();
					panel.Controls.Clear();
					panel.Controls.Add(stockForm);

                    switch (mReportType) {
                        case ReportConfigType.Industry_Time_Data:
                        case ReportConfigType.REPORT_TS_SECTOR_MEM: {
                            this.Text = "行业选择";
                        }
                            break;

                        case ReportConfigType.Index_Time_Data:
                        case ReportConfigType.REPORT_TS_MARKET_MEM: {
                            this.Text = "指数选择";
                        }
                            break;

                        case ReportConfigType.IndexIndustry_Time_Data:
                        case ReportConfigType.REPORT_TS_INDEXSECTOR_MEM: {
                            this.Text = "指数分行业选择";
                        }
                            break;

                        default: {
                            this.Text = "个股选择";
                        }
                            break;
                    }

					List<string> codeList = stockForm.GetCodeList();
				    // Back on the first page, Next again depends on whether any code is selected.
				    buttonNext.Enabled = codeList.Count > 0;
				}
			}

			if (steps > 0) {
				steps--;
			}
		}

		/// <summary>
		/// Advances one page. The permission checks on pages 0 and 2 return before steps is raised,
		/// so a rejected selection keeps the user on the same page.
		/// </summary>
		private void OnNextClick(object sender, EventArgs e) {
			if (steps == 0) {
                BaseSelectForm stockForm = null;
                mCodeSelWndDic.TryGetValue(mReportType, out stockForm);
                if (stockForm != null && !stockForm.IsDisposed) {
                    List<string> codeList = stockForm.GetCodeList();

                    // Only the code count is checked here, with -1 passed for the indicator count;
                    // page 2 does the reverse and passes only the indicator count.
                    string rstPermit = Common.CheckOutOfPermissionRange(codeList.Count, -1);
                    if (!string.IsNullOrWhiteSpace(rstPermit)) {
                        MessageBox.Show(rstPermit);
                        return;
                    }

                    stockForm.Hide();
                }
	
				mTimeSettingsForm.Show();
				buttonPrev.Show();
				panel.Controls.Clear();
				panel.Controls.Add(mTimeSettingsForm);
				this.Text = "时间序列设置";
				buttonNext.Enabled = true;
			} else if (steps == 1) {
				mTimeSettingsForm.Hide();
				mIndicatorSelForm.Show();
				panel.Controls.Clear();
				panel.Controls.Add(mIndicatorSelForm);
				this.Text = "指标选择";

				List<string> indicatorList = mIndicatorSelForm.GetIndicatorList();
                // On the indicator page Next is enabled only when at least one indicator is
                // chosen; OnIndicatorListChanged keeps it updated after that.
                buttonNext.Enabled = indicatorList.Count > 0;
			} else if (steps == 2) {
                string rstPermit = Common.CheckOutOfPermissionRange(-1, mIndicatorSelForm.GetIndicatorList().Count);
                if (!string.IsNullOrWhiteSpace(rstPermit)) {
                    MessageBox.Show(rstPermit);
                    return;
                }
				// buttonComplete sits at the same position as buttonNext, so Next is hidden while
				// Complete takes its place on the last page.
				buttonNext.Hide();
				mIndicatorSelForm.Hide();
				mOutputForm.Show();
				buttonComplete.Show();
				panel.Controls.Clear();
				panel.Controls.Add(mOutputForm);
				this.Text = "输出设置";

                List<SelectionData> selectList = null;

                BaseSelectForm stockForm = null;
                mCodeSelWndDic.TryGetValue(mReportType, out stockForm);
                if (stockForm != null && !stockForm.IsDisposed)
                {
                    selectList = stockForm.GetSelectionList();
                }

				TimeSeriesSettings timeRangeSettings = mTimeSettingsForm.GetSettings();
				List<IndexParam> indicatorParams = mIndicatorSelForm.GetIndicatorParams();

				// The preview is filled only when a code selection form supplied a list and the
				// time settings returned a value; otherwise the output page keeps whatever it held
				// before.
				if (selectList != null && timeRangeSettings != null) {
					mOutputForm.SetPreviewParams(selectList, indicatorParams, timeRangeSettings);
				}
			}
			if (steps < 3) {
				steps++;
			}
		}

        /// <summary>
        /// Handles CodeListChanged for every cached selection form, but it always reads the form
        /// for the current type, so Next follows the current page's list.
        /// </summary>
        private void OnCodeListChanged() {
            BaseSelectForm stockForm = null;
            mCodeSelWndDic.TryGetValue(mReportType, out stockForm);
            if (stockForm != null && !stockForm.IsDisposed) {
                List<string> codeList = stockForm.GetCodeList();
                buttonNext.Enabled = codeList.Count > 0;
            }
        }

		private void OnIndicatorListChanged() {
			List<string> indicatorList = mIndicatorSelForm.GetIndicatorList();
			bool enable = indicatorList.Count > 0;
			buttonNext.Enabled = enable;
		}

		private void OnCompleteClick(object sender, EventArgs e) {
			// The fill data is collected before the range check. When CheckRange returns text,
			// that text is shown and the dialog stays open; otherwise ConfigComplete receives the
			// data and the form closes.
			Array curData = mOutputForm.GetFillData();
            string rstPermit = mOutputForm.CheckRange();
            if (!string.IsNullOrWhiteSpace(rstPermit)) {
                MessageBox.Show(rstPermit);
                return;
            }
			ConfigComplete(curData);
			this.Close();
		}
		#endregion

		#region 回调函数
		/// <summary>
		/// Raised by OnCompleteClick with the array from the output page just before the dialog
		/// closes.
		/// </summary>
		public delegate void E_ConfigComplete(Array data);
		public event E_ConfigComplete ConfigComplete;
		#endregion
	}
}
