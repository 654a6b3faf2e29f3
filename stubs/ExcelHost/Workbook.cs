using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Threading;
using Microsoft.Office.Interop.Excel;

namespace ExcelHost
{
    /// <summary>
    /// Excel's Application, in memory: one workbook, the functions of loaded automation add-ins,
    /// and the RTD servers they call.
    /// </summary>
    public class HostApplication : Application, AddIns, WorksheetFunction
    {
        public readonly HostWorkbook Book;
        public HostWorksheet Active;
        public HostRange Current;
        public HostRange Selected;
        internal HostRange CallerCell;
        internal readonly Dictionary<string, Tuple<object, MethodInfo>> Functions = new Dictionary<string, Tuple<object, MethodInfo>>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, Rtd> rtdServers = new Dictionary<string, Rtd>();
        private readonly SynchronizationContext context;

        public event AppEvents_WorkbookOpenEventHandler WorkbookOpen;

        public HostApplication()
        {
            context = SynchronizationContext.Current ?? new SynchronizationContext();
            Book = new HostWorkbook(this, "Book1", "Sheet1", "Sheet2");
            Active = Book.Sheets[0];
            Current = Selected = Active.Cell(1, 1);
        }

        public void OpenWorkbook()
        {
            WorkbookOpen?.Invoke(Book);
        }

        public object ActiveSheet => Active;
        public Workbook ActiveWorkbook => Book;
        public Range ActiveCell => Current;
        public object Selection => Selected;
        public object get_Caller(object Index) => CallerCell;
        /// <summary>
        /// Always true in this stub; Excel gives false while a cell is being edited.
        /// </summary>
        public bool Ready => true;
        /// <summary>
        /// Only stored in this stub; nothing redraws differently, while Excel stops repainting as
        /// long as it is false.
        /// </summary>
        public bool ScreenUpdating { get; set; } = true;
        public AddIns AddIns => this;
        public WorksheetFunction WorksheetFunction => this;

        /// <summary>
        /// "A1", "$A$1:$B$2", or an external "[Book1]Sheet1!$A$1".
        /// </summary>
        public Range get_Range(object Cell1, object Cell2)
        {
            string text = Cell1.ToString();
            HostWorksheet sheet = Active;
            int k = text.LastIndexOf('!');
            if (k >= 0)
            {
                string sheetName = Regex.Replace(text.Substring(0, k), @"^\[[^\]]*\]", "").Trim('\'');
                // Sheet names are matched case-sensitively in this stub, unlike Excel.
                sheet = Book.Sheets.First(s => s.Name == sheetName);
                text = text.Substring(k + 1);
            }
            return sheet.get_Range(text, Cell2);
        }

        public AddIn Add(string Filename, object CopyFile)
        {
            return new HostAddIn(this, Filename);
        }

        /// <summary>
        /// Excel's RTD: one server per ProgId, a topic per calling cell and its topic strings. A
        /// cell that asks again with the same strings gets the topic's current value.
        /// </summary>
        public object RTD(object progID, object server, params object[] topics)
        {
            Rtd rtd;
            if (!rtdServers.TryGetValue(progID.ToString(), out rtd))
            {
                rtd = new Rtd(this, (IRtdServer)Activator.CreateInstance(FindProgId(progID.ToString())));
                rtdServers[progID.ToString()] = rtd;
            }
            return rtd.Value(CallerCell, topics.Select(t => t.ToString()).ToArray());
        }

        internal void Disconnect(HostCell cell)
        {
            foreach (var rtd in rtdServers.Values)
            {
                rtd.Disconnect(cell);
            }
        }

        internal void Post(Action action)
        {
            context.Post(_ => action(), null);
        }

