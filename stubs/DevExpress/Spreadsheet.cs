// Stand-in for DevExpress (v24.2 API): DevExpress.Spreadsheet (Workbook, Worksheet, Cell, CellRange...) and the
// DevExpress.XtraSpreadsheet control. The workbook really reads and writes .xlsx, through ClosedXML; it also saves
// as tab-separated text or CSV. The control shows the active sheet in a DataGridView.
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
using ClosedXML.Excel;

namespace DevExpress.Spreadsheet
{
    public enum DocumentFormat { Undefined, Xlsx, Xls, Csv, Text, OpenXml = Xlsx, Xlsm, Xltx }
    public enum SearchBy { Rows, Columns }
    public enum SearchIn { Formulas, Values, ValuesAndNotes }
    [Flags]
    public enum WorksheetProtectionPermissions
    {
        Default = 0, SelectLockedCells = 1, SelectUnlockedCells = 2, FormatCells = 4, FormatColumns = 8, FormatRows = 16, InsertColumns = 32,
        InsertRows = 64, InsertHyperlinks = 128, DeleteColumns = 256, DeleteRows = 512, AllowSort = 1024, AllowUseAutoFilter = 2048,
        AllowUsePivotTableReports = 4096, EditObjects = 8192, EditScenarios = 16384
    }

    public class SearchOptions
    {
        public SearchBy SearchBy { get; set; }
        public SearchIn SearchIn { get; set; }
        public bool MatchCase { get; set; }
        public bool MatchEntireCellContents { get; set; }
    }

    /// <summary>A cell value: text, number, date/time, boolean or empty.</summary>
    public class CellValue
    {
        readonly object value;
        public CellValue(object value) { this.value = value is XLCellValue x ? FromXL(x) : value; }
        static object FromXL(XLCellValue x) => x.Type switch
        {
            XLDataType.Blank => null,
            XLDataType.Boolean => x.GetBoolean(),
            XLDataType.Number => x.GetNumber(),
            XLDataType.Text => x.GetText(),
            XLDataType.DateTime => x.GetDateTime(),
            XLDataType.TimeSpan => x.GetTimeSpan().TotalDays,
            _ => x.ToString(),
        };
        public static CellValue Empty => new CellValue(null);
        public bool IsEmpty => value == null || value is string s && s.Length == 0;
        public bool IsText => value is string;
        public bool IsNumeric => value is double;
        public bool IsBoolean => value is bool;
        public bool IsDateTime => value is DateTime;
        public string TextValue => value as string;
        public double NumericValue => value is double d ? d : value is DateTime dt ? dt.ToOADate() : 0;
        public bool BooleanValue => value is bool b && b;
        public DateTime DateTimeValue => value is DateTime d ? d : value is double n ? DateTime.FromOADate(n) : DateTime.MinValue;
        public object ToObject() => value;
        public override string ToString() => Convert.ToString(value, CultureInfo.CurrentCulture) ?? string.Empty;
        public static CellValue FromObject(object v) => new CellValue(v);
        public static implicit operator CellValue(string v) => new CellValue(v);
        public static implicit operator CellValue(double v) => new CellValue(v);
        public static implicit operator CellValue(int v) => new CellValue((double)v);
        public static implicit operator CellValue(decimal v) => new CellValue((double)v);
        public static implicit operator CellValue(bool v) => new CellValue(v);
        public static implicit operator CellValue(DateTime v) => new CellValue(v);
        internal XLCellValue ToXL() => value switch
        {
            null => Blank.Value,
            string s => s,
            double d => d,
            bool b => b,
            DateTime dt => dt,
            _ => value.ToString(),
        };
    }

    public class SpreadsheetFont
    {
        readonly Func<IXLFont> font;
        internal SpreadsheetFont(Func<IXLFont> font) { this.font = font; }
        public string Name { get => font().FontName; set => font().FontName = value; }
        public double Size { get => font().FontSize; set => font().FontSize = value; }
        public bool Bold { get => font().Bold; set => font().Bold = value; }
        public bool Italic { get => font().Italic; set => font().Italic = value; }
        /// <summary>
        /// The getter always returns Color.Black, whatever colour the setter stored. DevExpress
        /// reads the font's actual colour.
        /// </summary>
        public Color Color { get => Color.Black; set => font().FontColor = XLColor.FromColor(value); }
    }

    public class Protection
    {
        readonly Func<IXLProtection> p;
        internal Protection(Func<IXLProtection> p) { this.p = p; }
        public bool Locked { get => p().Locked; set => p().Locked = value; }
        public bool Hidden { get => p().Hidden; set => p().Hidden = value; }
    }

