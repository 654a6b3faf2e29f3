/*
 * Lets the user pick an indicator from a tree, search leaf names by keyword, and read a
 * description with a call formula for the selected leaf. The constructor sets up two result
 * columns and fills the tree from the ConfigData level maps through InitIndicatorTree and the
 * recursive CreateSubNode, storing each entry's id as the TreeNode Name. A search walks the tree
 * depth-first with SearchSubNode and SearchBrotherNode, which fill three parallel lists of id,
 * text and pipe-joined path that become list rows. Selecting a row follows ConfigData parent ids
 * back to the top and re-expands the tree along that chain. Tree selection refreshes the
 * description box and raises CurrentIndicatorChanged, and callers read the result through
 * GetCurrentIndicator.
 */
using PriroTra;
using PriroTra.protoSrc;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace WelteRio
{
    /// <summary>
    /// Each tree node's Name holds a numeric id, or one of two fixed grouping keys, so
    /// GetCurrentIndicator, OnItemSelected and OnResultSelectChange can turn a node back into an id
    /// with long.Parse.
    /// </summary>
    public class FunctionSelectForm : UserControl
    {
        /// <summary>
        /// Carries no data: it is raised from OnItemSelected when a tree node becomes selected and
        /// from OnResultSelectChange when a result row is deselected, and handlers read the new
        /// choice through GetCurrentIndicator.
        /// </summary>
        public delegate void E_CurrentIndicatorChanged();
        public event E_CurrentIndicatorChanged CurrentIndicatorChanged;

        public FunctionSelectForm()
        {
            InitializeComponent();

            // The list gets exactly two columns, matching the two strings, text and path, that
            // OnSearchClick puts into each row.
            listViewSearchResult.Columns.Clear();

            ColumnHeader col1 = new ColumnHeader();
            col1.Text = "指标名称";
            col1.Width = DPIGetter.GetWidth(160);

            ColumnHeader col3 = new ColumnHeader();
            col3.Text = "归属节点";
            col3.Width = DPIGetter.GetWidth(242);

            this.listViewSearchResult.Columns.AddRange(new ColumnHeader[] {
            col1,
            col3});

            // In the shown code the tree is filled only here, so the control shows ConfigData as
            // it was at construction.
            InitIndicatorTree();
        }

        private IContainer components;
        private TextBox textBoxIndicatorDesc;
        private Label label3;
        private CheckBox checkBoxSelectOnly;
        private Label label2;
        private ListView listViewSearchResult;
        private Button buttonSearch;
        private Label label1;
        private TreeView treeViewIndicator;
        private TextBox textBoxSearchKeyword;

        /// <summary>
        /// Returns an id only for a selected leaf; no selection, a selected branch, or a leaf whose
        /// Name is empty all give 0.
        /// </summary>
        public long GetCurrentIndicator()
        {
            if (treeViewIndicator.SelectedNode != null)
            {
                var node = treeViewIndicator.SelectedNode;
                if (node.Nodes.Count == 0)
                {
                    if (node.Name != "")
                        return long.Parse(node.Name);
                }
            }

            return 0;
        }

        /// <summary>
        /// Only the seven listed classifications are shown, in list order, and any classification
        /// without a level map, or without top-level entries under key 0, adds nothing.
        /// </summary>
        private void InitIndicatorTree()
        {
            treeViewIndicator.Nodes.Clear();
            List<ConfigData.IndexClassify> indexClassifyList = new List<ConfigData.IndexClassify>()
            {
                ConfigData.IndexClassify.行情,
                ConfigData.IndexClassify.行情_综合,
                ConfigData.IndexClassify.基本面,
                ConfigData.IndexClassify.基本面_盈利,
                ConfigData.IndexClassify.财务报表,
                ConfigData.IndexClassify.财务报表_摘要,
                ConfigData.IndexClassify.预期
            };

            // The outer key is the classification cast to int, the middle key is a parent id, and
            // the inner dictionary, keyed by a double, holds that parent's child levels.
            Dictionary<int, Dictionary<long, Dictionary<double, IndexLevel>>> indexLevelNodeOrderMapDic = ConfigData.IndexLevelOrderDic;

            foreach (var item in indexClassifyList)
            {
                if (!indexLevelNodeOrderMapDic.ContainsKey((int)item))
                    continue;

                Dictionary<long, Dictionary<double, IndexLevel>> indexMap;
                indexLevelNodeOrderMapDic.TryGetValue((int)item, out indexMap);
                if (indexMap == null)
                    continue;

                Dictionary<double, IndexLevel> indexDic;
                // Key 0 holds the top-level levels of this classification, which become root
                // nodes; deeper levels are found by looking up each node's Id in the same map.
                indexMap.TryGetValue(0, out indexDic);
                if (indexDic == null)
                    continue;

                foreach (var indexItem in indexDic.Values)
                {
                    TreeNode tnode = new TreeNode(indexItem.Name);
                    tnode.Name = indexItem.Id.ToString();
                    treeViewIndicator.Nodes.Add(tnode);
                    if (indexMap.ContainsKey(indexItem.Id))
                    {
                        CreateSubNode(indexItem.Id, tnode, indexMap, "");
                    }
                }
            }
            // The tree starts collapsed, so only root nodes are visible until the user expands
            // one.
            treeViewIndicator.CollapseAll();
        }

        /// <summary>
        /// Appends the children of id under node, recurses for any child that has children of its
        /// own, and then adds that child's IndexInfo leaves from ConfigData.IndexInfoLevelDic.
        /// functionType "" means no filter, "1" keeps only section entries and "2" keeps only
        /// time-series entries, and the filter is passed down unchanged.
        /// </summary>
        private void CreateSubNode(long id, TreeNode node, Dictionary<long, Dictionary<double, IndexLevel>> indexDic, string functionType = "")
        {
            Dictionary<double, IndexLevel> indexItem;
            indexDic.TryGetValue(id, out indexItem);
            if (indexItem == null)
                return;

            TreeNode section = null;
            TreeNode ts = null;

            foreach (var item in indexItem.Values)
            {
                // Level-2 entries are sorted under up to two grouping nodes keyed 1110001 and
                // 1110002; OnResultSelectChange looks for these exact keys when it rebuilds a
                // path. An entry whose FunctionType contains both "1" and "2" appears twice, once
                // in each group, with the same id as its Name.
                if (item.Level == 2)
                {
                    //需创建自定义区间/时间序列节点
                    if (item.FunctionType.Contains("1"))
                    {
                        // The group node is created on first use and reused, so every level-2
                        // entry under the same parent shares one group node per kind.
                        if (section == null)
                        {
                            int key = 1110001;
                            section = new TreeNode("截面报表");
                            section.Name = key.ToString();
                            node.Nodes.Add(section);
                        }

                        TreeNode newNode = new TreeNode(item.Name);
                        newNode.Name = item.Id.ToString();
                        section.Nodes.Add(newNode);
                        if (indexDic.ContainsKey(item.Id))
                        {
                            // Passing "1" makes every deeper level and leaf under this entry
                            // follow the section filter.
                            CreateSubNode(item.Id, newNode, indexDic, "1");
                        }
                        Dictionary<double, IndexInfo> indexInfoDic;
                        ConfigData.IndexInfoLevelDic.TryGetValue(item.Id, out indexInfoDic);
                        if (indexInfoDic != null)
                        {
                            foreach (var sitem in indexInfoDic.Values)
                            {
                                // Leaves in the section group are kept only when
                                // GGGlobal.IsSectionFunction accepts their function name; the
                                // others are left out of the tree.
                                if (!GGGlobal.IsSectionFunction(sitem.FunctionName))
                                    continue;

                                TreeNode sNode = new TreeNode(sitem.Name);
                                sNode.Name = sitem.Id.ToString();
                                newNode.Nodes.Add(sNode);
                            }
                        }
                    }
                    if (item.FunctionType.Contains("2"))
                    {
                        if (ts == null)
                        {
                            int key = 1110002;
                            ts = new TreeNode("时间序列报表");
                            ts.Name = key.ToString();
                            node.Nodes.Add(ts);
                        }

                        TreeNode newNode = new TreeNode(item.Name);
                        newNode.Name = item.Id.ToString();
                        ts.Nodes.Add(newNode);
                        if (indexDic.ContainsKey(item.Id))
                        {
                            // Passing "2" makes every deeper level and leaf under this entry
                            // follow the time-series filter.
                            CreateSubNode(item.Id, newNode, indexDic, "2");
                        }
                        Dictionary<double, IndexInfo> indexInfoDic;
                        ConfigData.IndexInfoLevelDic.TryGetValue(item.Id, out indexInfoDic);
                        if (indexInfoDic != null)
                        {
                            foreach (var sitem in indexInfoDic.Values)
                            {

                                if (!GGGlobal.IsTimeSeriesFunction(sitem.FunctionName))
                                    continue;

                                TreeNode sNode = new TreeNode(sitem.Name);
                                sNode.Name = sitem.Id.ToString();
                                newNode.Nodes.Add(sNode);
                            }
                        }
                    }                 
                }
                else
                {
                    // Below level 2, the inherited filter decides whether this entry is shown at
                    // all; with "" every entry is kept.
                    if (functionType != "")
                    {
                        if (functionType == "1" && !item.FunctionType.Contains("1"))
                            continue;

                        if (functionType == "2" && !item.FunctionType.Contains("2"))
                            continue;
                    }
                    TreeNode newNode = new TreeNode(item.Name);
                    newNode.Name = item.Id.ToString();
                    node.Nodes.Add(newNode);
                    if (indexDic.ContainsKey(item.Id))
                    {
                        CreateSubNode(item.Id, newNode, indexDic, functionType);
                    }
                    Dictionary<double, IndexInfo> indexInfoDic;
                    ConfigData.IndexInfoLevelDic.TryGetValue(item.Id, out indexInfoDic);
                    if (indexInfoDic != null)
                    {
                        foreach (var sitem in indexInfoDic.Values)
                        {
                            // Leaves follow the same inherited filter as levels, checked on the
                            // function name instead of FunctionType.
                            if (functionType != "")
                            {
                                if (functionType == "1" && !GGGlobal.IsSectionFunction(sitem.FunctionName))
                                    continue;

                                if (functionType == "2" && !GGGlobal.IsTimeSeriesFunction(sitem.FunctionName))
                                    continue;
                            }

                            TreeNode sNode = new TreeNode(sitem.Name);
                            sNode.Name = sitem.Id.ToString();
                            newNode.Nodes.Add(sNode);
                        }
                    }
                }           
            }
        }

        /// <summary>
        /// Matches are only leaves whose Text contains the keyword, using the case-sensitive
        /// ordinal test of string.Contains; branch nodes are descended into but never listed.
        /// </summary>
        private void OnSearchClick(object sender, EventArgs e)
        {
            string keyword = this.textBoxSearchKeyword.Text;
            if (keyword == "")
            {
                MessageBox.Show(this, "查找的关键字不能为空", "温馨提示");
                return;
            }

            this.listViewSearchResult.Items.Clear();

            bool bSelectOnly = this.checkBoxSelectOnly.Checked;

            TreeNode searchNode = null;
            if (bSelectOnly)
            {
                searchNode = this.treeViewIndicator.SelectedNode;
            }
            // With the box checked but nothing selected, the search starts at the first root, and
            // siblings are still not searched.
            if (searchNode == null)
            {
                searchNode = this.treeViewIndicator.Nodes[0];
            }
            // selectPath joins only the start node's ancestors, top first, with "|": for a node C
            // under A and then B, selectPath is "A|B" and rootPath is "A|B|C".
            string selectPath = "";
            TreeNode tpNode = searchNode.Parent;
            while (tpNode != null)
            {
                if (selectPath == "")
                {
                    selectPath = tpNode.Text;
                }
                else
                {
                    selectPath = tpNode.Text + "|" + selectPath;
                }

                tpNode = tpNode.Parent;
            }

            List<string> nameList = new List<string>();
            List<string> resultList = new List<string>();
            List<string> pathList = new List<string>();

            string rootPath = selectPath;
            if (rootPath == "")
            {
                rootPath = searchNode.Text;              
            }
            else
            {
                rootPath = rootPath + "|" + searchNode.Text;
            }

            // A start node without children is tested on its own, and its row path is selectPath,
            // the ancestors only.
            if (searchNode.Nodes.Count == 0)
            {
                if (searchNode.Text.Contains(keyword))
                {
                    nameList.Add(searchNode.Name);
                    resultList.Add(searchNode.Text);
                    pathList.Add(selectPath);
                }
            }
            else
            {
                // Only the first child is passed, because SearchSubNode walks that child's later
                // siblings itself, so every child is covered.
                SearchSubNode(searchNode.FirstNode, keyword, rootPath, ref nameList, ref resultList, ref pathList );
            }
            // With the box unchecked the start is always the first root with an empty path, so
            // walking its later siblings covers every root. Example: root R holding leaf Price and
            // branch Vol with leaf Price2, keyword "Price", yields rows "R|Price" and
            // "R|Vol|Price2".
            if (!bSelectOnly)
            {
                //搜寻自己的兄弟节点
                SearchBrotherNode(searchNode, keyword, selectPath, ref nameList, ref resultList, ref pathList);
            }
            // The three lists are filled together, so they stay the same length; each row shows
            // text and path, and its Name keeps the id that OnResultSelectChange parses.
            for (int i = 0; i < nameList.Count; i++)
            {
                if (i >= resultList.Count || i >= pathList.Count)
                    break;

                ListViewItem item = new ListViewItem(new string[]{
                        resultList[i],pathList[i]});
                item.Name = nameList[i];

                this.listViewSearchResult.Items.Add(item);
            }
        }

        /// <summary>
        /// path is the parent's path and treepath adds this node's text. A leaf is tested, a branch
        /// continues with its first child, and then SearchBrotherNode handles the later siblings,
        /// so one call on a first child covers the whole sibling list and everything beneath it.
        /// </summary>
        private void SearchSubNode(TreeNode node, string keyword, string path, ref List<string> nameList, ref List<string> resultList, ref List<string> pathList)
        {
            string treepath = path;
            if (treepath == "")
            {
                treepath = node.Text;               
            }
            else
            {
                treepath = treepath + "|" + node.Text;
            }

            if (node.Nodes.Count == 0)
            {
                if (node.Text.Contains(keyword))
                {                  
                    nameList.Add(node.Name);
                    resultList.Add(node.Text);
                    pathList.Add(treepath);
                }
            }
            else
            {
                SearchSubNode(node.FirstNode, keyword, treepath, ref nameList, ref resultList, ref pathList);
            }
            //搜寻自己的兄弟节点
            SearchBrotherNode(node, keyword, path, ref nameList, ref resultList, ref pathList);
        }

        /// <summary>
        /// Starts at the node after node, never node itself, building each sibling's path from the
        /// shared parent path and testing it as a leaf or descending through its first child.
        /// </summary>
        private void SearchBrotherNode(TreeNode node, string keyword, string path, ref List<string> nameList, ref List<string> resultList, ref List<string> pathList)
        {
            TreeNode tnode = node.NextNode;
            while (tnode != null)
            {
                string treepath = path;
                if (treepath == "")
                {
                    treepath = tnode.Text;
                }
                else
                {
                    treepath = treepath + "|" + tnode.Text;
                }

                if (tnode.Nodes.Count == 0)
                {
                    if (tnode.Text.Contains(keyword))
                    {
                        nameList.Add(tnode.Name);
                        resultList.Add(tnode.Text);
                        pathList.Add(treepath);
                    }
                }
                else
                {
                    SearchSubNode(tnode.FirstNode, keyword, treepath, ref nameList, ref resultList, ref pathList);
                }

                tnode = tnode.NextNode;
            }
        }

        /// <summary>
        /// Runs on the tree's AfterSelect. Leaf Names are always numeric ids from CreateSubNode or
        /// InitIndicatorTree, so parsing them is expected to succeed; a branch clears the
        /// description instead.
        /// </summary>
        private void OnItemSelected(object sender, TreeViewEventArgs e)
        {
            if (e.Node.IsSelected)
            {
                if (e.Node.Nodes.Count == 0)
                {
                    //显示指标说明
                    long id = long.Parse(e.Node.Name);
                    ShowIndicatorInfo(id);
                }
                else
                {
                    this.textBoxIndicatorDesc.Text = "";
                }
                this.CurrentIndicatorChanged();
            }
        }

        /// <summary>
        /// Builds the description text: name, English name, unit, the description with "\n" turned
        /// into "\r\n" so the multiline TextBox breaks lines, and then a call formula. An id of 0
        /// or less, or one missing from IndexInfoDic, leaves the box empty.
        /// </summary>
        private void ShowIndicatorInfo(long id)
        {
            if (id <= 0)
            {
                this.textBoxIndicatorDesc.Text = "";
                return;
            }
            IndexInfo indexInfoItem;
            ConfigData.IndexInfoDic.TryGetValue(id, out indexInfoItem);
            if (indexInfoItem != null)
            {
                string desc = indexInfoItem.Description.Replace("\n", "\r\n");

                string res = "【名称】" + indexInfoItem.Name + "\r\n";
                res += "【英文名称】" + indexInfoItem.Ename + "\r\n";
                res += "【单位】" + indexInfoItem.Unit + "\r\n";
                res += "【指标释义】\r\n  " + desc + "\r\n";

                string formula = "";
                formula += indexInfoItem.FunctionName;
                formula += "(";

                // Local parameters come first, each quoted separately and comma-separated: two
                // local params named A and B give FUNC("A","B".
                List<LocalParamCode> localParamlist = GGGlobal.GetLocalParamList(indexInfoItem.FunctionName);
                foreach (var item in localParamlist)
                {
                    if (localParamlist.IndexOf(item) > 0)
                    {
                        formula += ",";
                    }
                    formula += string.Format("\"{0}\"", GGGlobal.GetLocalParamName(item));
                }
                

                string extParams = "";

                // ParamList entries are numeric strings; empty ones are skipped, and ids missing
                // from ParamsInfoDic add nothing. Date params become separate quoted arguments
                // right away, while all other names are gathered into one quoted argument that is
                // added after them, so date params always come before it whatever their order in
                // ParamList.
                foreach (var item in indexInfoItem.ParamList)
                {
                    if (item == "")
                        continue;

                    int paramId = int.Parse(item);
                    string paramName = "";
                    ParamsInfo paramInfo = null;
                    if (ConfigData.ParamsInfoDic.TryGetValue(paramId, out paramInfo))
                    {
                        if (paramInfo != null)
                        {
                            paramName = paramInfo.Name;
                        }
                        if (GGGlobal.IsDateParam(paramId))
                        {
                            formula += string.Format(",\"{0}\"", paramName);
                        }
                        else
                        {
                            if (extParams == string.Empty)
                            {
                                extParams += ",\"";
                            }
                            else
                            {
                                extParams += ",";
                            }
                            extParams += string.Format("{0}", paramName);
                        }
                    }
                }

                // Time-series functions always add the same three names to the end of the combined
                // argument.
                if (GGGlobal.IsTimeSeriesFunction(indexInfoItem.FunctionName))
                {
                    if (extParams == string.Empty)
                    {
                        extParams += ",\"";
                    }
                    else
                    {
                        extParams += ",";
                    }
                    extParams += "排序规则";
                    extParams += ",是否显示日期";
                    extParams += ",布局方向";
                }

                // The closing quote is added only if the combined argument was opened. Example:
                // local A, date param D, other params P and Q, time-series function:
                // FUNC("A","D","P,Q" followed by the three fixed names and then the closing quote
                // and bracket.
                if (extParams != string.Empty)
                {
                   formula = formula + extParams + "\"";
                }              
               
                formula += ")";

                res += "【公式】\r\n  ";
                res += formula;

                this.textBoxIndicatorDesc.Text = res;
            }
            else
            {
                this.textBoxIndicatorDesc.Text = "";
            }
        }

        /// <summary>
        /// Selecting a row highlights it and re-selects the matching tree node; deselecting resets
        /// the colour, clears the tree selection and the description, and raises
        /// CurrentIndicatorChanged.
        /// </summary>
        private void OnResultSelectChange(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            if (e.IsSelected)
            {
                //折叠树节点
                e.Item.BackColor = Color.FromArgb(0, 125, 210);
                this.treeViewIndicator.CollapseAll();
                string name = e.Item.Name;
                long id = long.Parse(name);
                IndexInfo indexInfoItem;
                ConfigData.IndexInfoDic.TryGetValue(id, out indexInfoItem);
                if (indexInfoItem == null)
                {
                    return;
                }
                // A ParentId of 0 means the indicator sits at top level, so only the root nodes
                // are scanned.
                if (indexInfoItem.ParentId == 0 )
                {
                    TreeNode node = this.treeViewIndicator.Nodes[0];
                    while (node != null)
                    {
                        if (node.Name == name)
                        {
                            this.treeViewIndicator.SelectedNode = node;
                            return;
                        }
                        node = node.NextNode;
                    }
                }
                else
                {
                    // Builds the id chain top first by following ParentId through
                    // ConfigData.IndexLevelDic until it reaches 0 or an unknown id, with the leaf
                    // id last: leaf 7 under 5 under 2 under 0 gives [2, 5, 7].
                    long indexId = indexInfoItem.ParentId;
                    List<long> pathIdList = new List<long>();
                    pathIdList.Insert(0, id);
                    for (; ; )
                    {
                        if (indexId == 0)
                            break;

                        IndexLevel indexParentItem = null;
                        ConfigData.IndexLevelDic.TryGetValue(indexId, out indexParentItem);
                        if (indexParentItem == null)
                            break;

                        pathIdList.Insert(0, indexParentItem.Id);

                        indexId = indexParentItem.ParentId;
                    }

                    //搜索指示树节点
                    TreeNode node = this.treeViewIndicator.Nodes[0];
                    // These are the same keys CreateSubNode gives the grouping nodes; sFunctionKey
                    // stays "" when the function is neither section nor time-series, and then both
                    // groups are skipped.
                    int nFunctionKey = 1110001;
                    int nTSFunctionKey = 1110002;
                    string sFunctionKey = "";
                    if (GGGlobal.IsSectionFunction(indexInfoItem.FunctionName))
                    {
                        sFunctionKey = nFunctionKey.ToString();
                    }
                    else if (GGGlobal.IsTimeSeriesFunction(indexInfoItem.FunctionName))
                    {
                        sFunctionKey = nTSFunctionKey.ToString();
                    }

                    // For each id, the current sibling list is scanned. A match on the last id
                    // sets SelectedNode, which raises AfterSelect and so runs OnItemSelected; any
                    // other match is expanded and its first child becomes the start of the next
                    // scan.
                    foreach (var item in pathIdList)
                    {
                        bool bBreak = false;
                        string key = item.ToString();
                        while (node != null)
                        {
                            // A group node of the matching kind is expanded and the scan moves
                            // into its children, checking the first child directly and then
                            // carrying on through the rest; a group of the other kind is stepped
                            // over.
                            if (node.Name == nFunctionKey.ToString() || node.Name == nTSFunctionKey.ToString() )
                            {
                                if (node.Name == sFunctionKey)
                                {
                                    node.Expand();
                                    node = node.FirstNode;
                                    if (node != null && node.Name == key)
                                    {
                                        if (id == item)
                                        {
                                            this.treeViewIndicator.SelectedNode = node;
                                            bBreak = true;
                                            break;
                                        }
                                        else
                                        {
                                            node.Expand();
                                            node = node.FirstNode;
                                            break;
                                        }
                                    }                                   
                                }
                                else
                                {
                                    node = node.NextNode;
                                    continue;
                                }
                                
                            }

                            if (node.Name == key)
                            {
                                if (id == item)
                                {
                                    this.treeViewIndicator.SelectedNode = node;
                                    bBreak = true;
                                    break;
                                }
                                else
                                {
                                    node.Expand();
                                    node = node.FirstNode;
                                    break;
                                }
                            }
                               
                            node = node.NextNode;
                        }
                        if (bBreak)
                            break;
                    }                  
                }
            }
            else
            {
                // The cleared state matches GetCurrentIndicator returning 0, which handlers of
                // CurrentIndicatorChanged will see.
                e.Item.BackColor = Color.FromArgb(255, 255, 255);
                this.treeViewIndicator.SelectedNode = null;
                this.textBoxIndicatorDesc.Text = "";

                this.CurrentIndicatorChanged();
            }           
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Minimum and maximum sizes are equal, fixing the control at 1397 by 859 and the keyword
        /// box at 446 by 48. Three handlers are wired here: the search button click, list item
        /// selection changes and the tree's AfterSelect.
        /// </summary>
        private void InitializeComponent()
        {
            this.textBoxSearchKeyword = new System.Windows.Forms.TextBox();
            this.textBoxIndicatorDesc = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.checkBoxSelectOnly = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.listViewSearchResult = new System.Windows.Forms.ListView();
            this.buttonSearch = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.treeViewIndicator = new System.Windows.Forms.TreeView();
            this.SuspendLayout();
            // 
            // textBoxSearchKeyword
            // 
            this.textBoxSearchKeyword.Location = new System.Drawing.Point(708, 20);
            this.textBoxSearchKeyword.MaximumSize = new System.Drawing.Size(446, 48);
            this.textBoxSearchKeyword.MinimumSize = new System.Drawing.Size(446, 48);
            this.textBoxSearchKeyword.Name = "textBoxSearchKeyword";
            this.textBoxSearchKeyword.Size = new System.Drawing.Size(446, 35);
            this.textBoxSearchKeyword.TabIndex = 20;
            // 
            // textBoxIndicatorDesc
            // 
            this.textBoxIndicatorDesc.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxIndicatorDesc.Location = new System.Drawing.Point(566, 562);
            this.textBoxIndicatorDesc.Multiline = true;
            this.textBoxIndicatorDesc.Name = "textBoxIndicatorDesc";
            this.textBoxIndicatorDesc.ReadOnly = true;
            this.textBoxIndicatorDesc.ScrollBars = ((System.Windows.Forms.ScrollBars)((System.Windows.Forms.ScrollBars.Vertical | System.Windows.Forms.ScrollBars.Horizontal)));
            this.textBoxIndicatorDesc.Size = new System.Drawing.Size(808, 294);
            this.textBoxIndicatorDesc.TabIndex = 19;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(566, 524);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(130, 24);
            this.label3.TabIndex = 18;
            this.label3.Text = "指标说明：";
            // 
            // checkBoxSelectOnly
            // 
            this.checkBoxSelectOnly.AutoSize = true;
            this.checkBoxSelectOnly.Location = new System.Drawing.Point(1044, 117);
            this.checkBoxSelectOnly.Name = "checkBoxSelectOnly";
            this.checkBoxSelectOnly.Size = new System.Drawing.Size(330, 28);
            this.checkBoxSelectOnly.TabIndex = 17;
            this.checkBoxSelectOnly.Text = "仅在左侧选中的节点中查找";
            this.checkBoxSelectOnly.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(562, 117);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(130, 24);
            this.label2.TabIndex = 16;
            this.label2.Text = "选择指标：";
            // 
            // listViewSearchResult
            // 
            this.listViewSearchResult.Activation = System.Windows.Forms.ItemActivation.OneClick;
            this.listViewSearchResult.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.listViewSearchResult.FullRowSelect = true;
            this.listViewSearchResult.Location = new System.Drawing.Point(566, 157);
            this.listViewSearchResult.MultiSelect = false;
            this.listViewSearchResult.Name = "listViewSearchResult";
            this.listViewSearchResult.ShowGroups = false;
            this.listViewSearchResult.Size = new System.Drawing.Size(808, 338);
            this.listViewSearchResult.TabIndex = 15;
            this.listViewSearchResult.UseCompatibleStateImageBehavior = false;
            this.listViewSearchResult.View = System.Windows.Forms.View.Details;
            this.listViewSearchResult.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.OnResultSelectChange);
            // 
            // buttonSearch
            // 
            this.buttonSearch.Location = new System.Drawing.Point(1192, 20);
            this.buttonSearch.Name = "buttonSearch";
            this.buttonSearch.Size = new System.Drawing.Size(182, 48);
            this.buttonSearch.TabIndex = 14;
            this.buttonSearch.Text = "查找";
            this.buttonSearch.UseVisualStyleBackColor = true;
            this.buttonSearch.Click += new System.EventHandler(this.OnSearchClick);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(562, 33);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(130, 24);
            this.label1.TabIndex = 13;
            this.label1.Text = "函数搜索：";
            // 
            // treeViewIndicator
            // 
            this.treeViewIndicator.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.treeViewIndicator.Location = new System.Drawing.Point(20, 20);
            this.treeViewIndicator.Name = "treeViewIndicator";
            this.treeViewIndicator.Size = new System.Drawing.Size(512, 836);
            this.treeViewIndicator.TabIndex = 12;
            this.treeViewIndicator.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.OnItemSelected);
            // 
            // FunctionSelectForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 24F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.textBoxSearchKeyword);
            this.Controls.Add(this.textBoxIndicatorDesc);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.checkBoxSelectOnly);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.listViewSearchResult);
            this.Controls.Add(this.buttonSearch);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.treeViewIndicator);
            this.MaximumSize = new System.Drawing.Size(1397, 859);
            this.MinimumSize = new System.Drawing.Size(1397, 859);
            this.Name = "FunctionSelectForm";
            this.Size = new System.Drawing.Size(1397, 859);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
