/*
 * Runs a three-pane picker: a category tree on the left, candidate items in the middle list and
 * the chosen items in the right list, plus a search box that adds items directly. InitData
 * rebuilds the columns through InitUi and the tree through InitStockTree according to mReportType.
 * Selecting a leaf in the tree fills the candidate list from ConfigData, either whole stock
 * categories, members of a code, private groups, organs or researchers. The buttons and
 * double-clicks move items between the lists, mirror each change in mSelectedStockCode, which
 * serves as the duplicate check, and then call OnCodeListChanged. For analyst and institution
 * types, optionCheck filters the candidates and mCurrentNode records which tree node to reload
 * when it is toggled.
 */
using PriroTra;
using PriroTra.protoSrc;
using VelriRa;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using KeySpiritType = PriroTra.protoSrc.ConfigData.KeySpiritType;

namespace WelteRio
{
    public partial class StockSelectForm : BaseSelectForm
    {
        #region

        /// <summary>
        /// Holds the Name key of every item in listViewSelected. Each add and remove path updates
        /// it together with the list view, so Contains on it is how duplicates are refused.
        /// </summary>
        private List<string> mSelectedStockCode;

        /// <summary>
        /// Holds the search-result popup. It is created lazily on the first non-blank search text
        /// and is recreated if it has been disposed.
        /// </summary>
        private StockSearchResultForm mResultWnd = null;

        /// <summary>
        /// Holds the numeric Name of the tree node that last filled the candidate list in analyst
        /// or institution mode. A value of -1 means no such node has loaded yet, which stops
        /// optionCheck_CheckedChanged from reloading anything.
        /// </summary>
        private int mCurrentNode = -1;
    #endregion

        #region

        /// <summary>
        /// InitializeComponent has to run first because every control used below is created there.
        /// </summary>
        public StockSelectForm()
        {
            InitializeComponent();

            mSelectedStockCode = new List<string>();
            // Clears the designer placeholder text so that no count shows until a list has
            // actually been filled.
            labelSelectedCount.Text = "";
            labelToBeElected2Count.Text = "";
            labelSelectedCount.ForeColor = System.Drawing.Color.FromArgb(0, 0, 255);
            labelToBeElected2Count.ForeColor = System.Drawing.Color.FromArgb(0, 0, 255);


            // Sets up the search box and wires its text-change and selection events. The popup
            // itself is only attached later, in OnCodeTextBoxTextChanged.
            searchTextBox.SetQuoteVisible(false);
            searchTextBox.SetClearAfterSelected(true);
            searchTextBox.SetTipsText("输入代码/名称");
            searchTextBox.TextChange += OnCodeTextBoxTextChanged;
            searchTextBox.SelectFinish += CodeSelectFinished;
        }

        /// <summary>
        /// Rebuilds the column headers of both list views for the current mReportType. Institution
        /// items carry only a name, so they get a single column as wide as the list. Every other
        /// type gets code and name columns at half the width each. For example, a 196-pixel list
        /// gets two 98-pixel columns.
        /// </summary>
        public void InitUi()
        { 
            listViewToBeElected.Columns.Clear();
            listViewSelected.Columns.Clear();

            // Institution items are later built with one text cell (see AddOrganPreSel), which is
            // why this branch creates just one column.
            if (mReportType == ReportConfigType.InstitutionType)
            {
                ColumnHeader name = new ColumnHeader()
                {
                    Text = "名称",
                    Width = listViewToBeElected.Width
                };
                listViewToBeElected.Columns.AddRange(new ColumnHeader[]
                 {
                    name,
                 });

                ColumnHeader name1 = new ColumnHeader()
                {
                    Text = "名称",
                    Width = listViewSelected.Width
                };
                listViewSelected.Columns.AddRange(new ColumnHeader[]
                {
                    name1,
                });
            }
            else
            {
                ColumnHeader code = new ColumnHeader()
                {
                    Text = "代码",
                    Width = listViewToBeElected.Width / 2
                };
                ColumnHeader name = new ColumnHeader()
                {
                    Text = "名称",
                    Width = listViewToBeElected.Width / 2
                };
                listViewToBeElected.Columns.AddRange(new ColumnHeader[]
                {
                code,
                name
                });

                ColumnHeader code1 = new ColumnHeader()
                {
                    Text = "代码",
                    Width = listViewSelected.Width / 2
                };
                ColumnHeader name1 = new ColumnHeader()
                {
                    Text = "名称",
                    Width = listViewSelected.Width / 2
                };
                listViewSelected.Columns.AddRange(new ColumnHeader[]
                {
                code1,
                name1
                });
            }

        }

        /// <summary>
        /// Answers from the visible selected list rather than from mSelectedStockCode, although the
        /// two are kept in step.
        /// </summary>
        public override bool HasSelected()
        {
            return listViewSelected.Items.Count > 0;
        }