    /// <summary>A cell style: either the style of a range, or a named built-in style (Good, Bad, Neutral, Heading...).</summary>
    public class Style
    {
        readonly Func<IXLStyle> style;
        internal Style(Func<IXLStyle> style) { this.style = style; }
        internal Style(string name) { Name = name; var own = XLWorkbook.DefaultStyle; style = () => own; }
        public string Name { get; }
        internal void ApplyTo(IXLStyle target)
        {
            switch (Name)
            {
                case "Bad": target.Fill.BackgroundColor = XLColor.FromArgb(255, 199, 206); target.Font.FontColor = XLColor.FromArgb(156, 0, 6); break;
                case "Good": target.Fill.BackgroundColor = XLColor.FromArgb(198, 239, 206); target.Font.FontColor = XLColor.FromArgb(0, 97, 0); break;
                case "Neutral": target.Fill.BackgroundColor = XLColor.FromArgb(255, 235, 156); target.Font.FontColor = XLColor.FromArgb(156, 87, 0); break;
                case "Normal": target.Fill.BackgroundColor = XLColor.NoColor; target.Font.FontColor = XLColor.Black; target.Font.Bold = false; break;
                default: if (Name != null && Name.StartsWith("Heading")) target.Font.Bold = true; break;
            }
        }
        public SpreadsheetFont Font => new SpreadsheetFont(() => style().Font);
        public Protection Protection => new Protection(() => style().Protection);
        public string NumberFormat { get => style().NumberFormat.Format; set => style().NumberFormat.Format = value; }
        /// <summary>
        /// As with Cell.FillColor, the getter always returns Color.Empty here. DevExpress returns
        /// the fill colour of the cells.
        /// </summary>
        public Color FillColor { get => Color.Empty; set => style().Fill.BackgroundColor = XLColor.FromColor(value); }
    }

    /// <summary>A rectangular range of a worksheet.</summary>
    public class Range : IEnumerable<Cell>
    {
        internal readonly IXLRange range;
        internal readonly Worksheet sheet;
        internal Func<IXLStyle> styleTarget;
        internal Range(Worksheet sheet, IXLRange range) { this.sheet = sheet; this.range = range; styleTarget = () => range.Style; }
        IXLStyle TargetStyle => styleTarget();
        public Worksheet Worksheet => sheet;
        public int TopRowIndex => range.RangeAddress.FirstAddress.RowNumber - 1;
        public int BottomRowIndex => range.RangeAddress.LastAddress.RowNumber - 1;
        public int LeftColumnIndex => range.RangeAddress.FirstAddress.ColumnNumber - 1;
        public int RightColumnIndex => range.RangeAddress.LastAddress.ColumnNumber - 1;
        public int RowCount => range.RowCount();
        public int ColumnCount => range.ColumnCount();
        public Protection Protection => new Protection(() => TargetStyle.Protection);
        public SpreadsheetFont Font => new SpreadsheetFont(() => TargetStyle.Font);
        /// <summary>
        /// Only a named built-in style is applied, through ApplyTo, and only as a fill colour, a
        /// font colour or a bold setting. A style read from another range has no name and is
        /// dropped. DevExpress applies the whole style in both cases.
        /// </summary>
        public Style Style { get => new Style(() => TargetStyle); set { if (value?.Name != null) value.ApplyTo(TargetStyle); } }
        public Cell this[int row, int column] => new Cell(sheet, range.Cell(row + 1, column + 1));
        public Cell this[int index] => this[index / ColumnCount, index % ColumnCount];
        public IEnumerable<Cell> ExistingCells => range.CellsUsed().Select(c => new Cell(sheet, c));
        public string GetReferenceA1() => range.RangeAddress.ToString();
        public virtual CellValue Value { get => this[0, 0].Value; set { foreach (var c in range.Cells()) c.Value = value.ToXL(); } }
        public void SetValue(object value) { foreach (var c in range.Cells()) c.Value = new CellValue(value).ToXL(); }
        public void Clear() => range.Clear();
        public void ClearContents() => range.Clear(XLClearOptions.Contents);
        public IEnumerator<Cell> GetEnumerator() => range.Cells().Select(c => new Cell(sheet, c)).GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
    public class CellRange : Range
    {
        internal CellRange(Worksheet sheet, IXLRange range) : base(sheet, range) { }
    }

    /// <summary>One cell: value, display text, font, protection.</summary>
    public class Cell : CellRange
    {
        internal readonly IXLCell cell;
        internal Cell(Worksheet sheet, IXLCell cell) : base(sheet, cell.AsRange()) { this.cell = cell; }
        public int RowIndex => cell.Address.RowNumber - 1;
        public int ColumnIndex => cell.Address.ColumnNumber - 1;
        public override CellValue Value { get => new CellValue(cell.Value); set => cell.Value = (value ?? CellValue.Empty).ToXL(); }
        public string DisplayText => cell.GetFormattedString();
        public string Formula { get => cell.HasFormula ? "=" + cell.FormulaA1 : cell.GetString(); set { if (value != null && value.StartsWith("=")) cell.FormulaA1 = value.Substring(1); else cell.Value = value; } }
        public string NumberFormat { get => cell.Style.NumberFormat.Format; set => cell.Style.NumberFormat.Format = value; }
        public Color FillColor { get => Color.Empty; set => cell.Style.Fill.BackgroundColor = XLColor.FromColor(value); }
        public new void SetValue(object value) => cell.Value = new CellValue(value is decimal m ? (double)m : value is int i ? (double)i : value is long l ? (double)l : value is float f ? (double)f : value).ToXL();
        public override bool Equals(object obj) => obj is Cell c && c.cell.Address.Equals(cell.Address) && c.sheet == sheet;
        public override int GetHashCode() => cell.Address.GetHashCode();
    }

