/*
 * A settings panel for choosing which fields to show, the indicator orientation, the grouping and
 * the date order, which raises ParamChange whenever the user changes one of them. The constructor
 * applies defaults while blockEvent is set, so setup raises no events. GetOutputSettings reads the
 * controls into a new OutputSettings whenever it is asked.
 */
using System;
using System.Windows.Forms;
using PriroTra;
using GGUserForm;

namespace WelteRio {
    public partial class TimeSeriesOutputForm : UserControl {
        #region 成员变量
        /// <summary>
        /// Set while the constructor applies defaults, so both change handlers return without
        /// raising ParamChange.
        /// </summary>
        private bool blockEvent;
        #endregion

        #region 构造函数
        public TimeSeriesOutputForm() {
            InitializeComponent();

            // The designer wires this box only to the empty OnDisplayModuleChanged, so this extra
            // subscription makes toggling the date raise ParamChange like the other boxes.
            checkBoxDisplayDate.CheckedChanged += OnCheckBoxParamChanged;

            blockEvent = true;
            checkBoxCode.Checked = true;
            checkBoxIndicatorName.Checked = true;
            checkBoxDisplayDate.Checked = true;
            radioButtonVertical.Checked = true;
            radioButtonAscendingOrder.Checked = true;
            radioButtonGroupByCode.Checked = true;
            blockEvent = false;
        }
        #endregion

        #region 公共方法
        /// <summary>
        /// Builds a fresh OutputSettings from the controls on each call; ascending date order maps
        /// to mDateSort 1 and descending to 2.
        /// </summary>
        public OutputSettings GetOutputSettings() {
            OutputSettings setting = new OutputSettings();
            if (radioButtonHorizontal.Checked) {
                setting.mOrientatio = Orientatio.Horizontally;
            } else if (radioButtonVertical.Checked) {
                setting.mOrientatio = Orientatio.Vertically;
            }
            if (radioButtonGroupByCode.Checked) {
                setting.mGroupingMethod = GroupingMethod.GroupCodes;
            } else if (radioButtonGroupByIndicator.Checked) {
                setting.mGroupingMethod = GroupingMethod.GroupIndicators;
            }
            if (radioButtonAscendingOrder.Checked) {
                setting.mDateSort = 1;
            } else if (radioButtonDescendingOrder.Checked) {
                setting.mDateSort = 2;
            }
            setting.mShowCodeAndName = checkBoxCode.Checked;
            setting.mShowIndicatorName = checkBoxIndicatorName.Checked;
            setting.mShowParams = checkBoxIndicatorParam.Checked;
            setting.mShowUnit = checkBoxUnit.Checked;
            setting.mShowDate = checkBoxDisplayDate.Checked;
            return setting;
        }
        #endregion

        #region 回调函数
        public delegate void E_ParamChange();
        public event E_ParamChange ParamChange;
        #endregion

        #region 内部函数
        private void OnDisplayModuleChanged(object sender, EventArgs e) { }

        private void OnCheckBoxParamChanged(object sender, EventArgs e) {
            if (blockEvent)
                return;
            ParamChange();
        }

        /// <summary>
        /// Switching radio buttons raises CheckedChanged on both the button being cleared and the
        /// one being set; only the newly checked one passes, so each switch raises ParamChange
        /// once.
        /// </summary>
        private void OnRadioBtnParamChanged(object sender, EventArgs e) {
            if (blockEvent)
                return;
            RadioButton radioBtn = sender as RadioButton;
            if (radioBtn != null && radioBtn.Checked) {
                ParamChange();
            }
        }
        #endregion
    }
}