        /// <summary>
        /// Returns the Name key of each chosen item in display order. For stocks this key is the
        /// code, for analysts the researcher id, and for institutions the organ name.
        /// </summary>
        public override List<string> GetCodeList()
        {
            List<string> list = new List<string>();
            foreach (ListViewItem item in listViewSelected.Items)
            {
                if (item != null)
                {
                    list.Add(item.Name);
                }
            }

            return list;
        }

        /// <summary>
        /// Builds a SelectionData for each chosen item from its Name key. The display name is
        /// copied only when a second cell exists, so single-column institution items keep whatever
        /// the SelectionData constructor sets.
        /// </summary>
        public override List<SelectionData> GetSelectionList()
        {
            List<SelectionData> list = new List<SelectionData>();
            foreach (ListViewItem item in listViewSelected.Items)
            {
                if (item != null)
                {
                    SelectionData data = new SelectionData(item.Name);
                    if (item.SubItems.Count > 1)
                    {
                        data.Name = item.SubItems[1].Text;
                    }
                    list.Add(data);
                }
            }
            return list;
        }

        /// <summary>
        /// Resets the form for the current mReportType. It hides optionCheck and any open search
        /// popup, then rebuilds the columns and the tree. InitOrganData and InitResearcherData show
        /// optionCheck again for their own types.
        /// </summary>
        protected override void InitData()
        {
            optionCheck.Visible = false;
            if (mResultWnd != null && !mResultWnd.IsDisposed)
            {
                mResultWnd.Hide();
            }

            InitUi();

            this.InitStockTree();
        }