    public class Row : IEnumerable<Cell>
    {

        public Protection Protection => new Protection(() => row.Style.Protection);
        readonly Worksheet sheet; readonly IXLRow row;
        internal Row(Worksheet sheet, IXLRow row) { this.sheet = sheet; this.row = row; }
        public int Index => row.RowNumber() - 1;
        public Cell this[int column] => new Cell(sheet, row.Cell(column + 1));
        public Cell this[string column] => new Cell(sheet, row.Cell(column));
        public IEnumerable<Cell> ExistingCells => row.CellsUsed(XLCellsUsedOptions.Contents).Select(c => new Cell(sheet, c));
        public bool Visible { get => !row.IsHidden; set { if (value) row.Unhide(); else row.Hide(); } }
        /// <summary>
        /// Height is ClosedXML's row height in points. DevExpress reports it in the workbook's
        /// unit, which by default is the document unit of 1/300 inch.
        /// </summary>
        public double Height { get => row.Height; set => row.Height = value; }
        public Style Style => new Style(() => row.Style);
        public IEnumerator<Cell> GetEnumerator() => ExistingCells.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
    public class RowCollection : IEnumerable<Row>
    {
        readonly Worksheet sheet;
        internal RowCollection(Worksheet sheet) { this.sheet = sheet; }
        public Row this[int index] => new Row(sheet, sheet.ws.Row(index + 1));
        public int LastUsedIndex => (sheet.ws.LastRowUsed()?.RowNumber() ?? 0) - 1;
        public void Insert(int index) => Insert(index, 1);
        public void Insert(int index, int count) { if (count > 0) sheet.ws.Row(index + 1).InsertRowsAbove(count); }
        public void Remove(int index, int count = 1) => sheet.ws.Rows(index + 1, index + count).Delete();
        public void Hide(int index, int count) { for (int i = 0; i < count; i++) sheet.ws.Row(index + 1 + i).Hide(); }
        public void Unhide(int index, int count) { for (int i = 0; i < count; i++) sheet.ws.Row(index + 1 + i).Unhide(); }
        public IEnumerator<Row> GetEnumerator() => sheet.ws.RowsUsed().Select(r => new Row(sheet, r)).GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
    public class Column
    {
        readonly Worksheet sheet; readonly IXLColumn col;
        internal Column(Worksheet sheet, IXLColumn col) { this.sheet = sheet; this.col = col; }
        public int Index => col.ColumnNumber() - 1;
        public Cell this[int row] => new Cell(sheet, col.Cell(row + 1));
        public bool Visible { get => !col.IsHidden; set { if (value) col.Unhide(); else col.Hide(); } }
        /// <summary>
        /// Width and WidthInCharacters both read the ClosedXML width, which counts characters. In
        /// DevExpress only WidthInCharacters does this, and Width uses the workbook's unit.
        /// </summary>
        public double Width { get => col.Width; set => col.Width = value; }
        public double WidthInCharacters { get => col.Width; set => col.Width = value; }
        public void AutoFit() => col.AdjustToContents();
    }
    public class ColumnCollection
    {
        readonly Worksheet sheet;
        internal ColumnCollection(Worksheet sheet) { this.sheet = sheet; }
        public Column this[int index] => new Column(sheet, sheet.ws.Column(index + 1));
        public Column this[string name] => new Column(sheet, sheet.ws.Column(name));
        public int LastUsedIndex => (sheet.ws.LastColumnUsed()?.ColumnNumber() ?? 0) - 1;
        public void Insert(int index, int count = 1) => sheet.ws.Column(index + 1).InsertColumnsBefore(count);
        public void Hide(int index, int count) { for (int i = 0; i < count; i++) sheet.ws.Column(index + 1 + i).Hide(); }
        public void AutoFit(int first, int last) { for (int i = first; i <= last; i++) sheet.ws.Column(i + 1).AdjustToContents(); }
    }

