/*
 * Lets the user build an ordered list of indicators for a report. SetReportConfigType fills a
 * category tree from ConfigData for the chosen report type. Double-clicking a leaf, or picking a
 * hit from the search popup, appends a row to the selected-indicator list view. Each row is keyed
 * by the tree node's id plus a millisecond timestamp; that key ties the row to its IndexParam in
 * mIndicatorParams and, when the indicator takes parameters, to an edit button in mParamEditBtns
 * that floats over the 参数 column. Every reorder, removal, column resize or scroll is followed by
 * AdjustEditButton, so the buttons track their rows and orphaned ones are disposed, and by
 * AdjustSelectedNumber, so the 序号 column is renumbered. Adding, deleting and clearing raise
 * IndicatorListChanged, and callers read the result back in display order through GetIndicatorList
 * and GetIndicatorParams.
 */
using WelteRio.Properties;
using PriroTra;
using PriroTra.protoSrc;
using GGUserForm;
using VelriRa;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace WelteRio
{
    /// <summary>
    /// Holds an empty tree until SetReportConfigType is called; until then a double-click finds no
    /// selected node and the search returns at once.
    /// </summary>
    public class IndicatorSelectForm : UserControl
    {
        /// <summary>
        /// Wires the search box and list-view scroll events, creates the three keyed collections
        /// and adds the five list columns. The columns must exist before any row is shown, because
        /// ShowEditButton indexes columns 0 to 3.
        /// </summary>
        public IndicatorSelectForm()
        {
            InitializeComponent();

            // The count label starts empty and is filled only after the first add or removal.
            labelSelectedCount.Text = "";
            labelSelectedCount.ForeColor = Color.FromArgb(0, 0, 255);

            searchTextBox.SetQuoteVisible(false);
            searchTextBox.SetClearAfterSelected(true);
            // Typing drives the search popup, and a chosen search result comes back as a
            // slash-separated tree path in IndicatorSelectFinished.
            searchTextBox.TextChange += OnCodeTextBoxTextChanged;
            searchTextBox.SelectFinish += IndicatorSelectFinished;

            // Horizontal scroll, vertical scroll and wheel all reposition the floating edit
            // buttons. Those buttons are child controls placed in list-view client coordinates and
            // do not move with the rows on their own.
            listViewSelected.HScrollChange += OnHScrollChange;
            listViewSelected.VScrollChange += OnHScrollChange;
            listViewSelected.MouseWheelChange += OnHScrollChange;

            mSelectedIndicatorId = new List<string>();
            mIndicatorParams = new Dictionary<string, IndexParam>();
            mParamEditBtns = new Dictionary<string, Button>();

            // Column widths are fractions of the list's width at construction time. For the
            // designer width of 812 they truncate to 81, 324, 235, 86 and 86. ShowEditButton
            // treats the fourth column (参数) as the parameter column.
            double listViewTotalWidth = listViewSelected.Width;
            ColumnHeader columnHeader1 = new ColumnHeader();
            columnHeader1.Text = "序号";
            columnHeader1.Width = (int)(listViewTotalWidth * 0.1);
            ColumnHeader columnHeader2 = new ColumnHeader();
            columnHeader2.Text = "指标名称";
            columnHeader2.Width = (int)(listViewTotalWidth * 0.4);
            ColumnHeader columnHeader3 = new ColumnHeader();
            columnHeader3.Text = "英文名称";
            columnHeader3.Width = (int)(listViewTotalWidth * 0.29);
            ColumnHeader columnHeader4 = new ColumnHeader();
            columnHeader4.Text = "参数";
            columnHeader4.Width = (int)(listViewTotalWidth * 0.107);
            ColumnHeader columnHeader5 = new ColumnHeader();
            columnHeader5.Text = "单位";
            columnHeader5.Width = (int)(listViewTotalWidth * 0.107);

            listViewSelected.Columns.AddRange(new ColumnHeader[]
            {columnHeader1, columnHeader2, columnHeader3, columnHeader4, columnHeader5});

            // In Details view a ListView's row height follows its small image height, so a
            // 1-pixel-wide image list of scaled height 18 gives taller rows without showing an
            // icon; ShowEditButton sizes each button to that row height.
            ImageList list1 = new ImageList();
            list1.ImageSize = new Size(1, DPIGetter.GetHeight(18));
            listViewSelected.SmallImageList = list1;
        }

        /// <summary>
        /// Signature of the notification raised after the selected list gains or loses rows.
        /// </summary>
        public delegate void E_IndicatorListChanged();

        /// <summary>
        /// Raised from the add, delete, double-click-remove and clear paths, but not on reorder.
        /// </summary>
        public event E_IndicatorListChanged IndicatorListChanged;

        /// <summary>
        /// Returns the row keys in display order, not the bare indicator ids. Each key is the tree
        /// node id, a hyphen and a 17-digit timestamp, so a caller needs the part before the first
        /// hyphen to get the id.
        /// </summary>
        public List<string> GetIndicatorList()
        {
            List<string> indexList = new List<string>();
            foreach (ListViewItem item in listViewSelected.Items)
            {
                if (item != null)
                {
                    indexList.Add(item.Name);
                }
            }

            return indexList;
        }

        /// <summary>
        /// Looks each row key up in mIndicatorParams, so the parameters come back in the current
        /// display order. A row without an entry is skipped, which can make the result shorter than
        /// GetIndicatorList; each IndexParam's mId holds the bare id.
        /// </summary>
        public List<IndexParam> GetIndicatorParams()
        {
            List<IndexParam> indexParams = new List<IndexParam>();
            foreach (ListViewItem item in listViewSelected.Items)
            {
                if (item != null)
                {
                    IndexParam param = null;
                    mIndicatorParams.TryGetValue(item.Name, out param);
                    if (param != null)
                    {
                        indexParams.Add(param);
                    }
                }
            }

            return indexParams;
        }

        /// <summary>
        /// Rebuilds the category tree for the new type; rows already in the selected list are left
        /// as they are.
        /// </summary>
        public void SetReportConfigType(ReportConfigType type)
        {
            mReportType = type;
            InitIndicatorTree();
        }

        public ReportConfigType GetReportConfigType()
        {
            return mReportType;
        }

        /// <summary>
        /// Picks one top-level entry of ConfigData.IndexLevelOrderDic by report type, with each
        /// point/time pair sharing an entry. An unlisted type or a missing entry leaves the tree
        /// empty. Within the entry, levels are grouped by parent id, and key 0 holds the roots.
        /// </summary>
        private void InitIndicatorTree()
        {
            treeViewToBeElected.Nodes.Clear();

            Dictionary<long, Dictionary<double, IndexLevel>> indexLevelDic = null;
            switch (mReportType)
            {
                case ReportConfigType.Stock_Time_Data:
                case ReportConfigType.Stock_Point_Data:
                    ConfigData.IndexLevelOrderDic.TryGetValue(1, out indexLevelDic);
                    break;
                case ReportConfigType.Industry_Time_Data:
                case ReportConfigType.Industry_Point_Data:
                    ConfigData.IndexLevelOrderDic.TryGetValue(11, out indexLevelDic);
                    break;
                case ReportConfigType.Index_Time_Data:
                case ReportConfigType.Index_Point_Data:
                    ConfigData.IndexLevelOrderDic.TryGetValue(3, out indexLevelDic);
                    break;
                case ReportConfigType.IndexIndustry_Time_Data:
                case ReportConfigType.IndexIndustry_Point_Data:
                    ConfigData.IndexLevelOrderDic.TryGetValue(32, out indexLevelDic);
                    break;
                default:
                    break;
            }

            if (indexLevelDic != null)
            {
                Dictionary<double, IndexLevel> dicSub0;
                indexLevelDic.TryGetValue(0, out dicSub0);
                if (dicSub0 != null)
                {
                    // Report types GGGlobal classes as section keep only levels whose FunctionType
                    // contains "1", and time-series types keep only those containing "2".
                    // CreateSubNode repeats the same two filters at every depth.
                    foreach (IndexLevel level in dicSub0.Values)
                    {
                        if (GGGlobal.IsSectionReportType(mReportType) && !level.FunctionType.Contains("1"))
                        {
                            continue;
                        }

                        if (GGGlobal.IsTimeSeriesReportType(mReportType) && !level.FunctionType.Contains("2"))
                        {
                            continue;
                        }

                        // Node Name holds the level id as text. Leaves use the same field for
                        // indicator ids, which OnIndicatorDoubleClick and the search read back.
                        TreeNode parentNode = new TreeNode(level.Name);
                        parentNode.Name = level.Id.ToString();
                        treeViewToBeElected.Nodes.Add(parentNode);
                        if (indexLevelDic.ContainsKey(level.Id))
                        {
                            CreateSubNode(level.Id, parentNode, indexLevelDic);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds the child levels of id under node. For each child it first recurses into that
        /// child's own children, then appends the child's indicators from
        /// ConfigData.IndexInfoLevelDic as leaves, so within a level the sub-levels come before the
        /// indicators. Returns quietly when id has no children.
        /// </summary>
        private void CreateSubNode(long id, TreeNode node, Dictionary<long, Dictionary<double, IndexLevel>> indexDic)
        {
            Dictionary<double, IndexLevel> subDic;
            indexDic.TryGetValue(id, out subDic);
            if (subDic == null)
            {
                return;
            }

            foreach (IndexLevel level in subDic.Values)
            {
                if (GGGlobal.IsSectionReportType(mReportType) && !level.FunctionType.Contains("1"))
                {
                    continue;
                }

                if (GGGlobal.IsTimeSeriesReportType(mReportType) && !level.FunctionType.Contains("2"))
                {
                    continue;
                }

                TreeNode topNode = new TreeNode(level.Name);
                topNode.Name = level.Id.ToString();
                node.Nodes.Add(topNode);
                if (indexDic.ContainsKey(level.Id))
                {
                    CreateSubNode(level.Id, topNode, indexDic);
                }

                Dictionary<double, IndexInfo> danpinDic;
                ConfigData.IndexInfoLevelDic.TryGetValue(level.Id, out danpinDic);
                if (danpinDic != null)
                {
                    foreach (IndexInfo indexInfo in danpinDic.Values)
                    {
                        // Indicators are filtered by function kind: a section report drops
                        // time-series functions, and a time-series report drops section functions.
                        if (GGGlobal.IsSectionReportType(mReportType) &&
                            GGGlobal.IsTimeSeriesFunction(indexInfo.FunctionName))
                        {
                            continue;
                        }

                        if (GGGlobal.IsTimeSeriesReportType(mReportType) &&
                            GGGlobal.IsSectionFunction(indexInfo.FunctionName))
                        {
                            continue;
                        }

                        TreeNode danpinNode = new TreeNode(indexInfo.Name);
                        danpinNode.Name = indexInfo.Id.ToString();
                        topNode.Nodes.Add(danpinNode);
                    }
                }
            }
        }

        /// <summary>
        /// Adds the selected tree node as a new row. For point report types, the editable
        /// parameters exclude empty entries, time-series fixed parameters and ids in
        /// ConfigData.LocalParamIdList; other types use the indicator's full ParamList. When any
        /// parameter remains, a modal ParamEditForm collects values and Cancel aborts the add; with
        /// none, the row is added with a null parameter. IndicatorSelectFinished also calls this
        /// with null event args, which are not read.
        /// </summary>
        private void OnIndicatorDoubleClick(object sender, MouseEventArgs e)
        {
            TreeNode c = treeViewToBeElected.SelectedNode;
            if (c != null)
            {
                // Nodes with no Name are ignored. A level node whose id is not in IndexInfoDic
                // adds nothing, but numbering and the count label are still refreshed.
                if (c.Name != "")
                {
                    long id = long.Parse(c.Name);
                    IndexInfo indexInfo;
                    ConfigData.IndexInfoDic.TryGetValue(id, out indexInfo);
                    if (indexInfo != null)
                    {
                        List<string> paramList = new List<string>();
                        if (mReportType == ReportConfigType.Stock_Point_Data ||
                            mReportType == ReportConfigType.Industry_Point_Data ||
                            mReportType == ReportConfigType.Index_Point_Data ||
                            mReportType == ReportConfigType.IndexIndustry_Point_Data)
                        {
                            foreach (string param in indexInfo.ParamList)
                            {
                                if (param == string.Empty)
                                {
                                    continue;
                                }

                                if (GGGlobal.IsTimeSeriesFixedParam(param))
                                {
                                    continue;
                                }

                                // int.Parse expects every non-empty parameter entry to be numeric.
                                if (ConfigData.LocalParamIdList.Contains(int.Parse(param)))
                                {
                                    continue;
                                }

                                paramList.Add(param);
                            }
                        }
                        else
                        {
                            // This shares the indicator's own list rather than building a new one;
                            // it is only read below.
                            paramList = indexInfo.ParamList;
                        }

                        DialogResult dlgResult = DialogResult.OK;
                        object param1 = null;
                        if (paramList.Count > 0)
                        {
                            var dlg = new ParamEditForm();
                            dlg.TopMost = true;
                            dlg.SetReportType(mReportType);
                            dlg.SetIndicatorInfo(indexInfo);
                            dlgResult = dlg.ShowDialog();
                            param1 = dlg.GetIndicatorParam();
                            dlg.Dispose();
                        }

                        if (dlgResult == DialogResult.OK)
                        {
                            // The timestamp lets the same indicator be added several times as
                            // separate rows; for node Name "1024" the key is "1024-" followed by
                            // 17 digits. Removing before adding keeps Dictionary.Add from throwing
                            // if a key repeats within one millisecond.
                            string id1 = c.Name + "-" + DateTime.Now.ToString("yyyyMMddHHmmssfff");
                            IndexParam indexParam = new IndexParam();
                            indexParam.mId = c.Name;
                            if (param1 != null)
                            {
                                indexParam.mParam = param1;
                            }

                            mIndicatorParams.Remove(id1);
                            mIndicatorParams.Add(id1, indexParam);

                            // The 序号 and 参数 cells start empty: AdjustSelectedNumber fills the
                            // first, and the edit button covers the fourth.
                            ListViewItem item = new ListViewItem(new[]
                            {
                                "", indexInfo.Name, indexInfo.Ename, "", indexInfo.Unit
                            });
                            item.Name = id1;
                            listViewSelected.Items.Add(item);

                            // mSelectedIndicatorId receives the bare node id, unlike the two
                            // collections keyed by row key.
                            mSelectedIndicatorId.Add(c.Name);
                            // Only indicators that had parameters to edit get a button.
                            if (paramList.Count > 0)
                            {
                                CreateParamEditButton(item);
                            }

                            IndicatorListChanged();
                        }
                    }

                    AdjustSelectedNumber();
                    int count = listViewSelected.Items.Count;
                    labelSelectedCount.Text = string.Format("(总数:{0})", count);
                }
            }
        }

        /// <summary>
        /// Creates a flat edit button as a child of the list view and names it with the row key, so
        /// OnParamEdit can find its parameters. It is registered in mParamEditBtns under the same
        /// key before being positioned.
        /// </summary>
        private void CreateParamEditButton(ListViewItem item)
        {
            if (item == null || item.Name == "")
            {
                return;
            }

            Button btn = new Button();
            btn.FlatStyle = FlatStyle.Flat;
            btn.FlatAppearance.BorderSize = 0;
            btn.Parent = listViewSelected;
            toolTip1.SetToolTip(btn, "编辑");
            btn.BackgroundImage = Resources.edit;
            btn.BackgroundImageLayout = ImageLayout.Stretch;
            btn.Click += OnParamEdit;
            btn.Name = item.Name;
            mParamEditBtns.Add(item.Name, btn);

            ShowEditButton(btn, item);
        }

        /// <summary>
        /// Places btn over the row's 参数 cell: x is the summed width of the first three columns, and
        /// the button is centred in the fourth. With widths 81, 324, 235 and 86 and a scaled button
        /// width of 28, x is 640 and the offset is 640 + (43 − 14) = 669 past itemRect.Left, which
        /// turns negative when the list is scrolled right. Rows scrolled above the top have a
        /// negative Y, and their button is hidden.
        /// </summary>
        private void ShowEditButton(Button btn, ListViewItem item)
        {
            if (item == null || item.Name == "" || item.Index == -1)
            {
                return;
            }

            // Copying the row colour blends the button into the blue selected or white normal
            // background that OnItemSelectChange sets.
            btn.BackColor = item.BackColor;

            ListView.ColumnHeaderCollection columns = listViewSelected.Columns;
            int x = columns[0].Width + columns[1].Width + columns[2].Width;
            int w = columns[3].Width;

            var itemRect = listViewSelected.GetItemRect(item.Index);
            Size newSize = new Size(DPIGetter.GetWidth(28), itemRect.Height);
            btn.MinimumSize = newSize;
            btn.MaximumSize = newSize;
            Point p = new Point();
            p.X = itemRect.Left + x + (w / 2 - newSize.Width / 2);
            p.Y = itemRect.Y;
            btn.Location = p;
            if (p.Y >= 0)
            {
                btn.Show();
            }
            else
            {
                btn.Hide();
            }
        }

        /// <summary>
        /// Reopens ParamEditForm for an existing row. The indicator id is the part of the button's
        /// name before the first hyphen, and the current value is preloaded with SetParamValue. On
        /// OK the new value replaces mParam on the stored IndexParam. If the row key has no stored
        /// entry, the dialog is not shown but is still disposed.
        /// </summary>
        private void OnParamEdit(object sender, EventArgs e)
        {
            Button btn = (Button)sender;
            if (btn != null)
            {
                if (btn.Name != "")
                {
                    string id = btn.Name.Split('-').First();
                    IndexInfo indexInfo = null;
                    ConfigData.IndexInfoDic.TryGetValue(long.Parse(id), out indexInfo);
                    if (indexInfo != null)
                    {
                        ParamEditForm dlg = new ParamEditForm();
                        dlg.TopMost = true;
                        dlg.SetReportType(mReportType);
                        dlg.SetIndicatorInfo(indexInfo);

                        IndexParam indexParam = null;
                        mIndicatorParams.TryGetValue(btn.Name, out indexParam);
                        if (indexParam != null)
                        {
                            dlg.SetParamValue(indexParam.mParam);
                            var dlgResult = dlg.ShowDialog();
                            if (dlgResult == DialogResult.OK)
                            {
                                object newParam = dlg.GetIndicatorParam();
                                indexParam.mParam = newParam;

                                mIndicatorParams.Remove(btn.Name);
                                mIndicatorParams.Add(btn.Name, indexParam);
                            }
                        }
                        dlg.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Reconciles buttons with rows after any change. Every row that has a button is
        /// repositioned, and any button whose key no longer matches a row is hidden, disposed and
        /// dropped from mParamEditBtns. Stale keys are gathered into a separate list first, because
        /// the dictionary cannot be modified while its Keys are enumerated.
        /// </summary>
        private void AdjustEditButton()
        {
            List<string> showId = new List<string>();
            foreach (ListViewItem item in listViewSelected.Items)
            {
                Button btn = null;
                mParamEditBtns.TryGetValue(item.Name, out btn);
                if (btn != null)
                {
                    showId.Add(item.Name);
                    ShowEditButton(btn, item);
                }
            }

            List<string> deleteBtn = new List<string>();
            foreach (var s in mParamEditBtns.Keys)
            {
                if (!showId.Contains(s))
                {
                    deleteBtn.Add(s);
                }
            }

            foreach (var d in deleteBtn)
            {
                Button btn = null;
                mParamEditBtns.TryGetValue(d, out btn);
                if (btn != null)
                {
                    btn.Hide();
                    btn.Dispose();
                }

                mParamEditBtns.Remove(d);
            }
        }

        /// <summary>
        /// Double-clicking selected rows removes them with the same steps as OnDelClick: each row's
        /// params entry is dropped, AdjustEditButton disposes the orphaned buttons, and the
        /// remaining rows are renumbered.
        /// </summary>
        private void OnSelIndicatorDoubleClick(object sender, MouseEventArgs e)
        {
            ListView.SelectedListViewItemCollection itemCollection = listViewSelected.SelectedItems;
            if (itemCollection.Count > 0)
            {
                foreach (ListViewItem item in itemCollection)
                {
                    mSelectedIndicatorId.Remove(item.Name);
                    mIndicatorParams.Remove(item.Name);
                    listViewSelected.Items.Remove(item);
                }

                // Buttons are reconciled after the rows are gone, since AdjustEditButton decides
                // what to dispose from the rows still present.
                AdjustEditButton();
                IndicatorListChanged();
            }

            // Numbering and the count label are refreshed even when nothing was selected.
            AdjustSelectedNumber();
            int count = listViewSelected.Items.Count;
            labelSelectedCount.Text = string.Format("(总数:{0})", count);
        }

        /// <summary>
        /// Moves every selected row to the top, then repositions the buttons and renumbers.
        /// </summary>
        private void OnTopping(object sender, EventArgs e)
        {
            // The last selected row goes to the top first, so the rows keep their order.
            foreach (ListViewItem item in listViewSelected.SelectedItems.Cast<ListViewItem>().Reverse().ToList())
            {
                // A row already at index 0 is left alone, avoiding a needless remove and insert.
                if (listViewSelected.Items.IndexOf(item) != 0)
                {
                    listViewSelected.Items.Remove(item);
                    listViewSelected.Items.Insert(0, item);
                }
            }

            AdjustEditButton();
            AdjustSelectedNumber();
        }

        /// <summary>
        /// Acts only when exactly one row is selected, replacing it with a clone one place higher.
        /// For index 3 the clone is inserted at 2, while index 0 returns unchanged.
        /// </summary>
        private void OnMoveUp(object sender, EventArgs e)
        {
            ListView.SelectedListViewItemCollection itemCollection = listViewSelected.SelectedItems;
            if (itemCollection.Count == 1)
            {
                int index = listViewSelected.Items.IndexOf(itemCollection[0]);
                if (index <= 0)
                {
                    return;
                }

                var cloneItem = (ListViewItem)itemCollection[0].Clone();
                // Name is assigned again so the clone carries the row key linking it to
                // mIndicatorParams and to its edit button, which AdjustEditButton then moves to
                // the new position.
                cloneItem.Name = itemCollection[0].Name;
                listViewSelected.Items.RemoveAt(index);
                listViewSelected.Items.Insert(index - 1, cloneItem);
                // Re-selecting the clone keeps the selection on the moved row, so repeated clicks
                // keep moving it.
                cloneItem.Selected = true;

                AdjustEditButton();
                AdjustSelectedNumber();
            }
        }

        /// <summary>
        /// Mirror of OnMoveUp. With 5 rows, index 4 is already last and returns, while index 2
        /// moves to 3.
        /// </summary>
        private void OnMoveDown(object sender, EventArgs e)
        {
            ListView.SelectedListViewItemCollection itemCollection = listViewSelected.SelectedItems;
            if (itemCollection.Count == 1)
            {
                int total = listViewSelected.Items.Count;
                int index = listViewSelected.Items.IndexOf(itemCollection[0]);
                if (index >= total - 1)
                {
                    return;
                }

                var cloneItem = (ListViewItem)itemCollection[0].Clone();
                cloneItem.Name = itemCollection[0].Name;
                listViewSelected.Items.RemoveAt(index);
                listViewSelected.Items.Insert(index + 1, cloneItem);
                cloneItem.Selected = true;

                AdjustEditButton();
                AdjustSelectedNumber();
            }
        }

        /// <summary>
        /// Moves each selected row to the end of the list in selection order, skipping a row that
        /// is already last, then repositions the buttons and renumbers.
        /// </summary>
        private void OnBottom(object sender, EventArgs e)
        {
            foreach (ListViewItem item in listViewSelected.SelectedItems)
            {
                if (listViewSelected.Items.IndexOf(item) != listViewSelected.Items.Count - 1)
                {
                    listViewSelected.Items.Remove(item);
                    listViewSelected.Items.Add(item);
                }
            }

            AdjustEditButton();
            AdjustSelectedNumber();
        }

        /// <summary>
        /// Removes the selected rows together with their params entries. AdjustEditButton then
        /// disposes the buttons those rows leave behind. IndicatorListChanged is raised only when
        /// something was selected.
        /// </summary>
        private void OnDelClick(object sender, EventArgs e)
        {
            ListView.SelectedListViewItemCollection itemCollection = listViewSelected.SelectedItems;
            if (itemCollection.Count > 0)
            {
                foreach (ListViewItem item in itemCollection)
                {
                    mSelectedIndicatorId.Remove(item.Name);
                    mIndicatorParams.Remove(item.Name);
                    listViewSelected.Items.Remove(item);
                }

                AdjustEditButton();
                IndicatorListChanged();
            }

            AdjustSelectedNumber();
            int count = listViewSelected.Items.Count;
            labelSelectedCount.Text = string.Format("(总数:{0})", count);
        }

        /// <summary>
        /// Empties the list first, so AdjustEditButton finds no rows and disposes every button. It
        /// then raises IndicatorListChanged, clears the id list and params, blanks the description
        /// and resets the count label to (总数:0).
        /// </summary>
        private void OnClearClick(object sender, EventArgs e)
        {
            if (listViewSelected.Items.Count > 0)
            {
                listViewSelected.Items.Clear();
            }

            AdjustEditButton();
            IndicatorListChanged();
            mSelectedIndicatorId.Clear();
            mIndicatorParams.Clear();

            ShowIndicatorInfo(null);

            int count = listViewSelected.Items.Count;
            labelSelectedCount.Text = string.Format("(总数:{0})", count);
        }

        /// <summary>
        /// Writes each row's 1-based position into the 序号 cell, so after any reorder the third row
        /// reads "3".
        /// </summary>
        private void AdjustSelectedNumber()
        {
            ListView.ListViewItemCollection collection = listViewSelected.Items;
            for (int i = 0; i < collection.Count; ++i)
            {
                ListViewItem item = collection[i];
                if (item != null)
                {
                    int id = i + 1;
                    item.SubItems[0].Text = id.ToString();
                }
            }
        }

        /// <summary>
        /// Highlights a row by setting its BackColor by hand and shows the description of the
        /// indicator whose id comes before the first hyphen of the row key. Deselection restores
        /// white and blanks the description.
        /// </summary>
        private void OnItemSelectChange(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            if (e.IsSelected)
            {
                e.Item.BackColor = Color.FromArgb(0, 125, 210);

                if (e.Item.Name != "")
                {
                    string idStr = e.Item.Name.Split('-').First();
                    long id = long.Parse(idStr);
                    IndexInfo indexInfo;
                    ConfigData.IndexInfoDic.TryGetValue(id, out indexInfo);
                    ShowIndicatorInfo(indexInfo);
                }
            }
            else
            {
                e.Item.BackColor = Color.FromArgb(255, 255, 255);

                ShowIndicatorInfo(null);
            }


            // This runs after the colour change because ShowEditButton copies item.BackColor onto
            // the button.
            Button btn = null;
            mParamEditBtns.TryGetValue(e.Item.Name, out btn);
            if (btn != null)
            {
                ShowEditButton(btn, e.Item);
            }
        }

        /// <summary>
        /// Builds the description text: name, English name, unit and explanation, then a formula
        /// line. Newlines in Description become CRLF so the multiline TextBox breaks lines. The
        /// formula starts with FunctionName and the quoted GGGlobal local parameter names. Date
        /// parameters are appended as their own quoted arguments, while other parameter names are
        /// joined into one quoted argument. A null indexInfo clears the box.
        /// </summary>
        private void ShowIndicatorInfo(IndexInfo indexInfo)
        {
            if (indexInfo != null)
            {
                if (indexInfo != null)
                {
                    string descriptor = indexInfo.Description.Replace("\n", "\r\n");
                    string desc = "【名称】" + indexInfo.Name + "\r\n";
                    desc += "【英文名称】" + indexInfo.Ename + "\r\n";
                    desc += "【单位】" + indexInfo.Unit + "\r\n";
                    desc += "【指标释义】\r\n  " + descriptor + "\r\n";

                    string formula = "";
                    formula += indexInfo.FunctionName;
                    formula += "(";

                    List<LocalParamCode> localParamCodes = GGGlobal.GetLocalParamList(indexInfo.FunctionName);
                    foreach (LocalParamCode code in localParamCodes)
                    {
                        if (localParamCodes.IndexOf(code) > 0)
                        {
                            formula += ",";
                        }

                        formula += string.Format("\"{0}\"", GGGlobal.GetLocalParamName(code));
                    }

                    // t1 collects the non-date parameter names into a single quoted argument; it
                    // opens with a comma and a quote at the first name and is closed after the
                    // loop.
                    string t1 = "";
                    foreach (string param in indexInfo.ParamList)
                    {
                        if (param == "")
                        {
                            continue;
                        }

                        // Parameter ids missing from ConfigData.ParamsInfoDic are left out of the
                        // formula.
                        int id = int.Parse(param);
                        string paramName = "";
                        ParamsInfo paramsInfo = null;
                        if (ConfigData.ParamsInfoDic.TryGetValue(id, out paramsInfo))
                        {
                            if (paramsInfo != null)
                            {
                                paramName = paramsInfo.Name;
                            }

                            if (GGGlobal.IsDateParam(id))
                            {
                                formula += string.Format(",\"{0}\"", paramName);
                            }
                            else
                            {
                                if (t1 == string.Empty)
                                {
                                    t1 += ",\"";
                                }
                                else
                                {
                                    t1 += ",";
                                }

                                t1 += string.Format("{0}", paramName);
                            }
                        }

                    }

                    // Time-series functions add three fixed labels (排序规则, 是否显示日期, 布局方向) to the
                    // same quoted argument, opening it if no parameter did.
                    if (GGGlobal.IsTimeSeriesFunction(indexInfo.FunctionName))
                    {
                        if (t1 == string.Empty)
                        {
                            t1 += ",\"";
                        }
                        else
                        {
                            t1 += ",";
                        }

                        t1 += "排序规则";
                        t1 += ",是否显示日期";
                        t1 += ",布局方向";
                    }

                    if (t1 != string.Empty)
                    {
                        formula += t1 + "\"";
                    }

                    // With no local parameters, the first appended argument leaves "(," behind,
                    // which this removes. Example: function F with no local parameters, a date
                    // parameter D and other parameters A and B builds F(,"D","A,B" and ends as
                    // F("D","A,B").
                    formula = formula.Replace("(,", "(") + ")";

                    desc += "【公式】\r\n  ";
                    desc += formula;
                    textBoxIndicatorDesc.Text = desc;
                }
                else
                {
                    textBoxIndicatorDesc.Text = "";
                }
            }
            else
            {
                textBoxIndicatorDesc.Text = "";
            }
        }

        /// <summary>
        /// Follows a slash-separated path chosen in the search popup, starting from the first root.
        /// For each segment it scans the current node and its following siblings for a matching
        /// Text: a match with children is expanded and descended into, and a match without children
        /// is selected. A selected leaf is then added through OnIndicatorDoubleClick. For "A/B/C",
        /// A and B are expanded in turn and C becomes the selected, added node.
        /// </summary>
        private void IndicatorSelectFinished(object sender, string path)
        {
            if (path != string.Empty)
            {
                bool canAdd = false;
                string[] paths = path.Split('/');
                TreeNode node = treeViewToBeElected.Nodes.Count > 0 ? treeViewToBeElected.Nodes[0] : null;
                if (node != null)
                {
                    for (int i = 0; i < paths.Length; ++i)
                    {
                        string nodeName = paths[i];
                        // If a segment matches no sibling, node becomes null and later segments
                        // are skipped, leaving canAdd false unless an earlier segment hit a leaf.
                        while (node != null)
                        {
                            if (node.Text == nodeName)
                            {
                                if (node.Nodes.Count == 0)
                                {
                                    canAdd = true;
                                    treeViewToBeElected.SelectedNode = node;
                                }
                                else
                                {
                                    node.Expand();
                                    node = node.FirstNode;
                                }

                                break;
                            }

                            node = node.NextNode;
                        }
                    }
                }

                if (canAdd)
                {
                    OnIndicatorDoubleClick(treeViewToBeElected, null);
                }
            }
        }

        /// <summary>
        /// Rebuilds the search popup on each text change, doing nothing while mBlockEvent is set; a
        /// blank keyword hides the popup. Otherwise, leaf nodes whose Text contains the keyword are
        /// collected depth first with their slash-separated paths, limited by nTotalCount. The
        /// popup is created on first use, placed under the search box and filled.
        /// </summary>
        private void OnCodeTextBoxTextChanged(object sender, string text)
        {
            if (mBlockEvent)
            {
                return;
            }

            // Search starts at the first root node. The ancestors' texts are joined into the path
            // prefix.
            SearchTextBox txt = (SearchTextBox)sender;
            if (txt != null)
            {
                string keyword = text;
                if (keyword.Trim() == string.Empty)
                {
                    if (mSearchResult != null && !mSearchResult.IsDisposed)
                    {
                        mSearchResult.Hide();
                    }

                    return;
                }

                TreeNode selectedNode = treeViewToBeElected.Nodes.Count > 0 ? treeViewToBeElected.Nodes[0] : null;
                if (selectedNode == null)
                {
                    return;
                }

                string arrPath = "";
                TreeNode parentnode = selectedNode.Parent;
                while (parentnode != null)
                {
                    if (arrPath == "")
                    {
                        arrPath = parentnode.Text;
                    }
                    else
                    {
                        arrPath = parentnode.Text + "/" + arrPath;
                    }

                    parentnode = parentnode.Parent;
                }

                string showPath = arrPath;
                if (showPath == "")
                {
                    showPath = selectedNode.Text;
                }
                else
                {
                    showPath = showPath + "/" + selectedNode.Text;
                }


                // nTotalCount (20) is checked on entry to each search step and after each match.
                int nTotalCount = 20;
                List<string> nameList = new List<string>();
                List<string> resultList = new List<string>();
                List<string> pathList = new List<string>();

                // A childless first root is tested itself; otherwise its subtree is searched.
                // SearchBrotherNode then covers the remaining roots.
                if (selectedNode.Nodes.Count == 0)
                {
                    if (selectedNode.Text.Contains(keyword) && nameList.Count < nTotalCount)
                    {
                        nameList.Add(selectedNode.Name);
                        resultList.Add(selectedNode.Text);
                        pathList.Add(showPath);
                    }
                }
                else
                {
                    SearchSubNode(selectedNode.FirstNode, keyword, showPath, ref nameList, ref resultList, ref pathList,
                        nTotalCount);
                }

                SearchBrotherNode(selectedNode, keyword, arrPath, ref nameList, ref resultList, ref pathList,
                    nTotalCount);

                // The popup is created lazily and recreated if it has been disposed. SetChildIndex
                // 0 puts it in front of the tree and the list so it can overlap them.
                if (mSearchResult == null || mSearchResult.IsDisposed)
                {
                    mSearchResult = new IndicatorSearchResult();
                    mSearchResult.Parent = this;
                    Controls.Add(mSearchResult);
                    Controls.SetChildIndex(mSearchResult, 0);
                }

                // Detaching before attaching keeps one handler per event however many keystrokes
                // run this code, so arrow keys, Enter and a chosen result are each handled once.
                txt.SelectPrev -= mSearchResult.SelectPrev;
                txt.SelectNext -= mSearchResult.SelectNext;
                txt.KeyEnter -= mSearchResult.KeyEnter;
                mSearchResult.SearchResultSelected -= txt.SearchResultSelected;

                txt.SelectPrev += mSearchResult.SelectPrev;
                txt.SelectNext += mSearchResult.SelectNext;
                txt.KeyEnter += mSearchResult.KeyEnter;
                mSearchResult.SearchResultSelected += txt.SearchResultSelected;

                // The popup sits one pixel below the search box and matches its width.
                Point pt = searchTextBox.Location;
                Point pos = new Point();
                pos.X = pt.X;
                pos.Y = pt.Y + txt.Height + 1;
                mSearchResult.Location = pos;
                mSearchResult.Width = searchTextBox.Width;
                mSearchResult.Show();

                // nameList serves only to count matches toward the limit; the popup receives the
                // texts and their paths.
                mSearchResult.SetContent(keyword, resultList, pathList);
            }
        }

        /// <summary>
        /// Searches node, its subtree and its following siblings depth first. path is the parent's
        /// path: node's own path (tempPath) is used for its result and its children, while its
        /// siblings get path through SearchBrotherNode. For node C under path "A/B", a match is
        /// reported with path "A/B/C".
        /// </summary>
        private void SearchSubNode(TreeNode node, string keyword, string path, ref List<string> nameList,
            ref List<string> resultList, ref List<string> pathList, int nTotalCount)
        {
            if (nameList.Count >= nTotalCount)
            {
                return;
            }

            string tempPath = path;
            if (tempPath == "")
            {
                tempPath = node.Text;
            }
            else
            {
                tempPath = tempPath + "/" + node.Text;
            }

            if (node.Nodes.Count == 0)
            {
                if (node.Text.Contains(keyword))
                {
                    nameList.Add(node.Name);
                    resultList.Add(node.Text);
                    pathList.Add(tempPath);
                    if (nameList.Count >= nTotalCount)
                    {
                        return;
                    }
                }
            }
            else
            {
                SearchSubNode(node.FirstNode, keyword, tempPath, ref nameList, ref resultList, ref pathList,
                    nTotalCount);
            }

            SearchBrotherNode(node, keyword, path, ref nameList, ref resultList, ref pathList, nTotalCount);
        }

        /// <summary>
        /// Walks the siblings after node, reporting matching leaves with path + "/" + sibling text
        /// and descending through SearchSubNode into siblings that have children. An empty path
        /// makes the sibling's text its whole path, as for the roots.
        /// </summary>
        private void SearchBrotherNode(TreeNode node, string keyword, string path, ref List<string> nameList,
            ref List<string> resultList, ref List<string> pathList, int nTotalCount)
        {
            if (nameList.Count >= nTotalCount)
            {
                return;
            }

            TreeNode bNode = node.NextNode;
            while (bNode != null)
            {
                string tempPath = path;
                if (tempPath == "")
                {
                    tempPath = bNode.Text;
                }
                else
                {
                    tempPath = tempPath + "/" + bNode.Text;
                }

                if (bNode.Nodes.Count == 0)
                {
                    if (bNode.Text.Contains(keyword))
                    {
                        nameList.Add(bNode.Name);
                        resultList.Add(bNode.Text);
                        pathList.Add(tempPath);
                        if (nameList.Count >= nTotalCount)
                        {
                            return;
                        }
                    }
                }
                else
                {
                    SearchSubNode(bNode.FirstNode, keyword, tempPath, ref nameList, ref resultList, ref pathList,
                        nTotalCount);
                }

                bNode = bNode.NextNode;
            }
        }

        /// <summary>
        /// Column widths set each button's x offset, so a resize has to move every button.
        /// </summary>
        private void OnColumnWidthChange(object sender, ColumnWidthChangedEventArgs e)
        {
            AdjustEditButton();
        }

        /// <summary>
        /// Shared by the list view's horizontal scroll, vertical scroll and mouse-wheel events.
        /// </summary>
        private void OnHScrollChange(object sender, EventArgs e)
        {
            AdjustEditButton();
        }

        /// <summary>
        /// Disposes the designer container, which owns toolTip1, then the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: fixes the control at 1398 by 876, with minimum equal to maximum, and
        /// places the tree, list, search box and buttons. It also wires the tree double-click; the
        /// list's selection, column-width and double-click events; the four move buttons; and the
        /// delete and clear buttons.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            labelToBeElected = new Label();
            labelSelected = new Label();
            treeViewToBeElected = new TreeView();
            buttonMoveDown = new Button();
            buttonMoveBottom = new Button();
            buttonClear = new Button();
            buttonDel = new Button();
            label1 = new Label();
            textBoxIndicatorDesc = new TextBox();
            toolTip1 = new ToolTip(components);
            buttonMoveUp = new Button();
            buttonMoveTop = new Button();
            toolStrip1 = new ToolStrip();
            labelSelectedCount = new Label();
            listViewSelected = new CustomListView();
            searchTextBox = new SearchTextBox();
            SuspendLayout();

            labelToBeElected.AutoSize = true;
            labelToBeElected.Location = new Point(20, 20);
            labelToBeElected.Name = "labelToBeElected";
            labelToBeElected.Size = new Size(106, 24);
            labelToBeElected.TabIndex = 0;
            labelToBeElected.Text = "待选指标";

            labelSelected.AutoSize = true;
            labelSelected.Location = new Point(486, 85);
            labelSelected.Name = "labelSelected";
            labelSelected.Size = new Size(106, 24);
            labelSelected.TabIndex = 1;
            labelSelected.Text = "已选指标";

            treeViewToBeElected.BorderStyle = BorderStyle.FixedSingle;
            treeViewToBeElected.Location = new Point(20, 117);
            treeViewToBeElected.Name = "treeViewToBeElected";
            treeViewToBeElected.Size = new Size(454, 743);
            treeViewToBeElected.TabIndex = 3;
            treeViewToBeElected.MouseDoubleClick += OnIndicatorDoubleClick;

            buttonMoveDown.Image = Resources.down;
            buttonMoveDown.Location = new Point(1319, 427);
            buttonMoveDown.Name = "buttonMoveDown";
            buttonMoveDown.Size = new Size(60, 44);
            buttonMoveDown.TabIndex = 8;
            toolTip1.SetToolTip(buttonMoveDown, "下移");
            buttonMoveDown.UseVisualStyleBackColor = true;
            buttonMoveDown.Click += OnMoveDown;

            buttonMoveBottom.Image = Resources.bottom;
            buttonMoveBottom.Location = new Point(1319, 496);
            buttonMoveBottom.Name = "buttonMoveBottom";
            buttonMoveBottom.Size = new Size(60, 44);
            buttonMoveBottom.TabIndex = 9;
            toolTip1.SetToolTip(buttonMoveBottom, "置底");
            buttonMoveBottom.UseVisualStyleBackColor = true;
            buttonMoveBottom.Click += OnBottom;

            buttonClear.Location = new Point(1153, 61);
            buttonClear.Name = "buttonClear";
            buttonClear.Size = new Size(140, 48);
            buttonClear.TabIndex = 10;
            buttonClear.Text = "全清";
            buttonClear.UseVisualStyleBackColor = true;
            buttonClear.Click += OnClearClick;

            buttonDel.Location = new Point(985, 63);
            buttonDel.Name = "buttonDel";
            buttonDel.Size = new Size(140, 48);
            buttonDel.TabIndex = 11;
            buttonDel.Text = "删除";
            buttonDel.UseVisualStyleBackColor = true;
            buttonDel.Click += OnDelClick;

            label1.AutoSize = true;
            label1.Location = new Point(490, 601);
            label1.Name = "label1";
            label1.Size = new Size(130, 24);
            label1.TabIndex = 12;
            label1.Text = "指标说明：";

            textBoxIndicatorDesc.BorderStyle = BorderStyle.FixedSingle;
            textBoxIndicatorDesc.Location = new Point(494, 629);
            textBoxIndicatorDesc.Multiline = true;
            textBoxIndicatorDesc.Name = "textBoxIndicatorDesc";
            textBoxIndicatorDesc.ReadOnly = true;
            textBoxIndicatorDesc.ScrollBars = ScrollBars.Both;
            textBoxIndicatorDesc.Size = new Size(808, 231);
            textBoxIndicatorDesc.TabIndex = 13;

            buttonMoveUp.Image = Resources.up;
            buttonMoveUp.Location = new Point(1319, 358);
            buttonMoveUp.Name = "buttonMoveUp";
            buttonMoveUp.Size = new Size(60, 44);
            buttonMoveUp.TabIndex = 7;
            toolTip1.SetToolTip(buttonMoveUp, "上移");
            buttonMoveUp.UseVisualStyleBackColor = true;
            buttonMoveUp.Click += OnMoveUp;

            buttonMoveTop.Image = Resources.top;
            buttonMoveTop.Location = new Point(1319, 289);
            buttonMoveTop.Name = "buttonMoveTop";
            buttonMoveTop.Size = new Size(60, 44);
            buttonMoveTop.TabIndex = 6;
            toolTip1.SetToolTip(buttonMoveTop, "置顶");
            buttonMoveTop.UseVisualStyleBackColor = true;
            buttonMoveTop.Click += OnTopping;

            toolStrip1.Dock = DockStyle.None;
            toolStrip1.ImageScalingSize = new Size(32, 32);
            toolStrip1.Location = new Point(662, 276);
            toolStrip1.Name = "toolStrip1";
            toolStrip1.Size = new Size(111, 25);
            toolStrip1.TabIndex = 14;
            toolStrip1.Text = "toolStrip1";

            labelSelectedCount.AutoSize = true;
            labelSelectedCount.Location = new Point(598, 85);
            labelSelectedCount.Name = "labelSelectedCount";
            labelSelectedCount.Size = new Size(82, 24);
            labelSelectedCount.TabIndex = 16;
            labelSelectedCount.Text = "label2";

            listViewSelected.BorderStyle = BorderStyle.FixedSingle;
            listViewSelected.FullRowSelect = true;
            listViewSelected.Location = new Point(490, 112);
            listViewSelected.Name = "listViewSelected";
            listViewSelected.Size = new Size(812, 464);
            listViewSelected.TabIndex = 17;
            listViewSelected.UseCompatibleStateImageBehavior = false;
            listViewSelected.View = View.Details;
            listViewSelected.ColumnWidthChanged += OnColumnWidthChange;
            listViewSelected.ItemSelectionChanged += OnItemSelectChange;
            listViewSelected.MouseDoubleClick += OnSelIndicatorDoubleClick;

            searchTextBox.Location = new Point(20, 70);
            searchTextBox.Name = "searchTextBox";
            searchTextBox.Size = new Size(454, 48);
            searchTextBox.TabIndex = 15;

            AutoScaleDimensions = new SizeF(12F, 24F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(listViewSelected);
            Controls.Add(labelSelectedCount);
            Controls.Add(treeViewToBeElected);
            Controls.Add(searchTextBox);
            Controls.Add(labelSelected);
            Controls.Add(labelToBeElected);
            Controls.Add(textBoxIndicatorDesc);
            Controls.Add(label1);
            Controls.Add(buttonDel);
            Controls.Add(buttonClear);
            Controls.Add(buttonMoveBottom);
            Controls.Add(buttonMoveDown);
            Controls.Add(buttonMoveUp);
            Controls.Add(buttonMoveTop);
            Controls.Add(toolStrip1);
            MaximumSize = new Size(1398, 876);
            MinimumSize = new Size(1398, 876);
            Name = "IndicatorSelectForm";
            Size = new Size(1398, 876);
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// Set by SetReportConfigType. It selects the tree's data source and filters and decides
        /// which parameters OnIndicatorDoubleClick offers for editing.
        /// </summary>
        private ReportConfigType mReportType;
        /// <summary>
        /// Bare tree node ids, one appended per added row; emptied by OnClearClick.
        /// </summary>
        private List<string> mSelectedIndicatorId;
        /// <summary>
        /// Maps the row key (node id, hyphen, timestamp) to that row's IndexParam; an entry is
        /// stored when a row is added and removed with the row.
        /// </summary>
        private Dictionary<string, IndexParam> mIndicatorParams;
        /// <summary>
        /// Maps the row key to the floating edit button of a row that has parameters;
        /// AdjustEditButton keeps it in step with the rows.
        /// </summary>
        private Dictionary<string, Button> mParamEditBtns;
        /// <summary>
        /// Search popup, null or disposed until the first non-blank search creates it.
        /// </summary>
        private IndicatorSearchResult mSearchResult;
        /// <summary>
        /// Checked first by OnCodeTextBoxTextChanged; while true, text changes are ignored.
        /// </summary>
        private bool mBlockEvent;

        /// <summary>
        /// Designer container; owns toolTip1 and is disposed in Dispose.
        /// </summary>
        private IContainer components;
        private Label labelToBeElected;
        private Label labelSelected;
        /// <summary>
        /// Category tree of levels with indicator leaves; each node's Name carries its id.
        /// </summary>
        private TreeView treeViewToBeElected;
        private Button buttonMoveTop;
        private Button buttonMoveUp;
        private Button buttonMoveDown;
        private Button buttonMoveBottom;
        private Button buttonClear;
        private Button buttonDel;
        private Label label1;
        private TextBox textBoxIndicatorDesc;
        private ToolTip toolTip1;
        private ToolStrip toolStrip1;
        private SearchTextBox searchTextBox;
        private Label labelSelectedCount;
        /// <summary>
        /// CustomListView whose scroll and wheel events keep the edit buttons in place.
        /// </summary>
        private CustomListView listViewSelected;
    }
}
