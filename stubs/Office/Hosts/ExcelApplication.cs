// Stand-in for Excel: one workbook with one sheet of cells, its controls, add-ins and VBA project, in memory.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using AddinExpress.MSO;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.Win32;
using Office = Microsoft.Office.Core;
using Excel = Pelmevia.Excel9.Interop.Excel;
using VBIDE = Microsoft.Vbe.Interop;

namespace OfficeStandIn
{
    // The application holds its one workbook, so it is also that workbook and the Workbooks collection.
    public class ExcelApplication : HostApplication, Excel._Application, Excel.Workbooks, Excel.Workbook
    {
        public readonly ExcelWorksheet Sheet;
        public readonly VbaProject VBProject = new VbaProject();
        object selection;
        ExcelRange range;

        public ExcelApplication()
        {
            Sheet = new ExcelWorksheet(this);
            selection = range = Sheet.Range("A1");
            CommandBarImpl standard = CommandBars.Add("Standard");
            standard.Visible = true;
            ButtonImpl painter = (ButtonImpl)standard.Controls.Add(Office.MsoControlType.msoControlButton, 1605);
            painter.Caption = "Format Painter";
            painter.Toggle = true;
        }

        // "9.0" is Excel 2000.
        public string Version { get; set; } = "11.0";
        public object Selection => selection;
        public Excel.Range ActiveCell => new ExcelRange(Sheet, range.Row, range.Column, range.Row, range.Column);
        public object ActiveSheet => Sheet;
        public Excel.Workbook ActiveWorkbook => this;
        Excel.Workbooks Excel._Application.Workbooks => this;
        /// <summary>
        /// The count is always one here, whereas Excel counts every open workbook.
        /// </summary>
        int Excel.Workbooks.Count => 1;
        VBIDE.VBProject Excel.Workbook.VBProject => VBProject;
        Office.CommandBars Excel._Application.CommandBars => CommandBars;
        Excel.AddIns Excel._Application.AddIns => new ExcelAddIns();

        public ExcelRange Range(string address) => Sheet.Range(address);

        // The user selects cells.
        public void Select(string address)
        {
            selection = range = Range(address);
            RaiseEvents<ADXExcelAppEvents>(e => e.RaiseSheetSelectionChange(Sheet, range));
        }

        // The user clicks a control on the sheet: Excel selects it, then the click reaches the mouse hook.
        public bool Click(ExcelOLEObject obj)
        {
            obj.Select(false);
            return Click((int)(obj.Left + obj.Width / 2), (int)(obj.Top + obj.Height / 2));
        }

        internal void SelectObject(ExcelOLEObject obj) => selection = obj;

        // Delete clears the selected cells, or deletes the selected control and selects the cells again.
        public void SendKeys(object Keys, object Wait)
        {
            // Every key string other than "{DEL}" is ignored here, and so is Wait, whereas Excel's
            // SendKeys passes any keystrokes to the active window.
            if ((string)Keys != "{DEL}")
                return;
            ExcelOLEObject obj = selection as ExcelOLEObject;
            if (obj != null)
            {
                Sheet.Objects.Remove(obj);
                selection = range;
            }
            else
                range.Value = null;
        }

        // Content changed by the user or by code: linked controls take their cell's text, then SheetChange.
        internal void Changed(ExcelRange changed)
        {
            foreach (ExcelOLEObject obj in Sheet.Objects)
                if (obj.LinkedCell.Length > 0 && changed.Contains(Range(obj.LinkedCell)))
                    obj.FollowLinkedCell();
            RaiseEvents<ADXExcelAppEvents>(e => e.RaiseSheetChange(Sheet, changed));
        }
    }

    // The sheet's OLE objects are also its shapes.
    public class ExcelWorksheet : Excel.Worksheet, Excel.OLEObjects, Excel.Shapes
    {
        const double DefaultColumnWidth = 8.43, DefaultRowHeight = 12.75;
        internal readonly ExcelApplication App;
        internal Dictionary<(int, int), ExcelCell> Cells = new Dictionary<(int, int), ExcelCell>();
        internal readonly Dictionary<int, double> ColumnWidths = new Dictionary<int, double>(), RowHeights = new Dictionary<int, double>();
        public readonly List<ExcelOLEObject> Objects = new List<ExcelOLEObject>();
        // The one control class that can be inserted; any other is refused.
        public string InsertableProgId = "BarcodeMaker.QuadeTiaXCtrl.1";