    public class Worksheet
    {
        internal readonly IXLWorksheet ws;
        internal Worksheet(Workbook workbook, IXLWorksheet ws) { Workbook = workbook; this.ws = ws; }
        public Workbook Workbook { get; }
        public string Name { get => ws.Name; set => ws.Name = value; }
        public int Index => ws.Position - 1;
        public bool Visible { get => ws.Visibility == XLWorksheetVisibility.Visible; set => ws.Visibility = value ? XLWorksheetVisibility.Visible : XLWorksheetVisibility.Hidden; }
        public RowCollection Rows => new RowCollection(this);
        public ColumnCollection Columns => new ColumnCollection(this);
        public CellRange Cells => new CellRange(this, ws.Range(1, 1, XLHelper.MaxRowNumber, XLHelper.MaxColumnNumber));
        /// <summary>A range by reference; whole rows, whole columns and the whole sheet style their rows/columns/sheet at once.</summary>
        public CellRange this[string reference]
        {
            get
            {
                var r = reference.Replace("$", "").ToUpperInvariant();
                var m = System.Text.RegularExpressions.Regex.Match(r, @"^([A-Z]+)(\d*):([A-Z]+)(\d*)$");
                if (m.Success && (m.Groups[2].Value.Length == 0 || m.Groups[3].Value == "XFD" && m.Groups[1].Value == "A"))
                {
                    IXLRange used = ws.Range(1, 1, 1, 1);
                    if (m.Groups[2].Value.Length == 0 && m.Groups[1].Value == "A" && m.Groups[3].Value == "XFD") return new CellRange(this, used) { styleTarget = () => ws.Style };
                    if (m.Groups[2].Value.Length == 0) { var a = m.Groups[1].Value; var b = m.Groups[3].Value; return new CellRange(this, used) { styleTarget = () => ws.Columns(a + ":" + b).Style }; }
                    int r1 = int.Parse(m.Groups[2].Value), r2 = int.Parse(m.Groups[4].Value);
                    return new CellRange(this, used) { styleTarget = () => ws.Rows(r1, r2).Style };
                }
                return new CellRange(this, ws.Range(r));
            }
        }
        public Cell this[int row, int column] => new Cell(this, ws.Cell(row + 1, column + 1));
        public CellRange Range(string reference) => this[reference];
        public CellRange GetUsedRange() => new CellRange(this, ws.RangeUsed() ?? ws.Range(1, 1, 1, 1));
        public CellRange GetDataRange() => GetUsedRange();
        public Range SelectedCell { get; set; }
        public CellRange Selection { get; set; }
        public bool IsProtected => ws.IsProtected;
        public void Protect(string password, WorksheetProtectionPermissions permissions)
        {
            var allowed = XLSheetProtectionElements.None;
            void Map(WorksheetProtectionPermissions p, XLSheetProtectionElements e) { if (permissions.HasFlag(p)) allowed |= e; }
            Map(WorksheetProtectionPermissions.SelectLockedCells, XLSheetProtectionElements.SelectLockedCells);
            Map(WorksheetProtectionPermissions.SelectUnlockedCells, XLSheetProtectionElements.SelectUnlockedCells);
            Map(WorksheetProtectionPermissions.FormatCells, XLSheetProtectionElements.FormatCells);
            Map(WorksheetProtectionPermissions.FormatColumns, XLSheetProtectionElements.FormatColumns);
            Map(WorksheetProtectionPermissions.FormatRows, XLSheetProtectionElements.FormatRows);
            Map(WorksheetProtectionPermissions.InsertColumns, XLSheetProtectionElements.InsertColumns);
            Map(WorksheetProtectionPermissions.InsertRows, XLSheetProtectionElements.InsertRows);
            Map(WorksheetProtectionPermissions.InsertHyperlinks, XLSheetProtectionElements.InsertHyperlinks);
            Map(WorksheetProtectionPermissions.DeleteColumns, XLSheetProtectionElements.DeleteColumns);
            Map(WorksheetProtectionPermissions.DeleteRows, XLSheetProtectionElements.DeleteRows);
            Map(WorksheetProtectionPermissions.AllowSort, XLSheetProtectionElements.Sort);
            Map(WorksheetProtectionPermissions.AllowUseAutoFilter, XLSheetProtectionElements.AutoFilter);
            Map(WorksheetProtectionPermissions.AllowUsePivotTableReports, XLSheetProtectionElements.PivotTables);
            Map(WorksheetProtectionPermissions.EditObjects, XLSheetProtectionElements.EditObjects);
            Map(WorksheetProtectionPermissions.EditScenarios, XLSheetProtectionElements.EditScenarios);
            if (ws.IsProtected) ws.Unprotect(password);
            ws.Protect(password, XLProtectionAlgorithm.Algorithm.SimpleHash, allowed);
        }
        public bool Unprotect(string password) { try { ws.Unprotect(password); return true; } catch (Exception) { return false; } }
        public IEnumerable<Cell> Search(string text, SearchOptions options = null)
        {
            options ??= new SearchOptions();
            var cmp = options.MatchCase ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
            var cells = ws.CellsUsed(XLCellsUsedOptions.Contents);
            var ordered = options.SearchBy == SearchBy.Rows ? cells.OrderBy(c => c.Address.RowNumber).ThenBy(c => c.Address.ColumnNumber) : cells.OrderBy(c => c.Address.ColumnNumber).ThenBy(c => c.Address.RowNumber);
            foreach (var c in ordered.ToList())
            {
                // SearchIn.ValuesAndNotes searches only the cell text; notes are never examined,
                // unlike in DevExpress.
                var s = options.SearchIn == SearchIn.Formulas && c.HasFormula ? "=" + c.FormulaA1 : options.SearchIn == SearchIn.Values ? c.GetFormattedString() : c.GetString();
                if (options.MatchEntireCellContents ? string.Equals(s, text, cmp) : s.IndexOf(text, cmp) >= 0) yield return new Cell(this, c);
            }
        }
        /// <summary>
        /// ScrollTo does nothing in this stub. DevExpress scrolls the worksheet's view so that the
        /// given cell is visible.
        /// </summary>
        public void ScrollTo(int row, int column) { }
        public void ScrollTo(Cell cell) { }
        public void Clear(CellRange range) => range.Clear();
        public override bool Equals(object obj) => obj is Worksheet w && w.ws == ws;
        public override int GetHashCode() => ws.GetHashCode();
    }