        internal static Type FindProgId(string progId)
        {
            return AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null).ToArray(); } })
                .First(t => t.GetCustomAttribute<ProgIdAttribute>()?.Value == progId);
        }
    }

    /// <summary>
    /// An automation add-in: installing it makes the public methods of its COM-registered class
    /// worksheet functions.
    /// </summary>
    public class HostAddIn : AddIn
    {
        private readonly HostApplication app;
        private readonly string path;
        private bool installed;

        public HostAddIn(HostApplication app, string path)
        {
            this.app = app;
            this.path = path;
        }

        public bool Installed
        {
            get { return installed; }
            set
            {
                // Setting Installed to false leaves the functions in place in this stub, unlike
                // Excel, which unloads the add-in.
                if (value && !installed)
                {
                    foreach (var type in Assembly.LoadFrom(path).GetTypes().Where(t => t.GetCustomAttribute<ProgIdAttribute>() != null && IsRegistered(t)))
                    {
                        object instance = Activator.CreateInstance(type);
                        var rtdMethods = typeof(IRtdServer).IsAssignableFrom(type) ? type.GetInterfaceMap(typeof(IRtdServer)).TargetMethods : new MethodInfo[0];
                        foreach (var method in type.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly).Where(m => !m.IsSpecialName && !rtdMethods.Contains(m)))
                        {
                            app.Functions[method.Name] = Tuple.Create(instance, method);
                        }
                    }
                }
                installed = value;
            }
        }

        /// <summary>
        /// The class registers itself as programmable through a ComRegisterFunction of its own or
        /// of a base class.
        /// </summary>
        private static bool IsRegistered(Type type)
        {
            for (Type t = type; t != null; t = t.BaseType)
            {
                if (t.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static).Any(m => m.GetCustomAttribute<ComRegisterFunctionAttribute>() != null))
                    return true;
            }
            return false;
        }
    }

    /// <summary>
    /// One RTD server: topics by id and by cell, UpdateNotify leads to RefreshData and the new
    /// values go into the cells.
    /// </summary>
    internal class Rtd : IRTDUpdateEvent
    {
        private readonly HostApplication app;
        private readonly IRtdServer server;
        private readonly Dictionary<int, HostCell> cells = new Dictionary<int, HostCell>();
        private int nextTopic;

        public Rtd(HostApplication app, IRtdServer server)
        {
            this.app = app;
            this.server = server;
            server.ServerStart(this);
        }

        public object Value(HostRange caller, string[] topics)
        {
            HostCell cell = caller.Sheet.Get(caller.Row, caller.Column, true);
            string key = string.Join("\u0001", topics);
            if (cell.Topic != 0 && cell.TopicKey == key)
            {
                return cell.Value;
            }
            Disconnect(cell);
            int topic = ++nextTopic;
            Array strings = topics;
            bool getNew = true;
            object value = server.ConnectData(topic, ref strings, ref getNew);
            cell.Topic = topic;
            cell.TopicKey = key;
            cells[topic] = cell;
            return value;
        }

        public void Disconnect(HostCell cell)
        {
            if (cell.Topic != 0 && cells.Remove(cell.Topic))
            {
                server.DisconnectData(cell.Topic);
                cell.Topic = 0;
            }
        }

        public void UpdateNotify()
        {
            app.Post(() =>
            {
                int count = 0;
                Array data = server.RefreshData(ref count);
                for (int i = 0; i < count; i++)
                {
                    if (cells.TryGetValue(Convert.ToInt32(data.GetValue(0, i)), out HostCell cell))
                    {
                        // The pushed value goes straight into the cell in this stub; Excel instead
                        // recalculates the cell's formula, which calls RTD again.
                        cell.Sheet.Show(cell, data.GetValue(1, i));
                    }
                }
            });
        }
    }

    public class HostWorkbook : Workbook, Sheets
    {
        public readonly List<HostWorksheet> Sheets;

        public HostWorkbook(HostApplication app, string name, params string[] sheets)
        {
            Name = name;
            Sheets = sheets.Select(s => new HostWorksheet(app, this, s)).ToList();
        }

        public string Name { get; }
        Sheets Workbook.Worksheets => this;
        public XlFileFormat FileFormat => XlFileFormat.xlOpenXMLWorkbook;
        public int Count => Sheets.Count;
        public IEnumerator GetEnumerator() => Sheets.GetEnumerator();
    }

    public class HostCell
    {
        public HostWorksheet Sheet;
        public int Row, Column;
        public object Value;
        public string Formula;
        internal int Topic;
        internal string TopicKey;
    }

    /// <summary>
    /// A sheet: cells by row and column, a formula "=NAME(args)" evaluated by the loaded
    /// worksheet functions.
    /// </summary>
    public class HostWorksheet : Worksheet
    {
        private readonly HostApplication app;
        public readonly HostWorkbook Book;
        private readonly Dictionary<Tuple<int, int>, HostCell> cells = new Dictionary<Tuple<int, int>, HostCell>();

        /// <summary>
        /// A cell's shown value changed.
        /// </summary>
        public event Action<HostCell> Changed;

        public HostWorksheet(HostApplication app, HostWorkbook book, string name)
        {
            this.app = app;
            Book = book;
            Name = name;
        }

        public string Name { get; }
        public Range Cells => new HostRange(this, 1, 1, 1048576, 16384);
        public HostRange Cell(int row, int column) => new HostRange(this, row, column, 1, 1);

        public Range get_Range(object Cell1, object Cell2)
        {
            var first = Cell1 as HostRange ?? Parse(Cell1.ToString());
            var last = Cell2 == null || Cell2 is Missing ? first : Cell2 as HostRange ?? Parse(Cell2.ToString());
            int r2 = Math.Max(first.Row + first.Rows - 1, last.Row + last.Rows - 1), c2 = Math.Max(first.Column + first.Columns - 1, last.Column + last.Columns - 1);
            int r1 = Math.Min(first.Row, last.Row), c1 = Math.Min(first.Column, last.Column);
            return new HostRange(this, r1, c1, r2 - r1 + 1, c2 - c1 + 1);
        }

        private HostRange Parse(string address)
        {
            var parts = address.Replace("$", "").Split(':').Select(p => Regex.Match(p, @"^([A-Za-z]+)(\d+)$")).ToArray();
            var cellsOf = parts.Select(m => Cell(int.Parse(m.Groups[2].Value), ColumnNumber(m.Groups[1].Value))).ToArray();
            return cellsOf.Length == 1 ? cellsOf[0] : (HostRange)get_Range(cellsOf[0], cellsOf[1]);
        }

        public static int ColumnNumber(string letters)
        {
            return letters.ToUpperInvariant().Aggregate(0, (n, ch) => n * 26 + ch - 'A' + 1);
        }

        public static string ColumnName(int column)
        {
            string name = "";
            for (; column > 0; column = (column - 1) / 26)
            {
                name = (char)('A' + (column - 1) % 26) + name;
            }
            return name;
        }

        public HostCell Get(int row, int column, bool create = false)
        {
            var key = Tuple.Create(row, column);
            if (!cells.TryGetValue(key, out HostCell cell) && create)
            {
                cell = new HostCell { Sheet = this, Row = row, Column = column };
                cells[key] = cell;
            }
            return cell;
        }

        /// <summary>
        /// What typing into a cell does: "=..." enters a formula, anything else a value.
        /// </summary>
        public void Enter(int row, int column, object value)
        {
            HostCell cell = Get(row, column, true);
            string text = value as string;
            app.Disconnect(cell);
            if (text != null && text.StartsWith("="))
            {
                cell.Formula = text;
                Show(cell, Evaluate(cell));
            }
            else
            {
                cell.Formula = null;
                Show(cell, text != null && double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out double d) ? d : value);
            }
        }

        internal void Show(HostCell cell, object value)
        {
            cell.Value = value;
            Changed?.Invoke(cell);
        }

        private object Evaluate(HostCell cell)
        {
            // A formula can only be a single function call in this stub; anything else gives
            // #NAME?, where Excel would evaluate it.
            var m = Regex.Match(cell.Formula, @"^=\s*([A-Za-z_][A-Za-z0-9_]*)\s*\((.*)\)\s*$");
            if (!m.Success || !app.Functions.TryGetValue(m.Groups[1].Value, out var function))
            {
                // Errors are plain strings in this stub; Excel gives error values, which interop
                // hands over as Int32 codes.
                return "#NAME?";
            }
            var args = new List<object>();
            foreach (Match a in Regex.Matches(m.Groups[2].Value, "\\s*(\"(?<s>[^\"]*)\"|(?<r>\\$?[A-Za-z]+\\$?\\d+)|(?<n>[^,]*?))\\s*(,|$)"))
            {
                if (a.Length == 0)
                    break;
                if (a.Groups["s"].Success)
                    args.Add(a.Groups["s"].Value);
                else if (a.Groups["r"].Success)
                    args.Add(((HostRange)get_Range(a.Groups["r"].Value, null)).Value2);
                else
                    args.Add(double.TryParse(a.Groups["n"].Value, NumberStyles.Float, CultureInfo.InvariantCulture, out double d) ? (object)d : a.Groups["n"].Value);
            }
            var parameters = function.Item2.GetParameters();
            if (args.Count > parameters.Length)
            {
                return "#VALUE!";
            }
            while (args.Count < parameters.Length)
            {
                args.Add(Missing.Value);
            }
            app.CallerCell = Cell(cell.Row, cell.Column);
            try
            {
                return function.Item2.Invoke(function.Item1, args.ToArray());
            }
            catch (TargetInvocationException e)
            {
                return "#VALUE! " + e.InnerException?.Message;
            }
            finally
            {
                app.CallerCell = null;
            }
        }
    }

    /// <summary>
    /// A block of cells. Writing a string that starts with "=" enters a formula, as in Excel.
    /// </summary>
    public class HostRange : Range
    {
        public readonly HostWorksheet Sheet;
        public readonly int Rows, Columns;

        public HostRange(HostWorksheet sheet, int row, int column, int rows, int columns)
        {
            Sheet = sheet;
            Row = row;
            Column = column;
            Rows = rows;
            Columns = columns;
        }

        public int Row { get; }
        public int Column { get; }

        public object Value2
        {
            get
            {
                if (Rows == 1 && Columns == 1)
                    return Sheet.Get(Row, Column)?.Value;
                var values = (object[,])Array.CreateInstance(typeof(object), new[] { Rows, Columns }, new[] { 1, 1 });
                for (int r = 0; r < Rows; r++)
                    for (int c = 0; c < Columns; c++)
                        values[r + 1, c + 1] = Sheet.Get(Row + r, Column + c)?.Value;
                return values;
            }
            set
            {
                var array = value as Array;
                for (int r = 0; r < Rows; r++)
                {
                    for (int c = 0; c < Columns; c++)
                    {
                        object v = value;
                        if (array != null)
                        {
                            int ar = array.GetLowerBound(0) + r, ac = array.GetLowerBound(1) + c;
                            // Cells past the end of the array get null in this stub; Excel fills
                            // them with #N/A.
                            v = ar <= array.GetUpperBound(0) && ac <= array.GetUpperBound(1) ? array.GetValue(ar, ac) : null;
                        }
                        Sheet.Enter(Row + r, Column + c, v);
                    }
                }
            }
        }

        public Range get_Resize(object RowSize, object ColumnSize)
        {
            return new HostRange(Sheet, Row, Column, Size(RowSize, Rows), Size(ColumnSize, Columns));
        }

        public Range get_Offset(object RowOffset, object ColumnOffset)
        {
            return new HostRange(Sheet, Row + Size(RowOffset, 0), Column + Size(ColumnOffset, 0), Rows, Columns);
        }

        private static int Size(object value, int otherwise)
        {
            return value == null || value is Missing ? otherwise : Convert.ToInt32(value);
        }

        public string get_Address(object RowAbsolute, object ColumnAbsolute, XlReferenceStyle ReferenceStyle, object External, object RelativeTo)
        {
            // The absolute, style and relative-to arguments are ignored, so the address is always
            // absolute A1, unlike Excel.
            string address = "$" + HostWorksheet.ColumnName(Column) + "$" + Row;
            if (Rows > 1 || Columns > 1)
                address += ":$" + HostWorksheet.ColumnName(Column + Columns - 1) + "$" + (Row + Rows - 1);
            return External is bool external && external ? string.Format("[{0}]{1}!{2}", Sheet.Book.Name, Sheet.Name, address) : address;
        }

        public object get_Item(object RowIndex, object ColumnIndex)
        {
            // A lone RowIndex counts rows in this stub; Excel counts it across a multi-column
            // range left to right, then down.
            return new HostRange(Sheet, Row + Convert.ToInt32(RowIndex) - 1, Column + Size(ColumnIndex, 1) - 1, 1, 1);
        }

        public IEnumerator GetEnumerator()
        {
            for (int r = 0; r < Rows; r++)
                for (int c = 0; c < Columns; c++)
                    yield return new HostRange(Sheet, Row + r, Column + c, 1, 1);
        }
    }
}