        /// <summary>
        /// Fills the category tree according to mReportType. A leaf node's Name is what
        /// OnTreeNodeSelected later parses. It is either a KeySpiritType value, which loads a whole
        /// category, an index or industry code, which loads that code's members, a private group
        /// key, or an organ type or id.
        /// </summary>
        private void InitStockTree()
        {
            treeViewToBeElected1.Nodes.Clear();

            switch (mReportType)
            {
                // The index report types get a single leaf whose Name is the StockIndex type
                // value. Selecting it loads the whole index list from StockInfoDic.
                case ReportConfigType.Index_Point_Data:
                case ReportConfigType.Index_Time_Data:
                    {
                        TreeNode index = new TreeNode("指数");
                        index.Name = ((int)KeySpiritType.StockIndex).ToString();

                        treeViewToBeElected1.Nodes.Add(index);
                        treeViewToBeElected1.SelectedNode = index;
                        break;
                    }
                // The industry report types get four leaves, each named with a category type
                // value. Selecting any one of them loads that entire category, not the members of
                // one industry.
                case ReportConfigType.Industry_Time_Data:
                case ReportConfigType.Industry_Point_Data:
                    {
                        int gics1 = (int)KeySpiritType.Gics1;
                        int gics2 = (int)KeySpiritType.Gics2;
                        int sws1 = (int)KeySpiritType.IndustrySw1;
                        int sws2 = (int)KeySpiritType.IndextrySw2;
                        TreeNode industry = new TreeNode("GICS一级");
                        industry.Name = gics1.ToString();
                        TreeNode industry2 = new TreeNode("GICS二级");
                        industry2.Name = gics2.ToString();
                        TreeNode sws1node = new TreeNode("申银万国一级");
                        sws1node.Name = sws1.ToString();
                        TreeNode sws2node = new TreeNode("申银万国二级");
                        sws2node.Name = sws2.ToString();
                        TreeNode all = new TreeNode("行业");
                        all.Nodes.Add(industry);
                        all.Nodes.Add(industry2);
                        all.Nodes.Add(sws1node);
                        all.Nodes.Add(sws2node);
                        treeViewToBeElected1.Nodes.Add(all);
                        break;
                    }
                // Analyst and institution types build their own trees. Those helpers also hide the
                // search box and show optionCheck.
                case ReportConfigType.AnalystType:
                    this.InitResearcherData();
                    break;
                case ReportConfigType.InstitutionType:
                    this.InitOrganData(); // 机构一致预期
                    break;
                default:
                    {
                        // The default tree has an all-A-shares leaf named with the StockCode type
                        // value, then index, industry and private-group branches. The leaves of
                        // those branches are individual codes or group keys rather than type
                        // values.
                        TreeNode root = new TreeNode("市场");
                        TreeNode node = new TreeNode("全部A股");
                        int allcode = (int)KeySpiritType.StockCode;
                        node.Name = allcode.ToString();
                        root.Nodes.Add(node);
                        treeViewToBeElected1.Nodes.Add(root);

                        Dictionary<string, StockCodeInfo> indexlist = null;
                        // Each branch is added only when StockInfoDic has an entry for its type,
                        // so a missing category simply leaves the branch out.
                        ConfigData.StockInfoDic.TryGetValue((int)KeySpiritType.StockIndex, out indexlist);
                        if (indexlist != null)
                        {
                            TreeNode indexnode = new TreeNode("指数");
                            foreach (StockCodeInfo sci in indexlist.Values)
                            {
                                TreeNode subnode = new TreeNode(sci.Name);
                                // An index leaf is named with the index's own code. On selection,
                                // that code is looked up in BelongCodeDic to list its
                                // constituents.
                                subnode.Name = sci.Code;
                                indexnode.Nodes.Add(subnode);
                            }
                            treeViewToBeElected1.Nodes.Add(indexnode);
                        }

                        // 行业
                        TreeNode allindustry = new TreeNode("行业");

                        Dictionary<string, StockCodeInfo> gics1dic = null;
                        ConfigData.StockInfoDic.TryGetValue((int)KeySpiritType.Gics1, out gics1dic);
                        // Each industry scheme becomes a sub-branch of the industry node. The
                        // industry node itself is always added, even when all four schemes are
                        // missing.
                        if (gics1dic != null)
                        {
                            TreeNode gics1node = new TreeNode("GICS一级");
                            foreach (StockCodeInfo sci in gics1dic.Values)
                            {
                                TreeNode subnode = new TreeNode(sci.Name);
                                subnode.Name = sci.Code;
                                gics1node.Nodes.Add(subnode);
                            }

                            allindustry.Nodes.Add(gics1node);
                        }

                        Dictionary<string, StockCodeInfo> gics2dic = null;
                        ConfigData.StockInfoDic.TryGetValue((int)KeySpiritType.Gics2, out gics2dic);
                        if (gics2dic != null)
                        {
                            TreeNode gics1node = new TreeNode("GICS二级");
                            foreach (StockCodeInfo sci in gics2dic.Values)
                            {
                                TreeNode subnode = new TreeNode(sci.Name);
                                subnode.Name = sci.Code;
                                gics1node.Nodes.Add(subnode);
                            }
                            allindustry.Nodes.Add(gics1node);
                        }

                        Dictionary<string, StockCodeInfo> sws1dic = null;
                        ConfigData.StockInfoDic.TryGetValue((int)KeySpiritType.IndustrySw1, out sws1dic);
                        if (sws1dic != null)
                        {
                            TreeNode sws1dicnode = new TreeNode("申银万国一级");
                            foreach (StockCodeInfo sci in sws1dic.Values)
                            {
                                TreeNode subnode = new TreeNode(sci.Name);
                                subnode.Name = sci.Code;
                                sws1dicnode.Nodes.Add(subnode);
                            }
                            allindustry.Nodes.Add(sws1dicnode);
                        }

                        Dictionary<string, StockCodeInfo> sws2dic = null;
                        ConfigData.StockInfoDic.TryGetValue((int)KeySpiritType.IndextrySw2, out sws2dic);
                        if (sws2dic != null)
                        {
                            TreeNode sws2dicnode = new TreeNode("申银万国二级");
                            foreach (StockCodeInfo sci in sws2dic.Values)
                            {
                                TreeNode subnode = new TreeNode(sci.Name);
                                subnode.Name = sci.Code;
                                sws2dicnode.Nodes.Add(subnode);
                            }
                            allindustry.Nodes.Add(sws2dicnode);
                        }
                        treeViewToBeElected1.Nodes.Add(allindustry);

                        // 自选股
                        TreeNode privateNode = new TreeNode("自选股");
                        // Each private group leaf is named with its dictionary key.
                        // OnTreeNodeSelected recognises these leaves by the text of their parent,
                        // which must match the label used here.
                        foreach (KeyValuePair<int, PrivateStockGroupInfo> item in ConfigData.PrivateStockGroupInfoList)
                        {
                            TreeNode subnode = new TreeNode(item.Value.GroupName);
                            subnode.Name = item.Key.ToString();
                            privateNode.Nodes.Add(subnode);
                        }
                        treeViewToBeElected1.Nodes.Add(privateNode);
                        break;
                    }
            }
        }