    public class WorksheetCollection : IEnumerable<Worksheet>
    {
        readonly Workbook wb;
        internal WorksheetCollection(Workbook wb) { this.wb = wb; }
        public int Count => wb.xl.Worksheets.Count;
        public Worksheet this[int index] => new Worksheet(wb, wb.xl.Worksheet(index + 1));
        public Worksheet this[string name] => wb.xl.TryGetWorksheet(name, out var ws) ? new Worksheet(wb, ws) : null;
        public Worksheet ActiveWorksheet { get => this[Math.Max(0, wb.activeIndex)]; set => wb.activeIndex = value?.Index ?? 0; }
        public Worksheet Add() => Add(null);
        public Worksheet Add(string name) => new Worksheet(wb, wb.xl.Worksheets.Add(name ?? "Sheet" + (Count + 1)));
        public Worksheet Insert(int index, string name) => new Worksheet(wb, wb.xl.Worksheets.Add(name, index + 1));
        public void Remove(Worksheet sheet) => wb.xl.Worksheets.Delete(sheet.Name);
        public bool Contains(string name) => wb.xl.TryGetWorksheet(name, out _);
        public IEnumerator<Worksheet> GetEnumerator() => wb.xl.Worksheets.Select(w => new Worksheet(wb, w)).ToList().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class TxtExportOptions { public CultureInfo Culture { get; set; } public string ValueSeparator { get; set; } = "\t"; public Encoding Encoding { get; set; } = Encoding.UTF8; }
    public class CsvExportOptions { public CultureInfo Culture { get; set; } public char ValueSeparator { get; set; } = ','; public Encoding Encoding { get; set; } = Encoding.UTF8; }
    public class ExportOptions
    {
        public TxtExportOptions Txt { get; } = new TxtExportOptions();
        public CsvExportOptions Csv { get; } = new CsvExportOptions();
    }
    public class ImportOptions { public CultureInfo Culture { get; set; } }
    public class WorkbookOptions
    {
        public WorkbookSaveOptions Save { get; } = new WorkbookSaveOptions();
        public CultureInfo Culture { get; set; } = CultureInfo.CurrentCulture;
        public ExportOptions Export { get; } = new ExportOptions();
        public ImportOptions Import { get; } = new ImportOptions();
    }

    public interface IWorkbook : IDisposable
    {

        object Tag { get; set; }

        StyleCollection Styles { get; }

        bool Modified { get; set; }
        WorksheetCollection Worksheets { get; }
        WorkbookOptions Options { get; }
        bool LoadDocument(string path);
        bool LoadDocument(string path, DocumentFormat format);
        bool LoadDocument(Stream stream, DocumentFormat format);
        void SaveDocument(string path);
        void SaveDocument(string path, DocumentFormat format);
        void SaveDocument(Stream stream, DocumentFormat format);
        void BeginUpdate();
        void EndUpdate();
        void CreateNewDocument();
    }