        internal ExcelWorksheet(ExcelApplication app) { App = app; }

        public Excel.Shapes Shapes => this;
        /// <summary>
        /// Index is ignored and the whole collection is returned, whereas Excel's OLEObjects(Index)
        /// gives the one object with that number or name.
        /// </summary>
        public object OLEObjects(object Index) => this;
        IEnumerator IEnumerable.GetEnumerator() => new HostEnumerator(Objects);

        public Excel.OLEObject Add(object ClassType, object Filename, object Link, object DisplayAsIcon, object IconFileName,
            object IconIndex, object IconLabel, object Left, object Top, object Width, object Height)
        {
            if ((ClassType as string) != InsertableProgId)
                throw new COMException("Cannot insert object.", unchecked((int)0x800A03EC));
            ExcelOLEObject obj = new ExcelOLEObject(App, (string)ClassType,
                Convert.ToDouble(Left), Convert.ToDouble(Top), Convert.ToDouble(Width), Convert.ToDouble(Height));
            Objects.Add(obj);
            return obj;
        }

        // "B3", "$B$3", "A1:A3", optionally after "Sheet1!".
        public ExcelRange Range(string address)
        {
            // Only single cells and rectangles written with column letters and row digits are
            // accepted. Whole columns such as "A:A", whole rows, names and unions throw here,
            // though Excel's Range accepts them all.
            Match m = Regex.Match(address, @"^(?:.*!)?\$?([A-Z]+)\$?(\d+)(?::\$?([A-Z]+)\$?(\d+))?$", RegexOptions.IgnoreCase);
            if (!m.Success)
                throw new COMException("Exception from HRESULT: 0x800A03EC", unchecked((int)0x800A03EC));
            int row = int.Parse(m.Groups[2].Value), col = Column(m.Groups[1].Value);
            return m.Groups[3].Success
                ? new ExcelRange(this, row, col, int.Parse(m.Groups[4].Value), Column(m.Groups[3].Value))
                : new ExcelRange(this, row, col, row, col);
        }

        static int Column(string letters)
        {
            int col = 0;
            foreach (char ch in letters.ToUpperInvariant())
                col = col * 26 + ch - 'A' + 1;
            return col;
        }

        internal ExcelCell Cell(int row, int col)
        {
            ExcelCell cell;
            if (!Cells.TryGetValue((row, col), out cell))
                Cells[(row, col)] = cell = new ExcelCell();
            return cell;
        }

        // Column widths are in characters of the default font (Arial 10: 5.25 points each plus 3.75), row heights in points.
        internal double ColumnWidth(int col) => ColumnWidths.TryGetValue(col, out double w) ? w : DefaultColumnWidth;
        internal double RowHeight(int row) => RowHeights.TryGetValue(row, out double h) ? h : DefaultRowHeight;
        internal double Left(int col) => Enumerable.Range(1, col - 1).Sum(c => ColumnWidth(c) * 5.25 + 3.75);
        internal double Top(int row) => Enumerable.Range(1, row - 1).Sum(r => RowHeight(r));

        // Deleting cells shifts the cells below them up.
        internal void DeleteUp(ExcelRange r)
        {
            var kept = new Dictionary<(int, int), ExcelCell>();
            foreach (var kv in Cells)
            {
                int row = kv.Key.Item1, col = kv.Key.Item2;
                bool below = col >= r.Column && col <= r.LastColumn && row >= r.Row;
                if (below && row <= r.LastRow)
                    continue;
                kept[(below ? row - (r.LastRow - r.Row + 1) : row, col)] = kv.Value;
            }
            Cells = kept;
        }
    }

    // A rectangle of cells; reading gives its first cell's content and format, writing sets every cell.
    public class ExcelRange : Excel.Range
    {
        readonly ExcelWorksheet sheet;
        public readonly int Row, Column, LastRow, LastColumn;

        internal ExcelRange(ExcelWorksheet sheet, int row, int col, int lastRow, int lastCol)
        {
            this.sheet = sheet;
            Row = row; Column = col; LastRow = lastRow; LastColumn = lastCol;
        }