        /// <summary>
        /// Builds the institution tree. It has an all-organs leaf named with SP_OT_TOT plus one
        /// leaf for each known organ type present in OrganInfoDic. Keys of other values are
        /// skipped. mCurrentNode is reset so that a stale node from a previous load is not reloaded
        /// by the checkbox.
        /// </summary>
        private void InitOrganData()
        {
            mCurrentNode = -1;
            this.searchTextBox.Visible = false;
            optionCheck.Visible = true;
            optionCheck.Text = "一致预期机构";

            TreeNode nodeResearcher = new TreeNode("机构");
            TreeNode nodeAll = new TreeNode("所有机构");
            nodeAll.Name = ((int)SP_OrganType.SP_OT_TOT).ToString();
            nodeResearcher.Nodes.Add(nodeAll);

            // Only the organ type keys are read here. The organs themselves are listed later by
            // AddOrganPreSel when a leaf is selected.
            foreach (KeyValuePair<int, Dictionary<int, OrganData>> valuePair in ConfigData.OrganInfoDic)
            {
                switch (valuePair.Key)
                {
                    case (int)SP_OrganType.SP_OT_Institution:
                        TreeNode nodeOT_Inst = new TreeNode("其他投研机构");
                        nodeOT_Inst.Name = ((int)SP_OrganType.SP_OT_Institution).ToString();
                        nodeResearcher.Nodes.Add(nodeOT_Inst);
                        break;
                    case (int)SP_OrganType.SP_OT_Fund:
                        TreeNode nodeOT_Fund = new TreeNode("基金/信托");
                        nodeOT_Fund.Name = ((int)SP_OrganType.SP_OT_Fund).ToString();
                        nodeResearcher.Nodes.Add(nodeOT_Fund);
                        break;
                    case (int)SP_OrganType.SP_OT_Hongkong:
                        TreeNode nodeOT_HK = new TreeNode("港台研究机构");
                        nodeOT_HK.Name = ((int)SP_OrganType.SP_OT_Hongkong).ToString();
                        nodeResearcher.Nodes.Add(nodeOT_HK);
                        break;
                    case (int)SP_OrganType.SP_OT_Internatinal:
                        TreeNode nodeOT_Inter = new TreeNode("国际研究机构");
                        nodeOT_Inter.Name = ((int)SP_OrganType.SP_OT_Internatinal).ToString();
                        nodeResearcher.Nodes.Add(nodeOT_Inter);
                        break;
                    case (int)SP_OrganType.SP_OT_Securities:
                        TreeNode nodeOT_Sec = new TreeNode("券商研究所");
                        nodeOT_Sec.Name = ((int)SP_OrganType.SP_OT_Securities).ToString();
                        nodeResearcher.Nodes.Add(nodeOT_Sec);
                        break;
                    default:
                        break;
                }
            }
            treeViewToBeElected1.Nodes.Add(nodeResearcher);

        }

        /// <summary>
        /// Builds the analyst tree. There is one top-level node per known organ type, with a child
        /// for each organ that has a non-blank name, named with the organ Id. OnTreeNodeSelected
        /// loads researchers only for child nodes, that is, nodes whose Parent is not null.
        /// </summary>
        private void InitResearcherData()
        {
            mCurrentNode = -1;
            this.searchTextBox.Visible = false;
            optionCheck.Visible = true;
            optionCheck.Text = "核心研究员";

            foreach (KeyValuePair<int, Dictionary<int, OrganData>> valuePair in ConfigData.OrganInfoDic)
            {
                TreeNode node = null;
                switch (valuePair.Key)
                {
                    case (int)SP_OrganType.SP_OT_Institution:
                        node = new TreeNode("其他投研机构");
                        break;
                    case (int)SP_OrganType.SP_OT_Fund:
                        node = new TreeNode("基金/信托");
                        break;
                    case (int)SP_OrganType.SP_OT_Hongkong:
                        node = new TreeNode("港台研究机构");
                        break;
                    case (int)SP_OrganType.SP_OT_Internatinal:
                        node = new TreeNode("国际研究机构");
                        break;
                    case (int)SP_OrganType.SP_OT_Securities:
                        node = new TreeNode("券商研究所");
                        break;
                    default:
                        break;
                }
                if (node != null)
                {
                    Dictionary<int, OrganData> organList;
                    // This looks up the same key the loop is already visiting, so the lookup finds
                    // valuePair's own value.
                    if (ConfigData.OrganInfoDic.TryGetValue(valuePair.Key, out organList))
                    {
                        foreach (KeyValuePair<int, OrganData> valuePair2 in organList)
                        {
                            if (!string.IsNullOrWhiteSpace(valuePair2.Value.Name))
                            {
                                TreeNode node2 = new TreeNode(valuePair2.Value.Name);
                                node2.Name = valuePair2.Value.Id.ToString();
                                node.Nodes.Add(node2);
                            }
                        }
                    }
                    // An organ type with no named organs is still added as an empty, nameless
                    // leaf. Selecting it only shows a count of zero because its Name is empty.
                    treeViewToBeElected1.Nodes.Add(node);
                }
            }
        }