    /// <summary>A workbook: loads and saves .xlsx (and writes tab-separated text or CSV).</summary>
    public class Workbook : IWorkbook
    {
        public object Tag { get; set; }
        public StyleCollection Styles { get; } = new StyleCollection();
        internal XLWorkbook xl = NewBook();
        internal int activeIndex;
        static XLWorkbook NewBook() { var b = new XLWorkbook(); b.Worksheets.Add("Sheet1"); return b; }
        public Workbook() { }
        public WorksheetCollection Worksheets => new WorksheetCollection(this);
        public WorkbookOptions Options { get; } = new WorkbookOptions();
        public string Path { get; private set; }
        public bool Modified { get; set; }
        public event EventHandler DocumentLoaded, EmptyDocumentCreated;
        public void CreateNewDocument() { xl.Dispose(); xl = NewBook(); Path = null; EmptyDocumentCreated?.Invoke(this, EventArgs.Empty); }
        public bool LoadDocument(string path) => LoadDocument(path, DocumentFormat.Undefined);
        public bool LoadDocument(string path, DocumentFormat format)
        {
            if (!File.Exists(path)) return false;
            using var s = File.OpenRead(path);
            // A .xls path gets DocumentFormat.Xls from FormatOf and is passed to ClosedXML's
            // reader, which opens only Open XML packages. DevExpress reads binary .xls files
            // itself.
            var ok = LoadDocument(s, format == DocumentFormat.Undefined ? FormatOf(path) : format);
            if (ok) Path = path;
            return ok;
        }
        public bool LoadDocument(Stream stream) => LoadDocument(stream, DocumentFormat.Xlsx);
        public bool LoadDocument(byte[] data, DocumentFormat format) => LoadDocument(new MemoryStream(data), format);
        public bool LoadDocument(Stream stream, DocumentFormat format)
        {
            if (format == DocumentFormat.Csv || format == DocumentFormat.Text)
            {
                var book = NewBook(); var ws = book.Worksheet(1);
                using var r = new StreamReader(stream, Encoding.UTF8, true, 4096, true);
                char sep = format == DocumentFormat.Csv ? Options.Export.Csv.ValueSeparator : '\t';
                string line; int row = 1;
                // Each line is split on the separator with no handling of quotes, and every part
                // is stored as text, so numbers stay text. DevExpress CSV import handles quoted
                // fields and converts values to numbers and dates.
                while ((line = r.ReadLine()) != null) { var parts = line.Split(sep); for (int c = 0; c < parts.Length; c++) ws.Cell(row, c + 1).Value = parts[c]; row++; }
                xl.Dispose(); xl = book;
            }
            else
            {
                // ClosedXML reads the loaded package again when it saves: it keeps a copy of its own (the caller closes its stream).
                var copy = new MemoryStream(); stream.CopyTo(copy); copy.Position = 0;
                var book = new XLWorkbook(copy);
                xl.Dispose(); xl = book;
            }
            activeIndex = 0;
            DocumentLoaded?.Invoke(this, EventArgs.Empty);
            return true;
        }
        public void SaveDocument(string path) => SaveDocument(path, FormatOf(path));
        public void SaveDocument(string path, DocumentFormat format)
        {
            using (var f = File.Create(path)) SaveDocument(f, format);
            Path = path; Modified = false;
        }
        public void SaveDocument(Stream stream, DocumentFormat format)
        {
            if (format == DocumentFormat.Text || format == DocumentFormat.Csv)
            {
                bool csv = format == DocumentFormat.Csv;
                var sep = csv ? Options.Export.Csv.ValueSeparator.ToString() : Options.Export.Txt.ValueSeparator;
                var enc = csv ? Options.Export.Csv.Encoding : Options.Export.Txt.Encoding;
                var culture = (csv ? Options.Export.Csv.Culture : Options.Export.Txt.Culture) ?? Options.Culture ?? CultureInfo.CurrentCulture;
                var ws = xl.Worksheet(activeIndex + 1);
                var used = ws.RangeUsed();
                var sb = new StringBuilder();
                if (used != null)
                {
                    int lastCol = used.RangeAddress.LastAddress.ColumnNumber;
                    for (int r = 1; r <= used.RangeAddress.LastAddress.RowNumber; r++)
                    {
                        var values = new List<string>();
                        for (int c = 1; c <= lastCol; c++) values.Add(Text(ws.Cell(r, c), culture));
                        // Values are written as they are, with no quotes around values that
                        // contain the separator. DevExpress export adds those quotes.
                        sb.Append(string.Join(sep, values)).Append("\r\n");
                    }
                }
                var bytes = enc.GetBytes(sb.ToString());
                stream.Write(bytes, 0, bytes.Length);
                return;
            }
            xl.SaveAs(stream);
        }
        static string Text(IXLCell cell, CultureInfo culture)
        {
            var v = cell.Value;
            switch (v.Type)
            {
                case XLDataType.Blank: return string.Empty;
                case XLDataType.Text: return v.GetText();
                case XLDataType.Number:
                    var fmt = cell.Style.NumberFormat;
                    return fmt.NumberFormatId == 0 && string.IsNullOrEmpty(fmt.Format) ? v.GetNumber().ToString(culture) : cell.GetFormattedString();
                case XLDataType.DateTime: return v.GetDateTime().ToString(culture);
                case XLDataType.Boolean: return v.GetBoolean() ? "TRUE" : "FALSE";
                default: return cell.GetFormattedString();
            }
        }
        static DocumentFormat FormatOf(string path) => System.IO.Path.GetExtension(path ?? "").ToLowerInvariant() switch
        {
            ".csv" => DocumentFormat.Csv,
            ".txt" => DocumentFormat.Text,
            ".xls" => DocumentFormat.Xls,
            _ => DocumentFormat.Xlsx,
        };
        /// <summary>
        /// BeginUpdate and EndUpdate do nothing here. In DevExpress the workbook is locked against
        /// updates between the two calls.
        /// </summary>
        public void BeginUpdate() { }
        public void EndUpdate() { }
        public void Calculate() => xl.RecalculateAllFormulas();
        public void Dispose() => xl.Dispose();
    }

