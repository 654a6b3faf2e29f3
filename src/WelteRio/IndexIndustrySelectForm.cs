/*
 * Lets the user build index–industry pairs. The left list shows indexes from
 * ConfigData.StockInfoDic under StockType.INDEX, and the middle list shows industries of the
 * classification chosen in the combo box. The add buttons put index-by-industry cross products
 * into the selected list. Each selected row's Name is the key "indexCode&industryCode", and
 * mSelectedIndustryCode holds the same keys so that duplicates are refused. GetCodeList returns
 * those keys, GetSelectionList splits them back into code and name pairs, and the add and remove
 * handlers refresh the count label and raise OnCodeListChanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using PriroTra;
using PriroTra.protoSrc;
using GGUserForm;

namespace WelteRio
{
    public class IndexIndustrySelectForm : BaseSelectForm
    {
        #region 成员定义

        /// <summary>
        /// Must hold exactly the Name keys of listViewSelected's rows. Each add and remove handler
        /// updates both together, and the duplicate checks read only this list.
        /// </summary>
        private List<string> mSelectedIndustryCode;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label labelToBeElected2;
        private System.Windows.Forms.ListView listViewSelected;
        private System.Windows.Forms.ColumnHeader headIndex;
        private System.Windows.Forms.ColumnHeader headIndustry;
        private System.Windows.Forms.ColumnHeader headIndustryType;
        private System.Windows.Forms.Label labelSelected;
        private System.Windows.Forms.ListView listViewIndustry;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Button buttonDelAll;
        private System.Windows.Forms.Button buttonAddAll;
        private System.Windows.Forms.Button buttonDelOne;
        private System.Windows.Forms.Button buttonAddOne;
        private System.Windows.Forms.Label labelSelectedCount;
        private System.Windows.Forms.Label labelToBeElected1;
        private System.Windows.Forms.ComboBox comboBoxIndustry;
        private System.Windows.Forms.ListView listViewIndex;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;

        #endregion

        /// <summary>
        /// InitializeComponent must run first because it creates every control used below.
        /// </summary>
        public IndexIndustrySelectForm()
        {
            InitializeComponent();

            mSelectedIndustryCode = new List<string>();

            this.labelSelectedCount.Text = "";
            this.labelSelectedCount.ForeColor = System.Drawing.Color.FromArgb(0, 0, 255);

            this.listViewIndustry.HeaderStyle = ColumnHeaderStyle.None;
            this.listViewIndex.HeaderStyle = ColumnHeaderStyle.None;

            columnHeader1.Width = listViewIndustry.Width;
            columnHeader2.Width = listViewIndex.Width;

            // Widths use integer division before multiplying. For a width of 258, 258/8 is 32, and
            // times 3 gives 96 for each of the first two columns; the classification column keeps
            // its designer width.
            headIndex.Width = listViewSelected.Width/8*3;
            headIndustry.Width = listViewSelected.Width/8*3;

            InitIndustryList();
            InitIndexList();
        }

        public override bool HasSelected()
        {
            return this.listViewSelected.Items.Count > 0;
        }

        /// <summary>
        /// Returns keys in list order, each made of the index code, '&amp;' and the industry code.
        /// </summary>
        public override List<string> GetCodeList()
        {
            List<string> codeList = new List<string>();

            foreach (ListViewItem item in this.listViewSelected.Items)
            {
                if (item != null)
                {
                    codeList.Add(item.Name);
                }
            }
            
            return codeList;
        }

        public override List<SelectionData> GetSelectionList()
        {
            List<SelectionData> selectionList = new List<SelectionData>();

            foreach (ListViewItem item in this.listViewSelected.Items)
            {
                if (item != null)
                {
                    // A key that does not split into exactly two parts, for instance when a code
                    // itself contains '&', is left out of the result, though GetCodeList still
                    // returns it.
                    string[] codeList = item.Name.Split('&');
                    if (codeList.Length == 2)
                    {
                        SelectionData data = new SelectionData();
                        data.Code = codeList[0];
                        data.Code2 = codeList[1];

                        // The first two cells hold the index and industry names; the
                        // classification cell is not copied.
                        if (item.SubItems.Count > 1)
                        {
                            data.Name = item.SubItems[0].Text;
                            data.Name2 = item.SubItems[1].Text;
                        }

                        selectionList.Add(data);
                    }
                }
            }

            return selectionList;
        }

        #region 行业代码

        /// <summary>
        /// Each entry's mId is the IndustryType value as a string, which OnComboBoxSelectChange
        /// parses back into the key for ShowIndustryList. The list then starts on IND1, the first
        /// entry.
        /// </summary>
        private void InitIndustryList()
        {
            this.comboBoxIndustry.Items.Clear();

            List<ComboBoxItem> range = new List<ComboBoxItem>();

            ComboBoxItem item1 = new ComboBoxItem();
            int value1 = (int)IndustryType.IND1;
            item1.mId = value1.ToString();
            item1.mValue = "GICS一级";
            range.Add(item1);


            ComboBoxItem item2 = new ComboBoxItem();
            int value2 = (int)IndustryType.IND2;
            item2.mId = value2.ToString();
            item2.mValue = "GICS二级";
            range.Add(item2);

            ComboBoxItem item3 = new ComboBoxItem();
            int value3 = (int)IndustryType.IND10001;
            item3.mId = value3.ToString();
            item3.mValue = "申银万国一级";
            range.Add(item3);

            ComboBoxItem item4 = new ComboBoxItem();
            int value4 = (int)IndustryType.IND10002;
            item4.mId = value4.ToString();
            item4.mValue = "申银万国二级";
            range.Add(item4);

            comboBoxIndustry.DataSource = range;
            comboBoxIndustry.ValueMember = "mId";
            comboBoxIndustry.DisplayMember = "mValue";

            ShowIndustryList((int)IndustryType.IND1);
        }

        /// <summary>
        /// Looks up the industries stored under the classification value as key; a missing key
        /// leaves the list empty. Each row shows the name and keeps the code in Name, which OnAdd
        /// and OnAddAll use for the pair key.
        /// </summary>
        private void ShowIndustryList(int industryType)
        {
            this.listViewIndustry.Items.Clear();

            Dictionary<string, StockCodeInfo> InfoDic = null;
            ConfigData.StockInfoDic.TryGetValue(industryType, out InfoDic);

            if (InfoDic != null)
            {
                foreach (StockCodeInfo info in InfoDic.Values)
                {
                    ListViewItem item = new ListViewItem();
                    item.Text = info.Name;
                    item.Name = info.Code;

                    this.listViewIndustry.Items.Add(item);
                }
            }
        }

        /// <summary>
        /// Swaps the middle list to the chosen classification. Rows already in the selected list
        /// stay, with the classification text they were added under.
        /// </summary>
        private void OnComboBoxSelectChange(object sender, EventArgs e)
        {
            ComboBoxItem selectItem = (ComboBoxItem)comboBoxIndustry.SelectedItem;
            if (selectItem != null && selectItem.mId != string.Empty)
            {
                ShowIndustryList(int.Parse(selectItem.mId));

                this.listViewIndustry.Focus();
            }
        }

        #endregion

        #region 指数代码

        /// <summary>
        /// Uses the same ConfigData dictionary as the industry lists, keyed here by the
        /// StockType.INDEX value.
        /// </summary>
        private void InitIndexList()
        {
            this.listViewIndex.Items.Clear();

            Dictionary<string, StockCodeInfo> InfoDic = null;
            ConfigData.StockInfoDic.TryGetValue((int)StockType.INDEX, out InfoDic);

            if (InfoDic != null)
            {
                foreach (StockCodeInfo info in InfoDic.Values)
                {
                    ListViewItem item = new ListViewItem();
                    item.Text = info.Name;
                    item.Name = info.Code;

                    this.listViewIndex.Items.Add(item);
                }
            }
        }

        #endregion

        private void OnAdd(object sender, EventArgs e)
        {
            // The current combo text is stored as the third cell of each new row, so it records
            // the classification shown when the pair was added.
            string strIndustryType = "";
            ComboBoxItem selectItem = (ComboBoxItem)comboBoxIndustry.SelectedItem;
            if (selectItem != null)
            {
                strIndustryType = selectItem.mValue;
            }

            ListView.SelectedListViewItemCollection selectedIndexItems = this.listViewIndex.SelectedItems;
            ListView.SelectedListViewItemCollection selectedIndustryItems = this.listViewIndustry.SelectedItems;
            // Every selected index is paired with every selected industry: 2 indexes and 3
            // industries give 6 keys, each added unless already present.
            foreach (ListViewItem indexItem in selectedIndexItems)
            {
                foreach (ListViewItem industryItem in selectedIndustryItems)
                {
                    string newKey = indexItem.Name + "&" + industryItem.Name;

                    // A pair that already exists is skipped and the later pairs are still added. The
                    // notice appears only when one index and one industry are selected.
                    if (this.mSelectedIndustryCode.Contains(newKey))
                    {
                        if (selectedIndexItems.Count == 1 && selectedIndustryItems.Count == 1)
                        {
                            MessageBox.Show("已经存在！", "温馨提示");
                        }
                        continue;
                    }

                    ListViewItem item = new ListViewItem(new string[] { indexItem.Text, industryItem.Text, strIndustryType });
                    item.Name = newKey;
                    this.listViewSelected.Items.Add(item);

                    this.mSelectedIndustryCode.Add(newKey);
                }
            }

            int count = this.listViewSelected.Items.Count;
            this.labelSelectedCount.Text = string.Format("(总数:{0})", count);

            // The change is raised whenever pairs were selected.
            if (selectedIndexItems.Count>0 && selectedIndustryItems.Count > 0)
            {
                OnCodeListChanged();
            }
        }

        /// <summary>
        /// Removes the highlighted rows and their keys. The change is raised when a row was removed.
        /// </summary>
        private void OnRemove(object sender, EventArgs e)
        {
            bool removed = this.listViewSelected.SelectedItems.Count > 0;
            foreach (ListViewItem item in this.listViewSelected.SelectedItems)
            {
                this.mSelectedIndustryCode.Remove(item.Name);
                this.listViewSelected.Items.Remove(item);
            }

            int count = this.listViewSelected.Items.Count;
            this.labelSelectedCount.Text = string.Format("(总数:{0})", count);

            if (removed)
            {
                OnCodeListChanged();
            }
        }

        /// <summary>
        /// Pairs every row of both lists regardless of highlighting and skips existing keys without
        /// any notice, so the full product of both lists is added at once.
        /// </summary>
        private void OnAddAll(object sender, EventArgs e)
        {
            string strIndustryType = "";
            ComboBoxItem selectItem = (ComboBoxItem)comboBoxIndustry.SelectedItem;
            if (selectItem != null)
            {
                strIndustryType = selectItem.mValue;
            }

            var selectedIndexItems = this.listViewIndex.Items;
            var selectedIndustryItems = this.listViewIndustry.Items;
            foreach (ListViewItem indexItem in selectedIndexItems)
            {
                foreach (ListViewItem industryItem in selectedIndustryItems)
                {
                    string newKey = indexItem.Name + "&" + industryItem.Name;

                    if (!this.mSelectedIndustryCode.Contains(newKey))
                    {
                        ListViewItem item = new ListViewItem(new string[] { indexItem.Text, industryItem.Text, strIndustryType });
                        item.Name = newKey;
                        this.listViewSelected.Items.Add(item);

                        this.mSelectedIndustryCode.Add(newKey);
                    }
                }
            }

            int count = this.listViewSelected.Items.Count;
            this.labelSelectedCount.Text = string.Format("(总数:{0})", count);

            // The change is raised whenever both lists have rows, even if every pair already
            // existed.
            if (selectedIndexItems.Count > 0 && selectedIndustryItems.Count > 0)
            {
                OnCodeListChanged();
            }
        }

        /// <summary>
        /// Double-clicking an industry acts as the add button, using the current highlights in both
        /// lists; with no index highlighted nothing is added.
        /// </summary>
        private void OnIndustryDoubleClick(object sender, MouseEventArgs e)
        {
            OnAdd(null, null);
        }

        /// <summary>
        /// Clears both the rows and the key list, and raises the change even if nothing was
        /// selected.
        /// </summary>
        private void OnRemoveAll(object sender, EventArgs e)
        {
            this.mSelectedIndustryCode.Clear();
            this.listViewSelected.Items.Clear();

            int count = this.listViewSelected.Items.Count;
            this.labelSelectedCount.Text = string.Format("(总数:{0})", count);

            OnCodeListChanged();
        }

        /// <summary>
        /// Double-clicking in the selected list removes every highlighted row, as the remove button
        /// does.
        /// </summary>
        private void OnSelectedDoubleClick(object sender, MouseEventArgs e)
        {
            OnRemove(null, null);
        }

        private void SetItemBackground(ListViewItem item)
        {
            if (item.Selected)
            {
                item.BackColor = System.Drawing.Color.FromArgb(0, 125, 210);
            }
            else
            {
                item.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            }
        }

        /// <summary>
        /// Shared by all three lists: each row is recoloured as its selection changes, blue when
        /// selected and white otherwise.
        /// </summary>
        private void OnSelectChange(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            ListViewItem item = e.Item;
            if (e.IsSelected)
            {
                item.BackColor = System.Drawing.Color.FromArgb(0, 125, 210);
            }
            else
            {
                item.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            }
        }

        /// <summary>
        /// Disposes the designer container, which owns the tooltip, before the base class cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Event wiring lives here. buttonAddOne, buttonDelOne, buttonAddAll and buttonDelAll go to
        /// OnAdd, OnRemove, OnAddAll and OnRemoveAll. Double-clicks on the industry and selected
        /// lists go to OnIndustryDoubleClick and OnSelectedDoubleClick, the combo box change goes
        /// to OnComboBoxSelectChange, and all three lists share OnSelectChange. The index list has
        /// no double-click handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.labelToBeElected2 = new System.Windows.Forms.Label();
            this.listViewSelected = new System.Windows.Forms.ListView();
            this.headIndex = new System.Windows.Forms.ColumnHeader();
            this.headIndustry = new System.Windows.Forms.ColumnHeader();
            this.headIndustryType = new System.Windows.Forms.ColumnHeader();
            this.labelSelected = new System.Windows.Forms.Label();
            this.listViewIndustry = new System.Windows.Forms.ListView();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.buttonDelAll = new System.Windows.Forms.Button();
            this.buttonAddAll = new System.Windows.Forms.Button();
            this.buttonDelOne = new System.Windows.Forms.Button();
            this.buttonAddOne = new System.Windows.Forms.Button();
            this.labelSelectedCount = new System.Windows.Forms.Label();
            this.labelToBeElected1 = new System.Windows.Forms.Label();
            this.comboBoxIndustry = new System.Windows.Forms.ComboBox();
            this.listViewIndex = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // labelToBeElected2
            // 
            this.labelToBeElected2.AutoSize = true;
            this.labelToBeElected2.Location = new System.Drawing.Point(178, 20);
            this.labelToBeElected2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelToBeElected2.Name = "labelToBeElected2";
            this.labelToBeElected2.Size = new System.Drawing.Size(53, 12);
            this.labelToBeElected2.TabIndex = 18;
            this.labelToBeElected2.Text = "待选行业";
            // 
            // listViewSelected
            // 
            this.listViewSelected.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.listViewSelected.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.headIndex,
            this.headIndustry,
            this.headIndustryType});
            this.listViewSelected.FullRowSelect = true;
            this.listViewSelected.Location = new System.Drawing.Point(430, 36);
            this.listViewSelected.Margin = new System.Windows.Forms.Padding(2);
            this.listViewSelected.Name = "listViewSelected";
            this.listViewSelected.Size = new System.Drawing.Size(258, 394);
            this.listViewSelected.TabIndex = 25;
            this.listViewSelected.UseCompatibleStateImageBehavior = false;
            this.listViewSelected.View = System.Windows.Forms.View.Details;
            this.listViewSelected.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.OnSelectChange);
            this.listViewSelected.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.OnSelectedDoubleClick);
            // 
            // headIndex
            // 
            this.headIndex.Text = "指数";
            this.headIndex.Width = 134;
            // 
            // headIndustry
            // 
            this.headIndustry.Text = "行业";
            this.headIndustry.Width = 250;
            // 
            // headIndustryType
            // 
            this.headIndustryType.Text = "行业分类";
            this.headIndustryType.Width = 172;
            // 
            // labelSelected
            // 
            this.labelSelected.AutoSize = true;
            this.labelSelected.Location = new System.Drawing.Point(390, 20);
            this.labelSelected.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelSelected.Name = "labelSelected";
            this.labelSelected.Size = new System.Drawing.Size(29, 12);
            this.labelSelected.TabIndex = 19;
            this.labelSelected.Text = "已选";
            this.labelSelected.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // listViewIndustry
            // 
            this.listViewIndustry.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.listViewIndustry.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this.listViewIndustry.FullRowSelect = true;
            this.listViewIndustry.Location = new System.Drawing.Point(173, 53);
            this.listViewIndustry.Margin = new System.Windows.Forms.Padding(2);
            this.listViewIndustry.Name = "listViewIndustry";
            this.listViewIndustry.Size = new System.Drawing.Size(164, 376);
            this.listViewIndustry.TabIndex = 27;
            this.listViewIndustry.UseCompatibleStateImageBehavior = false;
            this.listViewIndustry.View = System.Windows.Forms.View.Details;
            this.listViewIndustry.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.OnSelectChange);
            this.listViewIndustry.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.OnIndustryDoubleClick);
            // 
            // buttonDelAll
            // 
            this.buttonDelAll.Image = global::WelteRio.Properties.Resources.none;
            this.buttonDelAll.Location = new System.Drawing.Point(360, 258);
            this.buttonDelAll.Margin = new System.Windows.Forms.Padding(2);
            this.buttonDelAll.Name = "buttonDelAll";
            this.buttonDelAll.Size = new System.Drawing.Size(43, 30);
            this.buttonDelAll.TabIndex = 24;
            this.toolTip1.SetToolTip(this.buttonDelAll, "移除全部");
            this.buttonDelAll.UseVisualStyleBackColor = true;
            this.buttonDelAll.Click += new System.EventHandler(this.OnRemoveAll);
            // 
            // buttonAddAll
            // 
            this.buttonAddAll.Image = global::WelteRio.Properties.Resources.all;
            this.buttonAddAll.Location = new System.Drawing.Point(360, 214);
            this.buttonAddAll.Margin = new System.Windows.Forms.Padding(2);
            this.buttonAddAll.Name = "buttonAddAll";
            this.buttonAddAll.Size = new System.Drawing.Size(43, 30);
            this.buttonAddAll.TabIndex = 23;
            this.toolTip1.SetToolTip(this.buttonAddAll, "添加全部");
            this.buttonAddAll.UseVisualStyleBackColor = true;
            this.buttonAddAll.Click += new System.EventHandler(this.OnAddAll);
            // 
            // buttonDelOne
            // 
            this.buttonDelOne.Image = global::WelteRio.Properties.Resources.left;
            this.buttonDelOne.Location = new System.Drawing.Point(360, 168);
            this.buttonDelOne.Margin = new System.Windows.Forms.Padding(2);
            this.buttonDelOne.Name = "buttonDelOne";
            this.buttonDelOne.Size = new System.Drawing.Size(43, 30);
            this.buttonDelOne.TabIndex = 22;
            this.toolTip1.SetToolTip(this.buttonDelOne, "移除");
            this.buttonDelOne.UseVisualStyleBackColor = true;
            this.buttonDelOne.Click += new System.EventHandler(this.OnRemove);
            // 
            // buttonAddOne
            // 
            this.buttonAddOne.Image = global::WelteRio.Properties.Resources.right;
            this.buttonAddOne.Location = new System.Drawing.Point(360, 124);
            this.buttonAddOne.Margin = new System.Windows.Forms.Padding(2);
            this.buttonAddOne.Name = "buttonAddOne";
            this.buttonAddOne.Size = new System.Drawing.Size(43, 30);
            this.buttonAddOne.TabIndex = 21;
            this.toolTip1.SetToolTip(this.buttonAddOne, "添加");
            this.buttonAddOne.UseVisualStyleBackColor = true;
            this.buttonAddOne.Click += new System.EventHandler(this.OnAdd);
            // 
            // labelSelectedCount
            // 
            this.labelSelectedCount.AutoSize = true;
            this.labelSelectedCount.Location = new System.Drawing.Point(416, 19);
            this.labelSelectedCount.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelSelectedCount.Name = "labelSelectedCount";
            this.labelSelectedCount.Size = new System.Drawing.Size(41, 12);
            this.labelSelectedCount.TabIndex = 29;
            this.labelSelectedCount.Text = "label1";
            this.labelSelectedCount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelToBeElected1
            // 
            this.labelToBeElected1.AutoSize = true;
            this.labelToBeElected1.Location = new System.Drawing.Point(12, 20);
            this.labelToBeElected1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelToBeElected1.Name = "labelToBeElected1";
            this.labelToBeElected1.Size = new System.Drawing.Size(53, 12);
            this.labelToBeElected1.TabIndex = 17;
            this.labelToBeElected1.Text = "待选指数";
            this.labelToBeElected1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // comboBoxIndustry
            // 
            this.comboBoxIndustry.FormattingEnabled = true;
            this.comboBoxIndustry.Location = new System.Drawing.Point(173, 36);
            this.comboBoxIndustry.Margin = new System.Windows.Forms.Padding(2);
            this.comboBoxIndustry.Name = "comboBoxIndustry";
            this.comboBoxIndustry.Size = new System.Drawing.Size(164, 20);
            this.comboBoxIndustry.TabIndex = 30;
            this.comboBoxIndustry.SelectedIndexChanged += new System.EventHandler(this.OnComboBoxSelectChange);
            // 
            // listViewIndex
            // 
            this.listViewIndex.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.listViewIndex.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader2});
            this.listViewIndex.FullRowSelect = true;
            this.listViewIndex.Location = new System.Drawing.Point(12, 36);
            this.listViewIndex.Margin = new System.Windows.Forms.Padding(2);
            this.listViewIndex.Name = "listViewIndex";
            this.listViewIndex.Size = new System.Drawing.Size(151, 394);
            this.listViewIndex.TabIndex = 31;
            this.listViewIndex.UseCompatibleStateImageBehavior = false;
            this.listViewIndex.View = System.Windows.Forms.View.Details;
            this.listViewIndex.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.OnSelectChange);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Width = 161;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Width = 145;
            // 
            // IndexIndustrySelectForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.listViewIndex);
            this.Controls.Add(this.comboBoxIndustry);
            this.Controls.Add(this.labelToBeElected2);
            this.Controls.Add(this.listViewSelected);
            this.Controls.Add(this.labelSelected);
            this.Controls.Add(this.listViewIndustry);
            this.Controls.Add(this.labelSelectedCount);
            this.Controls.Add(this.buttonDelAll);
            this.Controls.Add(this.buttonAddAll);
            this.Controls.Add(this.buttonDelOne);
            this.Controls.Add(this.buttonAddOne);
            this.Controls.Add(this.labelToBeElected1);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "IndexIndustrySelectForm";
            this.Size = new System.Drawing.Size(699, 438);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
