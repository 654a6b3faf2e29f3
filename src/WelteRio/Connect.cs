/*
 * Connects an Excel COM add-in to the host and answers the ribbon callbacks named in the embedded
 * ribbon XML. Signing in fills Common.mToken and subscribes to the websocket status event, and the
 * token and connection state then set the ribbon's labels and enabled buttons. Buttons open
 * reusable data-configuration forms, and each form's ConfigComplete event hands a 2-D result to
 * InsertExcelData, which writes it at the active cell. Small results are written at once; large
 * ones are split into chunks on a background task and marshalled back through
 * Common.mExcelContext. OnConnection must run first and Ribbon_Load must run before any Invalidate
 * call, and chunked inserts and status handling rely on the context captured at login.
 */
using Extensibility;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using PriroTra;
using System.Drawing;
using Newtonsoft.Json;
using Rectangle = System.Drawing.Rectangle;
using Point = System.Drawing.Point;

namespace WelteRio
{
    /// <summary>
    ///   The object for implementing an Add-in.
    /// </summary>
    /// <seealso class='IDTExtensibility2' />
    [GuidAttribute("9258D40D-0168-489F-B7C1-AA697F9ACA68"), ProgId("WelteRio.Connect"), ComVisible(true)]
    public partial class Connect : Object, IDTExtensibility2, IRibbonExtensibility
    {
        /// <summary>
        ///		Implements the constructor for the Add-in object.
        ///		Place your initialization code within this method.
        /// </summary>
        public Connect()
        {
           
        }

        /// <summary>
        ///      Implements the OnConnection method of the IDTExtensibility2 interface.
        ///      Receives notification that the Add-in is being loaded.
        /// </summary>
        /// <param term='application'>
        ///      Root object of the host application.
        /// </param>
        /// <param term='connectMode'>
        ///      Describes how the Add-in is being loaded.
        /// </param>
        /// <param term='addInInst'>
        ///      Object representing this Add-in.
        /// </param>
        /// <seealso class='IDTExtensibility2' />
        public static Microsoft.Office.Interop.Excel.Application mApplicationObject = null;
        /// <summary>
        /// Kept from OnConnection as the COMAddIn form of the add-in instance; it stays null if the
        /// host passes some other object.
        /// </summary>
        private COMAddIn addInInstance = null;
        /// <summary>
        /// Set by Ribbon_Load and used by every Invalidate call, so Excel asks OnGetLabelName and
        /// OnGetEnable again after the login state changes.
        /// </summary>
        IRibbonUI ribbon = null;
        /// <summary>
        /// Guards OnLoginClick against running again while its modal login dialog is open; cleared
        /// once the dialog closes or logout finishes.
        /// </summary>
        bool isLogining = false;
        /// <summary>
        /// Form instances below are kept so a second click shows the same window again; each is
        /// rebuilt only after it has been closed and disposed.
        /// </summary>
        private LoginForm login;
        private InsertFunctionForm functionInsertWnd;
        private SectionReportForm sectionReportWnd;
        private TimeSeriesReportForm timeSeriesReportWnd;
        private FillDataForm fillDataForm;
        /// <summary>
        /// Anchor cell for the current insert, read by RangePutValue when it computes each chunk's
        /// offset.
        /// </summary>
        Microsoft.Office.Interop.Excel.Range mRange;
        /// <summary>
        /// Stores the Excel application in the static field and in Common.mApplication, so code
        /// outside this class reaches the same object, then starts the logger; RegOpenEvent runs
        /// before either is shared.
        /// </summary>
        public void OnConnection(object application, ext_ConnectMode connectMode, object addInInst, ref Array custom)
        {
            mApplicationObject = application as Microsoft.Office.Interop.Excel.Application;
            addInInstance = addInInst as COMAddIn;
            RegOpenEvent();

            // Common.mApplication is the reference InsertExcelData and RangePutValue poll for
            // Ready, so it must be set here before any insert can run.
            PriroTra.Common.mApplication = mApplicationObject;
            PriroTra.GGLogger.InitLogger();
        }