    public class RowsChangingEventArgs : CancelEventArgs
    {
        public RowsChangingEventArgs(string sheetName, int startIndex, int count) { SheetName = sheetName; StartIndex = startIndex; Count = count; }
        public string SheetName { get; }
        public int StartIndex { get; }
        public int Count { get; }
    }
    public delegate void RowsChangingEventHandler(object sender, RowsChangingEventArgs e);
    public class RowsChangedEventArgs : EventArgs
    {
        public RowsChangedEventArgs(string sheetName, int startIndex, int count) { SheetName = sheetName; StartIndex = startIndex; Count = count; }
        public string SheetName { get; }
        public int StartIndex { get; }
        public int Count { get; }
    }
    public delegate void RowsChangedEventHandler(object sender, RowsChangedEventArgs e);
    public class SheetRenamingEventArgs : CancelEventArgs { public string OldName { get; set; } public string NewName { get; set; } }
    public delegate void SheetRenamingEventHandler(object sender, SheetRenamingEventArgs e);
    public class SheetRemovingEventArgs : CancelEventArgs { public string SheetName { get; set; } }
    public delegate void SheetRemovingEventHandler(object sender, SheetRemovingEventArgs e);
    public class ActiveSheetChangedEventArgs : EventArgs { public string OldActiveSheetName { get; set; } public string NewActiveSheetName { get; set; } }
    public delegate void ActiveSheetChangedEventHandler(object sender, ActiveSheetChangedEventArgs e);
    public class SpreadsheetCellEventArgs : EventArgs
    {
        public CellValueChangedAction Action { get; set; }
        public SpreadsheetCellEventArgs(Cell cell) { Cell = cell; }
        public Cell Cell { get; }
        public CellValue Value => Cell?.Value;
        public string SheetName => Cell?.Worksheet.Name;
        public int RowIndex => Cell?.RowIndex ?? -1;
        public int ColumnIndex => Cell?.ColumnIndex ?? -1;
        public CellValue OldValue { get; set; }
    }
    public delegate void CellValueChangedEventHandler(object sender, SpreadsheetCellEventArgs e);
    public class ClipboardDataPastedEventArgs : EventArgs { public string TargetRange { get; set; } public CellRange Range { get; set; } }
    public delegate void ClipboardDataPastedEventHandler(object sender, ClipboardDataPastedEventArgs e);
    public class ClipboardDataPastingEventArgs : CancelEventArgs { }
    public class DocumentSavedEventArgs : EventArgs { }
}

namespace DevExpress.XtraSpreadsheet
{
    using DevExpress.Spreadsheet;

