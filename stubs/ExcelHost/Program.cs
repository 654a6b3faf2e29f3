// ExcelHost: a stand-in for Microsoft Excel, the host program of the WelteRio add-in, which cannot
// run here. It does Excel's part and no more: an in-memory workbook behind the interop interfaces of
// stubs/Office, the add-in loaded by its ProgId through IDTExtensibility2, its ribbon XML shown as
// a toolbar, the sheets as grids, typed =NAME(...) formulas evaluated by the automation add-in's
// functions, and WorksheetFunction.RTD served as Excel serves it.
using System;
using System.IO;
using System.Windows.Forms;

namespace ExcelHost
{
    public static class Program
    {
        /// <summary>
        /// ExcelHost.exe [path of the add-in's dll]; by default WelteRio.dll beside the host.
        /// </summary>
        [STAThread]
        public static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            // As Excel does, what the add-in throws while handling a click is shown, and the host goes on.
            Application.ThreadException += (s, e) => MessageBox.Show(e.Exception.GetBaseException().Message, "ExcelHost");
            string addIn = args.Length > 0 ? args[0] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "WelteRio.dll");
            var form = new HostForm();
            form.Load += (s, e) => form.LoadAddIn(addIn, "WelteRio.Connect");
            Application.Run(form);
        }
    }
}