        /// <summary>
        ///     Implements the OnDisconnection method of the IDTExtensibility2 interface.
        ///     Receives notification that the Add-in is being unloaded.
        /// </summary>
        /// <param term='disconnectMode'>
        ///      Describes how the Add-in is being unloaded.
        /// </param>
        /// <param term='custom'>
        ///      Array of parameters that are host application specific.
        /// </param>
        /// <seealso class='IDTExtensibility2' />
        public void OnDisconnection(ext_DisconnectMode disconnectMode, ref Array custom)
        {
            // Forces the release of the add-in's reference to the Excel application on unload; the
            // GC.Collect calls on either side let pending runtime-callable wrappers finalize, and
            // any failure is ignored so unloading goes on.
            try
            {
                GC.Collect();
                Marshal.FinalReleaseComObject(mApplicationObject);
                GC.Collect();
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        ///      Implements the OnAddInsUpdate method of the IDTExtensibility2 interface.
        ///      Receives notification that the collection of Add-ins has changed.
        /// </summary>
        /// <param term='custom'>
        ///      Array of parameters that are host application specific.
        /// </param>
        /// <seealso class='IDTExtensibility2' />		
        public void OnAddInsUpdate(ref Array custom)
        {

        }

        /// <summary>
        ///      Implements the OnStartupComplete method of the IDTExtensibility2 interface.
        ///      Receives notification that the host application has completed loading.
        /// </summary>
        /// <param term='custom'>
        ///      Array of parameters that are host application specific.
        /// </param>
        /// <seealso class='IDTExtensibility2' />
        public void OnStartupComplete(ref Array custom)
        {
           
        }

        /// <summary>
        ///     Implements the OnBeginShutdown method of the IDTExtensibility2 interface.
        ///     Receives notification that the host application is being unloaded.
        /// </summary>
        /// <param term='custom'>
        ///      Array of parameters that are host application specific.
        /// </param>
        /// <seealso class='IDTExtensibility2' />
        public void OnBeginShutdown(ref Array custom)
        {
        }

        /// <summary>
        ///		Loads the User-defined Functions (UDFs) for this addin.
        /// </summary>
        /// <param name="progID"></param>
        /// <param name="load"></param>
        /// <returns></returns>
        private bool LoadUDFs(string progID, bool load)
        {
            // Stays false when the file is missing or any COM call throws, so the caller learns
            // only whether the add-in ended up installed.
            bool success = false;
            try
            {
                // Check if the UDF DLL exists
                if (File.Exists(progID))
                {
                    // Add or Remove the DLL using "Addins" COM Interface
                    AddIn oAddin = mApplicationObject.AddIns.Add(progID, true);
                    // AddIns.Add with copy set to true registers the file; setting Installed then
                    // loads it or unloads it depending on the argument.
                    oAddin.Installed = load;
                    // Reports the resulting Installed state, so the value is true only after a
                    // load and false after an unload.
                    success = oAddin.Installed;
                }
            }
            catch
            {
                success = false;
            }
            return success;
        }

        /// <summary>
        ///     Returns the XML contents that define the Ribbon UI, i.e. 
        ///     "Customizations". In this example, the contents were simply
        ///     loaded from an Xml file that is embedded in the assembly.
        /// </summary>
        public string GetCustomUI(string ribbonID)
        {
            // The ribbonID argument is ignored; every ribbon request gets the same embedded XML,
            // and the result is null if that resource name is not found.
            return GetResourceText("WelteRio.Ribbon.Ribbon.xml");
        }

        /// <summary>
        ///     Sample Ribbon callback, that is specified in the GetCustomUI XML.
        /// </summary>
        public void Ribbon_Load(IRibbonUI ribbonUI)
        {
            // Called once when Excel builds the ribbon; until then the ribbon field is null.
            ribbon = ribbonUI;
        }

        public System.Drawing.Image LoadImage(string imageName)
        {
            Assembly currentAssembly = Assembly.GetExecutingAssembly();
            // Resource names are the default namespace plus folder, so an image named "a.png" is
            // read from "WelteRio.Res.a.png".
            return Image.FromStream(currentAssembly.GetManifestResourceStream("WelteRio.Res." + imageName));
        }

        public string OnGetLabelName(IRibbonControl control)
        {
            // A null or empty token means logged out, and the login button's label flips on that
            // test alone.
            bool bCheckLogin = string.IsNullOrEmpty(Common.mToken);
            if (control.Id == "loginBtn")
            {
                if (bCheckLogin == false)
                {
                    return "退出";
                }
                else
                {
                    return "登录";
                }
            }
            else
            {
                // Only the login button has a dynamic label here; any other control routed to this
                // callback gets this fixed fallback text.
                return "未知";
            }
        }

        public bool OnGetEnable(IRibbonControl control)
        {
            // Buttons are disabled while logged out; the websocket is checked only after a token
            // exists.
            if (string.IsNullOrEmpty(Common.mToken))
            {
                return false;
            }
            // A token alone is not enough: the buttons also stay off while the websocket reports
            // it is not connected.
            if (Common.mWebSocket.IsConnect() == false)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 读取文本内容
        /// </summary>
        private static string GetResourceText(string resourceName)
        {
            // Scans every manifest resource name instead of opening the stream directly, so the
            // lookup ignores case.
            Assembly asm = Assembly.GetExecutingAssembly();
            string[] resourceNames = asm.GetManifestResourceNames();
            for (int i = 0; i < resourceNames.Length; ++i)
            {
                // OrdinalIgnoreCase means "welterio.ribbon.ribbon.xml" would match as well; the
                // first match wins and its whole text is returned.
                if (string.Compare(resourceName, resourceNames[i], StringComparison.OrdinalIgnoreCase) == 0)
                {
                    using (StreamReader resourceReader = new StreamReader(asm.GetManifestResourceStream(resourceNames[i])))
                    {
                        if (resourceReader != null)
                        {
                            return resourceReader.ReadToEnd();
                        }
                    }
                }
            }
            // Reached when no resource name matches; GetCustomUI passes the null straight back to
            // Excel.
            return null;
        }

        public void OnInsertClick(IRibbonControl control)
        {
            // The form is reused while it is open; a closed, disposed form is replaced, and only a
            // new form gets the ConfigComplete handler, so results are not inserted twice.
            if (functionInsertWnd == null || functionInsertWnd.IsDisposed == true)
            {
                functionInsertWnd = new InsertFunctionForm();
                // Every data form's ConfigComplete leads to OnConfigComplete and so to
                // InsertExcelData at the current active cell.
                functionInsertWnd.ConfigComplete += new InsertFunctionForm.E_ConfigComplete(OnConfigComplete);
            }
            functionInsertWnd.TopMost = true;
            functionInsertWnd.ShowInTaskbar = false;
            Rectangle oWorkingRectangle = Screen.GetWorkingArea(functionInsertWnd);
            Point curPoint = new Point();
            // Centres the form in the working area; for a 1920x1040 area and a 600x400 form the
            // position is (660, 320).
            curPoint.X = (oWorkingRectangle.Width / 2 - functionInsertWnd.Size.Width / 2);
            curPoint.Y = (oWorkingRectangle.Height / 2 - functionInsertWnd.Size.Height / 2);
            functionInsertWnd.Location = curPoint;
            functionInsertWnd.Show();
        }

        void OnConfigComplete(Array data)
        {
            // The bool from InsertExcelData is dropped; refusals are reported to the user by
            // message boxes inside it.
            InsertExcelData(data);
        }

        public void OnFreshAreaClick(IRibbonControl control)
        {
            // The three refresh buttons hand off to GGExcelCore.mRequestData at cell, sheet and
            // book scope.
            GGExcelCore.mRequestData.RefreshSelectedCell();
        }

        public void OnFreshSheetClick(IRibbonControl control)
        {
            GGExcelCore.mRequestData.RefreshActiveSheet();
        }
        public void OnFreshBookClick(IRibbonControl control)
        {
            GGExcelCore.mRequestData.RefreshActiveBook();
        }

        /// <summary>
        /// Expects a zero-based 2-D array and writes it from the active cell. It returns true once
        /// the write is done or, for large results, once the background chunk task has started;
        /// chunk writes finish later.
        /// </summary>
        public bool InsertExcelData(Array Result)
        {
            try
            {
                if (Result == null)
                {
                    return false;
                }

                // Polls Ready every 100 ms; after the 51st sleep (about 5.1 s) it gives up with
                // false and writes nothing.
                int waitCount = 0;
                while (!Common.mApplication.Ready)
                {
                    Thread.Sleep(100);
                    waitCount++;
                    if (waitCount > 50)
                    {
                        return false;
                    }
                }

                // mRange is a field, not a local, because the chunk writes in RangePutValue run
                // later and take their offsets from this anchor cell. Each chunk write sets it
                // back to its own insert's anchor, so a later insert does not move it.
                var anchor = Common.mApplication.ActiveCell;
                mRange = anchor;
                int row = mRange.Row;
                int columnIndex = mRange.Column;

                // Only the four listed workbook formats get the 16000-column ceiling. Every other
                // format is held to 256 columns, so a wide result is refused up front rather than
                // failing partway through.
                int maxColumnCount = 16000;
                // FileFormat is read from the active workbook, so the limit follows the file the
                // user is editing.
                var fileFormat = (int)Common.mApplication.ActiveWorkbook.FileFormat;
                if (fileFormat != 50 && fileFormat != 51 && fileFormat != 52 && fileFormat != 61)
                {
                    maxColumnCount = 256;
                }
                // Holds the chunks built on the background task; each is a fresh object array
                // sized to its slice of Result.
                List<Array> mInsertList = new List<Array>();
                // An empty array skips every check and write and still returns true.
                if (Result.Length > 0)
                {
                    // GetUpperBound plus one gives the count only for zero-based bounds, which
                    // Excel's Value2 arrays and arrays made with Array.CreateInstance have.
                    int rows = Result.GetUpperBound(0) + 1;
                    int columns = Result.GetUpperBound(1) + 1;

                    // Compares the right edge of the insert with the limit; from column 250 in a
                    // 256-column format, 10 columns give 260 and are refused.
                    if (columnIndex + columns > maxColumnCount)
                    {
                        MessageBox.Show(string.Format("抱歉，本文件类型最多插入{0}", maxColumnCount));
                        return false;
                    }
                    // These per-insert limits apply on top of the file-format limit, whichever
                    // file type is open.
                    if (columns > 10000)
                    {
                        MessageBox.Show("单次插入列不能超过1w列！");
                        return false;
                    }
                    if (rows > 1000000)
                    {
                        MessageBox.Show("单次插入行不能超过100w行！");
                        return false;
                    }

                    // Results under half of Common.MaxCount cells go in with one Value2 assignment
                    // on the calling thread; if MaxCount were 1000, a 20x20 result (400 cells)
                    // would be written directly and a 40x30 result (1200 cells) chunked.
                    if (rows * columns < Common.MaxCount / 2)
                    {
                        mRange.Resize[rows, columns].Value2 = Result;
                    }
                    else
                    {
                        // Splitting and the wait between writes run off the Excel thread; each
                        // actual write is marshalled back through Common.mExcelContext, which
                        // OnLoginClick sets.
                        var t = Task.Run(() =>
                        {
                            long chunkRow = 0;
                            long chunkColumn = 0;
                            // The longer dimension is the one split: tall results are cut into row
                            // bands, wide ones into column bands, so each chunk keeps the full
                            // length of the other side.
                            if (rows >= columns)
                            {
                                // Integer division, raised to at least 1 so a very wide row still
                                // forms a chunk; with MaxCount 1000 and 30 columns, 100 rows make
                                // chunks of 33, 33, 33 and 1 rows.
                                int rowsPerChunk = (Common.MaxCount / columns) == 0 ? 1 : (Common.MaxCount / columns);
                                for (int i = 0; i < rows; i++)
                                {
                                    // A new chunk starts every rowsPerChunk rows. chunkRow resets
                                    // to 0 so it indexes rows inside the current chunk, and the
                                    // last chunk is sized to the remainder.
                                    if (i % rowsPerChunk == 0)
                                    {
                                        Array mCellValue = null;
                                        if (rows - i < rowsPerChunk)
                                        {
                                            mCellValue = Array.CreateInstance(typeof(object), rows - i, columns);
                                        }
                                        else
                                        {
                                            mCellValue = Array.CreateInstance(typeof(object), rowsPerChunk, columns);
                                        }
                                        chunkRow = 0;
                                        mInsertList.Add(mCellValue);
                                    }
                                    for (int j = 0; j < columns; j++)
                                    {
                                        // Copies row i of Result into row chunkRow of the newest
                                        // chunk, keeping its column positions.
                                        mInsertList.Last().SetValue(Result.GetValue(i, j), chunkRow, j);
                                    }
                                    chunkRow++;
                                }
                            }
                            else
                            {
                                // Same rule across columns; with MaxCount 1000, 5 rows and 600
                                // columns give three 200-column chunks at column offsets 0, 200
                                // and 400.
                                int columnsPerChunk = (Common.MaxCount / rows) == 0 ? 1 : (Common.MaxCount / rows);
                                for (int i = 0; i < columns; i++)
                                {
                                    if (i % columnsPerChunk == 0)
                                    {
                                        Array mCellValue = null;
                                        if (columns - i < columnsPerChunk)
                                        {
                                            mCellValue = Array.CreateInstance(typeof(object), rows, columns - i);
                                        }
                                        else
                                        {
                                            mCellValue = Array.CreateInstance(typeof(object), rows, columnsPerChunk);
                                        }
                                        chunkColumn = 0;
                                        mInsertList.Add(mCellValue);
                                    }
                                    for (int j = 0; j < rows; j++)
                                    {
                                        // Copies column i of Result into column chunkColumn of the
                                        // newest chunk, keeping its row positions.
                                        mInsertList.Last().SetValue(Result.GetValue(j, i), j, chunkColumn);
                                    }
                                    chunkColumn++;
                                }
                            }

                            // The write pass uses the same rows >= columns test as the split, so
                            // row chunks are placed downward and column chunks to the right.
                            if (rows >= columns)
                            {
                                int offset = 0;
                                int index = 0;
                                bool success = true;
                                while (index < mInsertList.Count)
                                {
                                    // The offset grows by the previous chunk's height only after
                                    // that chunk was written, so a retried chunk keeps its offset;
                                    // row chunks of 33 rows land at offsets 0, 33, 66 and 99.
                                    if (index > 0 && success)
                                    {
                                        offset += mInsertList[index - 1].GetUpperBound(0) + 1;
                                    }
                                    ExcelPutValue mExcelValue = new ExcelPutValue(mInsertList[index], true, offset);
                                    // Send is synchronous, so success is set before the check
                                    // below; mRange is reset to this insert's anchor right before
                                    // each write.
                                    Common.mExcelContext.Send(state => { mRange = anchor; success = SendToCurThread(mExcelValue); }, null);
                                    // A false result means Excel was not Ready; the same chunk is
                                    // retried with no limit on the number of tries until a write
                                    // succeeds.
                                    if (success)
                                    {
                                        index++;
                                    }
                                    // The 20 ms pause comes after every attempt, successful or
                                    // not, giving Excel time between chunks and between retries.
                                    Thread.Sleep(20);
                                }
                            }
                            else
                            {
                                int offset = 0;
                                int index = 0;
                                bool success = true;
                                while (index < mInsertList.Count)
                                {
                                    if (index > 0 && success)
                                    {
                                        offset += mInsertList[index - 1].GetUpperBound(1) + 1;
                                    }
                                    ExcelPutValue mExcelValue = new ExcelPutValue(mInsertList[index], false, offset);
                                    Common.mExcelContext.Send(state => { mRange = anchor; success = SendToCurThread(mExcelValue); }, null);
                                    if (success)
                                    {
                                        index++;
                                    }
                                    Thread.Sleep(20);
                                }
                            }
                        });

                        // The continuation does nothing; the task runs on by itself and its result
                        // is never read.
                        t.GetAwaiter().OnCompleted(() =>
                        {
                        });
                    }
                }
                // For chunked inserts this returns while the background task is still writing.
                return true;
            }
            catch (Exception ex)
            {
                // Frame 0 of a new stack trace names this method, so the log line records where
                // the exception was caught along with its full text.
                StackTrace ss = new StackTrace();
                GGLogger.AddMsg(ss.GetFrame(0).ToString() + ": " + ex.ToString(), "Error");
                return false;
            }
        }

        /// <summary>
        /// 给Excel赋值
        /// </summary>
        bool SendToCurThread(object val)
        {
            try
            {
                // The argument is built as an ExcelPutValue by InsertExcelData; the object form
                // lets this method be passed as a callback.
                ExcelPutValue mExcelValue = val as ExcelPutValue;
                // Runs on the Excel context thread inside Send, where the COM Range calls are
                // made.
                return RangePutValue(mExcelValue.Array, mExcelValue.Offset, mExcelValue.IsRow);
            }
            catch (Exception ex)
            {
                StackTrace ss = new StackTrace();
                GGLogger.AddMsg(ss.GetFrame(0).ToString() + ": " + ex.ToString(), "Error");
                // A write that fails ends the chunk loop; only a refusal while Excel is not Ready
                // is retried.
                throw;
            }
        }

        bool RangePutValue(Array array, int offset, bool isRow)
        {
            // False here, with no exception, tells the chunk loop to wait and retry the same
            // chunk.
            if (Common.mApplication != null && Common.mApplication.Ready)
            {
                if (isRow)
                {
                    // Row chunks are placed offset rows below the anchor and resized to the
                    // chunk's own rows and columns.
                    mRange.
                    Offset[offset, 0].Resize[array.GetUpperBound(0) + 1, array.GetUpperBound(1) + 1].Value2 = array;
                }
                else
                {
                    // Column chunks are placed offset columns right of the anchor, with the same
                    // resize to the chunk's size.
                    mRange.
                    Offset[0, offset].Resize[array.GetUpperBound(0) + 1, array.GetUpperBound(1) + 1].Value2 = array;
                }
                return true;
            }
            // Also reached when Common.mApplication is null, which the chunk loop treats like a
            // busy Excel.
            return false;
        }

        public bool InsertTitleData(Object Result)
        {
            int i = 0;
            // Same Ready wait as InsertExcelData: about 5.1 s of 100 ms polls, then false.
            while (!mApplicationObject.Ready)
            {
                Thread.Sleep(100);
                i++;
                if (i > 50)
                {
                    return false;
                }
            }
            Microsoft.Office.Interop.Excel.Range range = mApplicationObject.ActiveCell;
            // Multi-dimensional and typed arrays such as object[,] have System.Array as base type,
            // so they are written as a block from the active cell; anything else goes into the
            // single cell.
            if (Result.GetType().BaseType == typeof(Array))
            {
                Array array = (Array)Result;

                int rows = array.GetUpperBound(0) + 1;
                int columns = array.GetUpperBound(1) + 1;
                range.Resize[rows, columns].Value2 = array;
            }
            else
            {
                // Scalar values go only into the active cell, with no resizing.
                range.Value2 = Result;
            }
            return true;
        }

        /// <summary>
        /// 登录或重新登录
        /// </summary>
        public void OnLoginClick(IRibbonControl control)
        {
            // Re-entry while the modal dialog is open is ignored.
            if (isLogining == true)
            {
                return;
            }
            isLogining = true;
            if (string.IsNullOrEmpty(Common.mToken))
            {
                // A pending updater is moved into place before the login form is shown.
                CheckUpdateFile();
                if (login == null || login.IsDisposed == true)
                {
                    login = new LoginForm();
                }
                login.Init();
                // Captures the Excel UI thread's context for chunk writes and websocket callbacks;
                // if none exists, a plain SynchronizationContext runs Send callbacks inline on the
                // caller's thread.
                Common.mExcelContext = SynchronizationContext.Current ?? new SynchronizationContext();
                login.ShowInTaskbar = false;
                // Modal; the rest of the login flow waits until the dialog closes.
                DialogResult result = login.ShowDialog();
                isLogining = false;
                if (result == DialogResult.Cancel)
                {
                    // On cancel the handler is removed and the socket closed before the token is
                    // cleared, and the method returns without invalidating the ribbon.
                    Common.mWebSocket.WebsocketStatusEvent -= OnHandleWebsocketStatus;
                    Common.mWebSocket.CloseConnect();
                    Common.mToken = "";
                    return;
                }
                else
                {
                    // After a successful login an update prompt appears only when CheckUpdate
                    // reports a newer version.
                    if (Common.CheckUpdate(Common.AddInUpdateInfo.Version))
                    {
                        UpdateTipWnd updateTipWnd = new UpdateTipWnd();
                        updateTipWnd.ShowDialog();
                    }
                    // Subscribed on each successful login; every logout path removes it, so one
                    // login and one logout leave no extra handlers.
                    Common.mWebSocket.WebsocketStatusEvent += OnHandleWebsocketStatus;
                }
                // Makes Excel call OnGetLabelName and OnGetEnable again so the button label and
                // enabled states follow the new token.
                ribbon.Invalidate();
            }
            else
            {
                // Logout: the token is cleared first, so the invalidated ribbon shows the
                // logged-out label and disabled buttons.
                Common.mToken = "";
                if (Common.mWebSocket != null)
                {
                    Common.mWebSocket.WebsocketStatusEvent -= OnHandleWebsocketStatus;
                    Common.mWebSocket.CloseConnect();
                }
                ribbon.Invalidate();
                isLogining = false;
            }
        }

        public void OnStockPointClick(IRibbonControl control)
        {
            // All point-data buttons share this one form and differ only in the report type they
            // set, so switching buttons reconfigures the same window.
            if (sectionReportWnd == null || sectionReportWnd.IsDisposed == true)
            {
                sectionReportWnd = new SectionReportForm();
                sectionReportWnd.ConfigComplete += new SectionReportForm.E_ConfigComplete(OnConfigComplete);
            }
            sectionReportWnd.TopMost = true;
            sectionReportWnd.ShowInTaskbar = false;
            Rectangle oWorkingRectangle = Screen.GetWorkingArea(sectionReportWnd);
            Point curPoint = new Point();
            curPoint.X = (oWorkingRectangle.Width / 2 - sectionReportWnd.Size.Width / 2);
            curPoint.Y = (oWorkingRectangle.Height / 2 - sectionReportWnd.Size.Height / 2);
            sectionReportWnd.Location = curPoint;

            // Here the report type is set before Show and InitConfig is not called, unlike the
            // industry and index point buttons below.
            sectionReportWnd.SetReportConfigType(ReportConfigType.Stock_Point_Data);
            sectionReportWnd.Show();
        }
        public void OnStockTimeClick(IRibbonControl control)
        {
            // This button acts only once OnConnection has stored the Excel application; otherwise
            // the click does nothing.
            if (mApplicationObject != null)
            {
                if (timeSeriesReportWnd == null || timeSeriesReportWnd.IsDisposed == true)
                {
                    timeSeriesReportWnd = new TimeSeriesReportForm();
                    timeSeriesReportWnd.ConfigComplete += new TimeSeriesReportForm.E_ConfigComplete(OnConfigComplete);
                }
                timeSeriesReportWnd.TopMost = true;
                timeSeriesReportWnd.ShowInTaskbar = false;
                Rectangle oWorkingRectangle = Screen.GetWorkingArea(timeSeriesReportWnd);
                Point curPoint = new Point();
                curPoint.X = (oWorkingRectangle.Width / 2 - timeSeriesReportWnd.Size.Width / 2);
                curPoint.Y = (oWorkingRectangle.Height / 2 - timeSeriesReportWnd.Size.Height / 2);
                timeSeriesReportWnd.Location = curPoint;
                timeSeriesReportWnd.SetReportConfigType(ReportConfigType.Stock_Time_Data);
                timeSeriesReportWnd.Show();
            }
        }

        public void OnIndustryPointClick(IRibbonControl control)
        {
            if (sectionReportWnd == null || sectionReportWnd.IsDisposed == true)
            {
                sectionReportWnd = new SectionReportForm();
                sectionReportWnd.ConfigComplete += new SectionReportForm.E_ConfigComplete(OnConfigComplete);
            }
            sectionReportWnd.TopMost = true;
            sectionReportWnd.ShowInTaskbar = false;
            Rectangle oWorkingRectangle = Screen.GetWorkingArea(sectionReportWnd);
            Point curPoint = new Point();
            curPoint.X = (oWorkingRectangle.Width / 2 - sectionReportWnd.Size.Width / 2);
            curPoint.Y = (oWorkingRectangle.Height / 2 - sectionReportWnd.Size.Height / 2);
            sectionReportWnd.Location = curPoint;
            sectionReportWnd.Show();
            // These point buttons show the form first, then set the report type, then call
            // InitConfig.
            sectionReportWnd.SetReportConfigType(ReportConfigType.Industry_Point_Data);
            sectionReportWnd.InitConfig();
        }

        public void OnIndustyTimeClick(IRibbonControl control)
        {
            if (timeSeriesReportWnd == null || timeSeriesReportWnd.IsDisposed == true)
            {
                timeSeriesReportWnd = new TimeSeriesReportForm();
                timeSeriesReportWnd.ConfigComplete += new TimeSeriesReportForm.E_ConfigComplete(OnConfigComplete);
            }
            timeSeriesReportWnd.TopMost = true;
            timeSeriesReportWnd.ShowInTaskbar = false;
            Rectangle oWorkingRectangle = Screen.GetWorkingArea(timeSeriesReportWnd);
            Point curPoint = new Point();
            curPoint.X = (oWorkingRectangle.Width / 2 - timeSeriesReportWnd.Size.Width / 2);
            curPoint.Y = (oWorkingRectangle.Height / 2 - timeSeriesReportWnd.Size.Height / 2);
            timeSeriesReportWnd.Location = curPoint;
            timeSeriesReportWnd.SetReportConfigType(ReportConfigType.Industry_Time_Data);
            timeSeriesReportWnd.Show();
        }

        public void OnIndexPointClick(IRibbonControl control)
        {
            if (sectionReportWnd == null || sectionReportWnd.IsDisposed == true)
            {
                sectionReportWnd = new SectionReportForm();
                sectionReportWnd.ConfigComplete += new SectionReportForm.E_ConfigComplete(OnConfigComplete);
            }
            sectionReportWnd.TopMost = true;
            sectionReportWnd.ShowInTaskbar = false;
            Rectangle oWorkingRectangle = Screen.GetWorkingArea(sectionReportWnd);
            Point curPoint = new Point();
            curPoint.X = (oWorkingRectangle.Width / 2 - sectionReportWnd.Size.Width / 2);
            curPoint.Y = (oWorkingRectangle.Height / 2 - sectionReportWnd.Size.Height / 2);
            sectionReportWnd.Location = curPoint;
            sectionReportWnd.Show();
            sectionReportWnd.SetReportConfigType(ReportConfigType.Index_Point_Data);
            sectionReportWnd.InitConfig();
        }

        public void OnIndexTimeClick(IRibbonControl control)
        {
            if (timeSeriesReportWnd == null || timeSeriesReportWnd.IsDisposed == true)
            {
                timeSeriesReportWnd = new TimeSeriesReportForm();
                timeSeriesReportWnd.ConfigComplete += new TimeSeriesReportForm.E_ConfigComplete(OnConfigComplete);
            }
            timeSeriesReportWnd.TopMost = true;
            timeSeriesReportWnd.ShowInTaskbar = false;
            Rectangle oWorkingRectangle = Screen.GetWorkingArea(timeSeriesReportWnd);
            Point curPoint = new Point();
            curPoint.X = (oWorkingRectangle.Width / 2 - timeSeriesReportWnd.Size.Width / 2);
            curPoint.Y = (oWorkingRectangle.Height / 2 - timeSeriesReportWnd.Size.Height / 2);
            timeSeriesReportWnd.Location = curPoint;
            timeSeriesReportWnd.SetReportConfigType(ReportConfigType.Index_Time_Data);
            timeSeriesReportWnd.Show();
        }

        public void OnIndexIndustryPointClick(IRibbonControl control)
        {
            if (sectionReportWnd == null || sectionReportWnd.IsDisposed == true)
            {
                sectionReportWnd = new SectionReportForm();
                sectionReportWnd.ConfigComplete += new SectionReportForm.E_ConfigComplete(OnConfigComplete);
            }
            sectionReportWnd.TopMost = true;
            sectionReportWnd.ShowInTaskbar = false;
            Rectangle oWorkingRectangle = Screen.GetWorkingArea(sectionReportWnd);
            Point curPoint = new Point();
            curPoint.X = (oWorkingRectangle.Width / 2 - sectionReportWnd.Size.Width / 2);
            curPoint.Y = (oWorkingRectangle.Height / 2 - sectionReportWnd.Size.Height / 2);
            sectionReportWnd.Location = curPoint;
            sectionReportWnd.Show();
            sectionReportWnd.SetReportConfigType(ReportConfigType.IndexIndustry_Point_Data);
            sectionReportWnd.InitConfig();
        }

        public void OnIndexIndustryTimeClick(IRibbonControl control)
        {
            if (timeSeriesReportWnd == null || timeSeriesReportWnd.IsDisposed == true)
            {
                timeSeriesReportWnd = new TimeSeriesReportForm();
                timeSeriesReportWnd.ConfigComplete += new TimeSeriesReportForm.E_ConfigComplete(OnConfigComplete);
            }
            timeSeriesReportWnd.TopMost = true;
            timeSeriesReportWnd.ShowInTaskbar = false;
            Rectangle oWorkingRectangle = Screen.GetWorkingArea(timeSeriesReportWnd);
            Point curPoint = new Point();
            curPoint.X = (oWorkingRectangle.Width / 2 - timeSeriesReportWnd.Size.Width / 2);
            curPoint.Y = (oWorkingRectangle.Height / 2 - timeSeriesReportWnd.Size.Height / 2);
            timeSeriesReportWnd.Location = curPoint;
            timeSeriesReportWnd.SetReportConfigType(ReportConfigType.IndexIndustry_Time_Data);
            timeSeriesReportWnd.Show();
        }

        private static void WriteArray(int rows, int columns, Microsoft.Office.Interop.Excel.Worksheet worksheet)
        {
            // Builds the values in memory so the whole block is written with one Value2
            // assignment.
            object[,] arr = new object[rows, columns];
            for (int i = 1; i <= rows; i++)
            {
                for (int j = 1; j <= columns; j++)
                {
                    arr[i - 1, j - 1] = "Test";
                }
            }
            // Worksheet Cells indexes start at 1, so the block spans from the first cell to cell
            // (rows, columns).
            Microsoft.Office.Interop.Excel.Range startCell = (Microsoft.Office.Interop.Excel.Range)worksheet.Cells[1, 1];
            Microsoft.Office.Interop.Excel.Range endCell = (Microsoft.Office.Interop.Excel.Range)worksheet.Cells[rows, columns];
            worksheet.Range[startCell, endCell].Value2 = arr;
        }

        public void OnInsertStockCodeClick(IRibbonControl control)
        {
            if (fillDataForm == null || fillDataForm.IsDisposed == true)
            {
                fillDataForm = new FillDataForm();
                fillDataForm.ConfigComplete += new FillDataForm.E_ConfigComplete(OnConfigComplete);
            }

            // The fill forms share one window; each button calls Init with its own FillDataType
            // before showing it, with no centring or TopMost as the report windows have.
            fillDataForm.Init(FillDataType.StockCodeType);
            fillDataForm.Show();
        }

        public void OnInsertIndustryCodeClick(IRibbonControl control)
        {
            if (fillDataForm == null || fillDataForm.IsDisposed == true)
            {
                fillDataForm = new FillDataForm();
                fillDataForm.ConfigComplete += new FillDataForm.E_ConfigComplete(OnConfigComplete);
            }
            fillDataForm.Init(FillDataType.EstateIndustryCodeType);
            fillDataForm.Show();
        }

        public void OnInsertIndexCodeClick(IRibbonControl control)
        {
            if (fillDataForm == null || fillDataForm.IsDisposed == true)
            {
                fillDataForm = new FillDataForm();
                fillDataForm.ConfigComplete += new FillDataForm.E_ConfigComplete(OnConfigComplete);
            }
            fillDataForm.Init(FillDataType.StockIndexCodeType);
            fillDataForm.Show();
        }

        public void OnInsertPrivateProductClick(IRibbonControl control)
        {

        }

        private void OnInsertPrivateConsultantClick(IRibbonControl control)
        {

        }

        public void OnInsertPrivateIndexClick(IRibbonControl control)
        {

        }

        public void OnInsertDateClick(IRibbonControl control)
        {
            if (fillDataForm == null || fillDataForm.IsDisposed == true)
            {
                fillDataForm = new FillDataForm();
                fillDataForm.ConfigComplete += new FillDataForm.E_ConfigComplete(OnConfigComplete);
            }
            fillDataForm.Init(FillDataType.DateFillType);
            fillDataForm.Show();
        }

        public void OnInsertOrganClick(IRibbonControl control)
        {
            if (fillDataForm == null || fillDataForm.IsDisposed == true)
            {
                fillDataForm = new FillDataForm();
                fillDataForm.ConfigComplete += new FillDataForm.E_ConfigComplete(OnConfigComplete);
            }
            fillDataForm.Init(FillDataType.OrgCodeType);
            fillDataForm.Show();
        }

        public void OnInsertResercherClick(IRibbonControl control)
        {
            if (fillDataForm == null || fillDataForm.IsDisposed == true)
            {
                fillDataForm = new FillDataForm();
                fillDataForm.ConfigComplete += new FillDataForm.E_ConfigComplete(OnConfigComplete);
            }
            fillDataForm.Init(FillDataType.ResearchCodeType);
            fillDataForm.Show();
        }

        /// <summary>
        /// 帮助文档
        /// </summary>
        public void OnHelpDocClick(IRibbonControl control)
        {
            // Process.Start hands the help address to the shell, which opens it with the default
            // handler.
            System.Diagnostics.Process.Start(Common.GetHelpUrl());
        }

        /// <summary>
        /// 检查更插件
        /// </summary>
        public void OnCheckUpdateClick(IRibbonControl control)
        {
            // One dialog appears when CheckUpdate returns true and a different form otherwise, so
            // the click always gives feedback.
            if (Common.CheckUpdate(Common.AddInUpdateInfo.Version))
            {
                UpdateTipWnd updateTipWnd = new UpdateTipWnd();
                updateTipWnd.ShowDialog();
            }
            else
            {
                UpdateTipForm updateTipForum = new UpdateTipForm();
                updateTipForum.ShowDialog();
            }
        }

        public void OnRepairedClick(IRibbonControl control)
        {
            // The repair tool is looked for in the parent of the add-in's own folder; Path.Combine
            // with one argument returns the string as it is.
            string modulePath = Directory.GetParent(Assembly.GetExecutingAssembly().Location).FullName;
            string updateExePath = Path.Combine(modulePath + "\\..\\ExcelRepairedTool.exe");
            if (File.Exists(updateExePath))
            {
                System.Diagnostics.ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo();
                startInfo.UseShellExecute = true;
                startInfo.FileName = updateExePath;
                // The RunAs verb asks for elevation, which works only because UseShellExecute is
                // true.
                startInfo.Verb = "RunAs";
                startInfo.CreateNoWindow = true;
                System.Diagnostics.Process p = new System.Diagnostics.Process();
                p.StartInfo = startInfo;
                p.Start();
            }
            else
            {
                // ServiceNotification shows the message box as a service notification, not owned
                // by any window.
                System.Windows.Forms.MessageBox.Show("抱歉, 本地缺少安装修复程序,请确认安装包的完整性!", "提示", MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
            }
        }

        private void CheckUpdateFile()
        {
            // Uses the same parent folder as OnRepairedClick; an updater found in its update
            // subfolder replaces the one in the parent folder.
            string modulePath = Directory.GetParent(Assembly.GetExecutingAssembly().Location).FullName;
            string updateSourceExePath = modulePath + "\\..";
            string fileSuccessPath = Path.Combine(updateSourceExePath + "\\update\\UpdateAddIn.exe");
            if (File.Exists(fileSuccessPath))
            {
                try
                {
                    // The copy overwrites the existing file; the staged copy is deleted only if
                    // the copy did not throw, and any failure is logged without stopping login.
                    File.Copy(fileSuccessPath, updateSourceExePath + "\\UpdateAddIn.exe", true);
                    File.Delete(fileSuccessPath);
                }
                catch (Exception ex)
                {
                    StackTrace ss = new StackTrace();
                    GGLogger.AddMsg(ss.GetFrame(0).ToString() + ": " + ex.ToString(), "Error");
                }
            }
        }

        /// <summary>
        /// websocket状态回调
        /// </summary>
        private void SetInfoTips(object status)
        {
            // Runs on the Excel context thread through OnHandleWebsocketStatus; statuses with no
            // case here are ignored.
            switch ((ConnectStatus)status)
            {
                default:
                    break;
                case ConnectStatus.RELIST_FAIL:
                    Common.mWebSocket.WebsocketStatusEvent -= OnHandleWebsocketStatus;
                    Common.mToken = "";
                    if (Common.mWebSocket != null)
                    {
                        Common.mWebSocket.CloseConnect();
                    }
                    ribbon.Invalidate();
                    MessageBox.Show("抱歉, 重新获取token失败,请检查网络后重新登录!", "提示", MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
                    break;
                // Clears the token and removes the handler like the other failure cases, but does
                // not call CloseConnect.
                case ConnectStatus.TIME_OUT:
                    Common.mWebSocket.WebsocketStatusEvent -= OnHandleWebsocketStatus;
                    Common.mToken = "";
                    ribbon.Invalidate();
                    MessageBox.Show("抱歉, 您的权限到期了!", "提示", MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
                    break;
                case ConnectStatus.KICK_OUT:
                    Common.mWebSocket.WebsocketStatusEvent -= OnHandleWebsocketStatus;
                    Common.mToken = "";
                    if (Common.mWebSocket != null)
                    {
                        Common.mWebSocket.CloseConnect();
                    }
                    ribbon.Invalidate();
                    MessageBox.Show("抱歉, 您的账号被踢出!", "提示", MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
                    break;
                // Does not log the user out; it only offers the update prompt when CheckUpdate
                // reports a newer version.
                case ConnectStatus.CLIENT_REFLUSH:
                    {
                        if (Common.CheckUpdate(Common.AddInUpdateInfo.Version))
                        {
                            UpdateTipWnd updateTipWnd = new UpdateTipWnd();
                            updateTipWnd.ShowDialog();
                        }
                    }
                    break;
                case ConnectStatus.RETRY_OUT:
                    Common.mWebSocket.WebsocketStatusEvent -= OnHandleWebsocketStatus;
                    Common.mToken = "";
                    if (Common.mWebSocket != null)
                    {
                        Common.mWebSocket.CloseConnect();
                    }
                    ribbon.Invalidate();
                    MessageBox.Show("抱歉, 服务器长时间未连接成功，请重新登录!", "提示", MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
                    break;
            }
        }

        /// <summary>
        /// 处理websocket状态回调
        /// </summary>
        private void OnHandleWebsocketStatus(object sender, WebsocketConnectEventArgs e)
        {
            // Send blocks the raising thread until SetInfoTips returns, including while any
            // message box it shows stays open.
            Common.mExcelContext.Send(SetInfoTips, e.Status);
        }

    }
}
