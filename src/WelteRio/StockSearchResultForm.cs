/*
 * Shows stock search results as a list of rows, each with a code, a name and a type name, and
 * reports the chosen row to its owner. `SetContent` fills the list and resizes the control to fit
 * the rows, or shows a no-match tip when there are no results. `SelectPrev`, `SelectNext` and
 * `KeyEnter` let a caller drive the selection from outside. A click or `KeyEnter` raises
 * `SearchResultSelected` with the id given to `SetId` and the row's text, then hides the control.
 * When the list loses focus, its rows are cleared and the control is hidden.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace WelteRio
{
    public class StockSearchResultForm : UserControl
    {
        /// <summary>
        /// Gets the id last passed to `SetId` and the selected row's cell texts joined with single
        /// spaces.
        /// </summary>
        public delegate void E_SearchResultSelected(string id, string value);

        public event E_SearchResultSelected SearchResultSelected;

        /// <summary>
        /// Passed back unchanged in `SearchResultSelected`, so the owner can tell which input the
        /// result belongs to.
        /// </summary>
        private string mId = "";

        private IContainer components = null;
        private Label labelTips;
        private ListView listViewResult;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader3;

        public StockSearchResultForm()
        {
            InitializeComponent();
            labelTips.Hide();
        }

        public void SetId(string id)
        {
            mId = id;
        }

        //选中上一个
        public void SelectPrev()
        {
            ListView.SelectedListViewItemCollection selList = listViewResult.SelectedItems;
            if (selList.Count == 0 && listViewResult.Items.Count != 0)
            {
                listViewResult.Items[0].Selected = true; 
                return;
            }

            if (selList.Count == 1)
            {
                int cur = selList[0].Index;
                int next = cur - 1;
                if (next >= 0)
                {
                    listViewResult.Items[next].Selected = true;
                }
            }
            
        }

        //选中下一个
        public void SelectNext()
        {
            ListView.SelectedListViewItemCollection selList = listViewResult.SelectedItems;
            if (selList.Count == 0 && listViewResult.Items.Count != 0)
            {
                listViewResult.Items[0].Selected = true;
                return;
            }

            if (selList.Count == 1)
            {
                int cur = selList[0].Index;
                int next = cur + 1;
                if (next < listViewResult.Items.Count)
                {
                    listViewResult.Items[next].Selected = true;
                }
            }
        }

        /// <summary>
        /// Takes the same path as a mouse click, so with no selected row nothing is raised.
        /// </summary>
        public void KeyEnter()
        {
            OnItemClick(null, null);
        }

        /// <summary>
        /// A null list leaves the current rows and size unchanged, while an empty list clears the
        /// rows, shrinks the control to the minimum height and shows the tip.
        /// </summary>
        public void SetContent(List<PriroTra.StockCodeInfo> stockInfoList)
        {
            if (null == stockInfoList)
            {
                return;
            }

            labelTips.Hide();
            listViewResult.Items.Clear();
            foreach (PriroTra.StockCodeInfo stock in stockInfoList)
            {
                // The row's item key is the stock code.
                ListViewItem listItem = new ListViewItem(new string[] { stock.Code, stock.Name, PriroTra.SecTypeName.GetSecTypeName(stock.Type) });
                listItem.Name = stock.Code;
                listViewResult.Items.Add(listItem);
            }
            ResizeWindow();

            if (0 == stockInfoList.Count)
            {
                labelTips.Show();
                ResetTipsLabPos();
            }
        }

        /// <summary>
        /// Centres the tip label in the control; for a width of 600 and a label width of 271, X is
        /// 300 - 135 = 165.
        /// </summary>
        private void ResetTipsLabPos()
        {
            Point loc = labelTips.Location;

            loc.X = this.Width / 2 - labelTips.Width / 2;
            loc.Y = this.Height / 2 - labelTips.Height / 2;

            labelTips.Location = loc;
        }


        //根据当前可见的项目数量来缩放窗口
        void ResizeWindow()
        {
            //宽度为控件一半
            columnHeader1.Width = this.Width / 2;
            columnHeader2.Width = this.Width / 2;
            columnHeader3.Width = this.Width / 2;

            //高度为所有行的总高度，限制在最小和最大高度之间
            int minHeight = DPIGetter.GetHeight(100);
            int maxHeight = DPIGetter.GetHeight(400);
            if (listViewResult.Items.Count == 0)
            {
                Height = DPIGetter.GetHeight(100);
                return;
            }

            // For example, an 18-pixel row and 30 rows give 540, which is clamped to maxHeight.
            int height = listViewResult.GetItemRect(0).Height * listViewResult.Items.Count;
            if (height > maxHeight)
            {
                height = maxHeight;
            }
            else if (height < minHeight)
            {
                height = minHeight;
            }

            Height = height;
        }

        //失去焦点隐藏窗口
        private void OnFocusOut(object sender, EventArgs e)
        {
            // Clears the rows as well as hiding the control, so stale results are gone before the
            // next `SetContent`.
            listViewResult.Items.Clear();
            this.Hide();
        }

        //鼠标点击列表项目
        private void OnItemClick(object sender, EventArgs e)
        {
            ListView.SelectedListViewItemCollection selList = listViewResult.SelectedItems;
            if (selList.Count > 0)
            {
                // Joins each cell of the first selected row, putting a space before every cell
                // except the first, to give text like "code name type".
                string value = "";
                foreach (ListViewItem.ListViewSubItem subitem in selList[0].SubItems)
                {
                    if (value != string.Empty) value += " ";
                    value += subitem.Text;
                }

                this.SearchResultSelected(mId, value);

                this.Hide();
            }
        }

        //列表选中项发生变化
        private void OnSelectChange(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            //选中改变为蓝线背景
            if (e.IsSelected)
            {
                e.Item.BackColor = Color.FromArgb(0, 125, 210);
            }
            else//取消选中改变为白色背景
            {
                e.Item.BackColor = Color.FromArgb(255, 255, 255);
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

        private void InitializeComponent()
        {
            this.labelTips = new Label();
            this.listViewResult = new ListView();
            this.columnHeader1 = new ColumnHeader();
            this.columnHeader2 = new ColumnHeader();
            this.columnHeader3 = new ColumnHeader();
            this.SuspendLayout();
            // 
            // labelTips
            // 
            this.labelTips.AutoSize = true;
            this.labelTips.BackColor = Color.White;
            this.labelTips.Font = new Font("宋体", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.labelTips.Location = new Point(143, 63);
            this.labelTips.Name = "labelTips";
            this.labelTips.Size = new Size(271, 33);
            this.labelTips.TabIndex = 3;
            this.labelTips.Text = "未匹配到任何结果";
            // 
            // listViewResult
            // 
            this.listViewResult.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
            | AnchorStyles.Left)
            | AnchorStyles.Right)));
            this.listViewResult.BorderStyle = BorderStyle.FixedSingle;
            this.listViewResult.Columns.AddRange(new ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3});
            this.listViewResult.FullRowSelect = true;
            this.listViewResult.HeaderStyle = ColumnHeaderStyle.None;
            this.listViewResult.ImeMode = ImeMode.NoControl;
            this.listViewResult.Location = new Point(1, 1);
            this.listViewResult.MultiSelect = false;
            this.listViewResult.Name = "listViewResult";
            this.listViewResult.Size = new Size(598, 448);
            this.listViewResult.TabIndex = 2;
            this.listViewResult.UseCompatibleStateImageBehavior = false;
            this.listViewResult.View = View.Details;
            this.listViewResult.ItemSelectionChanged += new ListViewItemSelectionChangedEventHandler(this.OnSelectChange);
            this.listViewResult.Click += new EventHandler(this.OnItemClick);
            this.listViewResult.Leave += new EventHandler(this.OnFocusOut);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Width = 128;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Width = 128;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Width = 128;
            // 
            // StockSearchResultForm
            // 
            this.AutoScaleDimensions = new SizeF(12F, 24F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.labelTips);
            this.Controls.Add(this.listViewResult);
            this.Name = "StockSearchResultForm";
            this.Size = new Size(600, 450);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
