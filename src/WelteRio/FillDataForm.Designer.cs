namespace WelteRio
{
    partial class FillDataForm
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FillDataForm));
            this.fillPanel = new System.Windows.Forms.Panel();
            this.fillBtn = new System.Windows.Forms.Button();
            this.contectPanel = new System.Windows.Forms.Panel();
            this.nameRadioBtn = new System.Windows.Forms.RadioButton();
            this.codeRadioBtn = new System.Windows.Forms.RadioButton();
            this.codeNameRadioBtn = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.orderPanel = new System.Windows.Forms.Panel();
            this.descRadioBtn = new System.Windows.Forms.RadioButton();
            this.ascRadioBtn = new System.Windows.Forms.RadioButton();
            this.noneOrderRadioBtn = new System.Windows.Forms.RadioButton();
            this.label2 = new System.Windows.Forms.Label();
            this.layoutPanel = new System.Windows.Forms.Panel();
            this.verticalRadioBtn = new System.Windows.Forms.RadioButton();
            this.horizontalRadioBtn = new System.Windows.Forms.RadioButton();
            this.label3 = new System.Windows.Forms.Label();
            this.contectPanel.SuspendLayout();
            this.orderPanel.SuspendLayout();
            this.layoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // fillPanel
            // 
            this.fillPanel.Location = new System.Drawing.Point(0, 0);
            this.fillPanel.MaximumSize = new System.Drawing.Size(698, 438);
            this.fillPanel.MinimumSize = new System.Drawing.Size(698, 438);
            this.fillPanel.Name = "fillPanel";
            this.fillPanel.Size = new System.Drawing.Size(698, 438);
            this.fillPanel.TabIndex = 0;
            // 
            // fillBtn
            // 
            this.fillBtn.Location = new System.Drawing.Point(591, 493);
            this.fillBtn.Name = "fillBtn";
            this.fillBtn.Size = new System.Drawing.Size(84, 24);
            this.fillBtn.TabIndex = 1;
            this.fillBtn.Text = "填充";
            this.fillBtn.UseVisualStyleBackColor = true;
            this.fillBtn.Click += new System.EventHandler(this.fillBtn_Click);
            // 
            // contectPanel
            // 
            this.contectPanel.Controls.Add(this.nameRadioBtn);
            this.contectPanel.Controls.Add(this.codeRadioBtn);
            this.contectPanel.Controls.Add(this.codeNameRadioBtn);
            this.contectPanel.Controls.Add(this.label1);
            this.contectPanel.Location = new System.Drawing.Point(24, 443);
            this.contectPanel.Name = "contectPanel";
            this.contectPanel.Size = new System.Drawing.Size(219, 50);
            this.contectPanel.TabIndex = 2;
            // 
            // nameRadioBtn
            // 
            this.nameRadioBtn.AutoSize = true;
            this.nameRadioBtn.Location = new System.Drawing.Point(148, 27);
            this.nameRadioBtn.Name = "nameRadioBtn";
            this.nameRadioBtn.Size = new System.Drawing.Size(47, 16);
            this.nameRadioBtn.TabIndex = 1;
            this.nameRadioBtn.Text = "名称";
            this.nameRadioBtn.UseVisualStyleBackColor = true;
            // 
            // codeRadioBtn
            // 
            this.codeRadioBtn.AutoSize = true;
            this.codeRadioBtn.Location = new System.Drawing.Point(88, 27);
            this.codeRadioBtn.Name = "codeRadioBtn";
            this.codeRadioBtn.Size = new System.Drawing.Size(47, 16);
            this.codeRadioBtn.TabIndex = 1;
            this.codeRadioBtn.Text = "代码";
            this.codeRadioBtn.UseVisualStyleBackColor = true;
            // 
            // codeNameRadioBtn
            // 
            this.codeNameRadioBtn.AutoSize = true;
            this.codeNameRadioBtn.Checked = true;
            this.codeNameRadioBtn.Location = new System.Drawing.Point(4, 27);
            this.codeNameRadioBtn.Name = "codeNameRadioBtn";
            this.codeNameRadioBtn.Size = new System.Drawing.Size(77, 16);
            this.codeNameRadioBtn.TabIndex = 1;
            this.codeNameRadioBtn.TabStop = true;
            this.codeNameRadioBtn.Text = "代码+名称";
            this.codeNameRadioBtn.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(11, 4);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "填充内容";
            // 
            // orderPanel
            // 
            this.orderPanel.Controls.Add(this.descRadioBtn);
            this.orderPanel.Controls.Add(this.ascRadioBtn);
            this.orderPanel.Controls.Add(this.noneOrderRadioBtn);
            this.orderPanel.Controls.Add(this.label2);
            this.orderPanel.Location = new System.Drawing.Point(257, 442);
            this.orderPanel.Name = "orderPanel";
            this.orderPanel.Size = new System.Drawing.Size(197, 50);
            this.orderPanel.TabIndex = 3;
            // 
            // descRadioBtn
            // 
            this.descRadioBtn.AutoSize = true;
            this.descRadioBtn.Location = new System.Drawing.Point(139, 27);
            this.descRadioBtn.Name = "descRadioBtn";
            this.descRadioBtn.Size = new System.Drawing.Size(47, 16);
            this.descRadioBtn.TabIndex = 4;
            this.descRadioBtn.Text = "降序";
            this.descRadioBtn.UseVisualStyleBackColor = true;
            // 
            // ascRadioBtn
            // 
            this.ascRadioBtn.AutoSize = true;
            this.ascRadioBtn.Location = new System.Drawing.Point(75, 27);
            this.ascRadioBtn.Name = "ascRadioBtn";
            this.ascRadioBtn.Size = new System.Drawing.Size(47, 16);
            this.ascRadioBtn.TabIndex = 3;
            this.ascRadioBtn.Text = "升序";
            this.ascRadioBtn.UseVisualStyleBackColor = true;
            // 
            // noneOrderRadioBtn
            // 
            this.noneOrderRadioBtn.AutoSize = true;
            this.noneOrderRadioBtn.Checked = true;
            this.noneOrderRadioBtn.Location = new System.Drawing.Point(3, 27);
            this.noneOrderRadioBtn.Name = "noneOrderRadioBtn";
            this.noneOrderRadioBtn.Size = new System.Drawing.Size(59, 16);
            this.noneOrderRadioBtn.TabIndex = 2;
            this.noneOrderRadioBtn.TabStop = true;
            this.noneOrderRadioBtn.Text = "不排序";
            this.noneOrderRadioBtn.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(3, 5);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 12);
            this.label2.TabIndex = 1;
            this.label2.Text = "排序规则";
            // 
            // layoutPanel
            // 
            this.layoutPanel.Controls.Add(this.verticalRadioBtn);
            this.layoutPanel.Controls.Add(this.horizontalRadioBtn);
            this.layoutPanel.Controls.Add(this.label3);
            this.layoutPanel.Location = new System.Drawing.Point(469, 442);
            this.layoutPanel.Name = "layoutPanel";
            this.layoutPanel.Size = new System.Drawing.Size(185, 50);
            this.layoutPanel.TabIndex = 3;
            // 
            // verticalRadioBtn
            // 
            this.verticalRadioBtn.AutoSize = true;
            this.verticalRadioBtn.Checked = true;
            this.verticalRadioBtn.Location = new System.Drawing.Point(89, 27);
            this.verticalRadioBtn.Name = "verticalRadioBtn";
            this.verticalRadioBtn.Size = new System.Drawing.Size(47, 16);
            this.verticalRadioBtn.TabIndex = 6;
            this.verticalRadioBtn.TabStop = true;
            this.verticalRadioBtn.Text = "纵向";
            this.verticalRadioBtn.UseVisualStyleBackColor = true;
            // 
            // horizontalRadioBtn
            // 
            this.horizontalRadioBtn.AutoSize = true;
            this.horizontalRadioBtn.Location = new System.Drawing.Point(9, 28);
            this.horizontalRadioBtn.Name = "horizontalRadioBtn";
            this.horizontalRadioBtn.Size = new System.Drawing.Size(47, 16);
            this.horizontalRadioBtn.TabIndex = 5;
            this.horizontalRadioBtn.Text = "横向";
            this.horizontalRadioBtn.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(3, 5);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(53, 12);
            this.label3.TabIndex = 2;
            this.label3.Text = "排列方向";
            // 
            // FillDataForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(699, 520);
            this.Controls.Add(this.layoutPanel);
            this.Controls.Add(this.orderPanel);
            this.Controls.Add(this.contectPanel);
            this.Controls.Add(this.fillBtn);
            this.Controls.Add(this.fillPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FillDataForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FillDataForm";
            this.TopMost = true;
            this.contectPanel.ResumeLayout(false);
            this.contectPanel.PerformLayout();
            this.orderPanel.ResumeLayout(false);
            this.orderPanel.PerformLayout();
            this.layoutPanel.ResumeLayout(false);
            this.layoutPanel.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel fillPanel;
        private System.Windows.Forms.Button fillBtn;
        private System.Windows.Forms.Panel contectPanel;
        private System.Windows.Forms.RadioButton nameRadioBtn;
        private System.Windows.Forms.RadioButton codeRadioBtn;
        private System.Windows.Forms.RadioButton codeNameRadioBtn;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel orderPanel;
        private System.Windows.Forms.RadioButton descRadioBtn;
        private System.Windows.Forms.RadioButton ascRadioBtn;
        private System.Windows.Forms.RadioButton noneOrderRadioBtn;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Panel layoutPanel;
        private System.Windows.Forms.RadioButton verticalRadioBtn;
        private System.Windows.Forms.RadioButton horizontalRadioBtn;
        private System.Windows.Forms.Label label3;
    }
}
