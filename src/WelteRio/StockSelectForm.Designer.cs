namespace WelteRio
{
    partial class StockSelectForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.labelToBeElected1 = new System.Windows.Forms.Label();
            this.labelToBeElected2 = new System.Windows.Forms.Label();
            this.labelSelected = new System.Windows.Forms.Label();
            this.treeViewToBeElected1 = new System.Windows.Forms.TreeView();
            this.listViewSelected = new System.Windows.Forms.ListView();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.buttonDelAll = new System.Windows.Forms.Button();
            this.buttonAddAll = new System.Windows.Forms.Button();
            this.buttonDelOne = new System.Windows.Forms.Button();
            this.buttonAddOne = new System.Windows.Forms.Button();
            this.listViewToBeElected = new System.Windows.Forms.ListView();
            this.labelToBeElected2Count = new System.Windows.Forms.Label();
            this.labelSelectedCount = new System.Windows.Forms.Label();
            this.searchTextBox = new VelriRa.SearchTextBox();
            this.optionCheck = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // labelToBeElected1
            // 
            this.labelToBeElected1.AutoSize = true;
            this.labelToBeElected1.Location = new System.Drawing.Point(10, 20);
            this.labelToBeElected1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelToBeElected1.Name = "labelToBeElected1";
            this.labelToBeElected1.Size = new System.Drawing.Size(29, 12);
            this.labelToBeElected1.TabIndex = 0;
            this.labelToBeElected1.Text = "范围";
            this.labelToBeElected1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelToBeElected2
            // 
            this.labelToBeElected2.AutoSize = true;
            this.labelToBeElected2.Location = new System.Drawing.Point(218, 20);
            this.labelToBeElected2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelToBeElected2.Name = "labelToBeElected2";
            this.labelToBeElected2.Size = new System.Drawing.Size(29, 12);
            this.labelToBeElected2.TabIndex = 1;
            this.labelToBeElected2.Text = "待选";
            // 
            // labelSelected
            // 
            this.labelSelected.AutoSize = true;
            this.labelSelected.Location = new System.Drawing.Point(489, 20);
            this.labelSelected.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelSelected.Name = "labelSelected";
            this.labelSelected.Size = new System.Drawing.Size(29, 12);
            this.labelSelected.TabIndex = 2;
            this.labelSelected.Text = "已选";
            this.labelSelected.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // treeViewToBeElected1
            // 
            this.treeViewToBeElected1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.treeViewToBeElected1.Location = new System.Drawing.Point(10, 37);
            this.treeViewToBeElected1.Margin = new System.Windows.Forms.Padding(2);
            this.treeViewToBeElected1.Name = "treeViewToBeElected1";
            this.treeViewToBeElected1.Size = new System.Drawing.Size(196, 394);
            this.treeViewToBeElected1.TabIndex = 3;
            this.treeViewToBeElected1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.OnTreeNodeSelected);
            // 
            // listViewSelected
            // 
            this.listViewSelected.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.listViewSelected.FullRowSelect = true;
            this.listViewSelected.Location = new System.Drawing.Point(490, 37);
            this.listViewSelected.Margin = new System.Windows.Forms.Padding(2);
            this.listViewSelected.Name = "listViewSelected";
            this.listViewSelected.Size = new System.Drawing.Size(196, 394);
            this.listViewSelected.TabIndex = 11;
            this.listViewSelected.UseCompatibleStateImageBehavior = false;
            this.listViewSelected.View = System.Windows.Forms.View.Details;
            this.listViewSelected.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.OnSelectChange);
            this.listViewSelected.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.OnSelectedDoubleClick);
            // 
            // buttonDelAll
            // 
            this.buttonDelAll.Image = global::WelteRio.Properties.Resources.none;
            this.buttonDelAll.Location = new System.Drawing.Point(434, 258);
            this.buttonDelAll.Margin = new System.Windows.Forms.Padding(2);
            this.buttonDelAll.Name = "buttonDelAll";
            this.buttonDelAll.Size = new System.Drawing.Size(43, 30);
            this.buttonDelAll.TabIndex = 10;
            this.toolTip1.SetToolTip(this.buttonDelAll, "移除全部");
            this.buttonDelAll.UseVisualStyleBackColor = true;
            this.buttonDelAll.Click += new System.EventHandler(this.OnRemoveAll);
            // 
            // buttonAddAll
            // 
            this.buttonAddAll.Image = global::WelteRio.Properties.Resources.all;
            this.buttonAddAll.Location = new System.Drawing.Point(434, 215);
            this.buttonAddAll.Margin = new System.Windows.Forms.Padding(2);
            this.buttonAddAll.Name = "buttonAddAll";
            this.buttonAddAll.Size = new System.Drawing.Size(43, 30);
            this.buttonAddAll.TabIndex = 9;
            this.toolTip1.SetToolTip(this.buttonAddAll, "添加全部");
            this.buttonAddAll.UseVisualStyleBackColor = true;
            this.buttonAddAll.Click += new System.EventHandler(this.OnAddAll);
            // 
            // buttonDelOne
            // 
            this.buttonDelOne.Image = global::WelteRio.Properties.Resources.left;
            this.buttonDelOne.Location = new System.Drawing.Point(434, 170);
            this.buttonDelOne.Margin = new System.Windows.Forms.Padding(2);
            this.buttonDelOne.Name = "buttonDelOne";
            this.buttonDelOne.Size = new System.Drawing.Size(43, 30);
            this.buttonDelOne.TabIndex = 8;
            this.toolTip1.SetToolTip(this.buttonDelOne, "移除");
            this.buttonDelOne.UseVisualStyleBackColor = true;
            this.buttonDelOne.Click += new System.EventHandler(this.OnRemove);
            // 
            // buttonAddOne
            // 
            this.buttonAddOne.Image = global::WelteRio.Properties.Resources.right;
            this.buttonAddOne.Location = new System.Drawing.Point(434, 126);
            this.buttonAddOne.Margin = new System.Windows.Forms.Padding(2);
            this.buttonAddOne.Name = "buttonAddOne";
            this.buttonAddOne.Size = new System.Drawing.Size(43, 30);
            this.buttonAddOne.TabIndex = 7;
            this.toolTip1.SetToolTip(this.buttonAddOne, "添加");
            this.buttonAddOne.UseVisualStyleBackColor = true;
            this.buttonAddOne.Click += new System.EventHandler(this.OnAdd);
            // 
            // listViewToBeElected
            // 
            this.listViewToBeElected.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.listViewToBeElected.FullRowSelect = true;
            this.listViewToBeElected.Location = new System.Drawing.Point(222, 37);
            this.listViewToBeElected.Margin = new System.Windows.Forms.Padding(2);
            this.listViewToBeElected.Name = "listViewToBeElected";
            this.listViewToBeElected.Size = new System.Drawing.Size(196, 394);
            this.listViewToBeElected.TabIndex = 13;
            this.listViewToBeElected.UseCompatibleStateImageBehavior = false;
            this.listViewToBeElected.View = System.Windows.Forms.View.Details;
            this.listViewToBeElected.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.OnSelectChange);
            this.listViewToBeElected.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.OnToBeElectedDoubleClick);
            // 
            // labelToBeElected2Count
            // 
            this.labelToBeElected2Count.AutoSize = true;
            this.labelToBeElected2Count.Location = new System.Drawing.Point(251, 20);
            this.labelToBeElected2Count.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelToBeElected2Count.Name = "labelToBeElected2Count";
            this.labelToBeElected2Count.Size = new System.Drawing.Size(41, 12);
            this.labelToBeElected2Count.TabIndex = 15;
            this.labelToBeElected2Count.Text = "label2";
            this.labelToBeElected2Count.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelSelectedCount
            // 
            this.labelSelectedCount.AutoSize = true;
            this.labelSelectedCount.Location = new System.Drawing.Point(521, 20);
            this.labelSelectedCount.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelSelectedCount.Name = "labelSelectedCount";
            this.labelSelectedCount.Size = new System.Drawing.Size(41, 12);
            this.labelSelectedCount.TabIndex = 16;
            this.labelSelectedCount.Text = "label1";
            this.labelSelectedCount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // searchTextBox
            // 
            this.searchTextBox.Location = new System.Drawing.Point(587, 13);
            this.searchTextBox.Margin = new System.Windows.Forms.Padding(1);
            this.searchTextBox.Name = "searchTextBox";
            this.searchTextBox.Size = new System.Drawing.Size(100, 25);
            this.searchTextBox.TabIndex = 17;
            // 
            // optionCheck
            // 
            this.optionCheck.AutoSize = true;
            this.optionCheck.Location = new System.Drawing.Point(340, 16);
            this.optionCheck.Name = "optionCheck";
            this.optionCheck.Size = new System.Drawing.Size(78, 16);
            this.optionCheck.TabIndex = 18;
            this.optionCheck.Text = "checkBox1";
            this.optionCheck.UseVisualStyleBackColor = true;
            this.optionCheck.CheckedChanged += new System.EventHandler(this.optionCheck_CheckedChanged);
            // 
            // StockSelectForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.optionCheck);
            this.Controls.Add(this.listViewSelected);
            this.Controls.Add(this.searchTextBox);
            this.Controls.Add(this.listViewToBeElected);
            this.Controls.Add(this.labelToBeElected2);
            this.Controls.Add(this.labelSelected);
            this.Controls.Add(this.labelSelectedCount);
            this.Controls.Add(this.labelToBeElected2Count);
            this.Controls.Add(this.buttonDelAll);
            this.Controls.Add(this.buttonAddAll);
            this.Controls.Add(this.buttonDelOne);
            this.Controls.Add(this.buttonAddOne);
            this.Controls.Add(this.treeViewToBeElected1);
            this.Controls.Add(this.labelToBeElected1);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "StockSelectForm";
            this.Size = new System.Drawing.Size(699, 438);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label labelToBeElected1;
        private System.Windows.Forms.Label labelToBeElected2;
        private System.Windows.Forms.Label labelSelected;
        private System.Windows.Forms.TreeView treeViewToBeElected1;
        private System.Windows.Forms.Button buttonAddOne;
        private System.Windows.Forms.Button buttonDelOne;
        private System.Windows.Forms.Button buttonAddAll;
        private System.Windows.Forms.Button buttonDelAll;
        private System.Windows.Forms.ListView listViewSelected;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.ListView listViewToBeElected;
        private System.Windows.Forms.Label labelToBeElected2Count;
        private System.Windows.Forms.Label labelSelectedCount;
        private VelriRa.SearchTextBox searchTextBox;
        private System.Windows.Forms.CheckBox optionCheck;
    }
}
