/*
 * User control that holds orientation and display-content options, copies them into an
 * OutputSettings through GetOutputSettings, and announces user changes through ParamChange.
 */
using PriroTra;
using System;
using System.Windows.Forms;

namespace WelteRio
{
    public partial class SectionOutputForm : UserControl
    {
        /// <summary>
        /// While true, both change handlers ignore events; the constructor sets it around applying
        /// its defaults (vertical, code plus name, indicator name) so these raise no ParamChange.
        /// </summary>
        private Boolean blockEvent;

        public delegate void E_ParamChange();
        public event E_ParamChange ParamChange;

        public SectionOutputForm()
        {
            InitializeComponent();
            blockEvent = true;
            this.radioButtonVertical.Checked = true;
            this.checkBoxCode.Checked = true;
            this.checkBoxIndicatorName.Checked = true;
            blockEvent = false;
        }

        /// <summary>
        /// If neither orientation button is checked, mOrientatio keeps the default of a new
        /// OutputSettings.
        /// </summary>
        public OutputSettings GetOutputSettings()
        {
            OutputSettings ret = new OutputSettings();
            if(this.radioButtonHorizontal.Checked)
            {
                ret.mOrientatio = Orientatio.Horizontally;
            }
            if (this.radioButtonVertical.Checked)
            {
                ret.mOrientatio = Orientatio.Vertically;
            }
            ret.mShowCodeAndName = this.checkBoxCode.Checked;
            ret.mShowIndicatorName = this.checkBoxIndicatorName.Checked;
            ret.mShowParams = this.checkBoxIndicatorParam.Checked;
            ret.mShowUnit = this.checkBoxUnit.Checked;
            return ret;
        }

        /// <summary>
        /// Both radio buttons share this handler; raising ParamChange only for the button that
        /// became checked means one switch fires one event, not two.
        /// </summary>
        private void OnOrientatioChange(object sender, EventArgs e)
        {
            if (blockEvent) return;
            RadioButton button = sender as RadioButton;
            if(button!=null)
            {
                if(button.Checked == true)
                {
                    this.ParamChange();
                }
            }
        }

        private void OnDisplayContentsChange(object sender, EventArgs e)
        {
            if (blockEvent) return;
            this.ParamChange();
        }
    }
}
