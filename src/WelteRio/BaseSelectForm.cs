using System.Collections.Generic;
using System.Windows.Forms;
using PriroTra;

namespace WelteRio
{
    /// <summary>
    /// A selection page of the report and fill dialogs: the report type decides what it lists,
    /// and CodeListChanged tells the dialog when the chosen codes change.
    /// </summary>
    public class BaseSelectForm : UserControl
    {
        public delegate void E_CodeListChanged();

        public event E_CodeListChanged CodeListChanged;

        protected ReportConfigType mReportType;

        public void SetReportConfigType(ReportConfigType type)
        {
            mReportType = type;
            InitData();
        }

        protected virtual void InitData()
        {
        }

        public virtual bool HasSelected()
        {
            return false;
        }

        public virtual List<string> GetCodeList()
        {
            return new List<string>();
        }

        public virtual List<SelectionData> GetSelectionList()
        {
            return new List<SelectionData>();
        }

        protected void OnCodeListChanged()
        {
            CodeListChanged?.Invoke();
        }
    }
}
