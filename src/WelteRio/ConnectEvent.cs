using System.Reflection;
using Microsoft.Office.Interop.Excel;

namespace WelteRio
{
    public partial class Connect
    {
        /// <summary>
        /// When a workbook opens, the worksheet functions of this assembly are added as an
        /// automation add-in, so the host knows them.
        /// </summary>
        private void RegOpenEvent()
        {
            mApplicationObject.WorkbookOpen += OnWorkbookOpen;
        }

        private void OnWorkbookOpen(Workbook wb)
        {
            LoadUDFs(Assembly.GetExecutingAssembly().Location, true);
        }
    }
}
