/*
 * Builds a parameter-entry panel for one indicator and keeps a formula string in step with the
 * values typed into it. SetIndicator looks the indicator up in protoSrc.ConfigData.IndexInfoDic
 * and collects its local parameter codes (without IndexName), followed by its configured ParamList
 * ids. It then places a label and an input control for each id into a two-column table. Labels and
 * inputs are cached per parameter id and reused across indicators, so they are hidden and detached
 * rather than recreated. Each input's change event rebuilds the formula text through
 * ShowIndicatorParamPath, which reads values back with GetParamValue. Search boxes also drive a
 * shared result popup, and GetFunctionParam hands the formula text to callers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using PriroTra;
using GGUserForm;
using VelriRa;
using protoSrc = PriroTra.protoSrc;

namespace WelteRio
{
    /// <summary>
    /// Fixed-size control: InitializeComponent sets MinimumSize and MaximumSize equal to Size, so
    /// the layout below assumes 1397x859 before any scaling.
    /// </summary>
    public class FunctionEditForm : UserControl
    {
        /// <summary>
        /// Id passed to the last SetIndicator call. The change handlers look it up again in
        /// IndexInfoDic and do nothing when it is absent.
        /// </summary>
        private long mIndicatorId = 0;
        /// <summary>
        /// Label cache keyed by parameter id. Entries survive across SetIndicator calls and may
        /// hold labels that are not in the table at the moment.
        /// </summary>
        private Dictionary<long, Label> mapLabelControl = new Dictionary<long, Label>();
        /// <summary>
        /// Input-control cache keyed by parameter id. GetParamValue and ShowIndicatorParamPath read
        /// values from here, not from the table, so a hidden control for an id still supplies its
        /// last value.
        /// </summary>
        private Dictionary<long, Control> mapValueControl = new Dictionary<long, Control>();
        /// <summary>
        /// Read-only box holding the formula string that GetFunctionParam returns.
        /// </summary>
        TextBox textBoxParam;
        TextBox textBoxDesc;

        /// <summary>
        /// One result popup shared by every search box. It is created on first search and rewired
        /// to whichever box typed last.
        /// </summary>
        StockSearchResultForm mResultWnd = null;
        private ContextMenuStrip contextMenuStrip1;

        TableLayoutPanel tableLayoutPanel;

        /// <summary>
        /// Returns a two-dimensional 1x1 object array whose only element, at [0,0], is the current
        /// formula text, e.g. "=F(\"pe\")".
        /// </summary>
        public Array GetFunctionParam()
        {
            Array arrRes = Array.CreateInstance(typeof(object), 1, 1);
            arrRes.SetValue(textBoxParam.Text, 0, 0);
            return arrRes;
        }

        private IContainer components;	// 必需的设计器变量。

        public FunctionEditForm()
            : base()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Rebuilds the table for indicator id. Cached controls keep their previous contents, so an
        /// id shown again displays the value last entered for it.
        /// </summary>
        public void SetIndicator(long id)
        {
            // The popup belongs to a search box of the previous indicator, so it is hidden before
            // that box is detached.
            if(mResultWnd != null && mResultWnd.IsDisposed == false)
            {
                mResultWnd.Hide();
            }

            mIndicatorId = id;
            ResetDynamicControl();

            tableLayoutPanel.Controls.Clear();
            tableLayoutPanel.ColumnCount = 2;

            IndexInfo indexInfo;
            // An unknown id leaves the table empty, and both text boxes keep their previous text
            // because neither Show method is called.
            protoSrc.ConfigData.IndexInfoDic.TryGetValue(mIndicatorId, out indexInfo);
            if (indexInfo != null)
            {
                List<string> paramIdList = new List<string>();

                // Local codes are turned into their integer strings so they share one list with
                // the string ids of ParamList. IndexName is skipped because its value comes from
                // indexInfo.Ename, not from an input.
                var localParamList = GGGlobal.GetLocalParamList(indexInfo.FunctionName);
                if (localParamList != null)
                {
                    foreach (var param in localParamList)
                    {
                        if (param == LocalParamCode.IndexName)
                        {
                            continue;
                        }
                        int funcParamId = (int)param;
                        paramIdList.Add(funcParamId.ToString());
                    }
                }

                // Empty entries in ParamList are ignored here and in both Show methods.
                foreach (var paramStr in indexInfo.ParamList)
                {
                    if (paramStr != String.Empty)
                    {
                        paramIdList.Add(paramStr);
                    }
                }

                // One more row than parameters, each a fixed DPI-scaled 24 high. With 3 ids there
                // are 4 rows, and the last one stays empty.
                tableLayoutPanel.RowCount = paramIdList.Count + 1;
                tableLayoutPanel.RowStyles.Clear();
                for (int j = 0; j < tableLayoutPanel.RowCount; j++)
                {
                    tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, DPIGetter.GetHeightF(24)));
                }

                int nLabelWidth = 0;
                foreach (var paramStr in paramIdList)
                {
                    if (paramStr == "")
                    {
                        continue;
                    }
                    // A non-numeric entry makes int.Parse throw FormatException, which aborts the
                    // whole rebuild.
                    int paramId = int.Parse(paramStr);

                    ParamsInfo paramsInfo = null;

                    // Local codes get a synthesized ParamsInfo instead of a config entry. Every
                    // code except IndexName is switched to SearchTextBox, so IndexName alone would
                    // be a plain text box. GetParamValue repeats this logic so that it expects the
                    // same control type.
                    if (GGGlobal.IsLocalParam(paramId))
                    {
                        paramsInfo = new ParamsInfo();
                        paramsInfo.Id = paramId;
                        paramsInfo.Format = (int)PriroTra.protoSrc.ConfigData.ParamsFormat.Text;
                        paramsInfo.DefaultType = (int)PriroTra.protoSrc.ConfigData.ParamsDefaultType.Normal;
                        paramsInfo.Name = GGGlobal.GetLocalParamName((LocalParamCode)paramId);

                        if (paramId != (int)LocalParamCode.IndexName)
                        {
                            paramsInfo.Format = (int)PriroTra.protoSrc.ConfigData.ParamsFormat.SearchTextBox;
                        }
                    }
                    else
                    {
                        // Ids missing from ParamsInfoDic leave paramsInfo null, and they get no
                        // label or control in their row.
                        protoSrc.ConfigData.ParamsInfoDic.TryGetValue(paramId, out paramsInfo);
                    }

                    if (paramsInfo != null)
                    {
                        Label paramLabel = null;

                        // A label is created and measured only once per id. Its text and size come
                        // from the first ParamsInfo seen for that id.
                        mapLabelControl.TryGetValue(paramId, out paramLabel);
                        if (paramLabel == null)
                        {
                            paramLabel = new Label();

                            paramLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
                            paramLabel.Text = paramsInfo.Name;
                            paramLabel.TextAlign = ContentAlignment.MiddleLeft;
                            paramLabel.Margin = new System.Windows.Forms.Padding(DPIGetter.GetWidth(2), 0, 0, 0);
                            paramLabel.AutoSize = false;
                            mapLabelControl.Add(paramId, paramLabel);

                            SizeF sizeF;
                            // The width is the measured text width plus a scaled 10-pixel margin.
                            // For example, 57.6 measured becomes 57 + GetWidth(10). MinimumSize
                            // and MaximumSize are both set to this so the label cannot stretch.
                            using (Graphics g = paramLabel.CreateGraphics())
                                sizeF = g.MeasureString(paramLabel.Text, paramLabel.Font);
                            Size sz = paramLabel.Size;
                            sz.Width = (int)sizeF.Width + DPIGetter.GetWidth(10);
                            sz.Height = DPIGetter.GetWidth(24);
                            paramLabel.MinimumSize = sz;
                            paramLabel.MaximumSize = sz;
                        }

                        Control valueControl = null;
                        // A cached control is reused only when it has the type the format needs.
                        // Otherwise a new one is built below.
                        mapValueControl.TryGetValue(paramId, out valueControl);
                        // A format outside these four cases leaves valueControl as it came from
                        // the cache. When that is null, the row stays empty.
                        switch ((PriroTra.protoSrc.ConfigData.ParamsFormat)paramsInfo.Format)
                        {
                            case PriroTra.protoSrc.ConfigData.ParamsFormat.Date:
                                {
                                    if (valueControl == null || (valueControl is DateTimePicker) == false)
                                    {
                                        DateTimePicker dateTimePicker = new DateTimePicker();
                                        dateTimePicker.Anchor = AnchorStyles.Bottom | AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
                                        dateTimePicker.Format = DateTimePickerFormat.Custom;                                        
                                        dateTimePicker.CustomFormat = "yyyy-MM-dd";
                                        // Handlers are attached only when a control is created, so
                                        // reusing it never subscribes the same handler twice.
                                        dateTimePicker.ValueChanged += OnDateTimeChanged;
                                        dateTimePicker.Height = DPIGetter.GetWidth(24);
                                        valueControl = dateTimePicker;
                                        mapValueControl.Add(paramId, valueControl);                                        
                                    }
                                }
                                break;
                            case PriroTra.protoSrc.ConfigData.ParamsFormat.Text:
                                if (valueControl == null || (valueControl is TextBox) == false)
                                {
                                    TextBox textBox = new TextBox();
                                    textBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
                                    textBox.TextChanged += OnTextChanged;
                                    textBox.Height = DPIGetter.GetWidth(24);
                                    valueControl = textBox;
                                    mapValueControl.Add(paramId, valueControl);
                                }
                                break;
                            case PriroTra.protoSrc.ConfigData.ParamsFormat.Combo:
                                if (valueControl == null || (valueControl is ComboBox) == false)
                                {
                                    ComboBox comboBox = new ComboBox();
                                    comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
                                    comboBox.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top | AnchorStyles.Bottom;
                                    comboBox.SelectedIndexChanged += OnComboBoxIndexChanged;
                                    comboBox.Height = DPIGetter.GetWidth(24);
                                    valueControl = comboBox;
                                    mapValueControl.Add(paramId, valueControl);
                                }
                                break;
                            case PriroTra.protoSrc.ConfigData.ParamsFormat.SearchTextBox:
                                if (valueControl == null || (valueControl is SearchTextBox) == false)
                                {
                                    SearchTextBox codeTextBox = new SearchTextBox();
                                    codeTextBox.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top | AnchorStyles.Bottom;
                                    // TextChange opens the search popup, and SelectFinish
                                    // refreshes the formula once a result is picked.
                                    codeTextBox.TextChange += OnCodeTextBoxTextChanged;
                                    codeTextBox.SelectFinish += CodeSelectFinished;
                                    // The parameter id is stored as a string.
                                    // OnCodeTextBoxTextChanged parses it back to choose which key
                                    // types to search.
                                    codeTextBox.SetId(paramId.ToString());
                                    codeTextBox.SetTipsText("输入代码/名称");
                                    codeTextBox.Height = DPIGetter.GetWidth(24);

                                    valueControl = codeTextBox;
                                    mapValueControl.Add(paramId, valueControl);
                                }

                                break;
                        }

                        // nLabelWidth tracks the widest placed label, and the first column takes
                        // that width below.
                        if (paramLabel != null && valueControl != null)
                        {
                            Size szLabel = paramLabel.Size;
                            nLabelWidth = szLabel.Width > nLabelWidth ? szLabel.Width : nLabelWidth;
                            paramLabel.Show();
                            valueControl.Show();

                            // The row is the id's position in paramIdList. IndexOf returns the
                            // first match, so a repeated id reuses the row of its first
                            // occurrence.
                            tableLayoutPanel.Controls.Add(paramLabel, 0, paramIdList.IndexOf(paramStr));
                            tableLayoutPanel.Controls.Add(valueControl, 1, paramIdList.IndexOf(paramStr));

                            // The value range is applied on every rebuild, including to reused
                            // controls.
                            GGGlobal.SetValueRange(valueControl, paramsInfo);
                        }
                    }
                }

                // When no label was placed, the column styles from the previous call are left as
                // they were.
                if (nLabelWidth != 0)
                {
                    tableLayoutPanel.ColumnStyles.Clear();
                    tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, nLabelWidth));
                    tableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
                }

                // The formula is built before the help text. Both read the controls just placed.
                ShowIndicatorParamPath(indexInfo);
                ShowIndicatorInfo(indexInfo);
            }            
        }

        /// <summary>
        /// Builds "=Func(" followed by the local arguments, then each date parameter as its own
        /// quoted argument, then every other parameter merged into one quoted "Ename=value" list,
        /// and finally ")". Example: local list [IndexName] with Ename "pe", and ParamList date id
        /// valued d plus ids with Enames a and b valued 1 and 2, give =F("pe","d","a=1,b=2").
        /// </summary>
        private void ShowIndicatorParamPath(IndexInfo indexInfo)
        {
            // With a null indexInfo the formula is just "=".
            string pathString = "=";
            if(indexInfo != null)
            {
                pathString += indexInfo.FunctionName;
                pathString += "(";

                //加上固定常量参数，例如日期
                List<LocalParamCode> paramIdList = GGGlobal.GetLocalParamList(indexInfo.FunctionName);
                foreach(var paramId in paramIdList)
                {
                    // The comma goes before every local argument except the one found at index 0.
                    if (paramIdList.IndexOf(paramId) > 0)
                    {
                        pathString += ",";
                    }
                    if (paramId == LocalParamCode.IndexName)
                    {
                        pathString += string.Format("\"{0}\"", indexInfo.Ename);
                    }
                    else
                    {
                        // When the search box's IsQuote() is true the value goes in bare.
                        // Otherwise, and for any other control, it is wrapped in double quotes.
                        bool isSplitByBlank = false;
                        Control dynamicControl = null;
                        // The control is found by the integer value of the local code, the same
                        // key SetIndicator used when caching it.
                        mapValueControl.TryGetValue((int)paramId, out dynamicControl);

                        if (dynamicControl != null)
                        {
                            SearchTextBox searchTextBox = dynamicControl as SearchTextBox;
                            if (searchTextBox != null)
                            {
                                isSplitByBlank = searchTextBox.IsQuote();
                            }
                        }

                        if (isSplitByBlank)
                        {
                            //不使用引号包夹参数
                            pathString += string.Format("{0}", GetParamValue((int)paramId));
                        }
                        else
                        {
                            pathString += string.Format("\"{0}\"", GetParamValue((int)paramId));
                        }
                        
                    }
                }

                string tempParamPath = "";
                foreach(var param in indexInfo.ParamList)
                {
                    if(param == "")
                    {
                        continue;
                    }
                    // Ids not found in ParamsInfoDic are left out of the formula entirely.
                    int paramId = int.Parse(param);

                    var paramId_string = paramId.ToString();

                    ParamsInfo paramInfo = null;
                    if(protoSrc.ConfigData.ParamsInfoDic.TryGetValue(paramId, out paramInfo))
                    {
                        if(paramInfo != null)
                        {
                            //必须使用英文名
                            paramId_string = paramInfo.Ename;
                        }

                        // Date parameters are appended at once. They therefore come before the
                        // merged pair list, whatever their order in ParamList.
                        if (GGGlobal.IsDateParam(paramId))
                        {
                            pathString += string.Format(",\"{0}\"", GetParamValue(paramId));
                        }
                        else
                        {
                            // The first non-date pair opens the list with a comma and a quote, and
                            // later pairs add only a comma. The closing quote is added after the
                            // loop.
                            if (tempParamPath == string.Empty)
                            {
                                tempParamPath += ",\"";
                            }
                            else
                            {
                                tempParamPath += ",";
                            }
                            tempParamPath += string.Format("{0}={1}", paramId_string, GetParamValue(paramId));  
                        }
                    }
                }

                if (tempParamPath != string.Empty)
                {
                    pathString += tempParamPath + "\"";
                }

                pathString += ")";
            }
            textBoxParam.Text = pathString;
        }

        /// <summary>
        /// Fills the help box with the indicator's name, English name, unit and description. It
        /// adds a formula template in the same argument layout as ShowIndicatorParamPath, but with
        /// parameter display names in place of values.
        /// </summary>
        private void ShowIndicatorInfo(IndexInfo indexInfo)
        {
            if (indexInfo != null)
            {
                // A multiline TextBox breaks lines only on CR LF, so bare line feeds in the
                // description are converted.
                string desc = indexInfo.Description.Replace("\n", "\r\n");
                string helpDesc = "【名称】" + indexInfo.Name + "\r\n";
                helpDesc += "【英文名称】" + indexInfo.Ename + "\r\n";
                helpDesc += "【单位】" + indexInfo.Unit + "\r\n";
                helpDesc += "【指标释义】\r\n  " + desc + "\r\n";

                string functionPath = "";
                functionPath += indexInfo.FunctionName; 
                functionPath += "(";

                //加上固定常量参数，例如日期
                List<LocalParamCode> paramIdList = GGGlobal.GetLocalParamList(indexInfo.FunctionName);
                foreach (var paramId in paramIdList)
                {
                    if (paramIdList.IndexOf(paramId) > 0)
                    {
                        functionPath += ",";
                    }
                    // Unlike the live formula, IndexName appears here by its local display name,
                    // not by Ename.
                    functionPath += string.Format("\"{0}\"", GGGlobal.GetLocalParamName(paramId));
                }

                string tempParamPath = "";
                foreach (var param in indexInfo.ParamList)
                {
                    if (param == "")
                    {
                        continue;
                    }
                    int paramId = int.Parse(param);

                    var paramId_string = "";

                    ParamsInfo paramInfo = null;
                    if (protoSrc.ConfigData.ParamsInfoDic.TryGetValue(paramId, out paramInfo))
                    {
                        if (paramInfo != null)
                        {
                            // Non-date names are joined without "=value", e.g. ,"Start,Type" for
                            // two parameters named Start and Type.
                            paramId_string = paramInfo.Name; //使用中文名，界面显示
                        }

                        if (GGGlobal.IsDateParam(paramId))
                        {
                            functionPath += string.Format(",\"{0}\"", paramId_string);
                        }
                        else
                        {
                            if (tempParamPath == string.Empty)
                            {
                                tempParamPath += ",\"";
                            }
                            else
                            {
                                tempParamPath += ",";
                            }
                            tempParamPath += string.Format("{0}", paramId_string);
                        }
                    }
                }

                if (tempParamPath != string.Empty)
                {
                    functionPath += tempParamPath + "\"";
                }

                functionPath += ")";

                helpDesc += "【公式】\r\n  ";
                helpDesc += functionPath;               

                textBoxDesc.Text = helpDesc;             
            }
            else
            {
                // A null indicator clears the help text.
                textBoxDesc.Text = "";                
            }      
        }

        /// <summary>
        /// Reads the current value of one parameter as a string. It returns "" when the id is
        /// unknown, has no cached control, or its control's type does not match the expected
        /// format.
        /// </summary>
        private String GetParamValue(int paramId)
        {
            string strValue = "";
            ParamsInfo paramInfo = null;

            if (GGGlobal.IsLocalParam(paramId))
            {
                paramInfo = new ParamsInfo();
                paramInfo.Id = paramId;
                paramInfo.Format = (int)PriroTra.protoSrc.ConfigData.ParamsFormat.Text;
                paramInfo.DefaultType = (int)PriroTra.protoSrc.ConfigData.ParamsDefaultType.Normal;
                paramInfo.Name = GGGlobal.GetLocalParamName((LocalParamCode)paramId);

                if (paramId != (int)LocalParamCode.IndexName)
                {
                    paramInfo.Format = (int)PriroTra.protoSrc.ConfigData.ParamsFormat.SearchTextBox;
                }
            }
            else
            {
                protoSrc.ConfigData.ParamsInfoDic.TryGetValue(paramId, out paramInfo);
            }

            Control valueControl = null;
            mapValueControl.TryGetValue(paramId, out valueControl);

            if (paramInfo != null)
            {
                if (valueControl != null)
                {
                    switch ((PriroTra.protoSrc.ConfigData.ParamsFormat)paramInfo.Format)
                    {
                        case PriroTra.protoSrc.ConfigData.ParamsFormat.Date:
                            DateTimePicker dateTimePicker = valueControl as DateTimePicker;
                            if (dateTimePicker != null)
                            {
                                DateTime date = dateTimePicker.Value;
                                // Dates are always written as yyyy-MM-dd, matching the picker's
                                // display format.
                                strValue = date.ToString("yyyy-MM-dd");
                            }
                            break;
                        case PriroTra.protoSrc.ConfigData.ParamsFormat.Text:
                            TextBox textBox = valueControl as TextBox;
                            if (textBox != null)
                            {
                                strValue = textBox.Text;
                            }
                            break;
                        case PriroTra.protoSrc.ConfigData.ParamsFormat.Combo:
                            ComboBox comboBox = valueControl as ComboBox;
                            if (comboBox != null)
                            {
                                ComboBoxItem item = comboBox.SelectedItem as ComboBoxItem;
                                if (item != null)
                                {
                                    // A combo contributes the mId of its selected ComboBoxItem.
                                    // With nothing selected, or with a non-ComboBoxItem item, the
                                    // value is "".
                                    strValue = item.mId;
                                }
                            }
                            break;
                        case PriroTra.protoSrc.ConfigData.ParamsFormat.SearchTextBox:
                            {
                                SearchTextBox searchTextBox = valueControl as SearchTextBox;
                                if (searchTextBox != null)
                                {
                                    string strText = searchTextBox.GetText();
                                    if (strText != string.Empty)
                                    {
                                        // Only the text before the first space is used, so "600000
                                        // Name" yields "600000".
                                        string[] strArry = strText.Split(' ');
                                        strValue = strArry[0];
                                    }
                                }
                            }
                            break;
                    }
                }
            }
            return strValue;
        }

        /// <summary>
        /// Each input's change handler refreshes only the formula text. The help text does not
        /// depend on entered values.
        /// </summary>
        private void OnDateTimeChanged(object sender, EventArgs e)
        {
            IndexInfo indexInfo;
            protoSrc.ConfigData.IndexInfoDic.TryGetValue(mIndicatorId, out indexInfo);
            if (indexInfo != null)
            {
                ShowIndicatorParamPath(indexInfo);
            }
        }

        private void OnTextChanged(object sender, EventArgs e)
        {
            IndexInfo indexInfo;
            protoSrc.ConfigData.IndexInfoDic.TryGetValue(mIndicatorId, out indexInfo);
            if (indexInfo != null)
            {
                ShowIndicatorParamPath(indexInfo);
            }
        }

        /// <summary>
        /// Runs on every keystroke in a search box. A blank or whitespace-only text hides the
        /// popup. Otherwise the box's parameter code selects the key types, the search runs, and
        /// the shared popup is bound to this box and placed under it.
        /// </summary>
        private void OnCodeTextBoxTextChanged(object sender, string text)
        {
            SearchTextBox searchTextBox = sender as SearchTextBox;
            if (searchTextBox == null)
            {
                return;
            }
            String partialText = (string)text.Clone();
            if(partialText.Trim() == string.Empty)
            {
                //hide list
                if (mResultWnd != null && mResultWnd.IsDisposed == false)
                {
                    mResultWnd.Hide();
                }
                return;
            }

            var keyTypeList = new List<protoSrc.ConfigData.KeySpiritType> { };
            var id = searchTextBox.GetId();
            if (id != string.Empty)
            {
                int paramId = int.Parse(id);

                var paramCodeFilter = (LocalParamCode)paramId;
                // IndexId, LoginUser and any unlisted code leave keyTypeList empty for the search
                // call.
                switch (paramCodeFilter)
                {
                    case LocalParamCode.IndexId:
                    case LocalParamCode.LoginUser:
                        break;
                    case LocalParamCode.StockId:
                        keyTypeList.Add(protoSrc.ConfigData.KeySpiritType.StockCode);
                        break;
                    case LocalParamCode.IndustryId:
                        keyTypeList.Add(protoSrc.ConfigData.KeySpiritType.IndustrySw1);
                        keyTypeList.Add(protoSrc.ConfigData.KeySpiritType.IndextrySw2);
                        keyTypeList.Add(protoSrc.ConfigData.KeySpiritType.Gics1);
                        keyTypeList.Add(protoSrc.ConfigData.KeySpiritType.Gics2);
                        break;
                    case LocalParamCode.FundId:
                        keyTypeList.Add(protoSrc.ConfigData.KeySpiritType.FundCode);
                        break;
                }
            }

            var items = protoSrc.ConfigData.SearchKeySpirit(partialText, keyTypeList, 20);
            // The popup is created again if it was disposed. Child index 0 puts it at the front of
            // the z-order, above the table.
            if (mResultWnd == null || mResultWnd.IsDisposed)
            {
                mResultWnd = new StockSearchResultForm();
                mResultWnd.Parent = this;
                this.Controls.Add(mResultWnd);
                this.Controls.SetChildIndex(mResultWnd, 0);
            }

            //必须先remove,再handle，否则可能handle后又被移除，而没有绑定
            searchTextBox.SelectPrev -= mResultWnd.SelectPrev;
            searchTextBox.SelectNext -= mResultWnd.SelectNext;
            searchTextBox.KeyEnter -= mResultWnd.KeyEnter;
            mResultWnd.SearchResultSelected -= searchTextBox.SearchResultSelected;

            // Removing a handler that is not subscribed does nothing, so this remove-then-add pair
            // leaves exactly one subscription per box however often the text changes.
            searchTextBox.SelectPrev += mResultWnd.SelectPrev;
            searchTextBox.SelectNext += mResultWnd.SelectNext;
            searchTextBox.KeyEnter += mResultWnd.KeyEnter;
            mResultWnd.SearchResultSelected += searchTextBox.SearchResultSelected;

            // The popup is given the box's parameter id so the popup knows which parameter its
            // results belong to.
            mResultWnd.SetId(searchTextBox.GetId());

            // The box's location is relative to the table, so it is converted to this control's
            // coordinates. The popup then sits directly below the box at the same width. For
            // example, a box at table y 30 with height 24 puts the popup's top at the converted y
            // plus 24.
            Point pt = this.PointToClient(tableLayoutPanel.PointToScreen(searchTextBox.Location));
            mResultWnd.Location = new Point(pt.X, pt.Y + searchTextBox.Height);
            mResultWnd.Width = searchTextBox.Width;

            mResultWnd.Show();
            mResultWnd.SetContent(items);
        }

        /// <summary>
        /// Refreshes the formula once a search result has been chosen into the box.
        /// </summary>
        private void CodeSelectFinished(object sender, string text)
        {
            IndexInfo indexInfo;
            protoSrc.ConfigData.IndexInfoDic.TryGetValue(mIndicatorId, out indexInfo);
            if (indexInfo != null)
            {
                ShowIndicatorParamPath(indexInfo);
            }
        }

        private void OnComboBoxIndexChanged(object sender, EventArgs e)
        {
            IndexInfo indexInfo;
            protoSrc.ConfigData.IndexInfoDic.TryGetValue(mIndicatorId, out indexInfo);
            if (indexInfo != null)
            {
                ShowIndicatorParamPath(indexInfo);
            }
        }

        /// <summary>
        /// Detaches every cached control without disposing it, so it can be reused with its
        /// contents intact. Disposal of cached controls happens in Dispose.
        /// </summary>
        private void ResetDynamicControl()
        {
            foreach (var lable in mapLabelControl.Values)
            {
                if (lable != null)
                {
                    lable.Hide();
                }
            }
            foreach (var value in mapValueControl.Values)
            {
                if(value != null)
                {
                    value.Hide();
                }
            }

            tableLayoutPanel.Controls.Clear();
        }

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose( bool disposing )
        {
            // components owns contextMenuStrip1, which InitializeComponent creates with it as its
            // container.
            if( disposing && (components != null) )
            {
                components.Dispose();
            }
            // The cached parameter controls are not all in the table, so they go here.
            if (disposing)
            {
                foreach (Control control in mapLabelControl.Values)
                {
                    control?.Dispose();
                }
                foreach (Control control in mapValueControl.Values)
                {
                    control?.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Designer layout: the formula box is at the top left, the help box below it, and the
        /// parameter table on the right. The table starts with one column, and SetIndicator
        /// switches it to two.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.textBoxParam = new System.Windows.Forms.TextBox();
            this.textBoxDesc = new System.Windows.Forms.TextBox();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.SuspendLayout();
            // 
            // textBoxParam
            // 
            this.textBoxParam.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxParam.Location = new System.Drawing.Point(20, 20);
            this.textBoxParam.Multiline = true;
            this.textBoxParam.Name = "textBoxParam";
            this.textBoxParam.ReadOnly = true;
            this.textBoxParam.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBoxParam.Size = new System.Drawing.Size(729, 194);
            this.textBoxParam.TabIndex = 0;
            // 
            // textBoxDesc
            // 
            this.textBoxDesc.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxDesc.Location = new System.Drawing.Point(20, 227);
            this.textBoxDesc.Multiline = true;
            this.textBoxDesc.Name = "textBoxDesc";
            this.textBoxDesc.ReadOnly = true;
            this.textBoxDesc.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBoxDesc.Size = new System.Drawing.Size(729, 629);
            this.textBoxDesc.TabIndex = 1;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(61, 4);
            // 
            // tableLayoutPanel
            // 
            this.tableLayoutPanel.BackColor = System.Drawing.SystemColors.Control;
            this.tableLayoutPanel.ColumnCount = 1;
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel.Location = new System.Drawing.Point(790, 20);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            this.tableLayoutPanel.RowCount = 1;
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel.Size = new System.Drawing.Size(580, 836);
            this.tableLayoutPanel.TabIndex = 4;
            // 
            // FunctionEditForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 24F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel);
            this.Controls.Add(this.textBoxDesc);
            this.Controls.Add(this.textBoxParam);
            this.MaximumSize = new System.Drawing.Size(1397, 859);
            this.MinimumSize = new System.Drawing.Size(1397, 859);
            this.Name = "FunctionEditForm";
            this.Size = new System.Drawing.Size(1397, 859);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