        /// <summary>
        /// Loads the candidate list for a selected leaf. Nodes with children are ignored, so the
        /// list keeps its previous content when a branch node is clicked. The order of the checks
        /// matters: report type is tested first, then the parent text for private groups, then the
        /// type-value categories, and anything else is treated as a code whose members are looked
        /// up.
        /// </summary>
        private void OnTreeNodeSelected(object sender, TreeViewEventArgs e)
        {
            if (e.Node.IsSelected && e.Node.Nodes.Count == 0)
            {
                labelToBeElected2Count.Text = "";
                listViewToBeElected.Items.Clear();

                string code = e.Node.Name;
                // An empty Name skips loading but still falls through to show a total of zero.
                if (code != string.Empty)
                {
                    int nCode = 0;
                    // If the Name is not numeric, TryParse leaves nCode at 0. That is harmless for
                    // the code-membership branch, which uses the original string.
                    int.TryParse(code, out nCode);
                    if (mReportType == ReportConfigType.InstitutionType)
                    {
                        // Only the organ-type nodes built by InitOrganData load anything.
                        // mCurrentNode is kept so that toggling optionCheck can rebuild the list
                        // for the same node.
                        if (nCode == (int)SP_OrganType.SP_OT_TOT ||
                               nCode == (int)SP_OrganType.SP_OT_Securities ||
                               nCode == (int)SP_OrganType.SP_OT_Fund ||
                               nCode == (int)SP_OrganType.SP_OT_Hongkong ||
                               nCode == (int)SP_OrganType.SP_OT_Institution ||
                               nCode == (int)SP_OrganType.SP_OT_Internatinal)
                        {
                            // Remembering the node lets optionCheck_CheckedChanged rebuild this
                            // same list with the filter toggled.
                            this.mCurrentNode = nCode;
                            this.AddOrganPreSel(nCode);
                        }
                    }
                    else if (mReportType == ReportConfigType.AnalystType) // 核心研究员
                    {
                        // In analyst mode only organ children carry an organ Id. Top-level organ
                        // type nodes have a null Parent and are skipped.
                        if (e.Node.Parent != null)
                        {
                            this.mCurrentNode = nCode;
                            this.AddResearcherPreSel(nCode);
                        }
                    }
                    else if (e.Node.Parent != null && e.Node.Parent.Text == "自选股")
                    {
                        // The group key was stored as the node Name, so nCode is the key of
                        // PrivateStockGroupInfoList.
                        AddPrivateGroupStocks(nCode);
                    }
                    else if (
                             nCode == (int)KeySpiritType.StockCode ||
                             nCode == (int)KeySpiritType.StockIndex ||
                             nCode == (int)KeySpiritType.Gics1 ||
                             nCode == (int)KeySpiritType.Gics2 ||
                             nCode == (int)KeySpiritType.IndustrySw1 ||
                             nCode == (int)KeySpiritType.IndextrySw2)
                    {
                        // These Names are whole-category type values, so the complete category
                        // dictionary is listed, with code and name columns and the code as the
                        // item key.
                        Dictionary<string, StockCodeInfo> list = null;
                        ConfigData.StockInfoDic.TryGetValue(nCode, out list);
                        if (list != null)
                        {
                            foreach (StockCodeInfo sci in list.Values)
                            {
                                ListViewItem item = new ListViewItem(new string[] { sci.Code, sci.Name });
                                item.Name = sci.Code;
                                listViewToBeElected.Items.Add(item);
                            }
                        }
                    }
                    else
                    {
                        // Every other leaf is an index or industry code. Its members come from
                        // BelongCodeDic, filtered to codes known to GetStockInfo with Status 1
                        // that are valid today.
                        Dictionary<string, CodeInfo> list = null;
                        ConfigData.BelongCodeDic.TryGetValue(code, out list);
                        if (list != null)
                        {
                            // Today's date as a yyyyMMdd integer compares correctly with StartDate
                            // and EndDate in the same form. A bound of 0 means open on that side,
                            // so a member with StartDate 0 and EndDate 0 is always listed while
                            // its Status is 1.
                            int currDate = int.Parse(DateTime.Now.ToString("yyyyMMdd"));
                            foreach (CodeInfo codeInfo in list.Values)
                            {
                                StockCodeInfo sci = ConfigData.GetStockInfo(codeInfo.Code);
                                if (sci != null)
                                {
                                    if (codeInfo.Status == 1)
                                    {
                                        if (codeInfo.StartDate == 0 || currDate >= codeInfo.StartDate)
                                        {
                                            if (codeInfo.EndDate == 0 || currDate <= codeInfo.EndDate)
                                            {
                                                ListViewItem item = new ListViewItem(new string[] { sci.Code, sci.Name });
                                                item.Name = sci.Code;
                                                listViewToBeElected.Items.Add(item);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // The total is always written from the list itself, so it stays correct whichever
                // branch filled it.
                int count = listViewToBeElected.Items.Count;
                labelToBeElected2Count.Text = string.Format("(总数:{0})", count);
            }
        }

        /// <summary>
        /// Runs on every text change in the search box. Blank input hides the popup. Otherwise it
        /// searches ConfigData by the key types chosen for mReportType and shows the results in the
        /// popup placed under the search box.
        /// </summary>
        private void OnCodeTextBoxTextChanged(object sender, string text)
        {
            if (!(sender is SearchTextBox))
            {
                return;
            }
            // 根据 mReportType确定搜索的关键字类型
            string input = (string)text.Clone();
            if (input.Trim() == string.Empty)
            {
                if (mResultWnd != null && !mResultWnd.IsDisposed)
                {
                    mResultWnd.Hide();
                }
                return;
            }

            List<KeySpiritType> searTypelist = new List<KeySpiritType>();
            // Report types not listed here pass an empty type list to SearchKeySpirit.
            switch (mReportType)
            {
                case ReportConfigType.Industry_Point_Data:
                case ReportConfigType.Industry_Time_Data:
                case ReportConfigType.Stock_Point_Data:
                case ReportConfigType.Stock_Time_Data:
                    {
                        searTypelist.Add(KeySpiritType.StockCode);
                        break;
                    }
                case ReportConfigType.GICS:
                case ReportConfigType.Broker:
                    {
                        searTypelist.Add(KeySpiritType.Gics1);
                        searTypelist.Add(KeySpiritType.Gics2);
                        searTypelist.Add(KeySpiritType.IndustrySw1);
                        searTypelist.Add(KeySpiritType.IndextrySw2);
                        break;
                    }
                //k线 回测
                case ReportConfigType.Index_Point_Data:
                case ReportConfigType.Index_Time_Data:
                    {
                        searTypelist.Add(KeySpiritType.StockCode);
                        break;
                    }
            }

            List<StockCodeInfo> result = ConfigData.SearchKeySpirit(input, searTypelist);
            if (mResultWnd == null || mResultWnd.IsDisposed)
            {
                // The popup is added to this control's Controls and moved to index 0 so it is
                // drawn above the list views it overlaps.
                mResultWnd = new StockSearchResultForm();
                mResultWnd.Parent = this;
                Controls.Add(mResultWnd);
                Controls.SetChildIndex(mResultWnd, 0);
            }
            var searTextBox = sender as SearchTextBox;
            // This method runs on every keystroke. Removing the handlers before adding them keeps
            // exactly one subscription of each; without it, an arrow key or Enter would fire once
            // per character typed.
            searTextBox.SelectPrev -= mResultWnd.SelectPrev;
            searTextBox.SelectNext -= mResultWnd.SelectNext;
            searTextBox.KeyEnter -= mResultWnd.KeyEnter;

            mResultWnd.SearchResultSelected -= searTextBox.SearchResultSelected;

            searTextBox.SelectPrev += mResultWnd.SelectPrev; ;
            searTextBox.SelectNext += mResultWnd.SelectNext;
            searTextBox.KeyEnter += mResultWnd.KeyEnter;

            mResultWnd.SearchResultSelected += searTextBox.SearchResultSelected;

            mResultWnd.SetId(searTextBox.GetId());

            // The popup lines up with the left edge and width of the selected list and sits
            // directly under the search box, e.g. with the designer layout at Y = 13 + the box
            // height.
            Point codeSelePoint = searchTextBox.Location;
            Point p = new Point();
            p.X = this.listViewSelected.Location.X;
            p.Y = codeSelePoint.Y + searTextBox.Height;
            mResultWnd.Location = p;
            mResultWnd.Width = listViewSelected.Width;
            mResultWnd.Show();
            mResultWnd.SetContent(result);
        }

        /// <summary>
        /// Receives a chosen search result as space-separated text. The first part becomes the code
        /// and item key, the second the name. Text with fewer than two parts is ignored. Only
        /// array[1] is used, so "X Y Z" gives the name "Y".
        /// </summary>
        private void CodeSelectFinished(object sender, string text)
        {
            if (text == string.Empty)
            {
                return;
            }

            string[] array = text.Split(new char[] { (char)0x20 });
            if (array.Length < 2)
            {
                return;
            }

            // The same duplicate check as the buttons use. A repeated code shows a message and
            // adds nothing.
            if (mSelectedStockCode.Contains(array[0]))
            {
                MessageBox.Show("所选标的已经存在！", "温馨提示");
                return;
            }

            ListViewItem item = new ListViewItem(new string[] { array[0], array[1] });
            item.Name = array[0];
            listViewSelected.Items.Add(item);
            mSelectedStockCode.Add(item.Name);
            int count = listViewSelected.Items.Count;
            labelSelectedCount.Text = string.Format("(总数:{0})", count);

            OnCodeListChanged();
        }

        /// <summary>
        /// Copies each selected candidate into the selected list unless its key is already in
        /// mSelectedStockCode. The duplicate message appears only when a single item was selected;
        /// in a multi-selection, duplicates are skipped silently. OnCodeListChanged is called
        /// whenever anything was selected, even if every item turned out to be a duplicate.
        /// </summary>
        private void OnAdd(object sender, EventArgs e)
        {
            ListView.SelectedListViewItemCollection select = listViewToBeElected.SelectedItems;
            foreach (ListViewItem item in select)
            {
                if (mSelectedStockCode.Contains(item.Name))
                {
                    if (select.Count == 1)
                    {
                        MessageBox.Show("所选标的已经存在！", "温馨提示");
                    }
                    continue;
                }
                // Clone is followed by explicitly copying Name, because the key must match the
                // original for later duplicate checks and for GetCodeList.
                ListViewItem copy = (ListViewItem)item.Clone();
                copy.Name = item.Name;
                this.listViewSelected.Items.Add(copy);
                // The copy is marked unselected and repainted white so that it does not carry the
                // candidate's highlight colour into the other list.
                copy.Selected = false;
                SetItemBackground(copy);
                mSelectedStockCode.Add(item.Name);
            }

            int count = listViewSelected.Items.Count;
            labelSelectedCount.Text = string.Format("(总数:{0})", count);

            if (select.Count > 0)
            {
                OnCodeListChanged();
            }
        }

        /// <summary>
        /// Removes each selected item from both mSelectedStockCode and the list view, so the
        /// removed keys can be added again later. The change notice is sent only if something was
        /// selected when the handler started.
        /// </summary>
        private void OnRemove(object sender, EventArgs e)
        {
            bool removed = listViewSelected.SelectedItems.Count > 0;
            foreach (ListViewItem item in listViewSelected.SelectedItems)
            {
                mSelectedStockCode.Remove(item.Name);
                listViewSelected.Items.Remove(item);
            }
            int count = listViewSelected.Items.Count;
            labelSelectedCount.Text = string.Format("(总数:{0})", count);

            if (removed)
            {
                OnCodeListChanged();
            }
        }

        /// <summary>
        /// Adds every candidate not already chosen, using the same copy steps as OnAdd.
        /// OnCodeListChanged is called whenever the candidate list is non-empty, even if all its
        /// items were duplicates.
        /// </summary>
        private void OnAddAll(object sender, EventArgs e)
        {
            foreach (ListViewItem item in listViewToBeElected.Items)
            {
                if (mSelectedStockCode.Contains(item.Name))
                {
                    continue;
                }

                ListViewItem copy = (ListViewItem)item.Clone();
                copy.Name = item.Name;
                this.listViewSelected.Items.Add(copy);
                copy.Selected = false;
                SetItemBackground(copy);
                mSelectedStockCode.Add(item.Name);
            }

            int count = listViewSelected.Items.Count;
            labelSelectedCount.Text = string.Format("(总数:{0})", count);

            if (listViewToBeElected.Items.Count > 0)
            {
                OnCodeListChanged();
            }
        }

        /// <summary>
        /// OnAdd ignores its arguments, so passing nulls is enough for the double-click to act like
        /// the add button.
        /// </summary>
        private void OnToBeElectedDoubleClick(object sender, MouseEventArgs e)
        {
            OnAdd(null, null);
        }

        /// <summary>
        /// Clears both the mirror list and the view, and sends the change notice even when the list
        /// was already empty.
        /// </summary>
        private void OnRemoveAll(object sender, EventArgs e)
        {
            mSelectedStockCode.Clear();
            listViewSelected.Items.Clear();
            int count = listViewSelected.Items.Count;
            labelSelectedCount.Text = string.Format("(总数:{0})", count);
            OnCodeListChanged();
        }

        /// <summary>
        /// OnRemove ignores its arguments, so a double-click removes whatever is selected, like the
        /// remove button.
        /// </summary>
        private void OnSelectedDoubleClick(object sender, MouseEventArgs e)
        {
            OnRemove(null, null);
        }

        /// <summary>
        /// Paints an item with the same highlight or plain colour that OnSelectChange uses, based
        /// on its current Selected state.
        /// </summary>
        private void SetItemBackground(ListViewItem item)
        {
            if (item.Selected)
            {
                item.BackColor = Color.FromArgb(0, 125, 210);
            }
            else
            {
                item.BackColor = Color.FromArgb(255, 255, 255);
            }
        }

        /// <summary>
        /// Shared by both list views. It paints selection as a background colour directly on the
        /// item, and the add paths reset that colour on copies.
        /// </summary>
        private void OnSelectChange(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            if (e.IsSelected)
            {
                e.Item.BackColor = Color.FromArgb(0, 125, 210);
            }
            else
            {
                e.Item.BackColor = Color.FromArgb(255, 255, 255);
            }
        }

        /// <summary>
        /// Lists the researchers of one organ Id from ResearcherInfoDic, keyed and shown by
        /// researcher Id with the name in the second column. When optionCheck is ticked, only
        /// researchers with IsCore equal to 1 are kept. An unknown Id adds nothing.
        /// </summary>
        private void AddResearcherPreSel(int nCode)
        {
            Dictionary<int, ResearcherInfo> organlist;
            if (ConfigData.ResearcherInfoDic.TryGetValue(nCode, out organlist))
            {
                foreach (KeyValuePair<int, ResearcherInfo> v in organlist)
                {
                    if (optionCheck.Checked)
                    {
                        if (v.Value.IsCore != 1)
                        {
                            continue;
                        }
                    }

                    ListViewItem item = new ListViewItem(new string[] { v.Value.Id.ToString(), v.Value.Name });
                    item.Name = v.Value.Id.ToString();
                    listViewToBeElected.Items.Add(item);
                }
            }
        }

        /// <summary>
        /// Lists organs for one organ type, or for every type when nCode is SP_OT_TOT. When
        /// optionCheck is ticked, only organs with IsConForecast equal to 1 are kept. Each item is
        /// keyed by its name, so two organs sharing a name share a key and only the first can be
        /// added to the selected list.
        /// </summary>
        private void AddOrganPreSel(int nCode)
        {
            if (nCode == (int)SP_OrganType.SP_OT_TOT)
            {
                foreach (KeyValuePair<int, Dictionary<int, OrganData>> valuePair in ConfigData.OrganInfoDic)
                {
                    foreach (KeyValuePair<int, OrganData> v in valuePair.Value)
                    {
                        if (optionCheck.Checked)
                        {
                            if (v.Value.IsConForecast != 1)
                            {
                                continue;
                            }
                        }
                        ListViewItem item = new ListViewItem(new string[] { v.Value.Name });
                        item.Name = v.Value.Name;
                        listViewToBeElected.Items.Add(item);
                    }
                }
            }
            else
            {
                Dictionary<int, OrganData> organlist;
                if (ConfigData.OrganInfoDic.TryGetValue(nCode, out organlist))
                {
                    foreach (KeyValuePair<int, OrganData> v in organlist)
                    {
                        if (optionCheck.Checked)
                        {
                            if (v.Value.IsConForecast != 1)
                            {
                                continue;
                            }
                        }

                        ListViewItem item = new ListViewItem(new string[] { v.Value.Name });
                        item.Name = v.Value.Name;
                        listViewToBeElected.Items.Add(item);
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the candidate list for the remembered node so that the filter change takes
        /// effect at once. If no node has been loaded yet (mCurrentNode is -1), the list is left
        /// alone and only the total is rewritten.
        /// </summary>
        private void optionCheck_CheckedChanged(object sender, EventArgs e)
        {
            if (this.mReportType == ReportConfigType.AnalystType) // 核心研究员
            {
                if (mCurrentNode != -1)
                {
                    labelToBeElected2Count.Text = "";
                    listViewToBeElected.Items.Clear();
                    this.AddResearcherPreSel(mCurrentNode);
                }
            }
            else if (mReportType == ReportConfigType.InstitutionType)
            {
                if (mCurrentNode != -1)
                {
                    labelToBeElected2Count.Text = "";
                    listViewToBeElected.Items.Clear();
                    {
                        this.AddOrganPreSel(mCurrentNode);
                    }
                }
            }
            // This runs for every report type and refreshes the total even when no reload
            // happened.
            int count = listViewToBeElected.Items.Count;
            labelToBeElected2Count.Text = string.Format("(总数:{0})", count);
        }

        /// <summary>
        /// Lists the stocks of one private group by its key. Codes that GetStockInfo does not know
        /// are skipped, so the total can be smaller than the group's code count. An unknown key
        /// leaves the list empty with a total of zero.
        /// </summary>
        private void AddPrivateGroupStocks(int id)
        {
            PrivateStockGroupInfo item = null;
            if (ConfigData.PrivateStockGroupInfoList.TryGetValue(id, out item))
            {
                foreach (string code in item.Codes)
                {
                    StockCodeInfo stockCode = ConfigData.GetStockInfo(code);
                    if (stockCode != null)
                    {
                        ListViewItem listItem = new ListViewItem(new string[] { stockCode.Code, stockCode.Name });
                        listItem.Name = stockCode.Code;
                        listViewToBeElected.Items.Add(listItem);
                    }
                }
            }

            int count = listViewToBeElected.Items.Count;
            labelToBeElected2Count.Text = string.Format("(总数:{0})", count);
        }
        #endregion

    }
}
