using System;
using System.Drawing;
using System.Windows.Forms;

namespace WelteRio
{
    /// <summary>
    /// 插入函数: the indicator tree and search above, the chosen indicator's parameters and live
    /// formula below. OK hands the formula to ConfigComplete.
    /// </summary>
    public class InsertFunctionForm : Form
    {
        public delegate void E_ConfigComplete(Array data);
        public event E_ConfigComplete ConfigComplete;

        private readonly FunctionSelectForm functionSelect;
        private readonly FunctionEditForm functionEdit;
        private readonly Button buttonOk;
        private readonly Button buttonCancel;

        public InsertFunctionForm()
        {
            SuspendLayout();
            // Laid out in the units of the two pages (a 12x24 font), so all scale together.
            functionSelect = new FunctionSelectForm { Name = "functionSelect", Location = new Point(0, 0), Size = new Size(1397, 859) };
            functionEdit = new FunctionEditForm { Name = "functionEdit", Location = new Point(0, 859), Size = new Size(1397, 859) };
            buttonOk = new Button { Name = "buttonOk", Text = "确定", Location = new Point(1060, 1730), Size = new Size(140, 48) };
            buttonCancel = new Button { Name = "buttonCancel", Text = "取消", Location = new Point(1230, 1730), Size = new Size(140, 48) };
            functionSelect.CurrentIndicatorChanged += () => functionEdit.SetIndicator(functionSelect.GetCurrentIndicator());
            buttonOk.Click += OnOkClick;
            buttonCancel.Click += (s, e) => Close();

            AutoScaleDimensions = new SizeF(12F, 24F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(1397, 1796);
            // Front to back: the pages keep their unscaled size on Mono, so the lower one lies over the
            // empty foot of the upper one.
            Controls.AddRange(new Control[] { buttonOk, buttonCancel, functionEdit, functionSelect });
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Text = "插入函数";
            ResumeLayout(false);
        }

        private void OnOkClick(object sender, EventArgs e)
        {
            ConfigComplete?.Invoke(functionEdit.GetFunctionParam());
            Close();
        }
    }
}
