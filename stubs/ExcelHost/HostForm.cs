using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml.Linq;
using Extensibility;
using Microsoft.Office.Core;

namespace ExcelHost
{
    /// <summary>
    /// The host window: the add-in's ribbon as a toolbar, a grid per sheet.
    /// </summary>
    public class HostForm : Form, IRibbonUI
    {
        public readonly HostApplication App;
        public object AddIn;
        private readonly ToolStrip ribbonBar;
        private readonly TabControl tabs;
        private readonly Dictionary<HostWorksheet, DataGridView> grids = new Dictionary<HostWorksheet, DataGridView>();
        private readonly Dictionary<string, ToolStripButton> buttons = new Dictionary<string, ToolStripButton>();
        private readonly List<XElement> buttonXml = new List<XElement>();

        private class Control : IRibbonControl
        {
            public string Id { get; set; }
        }

        public HostForm()
        {
            Text = "Book1 - ExcelHost";
            ClientSize = new Size(1000, 640);
            ribbonBar = new ToolStrip { Dock = DockStyle.Top, ImageScalingSize = new Size(16, 16), LayoutStyle = ToolStripLayoutStyle.Flow };
            tabs = new TabControl { Dock = DockStyle.Fill, Alignment = TabAlignment.Bottom };
            Controls.Add(tabs);
            Controls.Add(ribbonBar);
            App = new HostApplication();
            foreach (var sheet in App.Book.Sheets)
            {
                var page = new TabPage(sheet.Name);
                var grid = NewGrid(sheet);
                page.Controls.Add(grid);
                tabs.TabPages.Add(page);
                grids[sheet] = grid;
            }
            tabs.SelectedIndexChanged += (s, e) => App.Active = App.Book.Sheets[tabs.SelectedIndex];
        }

        private DataGridView NewGrid(HostWorksheet sheet)
        {
            var grid = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersWidth = 56 };
            grid.ColumnCount = 16;
            grid.RowCount = 60;
            for (int c = 0; c < grid.ColumnCount; c++)
                grid.Columns[c].HeaderText = HostWorksheet.ColumnName(c + 1);
            for (int r = 0; r < grid.RowCount; r++)
                grid.Rows[r].HeaderCell.Value = (r + 1).ToString();
            // The cell shows its value; editing shows its formula.
            grid.CellBeginEdit += (s, e) =>
            {
                var cell = sheet.Get(e.RowIndex + 1, e.ColumnIndex + 1);
                grid[e.ColumnIndex, e.RowIndex].Value = cell?.Formula ?? cell?.Value;
            };
            grid.CellEndEdit += (s, e) => sheet.Enter(e.RowIndex + 1, e.ColumnIndex + 1, Convert.ToString(grid[e.ColumnIndex, e.RowIndex].Value));
            grid.SelectionChanged += (s, e) =>
            {
                if (App.Active != sheet)
                    return;
                if (grid.CurrentCell != null)
                    App.Current = sheet.Cell(grid.CurrentCell.RowIndex + 1, grid.CurrentCell.ColumnIndex + 1);
                var selected = grid.SelectedCells.Cast<DataGridViewCell>().ToList();
                if (selected.Count > 0)
                    App.Selected = (HostRange)sheet.get_Range(sheet.Cell(selected.Min(c => c.RowIndex) + 1, selected.Min(c => c.ColumnIndex) + 1),
                        sheet.Cell(selected.Max(c => c.RowIndex) + 1, selected.Max(c => c.ColumnIndex) + 1));
            };
            sheet.Changed += cell =>
            {
                if (cell.Row > grid.RowCount)
                {
                    int from = grid.RowCount;
                    grid.RowCount = cell.Row + 20;
                    for (int r = from; r < grid.RowCount; r++)
                        grid.Rows[r].HeaderCell.Value = (r + 1).ToString();
                }
                if (cell.Column > grid.ColumnCount)
                {
                    int from = grid.ColumnCount;
                    grid.ColumnCount = cell.Column + 4;
                    for (int c = from; c < grid.ColumnCount; c++)
                        grid.Columns[c].HeaderText = HostWorksheet.ColumnName(c + 1);
                }
                grid[cell.Column - 1, cell.Row - 1].Value = cell.Value;
            };
            return grid;
        }

        /// <summary>
        /// Loads the COM add-in as Excel does: created by its ProgId, connected, its ribbon read,
        /// startup completed, then the workbook opened.
        /// </summary>
        public void LoadAddIn(string path, string progId)
        {
            Assembly.LoadFrom(path);
            AddIn = Activator.CreateInstance(HostApplication.FindProgId(progId));
            Array custom = new object[0];
            ((IDTExtensibility2)AddIn).OnConnection(App, ext_ConnectMode.ext_cm_Startup, null, ref custom);
            BuildRibbon(((IRibbonExtensibility)AddIn).GetCustomUI("Microsoft.Excel.Workbook"));
            ((IDTExtensibility2)AddIn).OnStartupComplete(ref custom);
            App.OpenWorkbook();
        }

        private object Call(string method, params object[] args)
        {
            return AddIn.GetType().GetMethod(method).Invoke(AddIn, args);
        }

        private void BuildRibbon(string xml)
        {
            var root = XDocument.Parse(xml).Root;
            XNamespace ns = root.Name.Namespace;
            string loadImage = (string)root.Attribute("loadImage");
            foreach (var group in root.Descendants(ns + "group"))
            {
                if (ribbonBar.Items.Count > 0)
                    ribbonBar.Items.Add(new ToolStripSeparator());
                foreach (var x in group.Elements(ns + "button"))
                {
                    string id = (string)x.Attribute("id");
                    var button = new ToolStripButton { Name = id, Text = (string)x.Attribute("label") ?? "", DisplayStyle = ToolStripItemDisplayStyle.ImageAndText };
                    string image = (string)x.Attribute("image");
                    if (image != null && loadImage != null)
                        button.Image = (Image)Call(loadImage, image);
                    string action = (string)x.Attribute("onAction");
                    button.Click += (s, e) => Call(action, new Control { Id = id });
                    ribbonBar.Items.Add(button);
                    buttons[id] = button;
                    buttonXml.Add(x);
                }
            }
            string onLoad = (string)root.Attribute("onLoad");
            if (onLoad != null)
                Call(onLoad, this);
            Invalidate();
        }

        /// <summary>
        /// IRibbonUI.Invalidate: every getLabel and getEnabled is asked again.
        /// </summary>
        public new void Invalidate()
        {
            foreach (var x in buttonXml)
            {
                var control = new Control { Id = (string)x.Attribute("id") };
                var button = buttons[control.Id];
                if (x.Attribute("getLabel") != null)
                    button.Text = (string)Call((string)x.Attribute("getLabel"), control);
                if (x.Attribute("getEnabled") != null)
                    button.Enabled = (bool)Call((string)x.Attribute("getEnabled"), control);
            }
        }

        public ToolStripButton Button(string id)
        {
            return buttons[id];
        }

        public DataGridView Grid(HostWorksheet sheet)
        {
            return grids[sheet];
        }
    }
}