    /// <summary>Shows the active worksheet of its Document in a grid; typed values go back into the cells.</summary>
    public class SpreadsheetControl : UserControl, DevExpress.XtraPrinting.IPrintable, ISupportInitialize
    {
        readonly DataGridView grid = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = true, RowHeadersWidth = 50 };
        readonly Workbook book = new Workbook();
        bool filling;
        public SpreadsheetControl()
        {
            Controls.Add(grid);
            grid.CellEndEdit += (s, e) =>
            {
                if (filling) return;
                var cell = ActiveSheet[e.RowIndex, e.ColumnIndex];
                var old = cell.Value;
                var text = Convert.ToString(grid[e.ColumnIndex, e.RowIndex].Value);
                // Typed text becomes a number if it parses in the current culture, and stays text
                // otherwise. Text beginning with = is stored as plain text, whereas the DevExpress
                // control enters it as a formula.
                cell.Value = double.TryParse(text, NumberStyles.Any, CultureInfo.CurrentCulture, out var d) ? d : (CellValue)text;
                Modified = true;
                CellValueChanged?.Invoke(this, new SpreadsheetCellEventArgs(cell) { OldValue = old });
            };
            book.DocumentLoaded += (s, e) => { Fill(); DocumentLoaded?.Invoke(this, e); };
            book.EmptyDocumentCreated += (s, e) => { Fill(); EmptyDocumentCreated?.Invoke(this, e); };
            Fill();
        }
        public IWorkbook Document => book;
        public Worksheet ActiveSheet => book.Worksheets.ActiveWorksheet;
        public Worksheet ActiveWorksheet => ActiveSheet;
        public CellRange SelectedCell
        {
            get => ActiveSheet[Math.Max(0, grid.CurrentCell?.RowIndex ?? 0), Math.Max(0, grid.CurrentCell?.ColumnIndex ?? 0)];
            set
            {
                // Moves the grid's current cell to the given cell when it is shown.
                if (value is Cell c && c.RowIndex < grid.RowCount && c.ColumnIndex < grid.ColumnCount)
                    try { grid.CurrentCell = grid[c.ColumnIndex, c.RowIndex]; } catch (InvalidOperationException) { }
            }
        }
        public CellRange Selection => SelectedCell;
        public bool Modified { get; set; }
        public bool ReadOnly { get => grid.ReadOnly; set => grid.ReadOnly = value; }
        public SpreadsheetControlOptions Options { get; } = new SpreadsheetControlOptions();
        public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel => DevExpress.LookAndFeel.UserLookAndFeel.Default;
        public DevExpress.Utils.Menu.IDXMenuManager MenuManager { get; set; }
        /// <summary>
        /// Of the events declared here, this control raises only DocumentLoaded,
        /// EmptyDocumentCreated, DocumentSaved and CellValueChanged. The rest, such as
        /// ModifiedChanged, ActiveSheetChanged, RowsInserted and SelectionChanged, never fire,
        /// while DevExpress raises them on the matching actions.
        /// </summary>
        public event EventHandler DocumentLoaded, EmptyDocumentCreated, DocumentSaved, ModifiedChanged, ClipboardDataPasting;
        public event ActiveSheetChangedEventHandler ActiveSheetChanged;
        public event SheetRenamingEventHandler SheetRenaming;
        public event SheetRemovingEventHandler SheetRemoving;
        public event RowsChangedEventHandler RowsInserted, RowsRemoved;
        public event RowsChangingEventHandler RowsInserting, RowsRemoving;
        public event CellValueChangedEventHandler CellValueChanged;
        public event ClipboardDataPastedEventHandler ClipboardDataPasted;
        public event EventHandler<SpreadsheetCellEventArgs> SelectionChanged;
        void Fill()
        {
            filling = true;
            try
            {
                grid.Columns.Clear(); grid.Rows.Clear();
                var sheet = ActiveSheet;
                var used = sheet.GetUsedRange();
                int cols = Math.Max(10, used.RightColumnIndex + 1), rows = Math.Max(20, used.BottomRowIndex + 1);
                for (int c = 0; c < cols; c++) grid.Columns.Add("C" + c, ColumnName(c));
                grid.Rows.Add(rows);
                foreach (var cell in sheet.GetUsedRange().ExistingCells)
                    if (cell.RowIndex < rows && cell.ColumnIndex < cols) grid[cell.ColumnIndex, cell.RowIndex].Value = cell.DisplayText;
                for (int r = 0; r < rows; r++) grid.Rows[r].HeaderCell.Value = (r + 1).ToString();
            }
            finally { filling = false; }
        }
        static string ColumnName(int c) { var s = ""; c++; while (c > 0) { int m = (c - 1) % 26; s = (char)('A' + m) + s; c = (c - m) / 26; } return s; }
        public bool LoadDocument(string path) => book.LoadDocument(path);
        public bool LoadDocument(string path, DocumentFormat format) => book.LoadDocument(path, format);
        public bool LoadDocument(Stream stream, DocumentFormat format) => book.LoadDocument(stream, format);
        public void SaveDocument() { if (book.Path != null) SaveDocument(book.Path); }
        public void SaveDocument(string path) { book.SaveDocument(path); Modified = false; DocumentSaved?.Invoke(this, EventArgs.Empty); }
        public void SaveDocument(string path, DocumentFormat format) { book.SaveDocument(path, format); Modified = false; DocumentSaved?.Invoke(this, EventArgs.Empty); }
        public void SaveDocument(Stream stream, DocumentFormat format) => book.SaveDocument(stream, format);
        public void SaveDocumentAs() { using var d = new SaveFileDialog { Filter = "Excel (*.xlsx)|*.xlsx" }; if (d.ShowDialog(this) == DialogResult.OK) SaveDocument(d.FileName); }
        public void CreateNewDocument() => book.CreateNewDocument();
        public void BeginUpdate() => grid.SuspendLayout();
        public void EndUpdate() { grid.ResumeLayout(); Fill(); }
        /// <summary>
        /// Print previews and printing do nothing in this stub. DevExpress shows a print preview of
        /// the document or prints it.
        /// </summary>
        public void ShowPrintPreview() { }
        public void ShowRibbonPrintPreview() { }
        public void Print() { }
        public void RefreshData() => Fill();
     public void BeginInit() { } public void EndInit() { } }
    public class SpreadsheetControlOptions
    {
        public SpreadsheetBehaviorOptions Behavior { get; } = new SpreadsheetBehaviorOptions();
        public SpreadsheetViewOptions View { get; } = new SpreadsheetViewOptions();
        public Spreadsheet.ImportOptions Import { get; } = new Spreadsheet.ImportOptions();
        public Spreadsheet.ExportOptions Export { get; } = new Spreadsheet.ExportOptions();
        public System.Globalization.CultureInfo Culture { get; set; }
    }
    public class SpreadsheetBehaviorOptions { public bool CreateNew { get; set; } = true; public bool Open { get; set; } = true; public bool Save { get; set; } = true; }
    public class SpreadsheetViewOptions { public bool ShowColumnHeaders { get; set; } = true; public bool ShowRowHeaders { get; set; } = true; }
    public class SpreadsheetFormulaBarControl : UserControl { public SpreadsheetControl SpreadsheetControl { get; set; }  }
    public class SpreadsheetNameBoxControl : ComboBox
    {
        public SpreadsheetControl SpreadsheetControl { get; set; }
        public DevExpress.XtraEditors.Repository.RepositoryItemComboBox Properties { get; } = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
        public object EditValue { get => Text; set => Text = Convert.ToString(value); }
    }
}
