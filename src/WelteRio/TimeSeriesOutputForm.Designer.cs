namespace WelteRio {
    partial class TimeSeriesOutputForm {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent() {
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.checkBoxUnit = new System.Windows.Forms.CheckBox();
            this.checkBoxIndicatorParam = new System.Windows.Forms.CheckBox();
            this.checkBoxIndicatorName = new System.Windows.Forms.CheckBox();
            this.checkBoxCode = new System.Windows.Forms.CheckBox();
            this.radioButtonVertical = new System.Windows.Forms.RadioButton();
            this.radioButtonHorizontal = new System.Windows.Forms.RadioButton();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.radioButtonGroupByCode = new System.Windows.Forms.RadioButton();
            this.radioButtonGroupByIndicator = new System.Windows.Forms.RadioButton();
            this.radioButtonAscendingOrder = new System.Windows.Forms.RadioButton();
            this.radioButtonDescendingOrder = new System.Windows.Forms.RadioButton();
            this.checkBoxDisplayDate = new System.Windows.Forms.CheckBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(93, 73);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(130, 24);
            this.label2.TabIndex = 15;
            this.label2.Text = "显示内容：";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(45, 315);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(178, 24);
            this.label1.TabIndex = 14;
            this.label1.Text = "指标排列方向：";
            // 
            // checkBoxUnit
            // 
            this.checkBoxUnit.AutoSize = true;
            this.checkBoxUnit.Location = new System.Drawing.Point(485, 157);
            this.checkBoxUnit.Name = "checkBoxUnit";
            this.checkBoxUnit.Size = new System.Drawing.Size(138, 28);
            this.checkBoxUnit.TabIndex = 13;
            this.checkBoxUnit.Text = "指标单位";
            this.checkBoxUnit.UseVisualStyleBackColor = true;
            this.checkBoxUnit.CheckedChanged += new System.EventHandler(this.OnCheckBoxParamChanged);
            // 
            // checkBoxIndicatorParam
            // 
            this.checkBoxIndicatorParam.AutoSize = true;
            this.checkBoxIndicatorParam.Location = new System.Drawing.Point(264, 157);
            this.checkBoxIndicatorParam.Name = "checkBoxIndicatorParam";
            this.checkBoxIndicatorParam.Size = new System.Drawing.Size(138, 28);
            this.checkBoxIndicatorParam.TabIndex = 12;
            this.checkBoxIndicatorParam.Text = "指标参数";
            this.checkBoxIndicatorParam.UseVisualStyleBackColor = true;
            this.checkBoxIndicatorParam.CheckedChanged += new System.EventHandler(this.OnCheckBoxParamChanged);
            // 
            // checkBoxIndicatorName
            // 
            this.checkBoxIndicatorName.AutoSize = true;
            this.checkBoxIndicatorName.Location = new System.Drawing.Point(485, 73);
            this.checkBoxIndicatorName.Name = "checkBoxIndicatorName";
            this.checkBoxIndicatorName.Size = new System.Drawing.Size(138, 28);
            this.checkBoxIndicatorName.TabIndex = 11;
            this.checkBoxIndicatorName.Text = "指标名称";
            this.checkBoxIndicatorName.UseVisualStyleBackColor = true;
            this.checkBoxIndicatorName.CheckedChanged += new System.EventHandler(this.OnCheckBoxParamChanged);
            // 
            // checkBoxCode
            // 
            this.checkBoxCode.AutoSize = true;
            this.checkBoxCode.Location = new System.Drawing.Point(264, 73);
            this.checkBoxCode.Name = "checkBoxCode";
            this.checkBoxCode.Size = new System.Drawing.Size(150, 28);
            this.checkBoxCode.TabIndex = 10;
            this.checkBoxCode.Text = "代码+名称";
            this.checkBoxCode.UseVisualStyleBackColor = true;
            this.checkBoxCode.CheckedChanged += new System.EventHandler(this.OnCheckBoxParamChanged);
            // 
            // radioButtonVertical
            // 
            this.radioButtonVertical.AutoSize = true;
            this.radioButtonVertical.Location = new System.Drawing.Point(234, 17);
            this.radioButtonVertical.Name = "radioButtonVertical";
            this.radioButtonVertical.Size = new System.Drawing.Size(89, 28);
            this.radioButtonVertical.TabIndex = 9;
            this.radioButtonVertical.TabStop = true;
            this.radioButtonVertical.Text = "纵向";
            this.radioButtonVertical.UseVisualStyleBackColor = true;
            this.radioButtonVertical.CheckedChanged += new System.EventHandler(this.OnRadioBtnParamChanged);
            // 
            // radioButtonHorizontal
            // 
            this.radioButtonHorizontal.AutoSize = true;
            this.radioButtonHorizontal.Location = new System.Drawing.Point(13, 17);
            this.radioButtonHorizontal.Name = "radioButtonHorizontal";
            this.radioButtonHorizontal.Size = new System.Drawing.Size(89, 28);
            this.radioButtonHorizontal.TabIndex = 8;
            this.radioButtonHorizontal.TabStop = true;
            this.radioButtonHorizontal.Text = "横向";
            this.radioButtonHorizontal.UseVisualStyleBackColor = true;
            this.radioButtonHorizontal.CheckedChanged += new System.EventHandler(this.OnRadioBtnParamChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(93, 408);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(130, 24);
            this.label3.TabIndex = 16;
            this.label3.Text = "分组方式：";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(93, 508);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(130, 24);
            this.label4.TabIndex = 17;
            this.label4.Text = "日期排序：";
            // 
            // radioButtonGroupByCode
            // 
            this.radioButtonGroupByCode.AutoSize = true;
            this.radioButtonGroupByCode.Location = new System.Drawing.Point(13, 10);
            this.radioButtonGroupByCode.Name = "radioButtonGroupByCode";
            this.radioButtonGroupByCode.Size = new System.Drawing.Size(161, 28);
            this.radioButtonGroupByCode.TabIndex = 19;
            this.radioButtonGroupByCode.TabStop = true;
            this.radioButtonGroupByCode.Text = "按代码分组";
            this.radioButtonGroupByCode.UseVisualStyleBackColor = true;
            this.radioButtonGroupByCode.CheckedChanged += new System.EventHandler(this.OnRadioBtnParamChanged);
            // 
            // radioButtonGroupByIndicator
            // 
            this.radioButtonGroupByIndicator.AutoSize = true;
            this.radioButtonGroupByIndicator.Location = new System.Drawing.Point(234, 10);
            this.radioButtonGroupByIndicator.Name = "radioButtonGroupByIndicator";
            this.radioButtonGroupByIndicator.Size = new System.Drawing.Size(161, 28);
            this.radioButtonGroupByIndicator.TabIndex = 20;
            this.radioButtonGroupByIndicator.TabStop = true;
            this.radioButtonGroupByIndicator.Text = "按指标分组";
            this.radioButtonGroupByIndicator.UseVisualStyleBackColor = true;
            this.radioButtonGroupByIndicator.CheckedChanged += new System.EventHandler(this.OnRadioBtnParamChanged);
            // 
            // radioButtonAscendingOrder
            // 
            this.radioButtonAscendingOrder.AutoSize = true;
            this.radioButtonAscendingOrder.Location = new System.Drawing.Point(13, 24);
            this.radioButtonAscendingOrder.Name = "radioButtonAscendingOrder";
            this.radioButtonAscendingOrder.Size = new System.Drawing.Size(89, 28);
            this.radioButtonAscendingOrder.TabIndex = 21;
            this.radioButtonAscendingOrder.TabStop = true;
            this.radioButtonAscendingOrder.Text = "升序";
            this.radioButtonAscendingOrder.UseVisualStyleBackColor = true;
            this.radioButtonAscendingOrder.CheckedChanged += new System.EventHandler(this.OnRadioBtnParamChanged);
            // 
            // radioButtonDescendingOrder
            // 
            this.radioButtonDescendingOrder.AutoSize = true;
            this.radioButtonDescendingOrder.Location = new System.Drawing.Point(234, 24);
            this.radioButtonDescendingOrder.Name = "radioButtonDescendingOrder";
            this.radioButtonDescendingOrder.Size = new System.Drawing.Size(89, 28);
            this.radioButtonDescendingOrder.TabIndex = 22;
            this.radioButtonDescendingOrder.TabStop = true;
            this.radioButtonDescendingOrder.Text = "降序";
            this.radioButtonDescendingOrder.UseVisualStyleBackColor = true;
            this.radioButtonDescendingOrder.CheckedChanged += new System.EventHandler(this.OnRadioBtnParamChanged);
            // 
            // checkBoxDisplayDate
            // 
            this.checkBoxDisplayDate.AutoSize = true;
            this.checkBoxDisplayDate.Location = new System.Drawing.Point(264, 232);
            this.checkBoxDisplayDate.Name = "checkBoxDisplayDate";
            this.checkBoxDisplayDate.Size = new System.Drawing.Size(138, 28);
            this.checkBoxDisplayDate.TabIndex = 26;
            this.checkBoxDisplayDate.Text = "显示日期";
            this.checkBoxDisplayDate.UseVisualStyleBackColor = true;
            this.checkBoxDisplayDate.CheckedChanged += new System.EventHandler(this.OnDisplayModuleChanged);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.radioButtonAscendingOrder);
            this.panel1.Controls.Add(this.radioButtonDescendingOrder);
            this.panel1.Location = new System.Drawing.Point(251, 480);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(395, 67);
            this.panel1.TabIndex = 28;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.radioButtonHorizontal);
            this.panel2.Controls.Add(this.radioButtonVertical);
            this.panel2.Location = new System.Drawing.Point(251, 294);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(372, 62);
            this.panel2.TabIndex = 29;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.radioButtonGroupByIndicator);
            this.panel3.Controls.Add(this.radioButtonGroupByCode);
            this.panel3.Location = new System.Drawing.Point(251, 398);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(410, 57);
            this.panel3.TabIndex = 30;
            // 
            // TimeSeriesOutputForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 24F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.checkBoxDisplayDate);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.checkBoxUnit);
            this.Controls.Add(this.checkBoxIndicatorParam);
            this.Controls.Add(this.checkBoxIndicatorName);
            this.Controls.Add(this.checkBoxCode);
            this.MaximumSize = new System.Drawing.Size(684, 839);
            this.MinimumSize = new System.Drawing.Size(684, 839);
            this.Name = "TimeSeriesOutputForm";
            this.Size = new System.Drawing.Size(684, 839);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox checkBoxUnit;
        private System.Windows.Forms.CheckBox checkBoxIndicatorParam;
        private System.Windows.Forms.CheckBox checkBoxIndicatorName;
        private System.Windows.Forms.CheckBox checkBoxCode;
        private System.Windows.Forms.RadioButton radioButtonVertical;
        private System.Windows.Forms.RadioButton radioButtonHorizontal;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.RadioButton radioButtonGroupByCode;
        private System.Windows.Forms.RadioButton radioButtonGroupByIndicator;
        private System.Windows.Forms.RadioButton radioButtonAscendingOrder;
        private System.Windows.Forms.RadioButton radioButtonDescendingOrder;
        private System.Windows.Forms.CheckBox checkBoxDisplayDate;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel3;
    }
}