        ExcelCell First => sheet.Cell(Row, Column);
        IEnumerable<ExcelRange> Each() =>
            from r in Enumerable.Range(Row, LastRow - Row + 1)
            from c in Enumerable.Range(Column, LastColumn - Column + 1)
            select new ExcelRange(sheet, r, c, r, c);
        internal bool Contains(ExcelRange r) => r.Row >= Row && r.LastRow <= LastRow && r.Column >= Column && r.LastColumn <= LastColumn;

        public int Count => (LastRow - Row + 1) * (LastColumn - Column + 1);
        public Excel.Range Cells => this;
        /// <summary>
        /// Columns and Rows give this same range, so their Count is the number of cells. For
        /// "A1:B3", Excel's Columns.Count is 2, but here it is 3 rows times 2 columns, which is 6.
        /// </summary>
        public Excel.Range Columns => this;
        public Excel.Range Rows => this;
        public IEnumerator GetEnumerator() => new HostEnumerator(Each());

        public object Value
        {
            get => First.Value;
            set
            {
                foreach (ExcelRange cell in Each())
                    cell.First.Enter(value);
                sheet.App.Changed(this);
            }
        }
        public object Formula { get => First.Formula ?? ExcelCell.Show(First.Value); set => Value = value; }
        /// <summary>
        /// The text is the value in "G15" form, whatever the number format or column width. Excel's
        /// Text shows the formatted value, and "####" when the column is too narrow.
        /// </summary>
        public object Text => ExcelCell.Show(First.Value);
        public object Left => sheet.Left(Column);
        public object Top => sheet.Top(Row);
        public object ColumnWidth
        {
            get => sheet.ColumnWidth(Column);
            set { for (int c = Column; c <= LastColumn; c++) sheet.ColumnWidths[c] = Convert.ToDouble(value); }
        }
        public object RowHeight
        {
            get => sheet.RowHeight(Row);
            set { for (int r = Row; r <= LastRow; r++) sheet.RowHeights[r] = Convert.ToDouble(value); }
        }
        public Excel.Font Font => First.Font;
        public Excel.Interior Interior => First.Interior;

        /// <summary>
        /// ReferenceStyle, External and RelativeTo are ignored here, so xlR1C1 still gives an
        /// A1-style address and no sheet name is added, unlike in Excel.
        /// </summary>
        public string get_Address(object RowAbsolute, object ColumnAbsolute, Excel.XlReferenceStyle ReferenceStyle, object External, object RelativeTo)
        {
            string rowMark = RowAbsolute is bool && !(bool)RowAbsolute ? "" : "$";
            string colMark = ColumnAbsolute is bool && !(bool)ColumnAbsolute ? "" : "$";
            string address = colMark + Letters(Column) + rowMark + Row;
            return Count == 1 ? address : address + ":" + colMark + Letters(LastColumn) + rowMark + LastRow;
        }

        static string Letters(int col)
        {
            string s = "";
            for (; col > 0; col = (col - 1) / 26)
                s = (char)('A' + (col - 1) % 26) + s;
            return s;
        }

        // Fitting to the contents is not laid out here: widths and heights stay as they are.
        public object AutoFit() => null;

        /// <summary>
        /// Shift is ignored and the cells below always move up, whereas Excel moves cells in from
        /// the right when given xlShiftToLeft.
        /// </summary>
        public object Delete(object Shift)
        {
            sheet.DeleteUp(this);
            sheet.App.Changed(this);
            return null;
        }
    }

    // Entered text is typed as in Excel: numbers and TRUE/FALSE become values, "=..." a formula. Formulas are
    // kept as Excel shows them (TRUE/FALSE upper-case) and not evaluated: the cell keeps showing its last value.
    class ExcelCell
    {
        public object Value;
        public string Formula;
        public readonly ExcelFont Font = new ExcelFont();
        public readonly ExcelInterior Interior = new ExcelInterior();

        public void Enter(object v)
        {
            string s = v as string;
            if (s != null && s.Length > 1 && s[0] == '=')
            {
                string[] parts = s.Split('"');
                for (int i = 0; i < parts.Length; i += 2)
                    parts[i] = Regex.Replace(parts[i], @"\b(true|false)\b", m => m.Value.ToUpperInvariant(), RegexOptions.IgnoreCase);
                Formula = string.Join("\"", parts);
                return;
            }
            Formula = null;
            if (s == null)
                Value = v == null || v is bool ? v : (object)Convert.ToDouble(v, CultureInfo.InvariantCulture);
            else if (s.Length == 0)
                Value = null;
            else if (double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out double d))
                Value = d;
            else if (bool.TryParse(s, out bool b))
                Value = b;
            else
                Value = s;
        }

