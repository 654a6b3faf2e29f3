/*
 * Runs a three-step report wizard in one dialog: step 0 picks codes, step 1 picks indicators and
 * step 2 sets output. The `steps` counter decides what Next and Prev do, and each step swaps which
 * page fills `panel`. Code-selection pages are cached per report type, while the indicator page
 * and the output page are shared across types. `SetReportConfigType` must be called before the
 * wizard is used, because it builds the pages through `InitConfig`. Complete checks the final
 * counts, raises `ConfigComplete` with the output page's fill data, and closes the dialog.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using VelriRa;
using PriroTra;

namespace WelteRio
{
    //个股指标报表向导
    public class SectionReportForm : Form
    {
        /// <summary>
        /// Current wizard step: 0 is code selection, 1 is indicator selection and 2 is output
        /// settings; the click handlers keep it between 0 and 2.
        /// </summary>
        private int steps;

        private ReportConfigType mReportType;

        /// <summary>
        /// Holds one code-selection page per report type, so switching type and back reuses the
        /// page with its earlier selection, unless that page has been disposed.
        /// </summary>
        private Dictionary<ReportConfigType, BaseSelectForm> codeSelWndDic;

        private IndicatorSelectForm mIndicatorSelForm;
        private OutputForm mOutputForm;

        private IContainer components = null;
        private Panel panel;
        private Button buttonPrev;
        private Button buttonNext;
        private Button buttonComplete;

        /// <summary>
        /// Raised by Complete with the array from `OutputForm.GetFillData`, just before the dialog
        /// closes.
        /// </summary>
        public delegate void E_ConfigComplete(Array data);
        public event E_ConfigComplete ConfigComplete;

        public SectionReportForm()
        {
            InitializeComponent();
            steps = 0;

            codeSelWndDic = new Dictionary<ReportConfigType, BaseSelectForm>();

            buttonPrev.Hide();
            buttonComplete.Hide();
            // Next stays disabled until a code page reports a selection through
            // `OnCodeListChanged`.
            buttonNext.Enabled = false;
        }

        private void OnConfigurationComplete()
        {
            MessageBox.Show(this, ""); 
        }

        //设置报表类型
        public void SetReportConfigType(ReportConfigType type)
        {
            mReportType = type;
            InitConfig();
        }

        //获取报表类型
        public ReportConfigType GetReportConfigType()
        {
            return mReportType;
        }

        /// <summary>
        /// Returns the wizard to step 0 for `mReportType`: it reuses or creates that type's code
        /// page and re-targets the shared indicator and output pages.
        /// </summary>
        public void InitConfig()
        {
            // Resets the step and the buttons to those of the code page.
            steps = 0;
            buttonPrev.Hide();
            buttonComplete.Hide();
            buttonNext.Show();

            BaseSelectForm form = null;
            codeSelWndDic.TryGetValue(mReportType, out form);

            // Every report type reaches a branch, because unlisted types fall to `default`, so
            // `form` is set by the time it is shown; only the index-industry types use
            // `IndexIndustrySelectForm`.
            switch (mReportType)
            {
                case ReportConfigType.Industry_Point_Data:
                case ReportConfigType.Industry_IndicatorCurve:
                    {
                        this.Text = "行业选择";
                        if (null == form || form.IsDisposed)
                        {
                            form = new StockSelectForm();
                            form.CodeListChanged += OnCodeListChanged;
                            codeSelWndDic[mReportType] = form;
                        }
                    }
                    break;                
                case ReportConfigType.Index_Point_Data:
                case ReportConfigType.IndexMarket_IndicatorCurve:
                    {
                        this.Text = "指数选择";
                        if (null == form || form.IsDisposed)
                        {
                            form = new StockSelectForm();
                            form.CodeListChanged += OnCodeListChanged;
                            codeSelWndDic[mReportType] = form;
                        }
                    }
                    break;
                case ReportConfigType.IndexIndustry_Point_Data:
                case ReportConfigType.IndexIndustry_IndicatorCurve:
                    {
                        this.Text = "指数分行业选择";
                        if (null == form || form.IsDisposed)
                        {
                            form = new IndexIndustrySelectForm();
                            form.CodeListChanged += OnCodeListChanged;
                            codeSelWndDic[mReportType] = form;
                        }
                    }
                    break;
                case ReportConfigType.Stock_Point_Data:
                case ReportConfigType.Stock_IndicatorCurve:
                default:
                    {
                        this.Text = "个股选择";
                        if (null == form || form.IsDisposed)
                        {
                            form = new StockSelectForm();
                            form.CodeListChanged += OnCodeListChanged;
                            codeSelWndDic[mReportType] = form;
                        }
                    }
                    break;
            }

            form.Show();
            panel.Controls.Clear();
            panel.Controls.Add(form);
            form.SetReportConfigType(mReportType);
            // A reused page may already hold a selection, so Next's enabled state is read from it
            // rather than left disabled.
            OnCodeListChanged();

            // The indicator and output pages are created once and kept across type changes; they
            // only receive the new type and start hidden until their step.
            if (null == mIndicatorSelForm || mIndicatorSelForm.IsDisposed)
            {
                mIndicatorSelForm = new IndicatorSelectForm();
                mIndicatorSelForm.IndicatorListChanged += OnIndicatorListChanged;
            }

            mIndicatorSelForm.SetReportConfigType(mReportType);
            mIndicatorSelForm.Hide();

            if (null == mOutputForm || mOutputForm.IsDisposed)
            {
                mOutputForm = new OutputForm();
            }

            mOutputForm.SetReportType(mReportType);
            mOutputForm.Hide();
        }

        //选股窗口的选股结果列表发生变化
        private void OnCodeListChanged()
        {
            BaseSelectForm form = null;
            codeSelWndDic.TryGetValue(mReportType, out form);
            if (form != null && !form.IsDisposed)
            {
                buttonNext.Enabled = form.HasSelected();
            }
        }

        //指标选择窗口选择条件发生了变化
        private void OnIndicatorListChanged()
        {
            List<string> indicatorList = mIndicatorSelForm.GetIndicatorList();
            buttonNext.Enabled = indicatorList.Count > 0;
        }

        //处理上一步按钮点击
        private void OnPrevClick(object sender, EventArgs e)
        {
            //从输出设置界面到指标选择界面
            if (steps == 2)
            {
                buttonComplete.Hide();
                mOutputForm.Hide();
                mIndicatorSelForm.Show();
                // Next is shown again with the enabled state it had when it was hidden at step 1.
                buttonNext.Show();

                panel.Controls.Clear();
                panel.Controls.Add(mIndicatorSelForm);
                this.Text = "指标选择";
            }
            //从指标选择界面到代码选择界面
            else if (steps == 1)
            {
                buttonPrev.Hide();
                mIndicatorSelForm.Hide();

                BaseSelectForm form = null;
                codeSelWndDic.TryGetValue(mReportType, out form);
                if (form != null && !form.IsDisposed)
                {
                    form.Show();
                    panel.Controls.Clear();
                    panel.Controls.Add(form);

                    switch (mReportType)
                    {
                        case ReportConfigType.Industry_Point_Data:
                        case ReportConfigType.Industry_IndicatorCurve:
                            {
                                this.Text = "行业选择";
                            }
                            break;
                        case ReportConfigType.Index_Point_Data:
                        case ReportConfigType.IndexMarket_IndicatorCurve:
                            {
                                this.Text = "指数选择";
                            }
                            break;
                        case ReportConfigType.IndexIndustry_Point_Data:
                        case ReportConfigType.IndexIndustry_IndicatorCurve:
                            {
                                this.Text = "指数分行业选择";
                            }
                            break;
                        case ReportConfigType.Stock_Point_Data:
                        case ReportConfigType.Stock_IndicatorCurve:
                        default:
                            {
                                this.Text = "个股选择";
                            }
                            break;
                    }

                    // Next follows the code page's current selection, because the indicator step
                    // may have left it enabled.
                    buttonNext.Enabled = form.HasSelected();
                }                
            }

            if (steps > 0) steps--;
        }

        //处理下一步按钮点击
        private void OnNextClick(object sender, EventArgs e)
        {
            //从选股界面到指标选择界面
            if (steps == 0)
            {
                BaseSelectForm form = null;
                codeSelWndDic.TryGetValue(mReportType, out form);
                if (form != null && !form.IsDisposed)
                {
                    // Only the code count is checked here, with -1 passed in the indicator
                    // position; a non-blank result is shown as a message and blocks the move.
                    string strRet = Common.CheckOutOfPermissionRange(form.GetCodeList().Count, -1);
                    if (!string.IsNullOrWhiteSpace(strRet))
                    {
                        MessageBox.Show(strRet);
                        return;
                    }
                   
                    form.Hide();
                }

                // The indicator page is shown even if no code page is found, and Next is enabled
                // only if indicators are already chosen, for example from an earlier pass.
                mIndicatorSelForm.Show();
                buttonPrev.Show();
                panel.Controls.Clear();
                panel.Controls.Add(mIndicatorSelForm);
                this.Text = "指标选择";

                List<string> indicatorList = mIndicatorSelForm.GetIndicatorList();
                buttonNext.Enabled = indicatorList.Count > 0;
            }
            //从指标选择界面到输出设置界面
            else if (steps == 1)
            {
                int indicNum = mIndicatorSelForm.GetIndicatorList().Count;
                // At step 1 only the indicator count is checked, with -1 passed in the code
                // position.
                string strRet = Common.CheckOutOfPermissionRange(-1, indicNum);
                if (!string.IsNullOrWhiteSpace(strRet))
                {
                    MessageBox.Show(strRet);
                    return;
                }

                // Next and Complete sit at the same location, so the last step hides one and shows
                // the other.
                buttonNext.Hide();
                mIndicatorSelForm.Hide();
                mOutputForm.Show();
                buttonComplete.Show();

                panel.Controls.Clear();
                panel.Controls.Add(mOutputForm);
                this.Text = "输出设置";

                //设置预览数据
                List<SelectionData> listCodes = null;

                BaseSelectForm form = null;
                codeSelWndDic.TryGetValue(mReportType, out form);
                if (form != null && !form.IsDisposed)
                {
                    listCodes = form.GetSelectionList();
                }

                List<IndexParam> listIndicatorInfos = mIndicatorSelForm.GetIndicatorParams();
                // The preview is passed on only when both the code selection and the indicator
                // parameters are available; otherwise the output page keeps its earlier preview.
                if (listCodes != null && listIndicatorInfos != null)
                {
                    mOutputForm.SetPreviewParams(listCodes, listIndicatorInfos);
                }            
            }

            if (steps < 2) steps++;
        }

        //处理完成按钮点击
        private void OnCompleteClick(object sender, EventArgs e)
        {
            Array filldata = mOutputForm.GetFillData();
            string strRet = Common.CheckOutOfPermissionRange(mOutputForm.mCodeList.Count, mOutputForm.mIndicatorParams.Count);
            if (!string.IsNullOrWhiteSpace(strRet))
            {
                MessageBox.Show(strRet);
                return;
            }

            ConfigComplete(filldata);
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The cached pages outside the panel are not its children, so they go here.
            if (disposing)
            {
                foreach (var page in codeSelWndDic.Values)
                {
                    page.Dispose();
                }
                mIndicatorSelForm?.Dispose();
                mOutputForm?.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SectionReportForm));
            this.panel = new Panel();
            this.buttonPrev = new Button();
            this.buttonNext = new Button();
            this.buttonComplete = new Button();
            this.SuspendLayout();
            // 
            // panel
            // 
            this.panel.Location = new Point(0, 0);
            this.panel.Margin = new Padding(2);
            this.panel.MaximumSize = new Size(699, 438);
            this.panel.MinimumSize = new Size(699, 438);
            this.panel.Name = "panel";
            this.panel.Size = new Size(699, 438);
            this.panel.TabIndex = 0;
            // 
            // buttonPrev
            // 
            this.buttonPrev.Location = new Point(528, 441);
            this.buttonPrev.Margin = new Padding(2);
            this.buttonPrev.Name = "buttonPrev";
            this.buttonPrev.Size = new Size(70, 24);
            this.buttonPrev.TabIndex = 1;
            this.buttonPrev.Text = "上一步";
            this.buttonPrev.UseVisualStyleBackColor = true;
            this.buttonPrev.Click += new EventHandler(this.OnPrevClick);
            // 
            // buttonNext
            // 
            this.buttonNext.Location = new Point(614, 441);
            this.buttonNext.Margin = new Padding(2);
            this.buttonNext.Name = "buttonNext";
            this.buttonNext.Size = new Size(70, 24);
            this.buttonNext.TabIndex = 2;
            this.buttonNext.Text = "下一步";
            this.buttonNext.UseVisualStyleBackColor = true;
            this.buttonNext.Click += new EventHandler(this.OnNextClick);
            // 
            // buttonComplete
            // 
            this.buttonComplete.Location = new Point(614, 441);
            this.buttonComplete.Margin = new Padding(2);
            this.buttonComplete.Name = "buttonComplete";
            this.buttonComplete.Size = new Size(70, 24);
            this.buttonComplete.TabIndex = 3;
            this.buttonComplete.Text = "完成";
            this.buttonComplete.UseVisualStyleBackColor = true;
            this.buttonComplete.Click += new EventHandler(this.OnCompleteClick);
            // 
            // SectionReportForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(699, 474);
            this.Controls.Add(this.buttonNext);
            this.Controls.Add(this.buttonPrev);
            this.Controls.Add(this.panel);
            this.Controls.Add(this.buttonComplete);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new Padding(2);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SectionReportForm";
            this.Text = "个股选择";
            this.ResumeLayout(false);
        }
    }
}
