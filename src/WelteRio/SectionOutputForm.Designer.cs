namespace WelteRio
{
    partial class SectionOutputForm
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.radioButtonHorizontal = new System.Windows.Forms.RadioButton();
            this.radioButtonVertical = new System.Windows.Forms.RadioButton();
            this.checkBoxCode = new System.Windows.Forms.CheckBox();
            this.checkBoxIndicatorName = new System.Windows.Forms.CheckBox();
            this.checkBoxIndicatorParam = new System.Windows.Forms.CheckBox();
            this.checkBoxUnit = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // radioButtonHorizontal
            // 
            this.radioButtonHorizontal.AutoSize = true;
            this.radioButtonHorizontal.Location = new System.Drawing.Point(264, 73);
            this.radioButtonHorizontal.Name = "radioButtonHorizontal";
            this.radioButtonHorizontal.Size = new System.Drawing.Size(89, 28);
            this.radioButtonHorizontal.TabIndex = 0;
            this.radioButtonHorizontal.TabStop = true;
            this.radioButtonHorizontal.Text = "横向";
            this.radioButtonHorizontal.UseVisualStyleBackColor = true;
            this.radioButtonHorizontal.CheckedChanged += new System.EventHandler(this.OnOrientatioChange);
            // 
            // radioButtonVertical
            // 
            this.radioButtonVertical.AutoSize = true;
            this.radioButtonVertical.Location = new System.Drawing.Point(485, 73);
            this.radioButtonVertical.Name = "radioButtonVertical";
            this.radioButtonVertical.Size = new System.Drawing.Size(89, 28);
            this.radioButtonVertical.TabIndex = 1;
            this.radioButtonVertical.TabStop = true;
            this.radioButtonVertical.Text = "纵向";
            this.radioButtonVertical.UseVisualStyleBackColor = true;
            this.radioButtonVertical.CheckedChanged += new System.EventHandler(this.OnOrientatioChange);
            // 
            // checkBoxCode
            // 
            this.checkBoxCode.AutoSize = true;
            this.checkBoxCode.Location = new System.Drawing.Point(264, 187);
            this.checkBoxCode.Name = "checkBoxCode";
            this.checkBoxCode.Size = new System.Drawing.Size(150, 28);
            this.checkBoxCode.TabIndex = 2;
            this.checkBoxCode.Text = "代码+名称";
            this.checkBoxCode.UseVisualStyleBackColor = true;
            this.checkBoxCode.CheckedChanged += new System.EventHandler(this.OnDisplayContentsChange);
            // 
            // checkBoxIndicatorName
            // 
            this.checkBoxIndicatorName.AutoSize = true;
            this.checkBoxIndicatorName.Location = new System.Drawing.Point(485, 187);
            this.checkBoxIndicatorName.Name = "checkBoxIndicatorName";
            this.checkBoxIndicatorName.Size = new System.Drawing.Size(138, 28);
            this.checkBoxIndicatorName.TabIndex = 3;
            this.checkBoxIndicatorName.Text = "指标名称";
            this.checkBoxIndicatorName.UseVisualStyleBackColor = true;
            this.checkBoxIndicatorName.CheckedChanged += new System.EventHandler(this.OnDisplayContentsChange);
            // 
            // checkBoxIndicatorParam
            // 
            this.checkBoxIndicatorParam.AutoSize = true;
            this.checkBoxIndicatorParam.Location = new System.Drawing.Point(264, 271);
            this.checkBoxIndicatorParam.Name = "checkBoxIndicatorParam";
            this.checkBoxIndicatorParam.Size = new System.Drawing.Size(138, 28);
            this.checkBoxIndicatorParam.TabIndex = 4;
            this.checkBoxIndicatorParam.Text = "指标参数";
            this.checkBoxIndicatorParam.UseVisualStyleBackColor = true;
            this.checkBoxIndicatorParam.CheckedChanged += new System.EventHandler(this.OnDisplayContentsChange);
            // 
            // checkBoxUnit
            // 
            this.checkBoxUnit.AutoSize = true;
            this.checkBoxUnit.Location = new System.Drawing.Point(485, 271);
            this.checkBoxUnit.Name = "checkBoxUnit";
            this.checkBoxUnit.Size = new System.Drawing.Size(138, 28);
            this.checkBoxUnit.TabIndex = 5;
            this.checkBoxUnit.Text = "指标单位";
            this.checkBoxUnit.UseVisualStyleBackColor = true;
            this.checkBoxUnit.CheckedChanged += new System.EventHandler(this.OnDisplayContentsChange);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(45, 73);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(178, 24);
            this.label1.TabIndex = 6;
            this.label1.Text = "指标排列方向：";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(93, 187);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(130, 24);
            this.label2.TabIndex = 7;
            this.label2.Text = "显示内容：";
            // 
            // SectionOutputForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 24F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.checkBoxUnit);
            this.Controls.Add(this.checkBoxIndicatorParam);
            this.Controls.Add(this.checkBoxIndicatorName);
            this.Controls.Add(this.checkBoxCode);
            this.Controls.Add(this.radioButtonVertical);
            this.Controls.Add(this.radioButtonHorizontal);
            this.MaximumSize = new System.Drawing.Size(684, 839);
            this.MinimumSize = new System.Drawing.Size(684, 839);
            this.Name = "SectionOutputForm";
            this.Size = new System.Drawing.Size(684, 839);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.RadioButton radioButtonHorizontal;
        private System.Windows.Forms.RadioButton radioButtonVertical;
        private System.Windows.Forms.CheckBox checkBoxCode;
        private System.Windows.Forms.CheckBox checkBoxIndicatorName;
        private System.Windows.Forms.CheckBox checkBoxIndicatorParam;
        private System.Windows.Forms.CheckBox checkBoxUnit;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
    }
}