        public static string Show(object v) =>
            v == null ? "" : v is bool ? ((bool)v ? "TRUE" : "FALSE") : v is double ? ((double)v).ToString("G15", CultureInfo.InvariantCulture) : (string)v;
    }

    public class ExcelFont : Excel.Font
    {
        double size = 10;
        int colorIndex = -4105;
        public object Name { get; set; } = "Arial";
        public object Size { get => size; set => size = Convert.ToDouble(value); }
        public object Bold { get; set; } = false;
        public object Italic { get; set; } = false;
        public object Underline { get; set; } = false;
        public object Shadow { get; set; } = false;
        public object Strikethrough { get; set; } = false;
        public object Subscript { get; set; } = false;
        public object ColorIndex { get => colorIndex; set => colorIndex = Convert.ToInt32(value); }
    }

    public class ExcelInterior : Excel.Interior
    {
        int colorIndex = -4142;
        public object ColorIndex { get => colorIndex; set => colorIndex = Convert.ToInt32(value); }
    }

    // A control on the sheet, which is also its shape and that shape's OLE format. Position and size in points.
    public class ExcelOLEObject : Excel.OLEObject, Excel.Shape, Excel.OLEFormat
    {
        readonly ExcelApplication app;
        string linkedCell = "";
        public readonly double Left, Top, Width, Height;

        // The sheet's points are the screen's pixels here: the control is shown where the mouse finds it.
        internal ExcelOLEObject(ExcelApplication app, string progId, double left, double top, double width, double height)
        {
            this.app = app;
            ProgId = progId;
            Left = left; Top = top; Width = width; Height = height;
            Object = new SeldeZa.QuadeTiaXClass
            {
                Bounds = new RECT { left = (int)left, top = (int)top, right = (int)(left + width), bottom = (int)(top + height) }
            };
        }

        public string ProgId { get; }
        public object Object { get; }
        Excel.OLEFormat Excel.Shape.OLEFormat => this;
        object Excel.OLEFormat.Object => this;

        public string LinkedCell
        {
            get => linkedCell;
            set
            {
                linkedCell = value;
                FollowLinkedCell();
            }
        }

        // The control's value follows its linked cell ("" for none).
        internal void FollowLinkedCell()
        {
            if (linkedCell.Length > 0)
                ((SeldeZa.QuadeTiaX)Object).Value = (string)app.Range(linkedCell).Text;
        }

        public object Select(object Replace)
        {
            app.SelectObject(this);
            return null;
        }

        // In-place activation, the control's primary verb.
        public object Activate()
        {
            ((IOleObject)Object).DoVerb(0, null, null, 0, IntPtr.Zero, null);
            return null;
        }
    }

    // The automation add-ins registered through Add-in Express (values named by ProgId under its registry key), installed.
    class ExcelAddIns : Excel.AddIns
    {
        public IEnumerator GetEnumerator()
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Office\Excel\AutomationAddins"))
                return new HostEnumerator((key?.GetValueNames() ?? new string[0]).Select(n => new AddIn { Title = n }));
        }

        class AddIn : Excel.AddIn
        {
            public string Title { get; set; }
            public bool Installed => true;
        }
    }

    // The workbook's VBA project, also the editor that shows it as the active project. It starts with the
    // workbook's and the sheet's modules, empty, and the VBA and Excel references.
    public class VbaProject : VBIDE.VBProject, VBIDE.VBE, VBIDE.VBComponents
    {
        public readonly List<VbaComponent> Components = new List<VbaComponent>();
        public readonly VbaReferences References = new VbaReferences();

        public VbaProject()
        {
            Components.Add(new VbaComponent(this));
            Components.Add(new VbaComponent(this));
        }

        public VBIDE.VBComponents VBComponents => this;
        VBIDE.References VBIDE.VBProject.References => References;
        public VBIDE.VBProject ActiveVBProject => this;
        public IEnumerator GetEnumerator() => new HostEnumerator(Components);

        public VBIDE.VBComponent Add(VBIDE.vbext_ComponentType ComponentType)
        {
            // ComponentType is ignored here and every kind becomes an empty module, unlike the VBA
            // editor, which makes a class module or a form as asked.
            VbaComponent module = new VbaComponent(this);
            Components.Add(module);
            return module;
        }
    }

    public class VbaReferences : VBIDE.References
    {
        public readonly List<VbaReference> Items = new List<VbaReference>
        {
            new VbaReference { FullPath = @"C:\Program Files\Common Files\Microsoft Shared\VBA\VBA6\VBE6.DLL" },
            new VbaReference { FullPath = @"C:\Program Files\Microsoft Office\Office\EXCEL9.OLB" },
        };

        public IEnumerator GetEnumerator() => new HostEnumerator(Items);

        public VBIDE.Reference AddFromFile(string FileName)
        {
            // Any path is added without being loaded or checked. The VBA editor's AddFromFile
            // raises an error for a file that is not a type library or that is already referenced.
            VbaReference reference = new VbaReference { FullPath = FileName };
            Items.Add(reference);
            return reference;
        }
    }

    public class VbaReference : VBIDE.Reference
    {
        public string FullPath { get; set; }
    }

    // A module and its code, held as lines. A procedure runs from its declaration line, or from the line after
    // the procedure before it, to its End line, as the VBA editor counts them.
    public class VbaComponent : VBIDE.VBComponent, VBIDE.CodeModule
    {
        readonly VbaProject project;
        public readonly List<string> Lines = new List<string>();

        internal VbaComponent(VbaProject project) { this.project = project; }

        public VBIDE.CodeModule CodeModule => this;
        public VBIDE.VBE VBE => project;
        public int CountOfLines => Lines.Count;

        // The text goes before the first procedure, or at the end when there is none.
        public void AddFromString(string String)
        {
            List<string> added = String.Split(new[] { "\r\n", "\n" }, StringSplitOptions.None).ToList();
            if (added[added.Count - 1].Length == 0)
                added.RemoveAt(added.Count - 1);
            var procs = Procedures();
            Lines.InsertRange(procs.Count > 0 ? procs[0].Start - 1 : Lines.Count, added);
        }

        public void DeleteLines(int StartLine, int Count) => Lines.RemoveRange(StartLine - 1, Count);

        public string get_ProcOfLine(int Line, out VBIDE.vbext_ProcKind ProcKind)
        {
            var proc = Procedures().FirstOrDefault(p => Line >= p.Start && Line <= p.End);
            ProcKind = proc.Kind;
            return proc.Name ?? "";
        }

        public int get_ProcCountLines(string ProcName, VBIDE.vbext_ProcKind ProcKind)
        {
            // A name that is not found throws InvalidOperationException from First here, whereas
            // the VBA editor raises a COM error.
            var proc = Procedures().First(p => string.Equals(p.Name, ProcName, StringComparison.OrdinalIgnoreCase) && p.Kind == ProcKind);
            return proc.End - proc.Start + 1;
        }

        List<(string Name, VBIDE.vbext_ProcKind Kind, int Start, int End)> Procedures()
        {
            var procs = new List<(string Name, VBIDE.vbext_ProcKind Kind, int Start, int End)>();
            string name = null;
            VBIDE.vbext_ProcKind kind = VBIDE.vbext_ProcKind.vbext_pk_Proc;
            int declared = 0;
            for (int i = 1; i <= Lines.Count; i++)
            {
                Match m = Regex.Match(Lines[i - 1], @"^\s*(?:(?:Public|Private|Friend)\s+)?(?:Static\s+)?(?:Sub|Function|Property\s+(Get|Let|Set))\s+(\w+)", RegexOptions.IgnoreCase);
                if (name == null && m.Success)
                {
                    name = m.Groups[2].Value;
                    kind = m.Groups[1].Success
                        ? (VBIDE.vbext_ProcKind)Enum.Parse(typeof(VBIDE.vbext_ProcKind), "vbext_pk_" + m.Groups[1].Value, true)
                        : VBIDE.vbext_ProcKind.vbext_pk_Proc;
                    declared = i;
                }
                else if (name != null && Regex.IsMatch(Lines[i - 1], @"^\s*End\s+(Sub|Function|Property)\b", RegexOptions.IgnoreCase))
                {
                    procs.Add((name, kind, procs.Count == 0 ? declared : procs[procs.Count - 1].End + 1, i));
                    name = null;
                }
            }
            return procs;
        }
    }
}
