namespace WelteRio
{
    partial class TimeSeriesSettingsForm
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
            this.components = new System.ComponentModel.Container();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.comboBoxExchange = new System.Windows.Forms.ComboBox();
            this.radioButtonCalendarDay = new System.Windows.Forms.RadioButton();
            this.radioButtonTradingDay = new System.Windows.Forms.RadioButton();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.radioButtonEmpty = new System.Windows.Forms.RadioButton();
            this.radioButtonNull = new System.Windows.Forms.RadioButton();
            this.radioButtonBeforeUse = new System.Windows.Forms.RadioButton();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.numericUpDownCustom = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.radioButtonCustom = new System.Windows.Forms.RadioButton();
            this.radioButtonYear = new System.Windows.Forms.RadioButton();
            this.radioButtonWeek = new System.Windows.Forms.RadioButton();
            this.radioButtonMonth = new System.Windows.Forms.RadioButton();
            this.radioButtonHalfAYear = new System.Windows.Forms.RadioButton();
            this.radioButtonQuarter = new System.Windows.Forms.RadioButton();
            this.radioButtonDay = new System.Windows.Forms.RadioButton();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.numericUpDownPushBack = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownPushForward = new System.Windows.Forms.NumericUpDown();
            this.comboBoxPushForwardUnit = new System.Windows.Forms.ComboBox();
            this.comboBoxPushBackUnit = new System.Windows.Forms.ComboBox();
            this.dateTimePickerEnd = new System.Windows.Forms.DateTimePicker();
            this.dateTimePickerStart = new System.Windows.Forms.DateTimePicker();
            this.radioButtonEndPushForward = new System.Windows.Forms.RadioButton();
            this.radioButtonStartPushBack = new System.Windows.Forms.RadioButton();
            this.radioButtonStartEndDate = new System.Windows.Forms.RadioButton();
            this.labelEndDate = new System.Windows.Forms.Label();
            this.labelPushForward = new System.Windows.Forms.Label();
            this.labelPushBack = new System.Windows.Forms.Label();
            this.labelStartDate = new System.Windows.Forms.Label();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownCustom)).BeginInit();
            this.groupBox4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPushBack)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPushForward)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.comboBoxExchange);
            this.groupBox1.Controls.Add(this.radioButtonCalendarDay);
            this.groupBox1.Controls.Add(this.radioButtonTradingDay);
            this.groupBox1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.groupBox1.Location = new System.Drawing.Point(10, 10);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(2);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(2);
            this.groupBox1.Size = new System.Drawing.Size(679, 59);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "日期类型：";
            // 
            // comboBoxExchange
            // 
            this.comboBoxExchange.FormattingEnabled = true;
            this.comboBoxExchange.Location = new System.Drawing.Point(94, 28);
            this.comboBoxExchange.Margin = new System.Windows.Forms.Padding(2);
            this.comboBoxExchange.MaximumSize = new System.Drawing.Size(152, 0);
            this.comboBoxExchange.MinimumSize = new System.Drawing.Size(152, 0);
            this.comboBoxExchange.Name = "comboBoxExchange";
            this.comboBoxExchange.Size = new System.Drawing.Size(152, 20);
            this.comboBoxExchange.TabIndex = 3;
            // 
            // radioButtonCalendarDay
            // 
            this.radioButtonCalendarDay.AutoSize = true;
            this.radioButtonCalendarDay.Location = new System.Drawing.Point(274, 28);
            this.radioButtonCalendarDay.Margin = new System.Windows.Forms.Padding(2);
            this.radioButtonCalendarDay.Name = "radioButtonCalendarDay";
            this.radioButtonCalendarDay.Size = new System.Drawing.Size(59, 16);
            this.radioButtonCalendarDay.TabIndex = 2;
            this.radioButtonCalendarDay.TabStop = true;
            this.radioButtonCalendarDay.Text = "日历日";
            this.radioButtonCalendarDay.UseVisualStyleBackColor = true;
            this.radioButtonCalendarDay.CheckedChanged += new System.EventHandler(this.OnDateTypeChanged);
            // 
            // radioButtonTradingDay
            // 
            this.radioButtonTradingDay.AutoSize = true;
            this.radioButtonTradingDay.Location = new System.Drawing.Point(32, 28);
            this.radioButtonTradingDay.Margin = new System.Windows.Forms.Padding(2);
            this.radioButtonTradingDay.Name = "radioButtonTradingDay";
            this.radioButtonTradingDay.Size = new System.Drawing.Size(59, 16);
            this.radioButtonTradingDay.TabIndex = 1;
            this.radioButtonTradingDay.TabStop = true;
            this.radioButtonTradingDay.Text = "交易日";
            this.radioButtonTradingDay.UseVisualStyleBackColor = true;
            this.radioButtonTradingDay.CheckedChanged += new System.EventHandler(this.OnDateTypeChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.radioButtonEmpty);
            this.groupBox2.Controls.Add(this.radioButtonNull);
            this.groupBox2.Controls.Add(this.radioButtonBeforeUse);
            this.groupBox2.Location = new System.Drawing.Point(10, 238);
            this.groupBox2.Margin = new System.Windows.Forms.Padding(2);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Padding = new System.Windows.Forms.Padding(2);
            this.groupBox2.Size = new System.Drawing.Size(678, 71);
            this.groupBox2.TabIndex = 2;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "非交易日填充：";
            // 
            // radioButtonEmpty
            // 
            this.radioButtonEmpty.AutoSize = true;
            this.radioButtonEmpty.Location = new System.Drawing.Point(200, 35);
            this.radioButtonEmpty.Margin = new System.Windows.Forms.Padding(2);
            this.radioButtonEmpty.Name = "radioButtonEmpty";
            this.radioButtonEmpty.Size = new System.Drawing.Size(35, 16);
            this.radioButtonEmpty.TabIndex = 4;
            this.radioButtonEmpty.TabStop = true;
            this.radioButtonEmpty.Text = "空";
            this.radioButtonEmpty.UseVisualStyleBackColor = true;
            this.radioButtonEmpty.CheckedChanged += new System.EventHandler(this.OnFillStyleChanged);
            // 
            // radioButtonNull
            // 
            this.radioButtonNull.AutoSize = true;
            this.radioButtonNull.Location = new System.Drawing.Point(128, 35);
            this.radioButtonNull.Margin = new System.Windows.Forms.Padding(2);
            this.radioButtonNull.Name = "radioButtonNull";
            this.radioButtonNull.Size = new System.Drawing.Size(47, 16);
            this.radioButtonNull.TabIndex = 3;
            this.radioButtonNull.TabStop = true;
            this.radioButtonNull.Text = "NULL";
            this.radioButtonNull.UseVisualStyleBackColor = true;
            this.radioButtonNull.CheckedChanged += new System.EventHandler(this.OnFillStyleChanged);
            // 
            // radioButtonBeforeUse
            // 
            this.radioButtonBeforeUse.AutoSize = true;
            this.radioButtonBeforeUse.Location = new System.Drawing.Point(32, 35);
            this.radioButtonBeforeUse.Margin = new System.Windows.Forms.Padding(2);
            this.radioButtonBeforeUse.Name = "radioButtonBeforeUse";
            this.radioButtonBeforeUse.Size = new System.Drawing.Size(71, 16);
            this.radioButtonBeforeUse.TabIndex = 2;
            this.radioButtonBeforeUse.TabStop = true;
            this.radioButtonBeforeUse.Text = "沿用前值";
            this.radioButtonBeforeUse.UseVisualStyleBackColor = true;
            this.radioButtonBeforeUse.CheckedChanged += new System.EventHandler(this.OnFillStyleChanged);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.numericUpDownCustom);
            this.groupBox3.Controls.Add(this.label1);
            this.groupBox3.Controls.Add(this.radioButtonCustom);
            this.groupBox3.Controls.Add(this.radioButtonYear);
            this.groupBox3.Controls.Add(this.radioButtonWeek);
            this.groupBox3.Controls.Add(this.radioButtonMonth);
            this.groupBox3.Controls.Add(this.radioButtonHalfAYear);
            this.groupBox3.Controls.Add(this.radioButtonQuarter);
            this.groupBox3.Controls.Add(this.radioButtonDay);
            this.groupBox3.Location = new System.Drawing.Point(10, 330);
            this.groupBox3.Margin = new System.Windows.Forms.Padding(2);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Padding = new System.Windows.Forms.Padding(2);
            this.groupBox3.Size = new System.Drawing.Size(679, 94);
            this.groupBox3.TabIndex = 2;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "时间间隔：";
            // 
            // numericUpDownCustom
            // 
            this.numericUpDownCustom.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.numericUpDownCustom.Location = new System.Drawing.Point(452, 43);
            this.numericUpDownCustom.Margin = new System.Windows.Forms.Padding(2);
            this.numericUpDownCustom.Maximum = new decimal(new int[] {
            1316134911,
            2328,
            0,
            0});
            this.numericUpDownCustom.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownCustom.Name = "numericUpDownCustom";
            this.numericUpDownCustom.Size = new System.Drawing.Size(80, 21);
            this.numericUpDownCustom.TabIndex = 15;
            this.numericUpDownCustom.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(538, 46);
            this.label1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(17, 12);
            this.label1.TabIndex = 12;
            this.label1.Text = "日";
            // 
            // radioButtonCustom
            // 
            this.radioButtonCustom.AutoSize = true;
            this.radioButtonCustom.Location = new System.Drawing.Point(392, 44);
            this.radioButtonCustom.Margin = new System.Windows.Forms.Padding(2);
            this.radioButtonCustom.Name = "radioButtonCustom";
            this.radioButtonCustom.Size = new System.Drawing.Size(59, 16);
            this.radioButtonCustom.TabIndex = 11;
            this.radioButtonCustom.TabStop = true;
            this.radioButtonCustom.Text = "自定义";
            this.radioButtonCustom.UseVisualStyleBackColor = true;
            this.radioButtonCustom.CheckedChanged += new System.EventHandler(this.OnDateIntervalChanged);
            // 
            // radioButtonYear
            // 
            this.radioButtonYear.AutoSize = true;
            this.radioButtonYear.Location = new System.Drawing.Point(334, 44);
            this.radioButtonYear.Margin = new System.Windows.Forms.Padding(2);
            this.radioButtonYear.Name = "radioButtonYear";
            this.radioButtonYear.Size = new System.Drawing.Size(35, 16);
            this.radioButtonYear.TabIndex = 10;
            this.radioButtonYear.TabStop = true;
            this.radioButtonYear.Text = "年";
            this.radioButtonYear.UseVisualStyleBackColor = true;
            this.radioButtonYear.CheckedChanged += new System.EventHandler(this.OnDateIntervalChanged);
            // 
            // radioButtonWeek
            // 
            this.radioButtonWeek.AutoSize = true;
            this.radioButtonWeek.Location = new System.Drawing.Point(90, 44);
            this.radioButtonWeek.Margin = new System.Windows.Forms.Padding(2);
            this.radioButtonWeek.Name = "radioButtonWeek";
            this.radioButtonWeek.Size = new System.Drawing.Size(35, 16);
            this.radioButtonWeek.TabIndex = 9;
            this.radioButtonWeek.TabStop = true;
            this.radioButtonWeek.Text = "周";
            this.radioButtonWeek.UseVisualStyleBackColor = true;
            this.radioButtonWeek.CheckedChanged += new System.EventHandler(this.OnDateIntervalChanged);
            // 
            // radioButtonMonth
            // 
            this.radioButtonMonth.AutoSize = true;
            this.radioButtonMonth.Location = new System.Drawing.Point(147, 44);
            this.radioButtonMonth.Margin = new System.Windows.Forms.Padding(2);
            this.radioButtonMonth.Name = "radioButtonMonth";
            this.radioButtonMonth.Size = new System.Drawing.Size(35, 16);
            this.radioButtonMonth.TabIndex = 8;
            this.radioButtonMonth.TabStop = true;
            this.radioButtonMonth.Text = "月";
            this.radioButtonMonth.UseVisualStyleBackColor = true;
            this.radioButtonMonth.CheckedChanged += new System.EventHandler(this.OnDateIntervalChanged);
            // 
            // radioButtonHalfAYear
            // 
            this.radioButtonHalfAYear.AutoSize = true;
            this.radioButtonHalfAYear.Location = new System.Drawing.Point(264, 44);
            this.radioButtonHalfAYear.Margin = new System.Windows.Forms.Padding(2);
            this.radioButtonHalfAYear.Name = "radioButtonHalfAYear";
            this.radioButtonHalfAYear.Size = new System.Drawing.Size(47, 16);
            this.radioButtonHalfAYear.TabIndex = 7;
            this.radioButtonHalfAYear.TabStop = true;
            this.radioButtonHalfAYear.Text = "半年";
            this.radioButtonHalfAYear.UseVisualStyleBackColor = true;
            this.radioButtonHalfAYear.CheckedChanged += new System.EventHandler(this.OnDateIntervalChanged);
            // 
            // radioButtonQuarter
            // 
            this.radioButtonQuarter.AutoSize = true;
            this.radioButtonQuarter.Location = new System.Drawing.Point(204, 43);
            this.radioButtonQuarter.Margin = new System.Windows.Forms.Padding(2);
            this.radioButtonQuarter.Name = "radioButtonQuarter";
            this.radioButtonQuarter.Size = new System.Drawing.Size(35, 16);
            this.radioButtonQuarter.TabIndex = 6;
            this.radioButtonQuarter.TabStop = true;
            this.radioButtonQuarter.Text = "季";
            this.radioButtonQuarter.UseVisualStyleBackColor = true;
            this.radioButtonQuarter.CheckedChanged += new System.EventHandler(this.OnDateIntervalChanged);
            // 
            // radioButtonDay
            // 
            this.radioButtonDay.AutoSize = true;
            this.radioButtonDay.Location = new System.Drawing.Point(32, 44);
            this.radioButtonDay.Margin = new System.Windows.Forms.Padding(2);
            this.radioButtonDay.Name = "radioButtonDay";
            this.radioButtonDay.Size = new System.Drawing.Size(35, 16);
            this.radioButtonDay.TabIndex = 5;
            this.radioButtonDay.TabStop = true;
            this.radioButtonDay.Text = "日";
            this.radioButtonDay.UseVisualStyleBackColor = true;
            this.radioButtonDay.CheckedChanged += new System.EventHandler(this.OnDateIntervalChanged);
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.numericUpDownPushBack);
            this.groupBox4.Controls.Add(this.numericUpDownPushForward);
            this.groupBox4.Controls.Add(this.comboBoxPushForwardUnit);
            this.groupBox4.Controls.Add(this.comboBoxPushBackUnit);
            this.groupBox4.Controls.Add(this.dateTimePickerEnd);
            this.groupBox4.Controls.Add(this.dateTimePickerStart);
            this.groupBox4.Controls.Add(this.radioButtonEndPushForward);
            this.groupBox4.Controls.Add(this.radioButtonStartPushBack);
            this.groupBox4.Controls.Add(this.radioButtonStartEndDate);
            this.groupBox4.Controls.Add(this.labelEndDate);
            this.groupBox4.Controls.Add(this.labelPushForward);
            this.groupBox4.Controls.Add(this.labelPushBack);
            this.groupBox4.Controls.Add(this.labelStartDate);
            this.groupBox4.Location = new System.Drawing.Point(10, 90);
            this.groupBox4.Margin = new System.Windows.Forms.Padding(2);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Padding = new System.Windows.Forms.Padding(2);
            this.groupBox4.Size = new System.Drawing.Size(679, 128);
            this.groupBox4.TabIndex = 3;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "时间区间段：";
            // 
            // numericUpDownPushBack
            // 
            this.numericUpDownPushBack.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.numericUpDownPushBack.Location = new System.Drawing.Point(309, 65);
            this.numericUpDownPushBack.Margin = new System.Windows.Forms.Padding(2);
            this.numericUpDownPushBack.Maximum = new decimal(new int[] {
            1316134911,
            2328,
            0,
            0});
            this.numericUpDownPushBack.Name = "numericUpDownPushBack";
            this.numericUpDownPushBack.Size = new System.Drawing.Size(80, 21);
            this.numericUpDownPushBack.TabIndex = 14;
            // 
            // numericUpDownPushForward
            // 
            this.numericUpDownPushForward.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.numericUpDownPushForward.Location = new System.Drawing.Point(309, 94);
            this.numericUpDownPushForward.Margin = new System.Windows.Forms.Padding(2);
            this.numericUpDownPushForward.Maximum = new decimal(new int[] {
            1316134911,
            2328,
            0,
            0});
            this.numericUpDownPushForward.Name = "numericUpDownPushForward";
            this.numericUpDownPushForward.Size = new System.Drawing.Size(80, 21);
            this.numericUpDownPushForward.TabIndex = 15;
            // 
            // comboBoxPushForwardUnit
            // 
            this.comboBoxPushForwardUnit.FormattingEnabled = true;
            this.comboBoxPushForwardUnit.Location = new System.Drawing.Point(392, 94);
            this.comboBoxPushForwardUnit.Margin = new System.Windows.Forms.Padding(2);
            this.comboBoxPushForwardUnit.Name = "comboBoxPushForwardUnit";
            this.comboBoxPushForwardUnit.Size = new System.Drawing.Size(42, 20);
            this.comboBoxPushForwardUnit.TabIndex = 13;
            // 
            // comboBoxPushBackUnit
            // 
            this.comboBoxPushBackUnit.FormattingEnabled = true;
            this.comboBoxPushBackUnit.Location = new System.Drawing.Point(392, 65);
            this.comboBoxPushBackUnit.Margin = new System.Windows.Forms.Padding(2);
            this.comboBoxPushBackUnit.Name = "comboBoxPushBackUnit";
            this.comboBoxPushBackUnit.Size = new System.Drawing.Size(42, 20);
            this.comboBoxPushBackUnit.TabIndex = 12;
            // 
            // dateTimePickerEnd
            // 
            this.dateTimePickerEnd.CustomFormat = "yyyy-MM-dd";
            this.dateTimePickerEnd.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePickerEnd.Location = new System.Drawing.Point(94, 94);
            this.dateTimePickerEnd.Margin = new System.Windows.Forms.Padding(2);
            this.dateTimePickerEnd.Name = "dateTimePickerEnd";
            this.dateTimePickerEnd.Size = new System.Drawing.Size(142, 21);
            this.dateTimePickerEnd.TabIndex = 9;
            // 
            // dateTimePickerStart
            // 
            this.dateTimePickerStart.CustomFormat = "yyyy-MM-dd";
            this.dateTimePickerStart.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePickerStart.Location = new System.Drawing.Point(94, 66);
            this.dateTimePickerStart.Margin = new System.Windows.Forms.Padding(2);
            this.dateTimePickerStart.Name = "dateTimePickerStart";
            this.dateTimePickerStart.Size = new System.Drawing.Size(142, 21);
            this.dateTimePickerStart.TabIndex = 8;
            // 
            // radioButtonEndPushForward
            // 
            this.radioButtonEndPushForward.AutoSize = true;
            this.radioButtonEndPushForward.Location = new System.Drawing.Point(434, 28);
            this.radioButtonEndPushForward.Margin = new System.Windows.Forms.Padding(2);
            this.radioButtonEndPushForward.Name = "radioButtonEndPushForward";
            this.radioButtonEndPushForward.Size = new System.Drawing.Size(131, 16);
            this.radioButtonEndPushForward.TabIndex = 7;
            this.radioButtonEndPushForward.TabStop = true;
            this.radioButtonEndPushForward.Text = "设置截止日期、前推";
            this.radioButtonEndPushForward.UseVisualStyleBackColor = true;
            this.radioButtonEndPushForward.CheckedChanged += new System.EventHandler(this.OnDateRangeTypeChanged);
            // 
            // radioButtonStartPushBack
            // 
            this.radioButtonStartPushBack.AutoSize = true;
            this.radioButtonStartPushBack.Location = new System.Drawing.Point(244, 28);
            this.radioButtonStartPushBack.Margin = new System.Windows.Forms.Padding(2);
            this.radioButtonStartPushBack.Name = "radioButtonStartPushBack";
            this.radioButtonStartPushBack.Size = new System.Drawing.Size(131, 16);
            this.radioButtonStartPushBack.TabIndex = 6;
            this.radioButtonStartPushBack.TabStop = true;
            this.radioButtonStartPushBack.Text = "设置起始日期、后推";
            this.radioButtonStartPushBack.UseVisualStyleBackColor = true;
            this.radioButtonStartPushBack.CheckedChanged += new System.EventHandler(this.OnDateRangeTypeChanged);
            // 
            // radioButtonStartEndDate
            // 
            this.radioButtonStartEndDate.AutoSize = true;
            this.radioButtonStartEndDate.Location = new System.Drawing.Point(30, 28);
            this.radioButtonStartEndDate.Margin = new System.Windows.Forms.Padding(2);
            this.radioButtonStartEndDate.Name = "radioButtonStartEndDate";
            this.radioButtonStartEndDate.Size = new System.Drawing.Size(155, 16);
            this.radioButtonStartEndDate.TabIndex = 5;
            this.radioButtonStartEndDate.TabStop = true;
            this.radioButtonStartEndDate.Text = "设置起始日期、截止日期";
            this.radioButtonStartEndDate.UseVisualStyleBackColor = true;
            this.radioButtonStartEndDate.CheckedChanged += new System.EventHandler(this.OnDateRangeTypeChanged);
            // 
            // labelEndDate
            // 
            this.labelEndDate.AutoSize = true;
            this.labelEndDate.Location = new System.Drawing.Point(26, 96);
            this.labelEndDate.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelEndDate.Name = "labelEndDate";
            this.labelEndDate.Size = new System.Drawing.Size(65, 12);
            this.labelEndDate.TabIndex = 4;
            this.labelEndDate.Text = "截止日期：";
            // 
            // labelPushForward
            // 
            this.labelPushForward.AutoSize = true;
            this.labelPushForward.Location = new System.Drawing.Point(273, 96);
            this.labelPushForward.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelPushForward.Name = "labelPushForward";
            this.labelPushForward.Size = new System.Drawing.Size(41, 12);
            this.labelPushForward.TabIndex = 3;
            this.labelPushForward.Text = "前推：";
            // 
            // labelPushBack
            // 
            this.labelPushBack.AutoSize = true;
            this.labelPushBack.Location = new System.Drawing.Point(272, 68);
            this.labelPushBack.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelPushBack.Name = "labelPushBack";
            this.labelPushBack.Size = new System.Drawing.Size(41, 12);
            this.labelPushBack.TabIndex = 2;
            this.labelPushBack.Text = "后推：";
            // 
            // labelStartDate
            // 
            this.labelStartDate.AutoSize = true;
            this.labelStartDate.Location = new System.Drawing.Point(26, 69);
            this.labelStartDate.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelStartDate.Name = "labelStartDate";
            this.labelStartDate.Size = new System.Drawing.Size(65, 12);
            this.labelStartDate.TabIndex = 1;
            this.labelStartDate.Text = "起始日期：";
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(61, 4);
            // 
            // TimeSeriesSettingsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.MaximumSize = new System.Drawing.Size(699, 438);
            this.MinimumSize = new System.Drawing.Size(699, 438);
            this.Name = "TimeSeriesSettingsForm";
            this.Size = new System.Drawing.Size(699, 438);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownCustom)).EndInit();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPushBack)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPushForward)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ComboBox comboBoxExchange;
        private System.Windows.Forms.RadioButton radioButtonCalendarDay;
        private System.Windows.Forms.RadioButton radioButtonTradingDay;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.RadioButton radioButtonEmpty;
        private System.Windows.Forms.RadioButton radioButtonNull;
        private System.Windows.Forms.RadioButton radioButtonBeforeUse;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.RadioButton radioButtonCustom;
        private System.Windows.Forms.RadioButton radioButtonYear;
        private System.Windows.Forms.RadioButton radioButtonWeek;
        private System.Windows.Forms.RadioButton radioButtonMonth;
        private System.Windows.Forms.RadioButton radioButtonHalfAYear;
        private System.Windows.Forms.RadioButton radioButtonQuarter;
        private System.Windows.Forms.RadioButton radioButtonDay;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.ComboBox comboBoxPushForwardUnit;
        private System.Windows.Forms.ComboBox comboBoxPushBackUnit;
        private System.Windows.Forms.DateTimePicker dateTimePickerEnd;
        private System.Windows.Forms.DateTimePicker dateTimePickerStart;
        private System.Windows.Forms.RadioButton radioButtonEndPushForward;
        private System.Windows.Forms.RadioButton radioButtonStartPushBack;
        private System.Windows.Forms.RadioButton radioButtonStartEndDate;
        private System.Windows.Forms.Label labelEndDate;
        private System.Windows.Forms.Label labelPushForward;
        private System.Windows.Forms.Label labelPushBack;
        private System.Windows.Forms.Label labelStartDate;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.NumericUpDown numericUpDownPushBack;
        private System.Windows.Forms.NumericUpDown numericUpDownCustom;
        private System.Windows.Forms.NumericUpDown numericUpDownPushForward;
    }
}
