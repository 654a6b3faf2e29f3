/*
 * Builds a dialog that shows one indicator's parameters as label and input rows, and reads and
 * writes their values as a two-column array of parameter ID and value. SetReportType should come
 * before SetIndicatorInfo, because the report type decides which parameter IDs get rows, and
 * GetIndicatorParam filters by it again. SetIndicatorInfo hides the previous rows and lays out new
 * ones from controls cached per parameter ID. ResizeWindow then fits the table, buttons and window
 * to the row count. SetParamValue and GetIndicatorParam move values in and out of those cached
 * controls through the per-format private helpers, and Confirm, Cancel or Enter ends the dialog.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Globalization;

using PriroTra;
using PriroTra.protoSrc;

namespace WelteRio
{
    public partial class ParamEditForm : Form
    {
        /// <summary>
        /// Report type set by SetReportType; it decides which parameter IDs are dropped from the
        /// table and from GetIndicatorParam.
        /// </summary>
        private ReportConfigType mReportType;
        /// <summary>
        /// Indicator last passed to SetIndicatorInfo; while it is null, GetIndicatorParam returns
        /// null.
        /// </summary>
        private IndexInfo mIndexInfo;
        /// <summary>
        /// Label and input controls are cached by parameter ID across SetIndicatorInfo calls, so a
        /// parameter shown again reuses its control and keeps the value it held;
        /// ResetDynamicControl only hides them.
        /// </summary>
        private Dictionary<Int64, Label> mapLabelControl;
        private Dictionary<Int64, Control> mapValueControl;
        public ParamEditForm()
        {
            InitializeComponent();
            // 初始化控件
            labelName.Text = "";
            labelUnit.Text = "";
            mapLabelControl = new Dictionary<Int64, Label>();
            mapValueControl = new Dictionary<Int64, Control>();
        }

        public void SetReportType(ReportConfigType reportType)
        {
            mReportType = reportType;
        }

        public ReportConfigType GetReportType()
        {
            return mReportType;
        }

        public void SetIndicatorInfo(IndexInfo indexInfo)
        {
            this.mIndexInfo = indexInfo;
            ResetDynamicControl();
            this.tableLayoutPanel.Controls.Clear();
            this.tableLayoutPanel.ColumnCount = 2;
            if(indexInfo != null)
            {
                // 取值列表中可能存储的是参数的code，也可能是参数的name，在生成图形菜单后，重新获取值列表
                List<string> paramList = new List<string>();
                // For these point-data report types, empty entries, time-series fixed parameters
                // and IDs in ConfigData.LocalParamIdList get no row; every other report type uses
                // the list unchanged. Each non-empty entry must parse as an int, or int.Parse
                // throws.
                if (mReportType == ReportConfigType.Stock_Point_Data || mReportType == ReportConfigType.Industry_Point_Data
                    || mReportType == ReportConfigType.Index_Point_Data || mReportType == ReportConfigType.IndexIndustry_Point_Data)
                {
                    foreach (var param in indexInfo.ParamList)
                    {
                        if (param != string.Empty && !GGGlobal.IsTimeSeriesFixedParam(param)
                            && !ConfigData.LocalParamIdList.Contains(int.Parse(param)))
                        {
                            paramList.Add(param);
                        }
                    }
                }
                else
                {
                    paramList = indexInfo.ParamList;
                }
                // There is one row per kept entry plus one extra, each a fixed 24 (DPI-scaled)
                // high; ResizeWindow later sizes the panel from this same RowCount.
                this.tableLayoutPanel.RowCount = paramList.Count + 1;
                this.tableLayoutPanel.RowStyles.Clear();
                // 设置参数名与单位
                this.labelName.Text = indexInfo.Name;
                this.labelUnit.Text = indexInfo.Unit;
                // 设置表格高度
                for(int i=0;i< this.tableLayoutPanel.RowCount; i++)
                {
                    this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, DPIGetter.GetHeightF(24)));
                }
                // 添加指标参数
                int maxWidth = 0;
                foreach (var param in paramList)
                {
                    // Entries that are empty or have no ParamsInfo are skipped, but rows are
                    // placed by position in paramList, so a skipped entry leaves its row empty.
                    if (param == "")
                        continue;
                    int paramID = int.Parse(param);
                    ParamsInfo paramInfo = null;
                    ConfigData.ParamsInfoDic.TryGetValue(paramID, out paramInfo);
                    if (paramInfo == null)
                        continue;
                    // 依次添加指标参数控件
                    Label label = null;
                    mapLabelControl.TryGetValue(paramID, out label);
                    if(label == null)
                    {
                        label = new Label();
                        label.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
                        label.TextAlign = ContentAlignment.MiddleLeft;
                        label.Margin = new Padding(DPIGetter.GetWidth(8), 0, 0, 0);
                        label.AutoSize = false;
                        label.Text = paramInfo.Name;
                        mapLabelControl.Add(paramID, label);
                        // The label's fixed width is its measured text width, truncated, plus
                        // GetWidth(5); text measuring 60.4 gives 60 + GetWidth(5). Setting both
                        // MinimumSize and MaximumSize keeps the table from resizing it.
                        SizeF size;
                        using (Graphics g = label.CreateGraphics())
                            size = g.MeasureString(label.Text, label.Font);
                        Size labelSize = label.Size;
                        labelSize.Width = (int)size.Width + DPIGetter.GetWidth(5);
                        labelSize.Height = DPIGetter.GetWidth(24);
                        label.MinimumSize = labelSize;
                        label.MaximumSize = labelSize;
                    }
                    Control control = null;
                    mapValueControl.TryGetValue(paramID, out control);
                    // 1 日期型 2 字符串型 3 键值对型
                    switch (paramInfo.Format)
                    {
                        case 1:
                            {
                                // A cached control is reused only when it is already a
                                // DateTimePicker; the yyyy-MM-dd custom format matches the text
                                // SetParamValue parses and GetParamValue produces.
                                if (control == null || !(control is DateTimePicker))
                                {
                                    control = new DateTimePicker();
                                    control.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
                                    control.Margin = new Padding(0, 0, DPIGetter.GetWidth(16), 0);
                                    ((DateTimePicker)control).Format = DateTimePickerFormat.Custom;
                                    ((DateTimePicker)control).CustomFormat = "yyyy-MM-dd";
                                    mapValueControl.Add(paramID, control);
                                }
                            }
                            break;
                        case 2:
                            {
                                if (control == null || !(control is TextBox))
                                {
                                    control = new TextBox();
                                    control.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
                                    control.Margin = new Padding(0, 0, DPIGetter.GetWidth(16), 0);
                                    mapValueControl.Add(paramID, control);
                                }
                            }
                            break;
                        case 3:
                            {
                                // The DropDownList style allows only the listed items to be
                                // chosen, so the value read back comes from the selected item.
                                if (control == null || !(control is ComboBox))
                                {
                                    control = new ComboBox();
                                    control.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
                                    control.Margin = new Padding(0, 0, DPIGetter.GetWidth(16), 0);
                                    ((ComboBox)control).DropDownStyle = ComboBoxStyle.DropDownList;
                                    mapValueControl.Add(paramID, control);
                                }
                            }
                            break;
                        // An unknown format creates no control, so the check below gives that
                        // parameter no row.
                        default:
                            break;
                    }
                    // The label goes into column 0 and the input into column 1 of the row at the
                    // entry's index in paramList; then GGGlobal.SetValueRange is given the input
                    // and its ParamsInfo.
                    if (label != null && control != null)
                    {
                        Size size = label.Size;
                        maxWidth = (size.Width > maxWidth) ? size.Width : maxWidth;
                        label.Show();
                        control.Show();
                        this.tableLayoutPanel.Controls.Add(label, 0, paramList.IndexOf(param));
                        this.tableLayoutPanel.Controls.Add(control, 1, paramList.IndexOf(param));
                        GGGlobal.SetValueRange(control, paramInfo);
                    }
                }
                // 将第一列修改为固定宽度
                if(maxWidth!=0)
                {
                    // When at least one row was added, column 0 is fixed at the widest label plus
                    // GetWidth(8), and column 1 takes the default style; with no rows, the
                    // existing column styles stay.
                    this.tableLayoutPanel.ColumnStyles.Clear();
                    this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, maxWidth + DPIGetter.GetWidth(8)));
                    this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
                }
            }
            // This runs for a null indicator too, sizing the dialog from whatever RowCount the
            // panel already has.
            ResizeWindow();
        }

        /// <summary>
        /// Takes a two-dimensional array of (parameter ID, value) rows, the same shape
        /// GetIndicatorParam returns, and pushes each value into its control. A null argument does
        /// nothing, arrays without exactly two columns are ignored, and a non-numeric ID makes
        /// int.Parse throw.
        /// </summary>
        public void SetParamValue(object values)
        {
            Array valArray = (Array)values;
            if(valArray != null)
            {
                int rowCount = valArray.GetUpperBound(0) + 1;
                int columnCount = valArray.GetUpperBound(1) + 1;
                if (columnCount == 2)
                {
                    for (int i = 0; i < rowCount; i++)
                    {
                        string paramName = Convert.ToString(valArray.GetValue(i, 0));
                        // An empty ID, or the null row of an empty entry, becomes -1, which is
                        // expected to match no control, so that row does nothing.
                        int paramID = (paramName == string.Empty) ? -1 : int.Parse(paramName);
                        SetParamValue(paramID, Convert.ToString(valArray.GetValue(i, 1)));
                    }
                }
            }
        }

        /// <summary>
        /// Returns an object[n,2] of (parameter ID, current value) rows. For time-series report
        /// types the fixed time-series entries are removed first. Empty entries leave both cells
        /// null, and IDs with no control or no ParamsInfo get an empty string as their value.
        /// </summary>
        public object GetIndicatorParam()
        {
            if (this.mIndexInfo == null)
                return null;
            List<string> paramList = new List<string>();
            if (GGGlobal.IsTimeSeriesReportType(mReportType))
            {
                foreach (var item in mIndexInfo.ParamList)
                {
                    if (!GGGlobal.IsTimeSeriesFixedParam(item))
                    {
                        paramList.Add(item);
                    }
                }
            }
            else
            {
                paramList = mIndexInfo.ParamList;
            }
            object[,] ret = new object[paramList.Count, 2];
            foreach (var item in paramList)
            {
                // The row index comes from IndexOf on the filtered list, so row order follows
                // paramList.
                int index = paramList.IndexOf(item);
                if (item != string.Empty)
                {
                    ret[index, 0] = item;
                    ret[index, 1] = GetParamValue(int.Parse(item));
                }
            }
            return ret;
        }

        /// <summary>
        /// Writes one value into the control cached for paramId, interpreted by the parameter's
        /// format. A null value, an ID with no control or no ParamsInfo, or a control of another
        /// type changes nothing. Date values must be exactly yyyy-MM-dd, or ParseExact throws a
        /// FormatException.
        /// </summary>
        private void SetParamValue(int paramId, string value)
        {
            if (value == null)
                return;
            
            Control control = null;
            mapValueControl.TryGetValue(paramId, out control);
            ParamsInfo paramInfo = null;
            ConfigData.ParamsInfoDic.TryGetValue(paramId, out paramInfo);
            if (paramInfo == null || control == null)
            {
                return;
            }
            switch (paramInfo.Format)
            {
                case 1:
                    {
                        DateTimePicker dateTimePicker = control as DateTimePicker;
                        if (dateTimePicker != null)
                            dateTimePicker.Value = DateTime.ParseExact(value, "yyyy-MM-dd", CultureInfo.CurrentCulture);
                    }
                    break;
                case 2:
                    {
                        TextBox textBox = control as TextBox;
                        if (textBox != null)
                            textBox.Text = value;
                    }
                    break;
                case 3:
                    {
                        ComboBox comboBox = control as ComboBox;
                        // Setting is done through SelectedValue, while GetParamValue reads the mId
                        // of the selected ComboBoxItem.
                        if (comboBox != null)
                            comboBox.SelectedValue = value;
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Returns the control's value in the string form SetParamValue accepts: dates as
        /// yyyy-MM-dd, text as typed, and for lists the mId of the selected ComboBoxItem. It
        /// returns an empty string when the ID has no control or ParamsInfo, the control has
        /// another type, or no item is selected.
        /// </summary>
        private string GetParamValue(int paramId)
        {
            string value = "";
            Control control = null;
            mapValueControl.TryGetValue(paramId, out control);
            ParamsInfo paramInfo = null;
            ConfigData.ParamsInfoDic.TryGetValue(paramId, out paramInfo);
            if (paramInfo == null || control == null)
            {
                return value;
            }
            switch (paramInfo.Format)
            {
                case 1:
                    {
                        DateTimePicker dateTimePicker = control as DateTimePicker;
                        if (dateTimePicker != null)
                        {
                            DateTime dateTime = dateTimePicker.Value;
                            value = dateTime.ToString("yyyy-MM-dd");
                        }
                    }
                    break;
                case 2:
                    {
                        TextBox textBox = control as TextBox;
                        if (textBox != null)
                            value = textBox.Text;
                    }
                    break;
                case 3:
                    {
                        ComboBox comboBox = control as ComboBox;
                        if (comboBox != null)
                        {
                            ComboBoxItem item = comboBox.SelectedItem as ComboBoxItem;
                            if (item != null)
                                value = item.mId;
                        }
                    }
                    break;
                default:
                    break;
            }
            return value;
        }

        /// <summary>
        /// Sizes the dialog to the table: each row counts as 24 × pixel ratio (truncated), with a
        /// 10 × ratio gap above the buttons and another below. At ratio 1 with 3 rows, the table is
        /// 72 high, the buttons move to Y = 48 + 72 + 10 = 130, and the client height is 49 + 72 +
        /// 20 + button height. The frame's extra height (Height minus ClientRectangle height) is
        /// then added on top.
        /// </summary>
        private void ResizeWindow()
        {
            double pixelRatio = DPIGetter.GetPixelRatio();
            Point location = this.tableLayoutPanel.Location;
            int preTableHeight = this.tableLayoutPanel.RowCount * (int)(24 * pixelRatio);
            int preHeight = location.Y + 1;
            preHeight += preTableHeight;
            preHeight += (int)(10 * pixelRatio * 2);
            preHeight += this.buttonConfirm.Height;
            this.tableLayoutPanel.Height = preTableHeight;
            Point confirmLocation = this.buttonConfirm.Location;
            confirmLocation.Y = location.Y + preTableHeight + (int)(10 * pixelRatio);
            this.buttonConfirm.Location = confirmLocation;
            confirmLocation = this.buttonCancel.Location;
            confirmLocation.Y = location.Y + preTableHeight + (int)(10 * pixelRatio);
            this.buttonCancel.Location = confirmLocation;
            int windowHeight = this.Height;
            int clientHeight = this.ClientRectangle.Height;
            int heightDiff = windowHeight - clientHeight;
            preHeight += heightDiff;
            Size size = this.Size;
            size.Height = preHeight;
            // Minimum and maximum are both set to the computed size, so the user cannot resize the
            // dialog.
            this.MinimumSize = size;
            this.MaximumSize = size;
            Rectangle rect = Screen.GetWorkingArea(this); // Screen是在System.Windows.Forms程序集里的
            Point point = new Point();
            // Centres the window in its screen's working area; a 1920-wide area at X 0 with a
            // 380-wide window gives X = 960 − 190 = 770.
            point.X = rect.X + rect.Width / 2 - this.Width / 2;
            point.Y = rect.Y + rect.Height / 2 - this.Height / 2;
            this.Location = point;
        }

        /// <summary>
        /// Hides every cached label and input and empties the table, leaving the controls in the
        /// maps so SetIndicatorInfo can reuse them.
        /// </summary>
        private void ResetDynamicControl()
        {
            foreach (var item in mapLabelControl.Values)
            {
                if (item != null)
                {
                    item.Hide();
                }
            }
            foreach (var item in mapValueControl.Values)
            {
                if (item != null)
                {
                    item.Hide();
                }
            }
            this.tableLayoutPanel.Controls.Clear();
        }

        /// <summary>
        /// Confirm, Cancel and Enter only set DialogResult and close; no values are checked here.
        /// </summary>
        private void OnConfirmClick(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void OnCancelClick(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void ParamEditForm_KeyPress(object sender, KeyPressEventArgs e)
        {
            // With KeyPreview on, Enter pressed in any child control reaches this handler and
            // confirms the dialog.
            if (e.KeyChar == '\r')
            {
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }
    }
}
