// Stand-in for DevExpress (v24.2 API): DevExpress.XtraReports (reports, bands, report controls, parameters, layout
// storage) and DevExpress.DataAccess.ObjectBinding. A plain stand-in: the objects hold what the code sets;
// CreateDocument lays the texts of the bands (with [Field] placeholders filled from the data source rows) on a page,
// where the layout places their controls (PageLayout), which the printing system shows and prints, and writes as text,
// PDF or image. Layouts save to and load from XML.
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Xml.Linq;
using DevExpress.Drawing;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.Drawing;

namespace DevExpress.XtraReports
{
    public interface IReport : IComponent { PrintingSystemBase PrintingSystem { get; } void CreateDocument(); }
}

namespace DevExpress.XtraReports.UI
{
    public enum BandKind { TopMargin, ReportHeader, PageHeader, GroupHeader, Detail, DetailReport, GroupFooter, ReportFooter, PageFooter, BottomMargin, SubBand }
    public enum ReportUnit { HundredthsOfAnInch, TenthsOfAMillimeter, Pixels }
    public enum PageInfo { None, Number, NumberOfTotal, RomNumber, RomLowNumber, DateTime, UserName, Total }
    public enum LineDirection { Horizontal, Vertical, Slant, BackSlant }
    public enum VerticalAnchorStyles { None, Top, Bottom, Both }
    public enum HorizontalAnchorStyles { None, Left, Right, Both }
    public enum ValueSuppressType { Leave, Suppress, SuppressAndShrink, MergeByValue, MergeByTag }
    public enum ProcessNullValuesMode { Leave, Suppress, SuppressAndShrink }
    public enum PageBreak { None, BeforeBand, AfterBand, BeforeBandExceptFirstEntry, AfterBandExceptLastEntry }
    public enum SummaryFunc { Sum, Avg, Count, Max, Min, Median, RecordNumber, Percentage, RunningSum, Custom, DCount }
    public enum SummaryRunning { None, Group, Page, Report }
    public enum FieldType { None, String, DateTime, TimeSpan, Byte, Int16, Int32, Float, Double, Decimal, Boolean, Guid, Int64 }
    public enum PrintOnPages { AllPages, NotWithReportHeader, NotWithReportFooter, NotWithReportHeaderAndReportFooter }
    public enum TextFitMode { None, GrowOnly, ShrinkOnly, ShrinkAndGrow }
    public enum XRColumnDirection { DownThenAcross, AcrossThenDown }
    public enum MultiColumnMode { None, UseColumnCount, UseColumnWidth }

    public class StylePriority
    {
        public bool UseBackColor { get; set; } = true;
        public bool UseBorderColor { get; set; } = true;
        public bool UseBorders { get; set; } = true;
        public bool UseBorderWidth { get; set; } = true;
        public bool UseBorderDashStyle { get; set; } = true;
        public bool UseFont { get; set; } = true;
        public bool UseForeColor { get; set; } = true;
        public bool UsePadding { get; set; } = true;
        public bool UseTextAlignment { get; set; } = true;
    }

    public class XRControlStyle : Component
    {
        public XRControlStyle() { }
        public string Name { get; set; }
        public Color BackColor { get; set; }
        public Color ForeColor { get; set; }
        public Color BorderColor { get; set; }
        public BorderSide Borders { get; set; }
        public float BorderWidth { get; set; }
        public BorderDashStyle BorderDashStyle { get; set; }
        public DXFont Font { get; set; }
        public PaddingInfo Padding { get; set; }
        public TextAlignment TextAlignment { get; set; }
        public StylePriority StylePriority { get; } = new StylePriority();
    }
    public class XRControlStyleSheet : List<XRControlStyle>
    {
        public XRControlStyle this[string name] => this.FirstOrDefault(s => s.Name == name);
        public void AddRange(XRControlStyle[] styles) => base.AddRange(styles);
    }
    public class XRControlStyles
    {
        public XRControlStyle Style { get; set; }
        public XRControlStyle EvenStyle { get; set; }
        public XRControlStyle OddStyle { get; set; }
    }

    public class XRBinding
    {
        public XRBinding() { }
        public XRBinding(string propertyName, object dataSource, string dataMember) { PropertyName = propertyName; DataSource = dataSource; DataMember = dataMember; }
        public XRBinding(string propertyName, object dataSource, string dataMember, string formatString) : this(propertyName, dataSource, dataMember) { FormatString = formatString; }
        public string PropertyName { get; set; }
        public object DataSource { get; set; }
        public string DataMember { get; set; }
        public string FormatString { get; set; }
    }
    public class XRBindingCollection : List<XRBinding>
    {
        public XRBinding this[string propertyName] => this.FirstOrDefault(b => b.PropertyName == propertyName);
        public void AddRange(XRBinding[] bindings) => base.AddRange(bindings);
        public XRBinding Add(string propertyName, object dataSource, string dataMember) { var b = new XRBinding(propertyName, dataSource, dataMember); Add(b); return b; }
    }

    public class ExpressionBinding
    {
        public ExpressionBinding() { }
        public ExpressionBinding(string propertyName, string expression) { PropertyName = propertyName; Expression = expression; EventName = "BeforePrint"; }
        public ExpressionBinding(string eventName, string propertyName, string expression) { EventName = eventName; PropertyName = propertyName; Expression = expression; }
        public string EventName { get; set; }
        public string PropertyName { get; set; }
        public string Expression { get; set; }
    }
    public class ExpressionBindingCollection : List<ExpressionBinding>
    {
        public void AddRange(ExpressionBinding[] bindings) => base.AddRange(bindings);
    }

    public class XRSummary
    {
        public XRSummary() { }
        public XRSummary(SummaryRunning running) { Running = running; }
        public XRSummary(SummaryRunning running, SummaryFunc func, string formatString) { Running = running; Func = func; FormatString = formatString; }
        public SummaryRunning Running { get; set; }
        public SummaryFunc Func { get; set; }
        public string FormatString { get; set; }
        public bool IgnoreNullValues { get; set; }
    }

    public class FormattingRule : Component
    {
        public string Name { get; set; }
        public string Condition { get; set; }
        public object DataSource { get; set; }
        public string DataMember { get; set; }
        public Formatting Formatting { get; } = new Formatting();
    }
    public class Formatting
    {
        public Color BackColor { get; set; }
        public Color ForeColor { get; set; }
        public DXFont Font { get; set; }
        public DevExpress.Utils.DefaultBoolean Visible { get; set; } = DevExpress.Utils.DefaultBoolean.Default;
        public BorderSide? Borders { get; set; }
    }
    public class FormattingRuleCollection : List<FormattingRule>
    {
        public void AddRange(FormattingRule[] rules) => base.AddRange(rules);
    }

    public class PrintOnPageEventArgs : EventArgs
    {
        public PrintOnPageEventArgs(int pageIndex, int pageCount) { PageIndex = pageIndex; PageCount = pageCount; }
        public int PageIndex { get; }
        public int PageCount { get; }
        public bool Cancel { get; set; }
    }
    public delegate void PrintOnPageEventHandler(object sender, PrintOnPageEventArgs e);
    public class BandEventArgs : EventArgs { public Band Band { get; set; } }
    public delegate void BandEventHandler(object sender, BandEventArgs e);
    public class TextFormatEventArgs : EventArgs { public object Value { get; set; } public string Text { get; set; } }
    public class PrintEventArgs : CancelEventArgs { }

    public class XRControlCollection : IEnumerable<XRControl>, IList
    {
        readonly List<XRControl> list = new(); readonly XRControl owner;
        public XRControlCollection(XRControl owner) { this.owner = owner; }
        public int Count => list.Count;
        public XRControl this[int index] => list[index];
        public XRControl this[string name] => list.FirstOrDefault(c => c.Name == name);
        public void Add(XRControl c) { if (c == null || list.Contains(c)) return; c.Parent?.Controls.Remove(c); list.Add(c); c.Parent = owner; }
        public void AddRange(XRControl[] controls) { foreach (var c in controls) Add(c); }
        public void Remove(XRControl c) { if (list.Remove(c)) c.Parent = null; }
        public void RemoveAt(int index) => Remove(list[index]);
        public void Clear() { foreach (var c in list.ToList()) Remove(c); }
        public bool Contains(XRControl c) => list.Contains(c);
        public int IndexOf(XRControl c) => list.IndexOf(c);
        public void Insert(int index, XRControl c) { c.Parent?.Controls.Remove(c); list.Insert(Math.Min(index, list.Count), c); c.Parent = owner; }
        public IEnumerator<XRControl> GetEnumerator() => list.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => list.GetEnumerator();
        int IList.Add(object value) { Add((XRControl)value); return Count - 1; }
        bool IList.Contains(object value) => list.Contains(value as XRControl);
        int IList.IndexOf(object value) => list.IndexOf(value as XRControl);
        void IList.Insert(int index, object value) => Insert(index, (XRControl)value);
        void IList.Remove(object value) => Remove(value as XRControl);
        object IList.this[int index] { get => list[index]; set => throw new NotSupportedException(); }
        bool IList.IsReadOnly => false;
        bool IList.IsFixedSize => false;
        void ICollection.CopyTo(Array array, int index) => ((ICollection)list).CopyTo(array, index);
        bool ICollection.IsSynchronized => false;
        object ICollection.SyncRoot => this;
    }

    /// <summary>A control of a report: position and size (report units), text, look, bindings and child controls.</summary>
    public class XRControl : Component, IEnumerable, ISupportInitialize
    {
        public IEnumerator GetEnumerator() => Controls.GetEnumerator();
        public PointF LocationF { get => LocationFloat; set => LocationFloat = value; }
        public XRControl() { Controls = new XRControlCollection(this); }
        public string Name { get; set; }
        string text = string.Empty;
        public virtual string Text { get => text; set => text = value ?? string.Empty; } // never null, as the report controls' text
        public object Tag { get; set; }
        public bool Visible { get; set; } = true;
        public PointFloat LocationFloat { get; set; }
        public Point Location { get => LocationFloat.ToPoint(); set => LocationFloat = new PointFloat(value.X, value.Y); }
        public SizeF SizeF { get; set; } = new SizeF(100, 23);
        public Size Size { get => Size.Round(SizeF); set => SizeF = value; }
        public float WidthF { get => SizeF.Width; set => SizeF = new SizeF(value, SizeF.Height); }
        public float HeightF { get => SizeF.Height; set => SizeF = new SizeF(SizeF.Width, value); }
        public int Width { get => (int)WidthF; set => WidthF = value; }
        public int Height { get => (int)HeightF; set => HeightF = value; }
        public float LeftF { get => LocationFloat.X; set => LocationFloat = new PointFloat(value, LocationFloat.Y); }
        public float TopF { get => LocationFloat.Y; set => LocationFloat = new PointFloat(LocationFloat.X, value); }
        public float RightF => LeftF + WidthF;
        public float BottomF => TopF + HeightF;
        public int Left { get => (int)LeftF; set => LeftF = value; }
        public int Top { get => (int)TopF; set => TopF = value; }
        public int Right => (int)RightF;
        public int Bottom => (int)BottomF;
        public RectangleF BoundsF { get => new RectangleF(LocationFloat, SizeF); set { LocationFloat = value.Location; SizeF = value.Size; } }
        public Rectangle Bounds { get => Rectangle.Round(BoundsF); set => BoundsF = value; }
        public float Dpi { get; set; } = 100f;
        public DXFont Font { get; set; }
        public Color ForeColor { get; set; }
        public Color BackColor { get; set; }
        public Color BorderColor { get; set; }
        public BorderSide Borders { get; set; }
        public float BorderWidth { get; set; } = 1;
        public BorderDashStyle BorderDashStyle { get; set; }
        public PaddingInfo Padding { get; set; } = new PaddingInfo();
        public TextAlignment TextAlignment { get; set; } = TextAlignment.TopLeft;
        public string TextFormatString { get; set; }
        public bool CanGrow { get; set; } = true;
        public bool CanShrink { get; set; }
        public bool WordWrap { get; set; } = true;
        public bool Multiline { get; set; }
        public bool KeepTogether { get; set; }
        public bool CanPublish { get; set; } = true;
        public bool AutoWidth { get; set; }
        public float Angle { get; set; }
        public string NavigateUrl { get; set; }
        public string Bookmark { get; set; }
        public string StyleName { get; set; }
        public string EvenStyleName { get; set; }
        public string OddStyleName { get; set; }
        public string Target { get; set; }
        public TextFitMode TextFitMode { get; set; }
        public StringTrimming TextTrimming { get; set; }
        public VerticalAnchorStyles AnchorVertical { get; set; }
        public HorizontalAnchorStyles AnchorHorizontal { get; set; }
        public ValueSuppressType ProcessDuplicatesMode { get; set; }
        public ProcessNullValuesMode ProcessNullValues { get; set; }
        public StylePriority StylePriority { get; } = new StylePriority();
        public XRControlStyles Styles { get; } = new XRControlStyles();
        public XRBindingCollection DataBindings { get; } = new XRBindingCollection();
        public ExpressionBindingCollection ExpressionBindings { get; } = new ExpressionBindingCollection();
        public FormattingRuleCollection FormattingRules { get; } = new FormattingRuleCollection();
        public XRSummary Summary { get; set; } = new XRSummary();
        public XRControlCollection Controls { get; }
        public XRControl Parent { get; internal set; }
        public Band Band => this as Band ?? Parent?.Band;
        public XtraReportBase Report => this as XtraReportBase ?? Parent?.Report;
        public XtraReport RootReport { get { var r = Report; while (r?.Parent?.Report is XtraReportBase p && p != r) r = p; return r as XtraReport; } }
        public bool HasChildren => Controls.Count > 0;
        public event CancelEventHandler BeforePrint;
        public event EventHandler AfterPrint;
        public event PrintOnPageEventHandler PrintOnPage;
        public event EventHandler TextChanged, SizeChanged, LocationChanged;
        public event EventHandler<TextFormatEventArgs> EvaluateBinding;
        public IEnumerable<T> AllControls<T>() where T : XRControl
        {
            foreach (var c in Controls)
            {
                if (c is T t) yield return t;
                foreach (var d in c.AllControls<T>()) yield return d;
            }
        }
        public T FindControl<T>(string name) where T : XRControl => AllControls<T>().FirstOrDefault(c => c.Name == name);
        public XRControl FindControl(string name, bool ignoreCase) => AllControls<XRControl>().FirstOrDefault(c => string.Equals(c.Name, name, ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal));
        /// <summary>
        /// These do nothing in this stub, so the order of controls stays as they were added. In
        /// DevExpress they move the control to the top or the bottom of its container's z-order.
        /// </summary>
        public void BringToFront() { }
        public void SendToBack() { }
        public virtual void BeginInit() { }
        public virtual void EndInit() { }
        public void SuspendLayout() { }
        public void ResumeLayout() { }
        public void ResumeLayout(bool perform) { }
        public void PerformLayout() { }
        internal bool RaiseBeforePrint() { var e = new CancelEventArgs(); BeforePrint?.Invoke(this, e); return !e.Cancel; }
        internal void RaiseAfterPrint() => AfterPrint?.Invoke(this, EventArgs.Empty);
        internal bool RaisePrintOnPage(int page, int count) { var e = new PrintOnPageEventArgs(page, count); PrintOnPage?.Invoke(this, e); return !e.Cancel; }
        protected void OnTextChanged() => TextChanged?.Invoke(this, EventArgs.Empty);

        /// <summary>The text this control prints for one data row: [Field] placeholders and bindings filled in.</summary>
        internal virtual IEnumerable<string> PrintLines(object row)
        {
            if (!Visible || !RaiseBeforePrint()) yield break;
            var text = ReportData.Fill(Text, row, TextFormatString);
            var binding = DataBindings["Text"];
            if (binding != null) text = ReportData.Format(ReportData.Value(row, binding.DataMember), binding.FormatString ?? TextFormatString);
            // Only an expression binding of Text is used here, and its EventName is never read.
            // Expression bindings of other properties, formatting rules, style sheet styles and
            // summaries change nothing in this stub, unlike DevExpress, which applies them when
            // the document is built.
            var expr = ExpressionBindings.FirstOrDefault(b => b.PropertyName == "Text");
            if (expr != null) text = ReportData.Format(ReportData.Evaluate(expr.Expression, row), TextFormatString);
            if (!string.IsNullOrWhiteSpace(text) && !(this is XRTableRow) && !(this is XRTable)) { PageLayout.Current?.Print(this, text); yield return text; }
            if (this is XRTableRow tr) { var cells = tr.Cells.Cast<XRControl>().SelectMany(c => c.PrintLines(row)).ToList(); if (cells.Count > 0) yield return string.Join("\t", cells); }
            else foreach (var c in Controls.OrderBy(c => c.TopF).ThenBy(c => c.LeftF)) foreach (var l in c.PrintLines(row)) yield return l;
            RaiseAfterPrint();
        }
    }

    /// <summary>Reads [Field] values of a data row (properties, DataRowView columns or dictionary keys).</summary>
    internal static class ReportData
    {
        public static object Value(object row, string member)
        {
            if (row == null || string.IsNullOrEmpty(member)) return null;
            var name = member.Contains('.') ? member.Substring(member.LastIndexOf('.') + 1) : member;
            if (row is IDictionary d) return d.Contains(name) ? d[name] : null;
            var pd = TypeDescriptor.GetProperties(row).Find(name, true);
            return pd?.GetValue(row);
        }
        public static string Format(object value, string format)
        {
            if (value == null || value is DBNull) return string.Empty;
            if (string.IsNullOrEmpty(format)) return Convert.ToString(value);
            return format.Contains("{0") ? string.Format(format, value) : value is IFormattable f ? f.ToString(format, null) : value.ToString();
        }
        public static string Fill(string text, object row, string format)
        {
            if (string.IsNullOrEmpty(text) || row == null || !text.Contains("[")) return text;
            return System.Text.RegularExpressions.Regex.Replace(text, @"\[([^\[\]]+)\]", m =>
            {
                // [Field!format] carries its own format string; [Items.Field] in the Items detail band is the item's Field.
                var parts = m.Groups[1].Value.Split(new[] { '!' }, 2);
                var name = parts[0].Contains('.') ? parts[0].Substring(parts[0].LastIndexOf('.') + 1) : parts[0];
                var pd = row is IDictionary ? null : TypeDescriptor.GetProperties(row).Find(name, true);
                if (pd == null && !(row is IDictionary dd && dd.Contains(name))) return m.Value;
                return Format(Value(row, name), parts.Length > 1 ? parts[1] : format);
            });
        }
        public static object Evaluate(string expression, object row)
        {
            try
            {
                var c = DevExpress.Data.Filtering.CriteriaOperator.Parse(expression);
                return new DevExpress.Data.Filtering.ExpressionEvaluator(row == null ? null : TypeDescriptor.GetProperties(row), c).Evaluate(row);
            }
            catch (Exception) { return null; }
        }
        public static IEnumerable<object> Rows(object dataSource, string dataMember)
        {
            object ds = dataSource;
            if (ds is DevExpress.DataAccess.ObjectBinding.ObjectDataSource ods) ds = ods.DataSource is Type ? null : ods.DataSource;
            if (ds is System.Data.DataSet set) ds = string.IsNullOrEmpty(dataMember) ? set.Tables.Cast<System.Data.DataTable>().FirstOrDefault() : set.Tables[dataMember];
            if (ds is System.Data.DataTable t) return t.DefaultView.Cast<object>();
            if (ds is IListSource ls) ds = ls.GetList();
            if (ds is string || ds == null) return Enumerable.Empty<object>();
            if (ds is IEnumerable e) return e.Cast<object>();
            return new[] { ds };
        }
    }

    public class XRFieldEmbeddableControl : XRControl { }
    public class XRLabel : XRFieldEmbeddableControl
    {
        public Font GetEffectiveFont() => (Font ?? Parent?.Font ?? new DXFont("Arial", 9)).ToFont();
        public bool AllowMarkupText { get; set; }
        /// <summary>Markup text (&lt;b&gt;, &lt;size=+1&gt;, &lt;color=...&gt;, &lt;br&gt;) prints as its text: the page holds plain lines.</summary>
        internal override IEnumerable<string> PrintLines(object row) => AllowMarkupText ? base.PrintLines(row).Select(DevExpress.XtraEditors.DialogLayout.Plain) : base.PrintLines(row);
        public float WidthFForText { get; set; }
        public event EventHandler SummaryGetResult, SummaryReset, SummaryRowChanged;
        public event EventHandler<TextFormatEventArgs> SummaryCalculated;
    }
    public class XRCheckBox : XRFieldEmbeddableControl { public bool Checked { get; set; } public CheckState CheckBoxState { get; set; } }
    public enum CheckState { Unchecked, Checked, Indeterminate }
    public class XRRichText : XRFieldEmbeddableControl { public string Rtf { get; set; } public string Html { get; set; } }
    public class XRPageInfo : XRLabel
    {
        public string Format { get => TextFormatString; set => TextFormatString = value; }
        public PageInfo PageInfo { get; set; } = PageInfo.NumberOfTotal;
        public int StartPageNumber { get; set; } = 1;
        public bool RunningBand { get; set; }
        internal override IEnumerable<string> PrintLines(object row)
        {
            if (!Visible || !RaiseBeforePrint()) yield break;
            // The page number is always 1 and the total always 1 in this stub, since its document
            // has one page, and StartPageNumber and RunningBand are ignored. Roman numerals and
            // Total fall back to Text. DevExpress prints the real number of each page.
            var t = PageInfo switch { PageInfo.DateTime => FormatInfo(DateTime.Now), PageInfo.UserName => Environment.UserName, PageInfo.Number => "1", PageInfo.NumberOfTotal => FormatInfo(1, 1), _ => Text };
            if (!string.IsNullOrEmpty(t)) { PageLayout.Current?.Print(this, t); yield return t; }
        }
        string FormatInfo(params object[] args) => string.IsNullOrEmpty(TextFormatString) ? string.Join(" / ", args) : string.Format(TextFormatString, args);
    }
    public class XRPanel : XRControl { }
    public class XRLine : XRControl
    {
        public LineDirection LineDirection { get; set; }
        public System.Drawing.Drawing2D.DashStyle LineStyle { get; set; }
        public float LineWidth { get; set; } = 1;
        /// <summary>
        /// Lines and pictures add nothing to the page in this stub, so previews and exports show no
        /// drawn lines or images. DevExpress draws both.
        /// </summary>
        internal override IEnumerable<string> PrintLines(object row) => Enumerable.Empty<string>();
    }
    public class XRPictureBox : XRControl
    {
        public Image Image { get => ImageSource?.Image; set => ImageSource = value == null ? null : new ImageSource(value); }
        public ImageSource ImageSource { get; set; }
        public ImageSizeMode Sizing { get; set; }
        public ImageAlignment ImageAlignment { get; set; }
        public string ImageUrl { get; set; }
        public bool UseImageResolution { get; set; }
        internal override IEnumerable<string> PrintLines(object row) => Enumerable.Empty<string>();
    }
    public class XRBarCode : XRControl
    {
        /// <summary>
        /// This stub draws the control's text on a white bitmap, ignoring Symbology, Module and
        /// ShowText. DevExpress draws the bars of the chosen symbology.
        /// </summary>
        public DXImage ToImage() { var b = new Bitmap(Math.Max(1, Width), Math.Max(1, Height)); using (var g = Graphics.FromImage(b)) { g.Clear(Color.White); g.DrawString(Text ?? "", SystemFonts.DefaultFont, Brushes.Black, 2, 2); } return b; }
        public DevExpress.XtraPrinting.BarCode.BarCodeGeneratorBase Symbology { get; set; } = new DevExpress.XtraPrinting.BarCode.Code128Generator();
        public bool ShowText { get; set; } = true;
        public bool AutoModule { get; set; }
        public float Module { get; set; } = 2;
        public byte[] BinaryData { get; set; }
        public DevExpress.XtraPrinting.TextAlignment Alignment { get; set; }
        public bool AutoSizeToContents { get; set; }
        public BarCodeOrientation Orientation { get; set; }
    }
    public enum BarCodeOrientation { Normal, UpsideDown, RotateLeft, RotateRight }
    public class XRShape : XRControl { public object Shape { get; set; } public float LineWidth { get; set; } public Color FillColor { get; set; } }
    public class XRZipCode : XRControl { }
    public class XRChart : XRControl { }
    public class XRPageBreak : XRControl { }
    public class WinControlContainer : XRControl
    {
        public System.Windows.Forms.Control WinControl { get; set; }
        public WinControlDrawMethod DrawMethod { get; set; }
        public WinControlImageType ImageType { get; set; }
        public WinControlPrintMode PrintMode { get; set; }
    }
    public enum WinControlDrawMethod { UseWMPaint, UseWMPrint, UseWMPaintRecursive, UseWMPrintRecursive }
    public enum WinControlImageType { Metafile, Bitmap }
    public enum WinControlPrintMode { Default, AsImage, AsBricks }

    public class XRSubreport : XRControl
    {
        public XtraReport ReportSource { get; set; }
        public string ReportSourceUrl { get; set; }
        public bool GenerateOwnPages { get; set; }
        public List<ParameterBinding> ParameterBindings { get; } = new List<ParameterBinding>();
        internal override IEnumerable<string> PrintLines(object row)
        {
            // ReportSourceUrl and ParameterBindings are never read here, so a subreport prints
            // only when ReportSource is set and gets no parameter values. DevExpress can load the
            // source from the URL and passes the bound values.
            if (!Visible || !RaiseBeforePrint() || ReportSource == null) return Enumerable.Empty<string>();
            var layout = PageLayout.Current;
            layout?.BeginSubreport(this);
            try { return ReportSource.BuildLines(); } finally { layout?.EndSubreport(this); }
        }
    }
    public class ParameterBinding
    {
        public ParameterBinding() { }
        public ParameterBinding(string parameterName, object dataSource, string dataMember) { ParameterName = parameterName; DataSource = dataSource; DataMember = dataMember; }
        public string ParameterName { get; set; }
        public object DataSource { get; set; }
        public string DataMember { get; set; }
    }

    public class XRTable : XRControl
    {

        public ProcessHiddenCellMode ProcessHiddenCellMode { get; set; }

        public XRTable() { Rows = new XRTableRowCollection(this); }
        public XRTableRowCollection Rows { get; }
        /// <summary>
        /// An empty body in this stub: the table keeps its set size. In DevExpress this fits the
        /// table's size to its rows and cells.
        /// </summary>
        public void AdjustSize() { }
        public void BeginInit(bool b) { }
        public void EndInit(bool b) { }
        /// <summary>
        /// This stub adds a cell only to the given cell's row, so other rows get no new cell.
        /// DevExpress inserts a cell in every row of the table.
        /// </summary>
        public XRTableCell InsertColumnToRight(XRTableCell cell) { var c = new XRTableCell(); cell.Row.Cells.Insert(cell.Row.Cells.IndexOf(cell) + 1, c); return c; }
        public void DeleteColumn(XRTableCell cell) { int i = cell.Row.Cells.IndexOf(cell); foreach (var r in Rows) if (i < r.Cells.Count) r.Cells.RemoveAt(i); }
        public void DeleteRow(XRTableRow row) => Rows.Remove(row);
        public XRTableRow InsertRowBelow(XRTableRow row) { var r = new XRTableRow(); Rows.Insert(Rows.IndexOf(row) + 1, r); return r; }
        public XRTableRow InsertRowAbove(XRTableRow row) { var r = new XRTableRow(); Rows.Insert(Rows.IndexOf(row), r); return r; }
        public static XRTable CreateTable(RectangleF bounds, int rowCount, int columnCount)
        {
            var t = new XRTable { BoundsF = bounds };
            for (int i = 0; i < rowCount; i++) { var r = new XRTableRow(); for (int j = 0; j < columnCount; j++) r.Cells.Add(new XRTableCell()); t.Rows.Add(r); }
            return t;
        }
    }
    public class XRTableRowCollection : IEnumerable<XRTableRow>
    {
        readonly XRTable owner;
        internal XRTableRowCollection(XRTable owner) { this.owner = owner; }
        IEnumerable<XRTableRow> Items => owner.Controls.OfType<XRTableRow>();
        public int Count => Items.Count();
        public XRTableRow this[int index] => Items.ElementAt(index);
        public XRTableRow FirstRow => Items.FirstOrDefault();
        public XRTableRow LastRow => Items.LastOrDefault();
        public void Add(XRTableRow row) => owner.Controls.Add(row);
        public void AddRange(XRTableRow[] rows) { foreach (var r in rows) Add(r); }
        public void Remove(XRTableRow row) => owner.Controls.Remove(row);
        public void RemoveAt(int index) => Remove(this[index]);
        public void Insert(int index, XRTableRow row) => owner.Controls.Insert(index, row);
        public int IndexOf(XRTableRow row) => Items.ToList().IndexOf(row);
        public bool Contains(XRTableRow row) => Items.Contains(row);
        public void Clear() { foreach (var r in Items.ToList()) Remove(r); }
        public IEnumerator<XRTableRow> GetEnumerator() => Items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
    public class XRTableRow : XRControl
    {
        public XRTableRow() { Cells = new XRTableCellCollection(this); }
        public XRTableCellCollection Cells { get; }
        public double Weight { get; set; } = 1;
        public XRTable Table => Parent as XRTable;
        public int Index => Table?.Rows.IndexOf(this) ?? -1;
        public XRTableCell InsertCell(int index = -1) { var c = new XRTableCell(); if (index < 0) Cells.Add(c); else Cells.Insert(index, c); return c; }
        public void DeleteCell(XRTableCell cell) => Cells.Remove(cell);
    }
    public class XRTableCellCollection : IEnumerable<XRTableCell>
    {
        readonly XRTableRow owner;
        internal XRTableCellCollection(XRTableRow owner) { this.owner = owner; }
        IEnumerable<XRTableCell> Items => owner.Controls.OfType<XRTableCell>();
        public int Count => Items.Count();
        public XRTableCell this[int index] => Items.ElementAt(index);
        public XRTableCell this[string name] => Items.FirstOrDefault(c => c.Name == name);
        public void Add(XRTableCell cell) => owner.Controls.Add(cell);
        public void AddRange(XRTableCell[] cells) { foreach (var c in cells) Add(c); }
        public void Remove(XRTableCell cell) => owner.Controls.Remove(cell);
        public void RemoveAt(int index) => Remove(this[index]);
        public void Insert(int index, XRTableCell cell) => owner.Controls.Insert(index, cell);
        public int IndexOf(XRTableCell cell) => Items.ToList().IndexOf(cell);
        public bool Contains(XRTableCell cell) => Items.Contains(cell);
        public void Clear() { foreach (var c in Items.ToList()) Remove(c); }
        public IEnumerator<XRTableCell> GetEnumerator() => Items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
    public class XRTableCell : XRLabel
    {
        public double Weight { get; set; } = 1;
        public int RowSpan { get; set; } = 1;
        public XRTableRow Row => Parent as XRTableRow;
        public int Index => Row?.Cells.IndexOf(this) ?? -1;
    }

    public abstract class Band : XRControl
    {
        public abstract BandKind BandKind { get; }
        public PageBreak PageBreak { get; set; }
        public bool KeepTogetherWithDetailReports { get; set; }
        public bool PrintAtBottom { get; set; }
        public List<SubBand> SubBands { get; } = new List<SubBand>();
        internal virtual IEnumerable<string> BandLines(object row) => PrintLines(row);
    }
    public class TopMarginBand : Band { public override BandKind BandKind => BandKind.TopMargin; }
    public class BottomMarginBand : Band { public override BandKind BandKind => BandKind.BottomMargin; }
    public class ReportHeaderBand : Band { public override BandKind BandKind => BandKind.ReportHeader; }
    public class ReportFooterBand : Band { public override BandKind BandKind => BandKind.ReportFooter; }
    public class PageHeaderBand : Band { public override BandKind BandKind => BandKind.PageHeader; public PrintOnPages PrintOn { get; set; } }
    public class PageFooterBand : Band { public override BandKind BandKind => BandKind.PageFooter; public PrintOnPages PrintOn { get; set; } }
    public class GroupHeaderBand : Band
    {
        public override BandKind BandKind => BandKind.GroupHeader;
        public GroupFieldCollection GroupFields { get; } = new GroupFieldCollection();
        public bool RepeatEveryPage { get; set; }
        public GroupUnion GroupUnion { get; set; }
        public int Level { get; set; }
    }
    public enum GroupUnion { None, WholePage, WithFirstDetail }
    public class GroupFooterBand : Band { public override BandKind BandKind => BandKind.GroupFooter; public bool RepeatEveryPage { get; set; } public int Level { get; set; } }
    public class SubBand : Band { public override BandKind BandKind => BandKind.SubBand; }
    public class DetailBand : Band
    {
        public bool Expanded { get; set; }
        public override BandKind BandKind => BandKind.Detail;
        public XRGroupSortingSummary SortingSummary { get; } = new XRGroupSortingSummary();
        public GroupFieldCollection SortFields { get; } = new GroupFieldCollection();
        public MultiColumn MultiColumn { get; } = new MultiColumn();
        public bool RepeatCountOnEmptyDataSource { get; set; }
    }
    public class MultiColumn { public MultiColumnMode Mode { get; set; } public int ColumnCount { get; set; } public float ColumnWidth { get; set; } public XRColumnDirection Layout { get; set; } }
    public class XRGroupSortingSummary { public bool Enabled { get; set; } }
    public class GroupField
    {
        public GroupField() { }
        public GroupField(string fieldName) { FieldName = fieldName; }
        public GroupField(string fieldName, XRColumnSortOrder order) { FieldName = fieldName; SortOrder = order; }
        public string FieldName { get; set; }
        public XRColumnSortOrder SortOrder { get; set; }
    }
    public enum XRColumnSortOrder { None, Ascending, Descending }
    public class GroupFieldCollection : List<GroupField> { public void AddRange(GroupField[] f) => base.AddRange(f); }

    public class CalculatedField : Component
    {
        public CalculatedField() { }
        public CalculatedField(object dataSource, string dataMember) { DataSource = dataSource; DataMember = dataMember; }
        public string Name { get; set; }
        public string DisplayName { get; set; }
        public string Expression { get; set; }
        public FieldType FieldType { get; set; }
        public object DataSource { get; set; }
        public string DataMember { get; set; }
        public event EventHandler<GetValueEventArgs> GetValue;
        internal object Value(object row)
        {
            if (GetValue != null) { var e = new GetValueEventArgs(row); GetValue(this, e); return e.Value; }
            return ReportData.Evaluate(Expression, row);
        }
    }
    public class GetValueEventArgs : EventArgs { public GetValueEventArgs(object row) { Row = row; } public object Row { get; } public object Value { get; set; } }
    public class CalculatedFieldCollection : List<CalculatedField>
    {
        public CalculatedField this[string name] => this.FirstOrDefault(f => f.Name == name);
        public void AddRange(CalculatedField[] fields) => base.AddRange(fields);
    }

    /// <summary>The bands of a report or detail report.</summary>
    public class BandCollection : IEnumerable<Band>
    {
        readonly XtraReportBase owner;
        internal BandCollection(XtraReportBase owner) { this.owner = owner; }
        IEnumerable<Band> Items => owner.Controls.OfType<Band>();
        public int Count => Items.Count();
        public Band this[int index] => Items.ElementAt(index);
        public Band this[BandKind kind] => GetBandByType(kind);
        public Band this[string name] => Items.FirstOrDefault(b => b.Name == name);
        public Band GetBandByType(BandKind kind) => Items.FirstOrDefault(b => b.BandKind == kind);
        public Band GetBandByType(Type type) => Items.FirstOrDefault(b => type.IsInstanceOfType(b));
        public void Add(Band band) => owner.Controls.Add(band);
        public void AddRange(Band[] bands) { foreach (var b in bands) Add(b); }
        public void Remove(Band band) => owner.Controls.Remove(band);
        public bool Contains(Band band) => Items.Contains(band);
        public int IndexOf(Band band) => Items.ToList().IndexOf(band);
        public IEnumerator<Band> GetEnumerator() => Items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class XtraReportBase : Band
    {
        public XtraReportBase() { Bands = new BandCollection(this); }
        public override BandKind BandKind => BandKind.DetailReport;
        public BandCollection Bands { get; }
        public object DataSource { get; set; }
        public string DataMember { get; set; }
        public object DataAdapter { get; set; }
        public string FilterString { get; set; }
        public int ReportPrintOptions { get; set; }
        public int Level { get; set; }
        public object GetCurrentColumnValue(string columnName) => ReportData.Value(CurrentRow, columnName);
        public T GetCurrentColumnValue<T>(string columnName) { var v = GetCurrentColumnValue(columnName); return v is T t ? t : default; }
        public object GetCurrentRow() => CurrentRow;
        public int CurrentRowIndex { get; internal set; }
        public int RowCount => ReportData.Rows(DataSource, DataMember).Count();
        internal object CurrentRow { get; set; }

        internal IEnumerable<string> BuildLines()
        {
            var lines = new List<string>();
            if (!RaiseBeforePrint()) return lines;
            var rows = ReportData.Rows(DataSource, DataMember).ToList();
            var first = rows.FirstOrDefault();
            CurrentRow = first;
            void Emit(BandKind kind, object row) { foreach (var b in Bands.Where(b => b.BandKind == kind)) { lines.AddRange(b.BandLines(row)); PageLayout.Current?.PlaceBand(b); } }
            // Each band kind is printed once per document in this stub. Page headers and footers
            // are not repeated per page, group header and footer bands are never printed, and
            // PageBreak, sort fields and multi-column settings are ignored. DevExpress honours all
            // of these.
            Emit(BandKind.TopMargin, first); Emit(BandKind.ReportHeader, first); Emit(BandKind.PageHeader, first);
            var detail = Bands.Where(b => b.BandKind == BandKind.Detail).ToList();
            var details = Bands.OfType<DetailReportBand>().ToList();
            var filter = string.IsNullOrEmpty(FilterString) ? null : DevExpress.Data.Filtering.CriteriaOperator.TryParse(FilterString);
            int index = 0;
            foreach (var row in rows.Count == 0 ? new List<object> { null } : rows)
            {
                if (filter is not null && row != null && !new DevExpress.Data.Filtering.ExpressionEvaluator(TypeDescriptor.GetProperties(row), filter).Fit(row)) continue;
                CurrentRow = row; CurrentRowIndex = index++;
                foreach (var b in detail) { lines.AddRange(b.BandLines(row)); PageLayout.Current?.PlaceBand(b); }
                // A detail report on the report's own source (or the designer's type-only object source) lists the row's member.
                foreach (var d in details) { if ((d.DataSource == null || d.DataSource == DataSource || d.DataSource is DevExpress.DataAccess.ObjectBinding.ObjectDataSource { DataSource: Type }) && d.DataMember != null && row != null) d.DataSource = ReportData.Value(row, d.DataMember); lines.AddRange(d.BuildLines()); }
            }
            CurrentRow = first;
            Emit(BandKind.ReportFooter, first); Emit(BandKind.PageFooter, first); Emit(BandKind.BottomMargin, first);
            RaiseAfterPrint();
            return lines;
        }
        internal override IEnumerable<string> BandLines(object row) => BuildLines();
    }
    public class DetailReportBand : XtraReportBase { }

    /// <summary>A report: bands, data source, parameters, page settings; CreateDocument and the exports.</summary>
    public class XtraReport : XtraReportBase, IReport, IDocumentSource
    {
        PrintingSystemBase ps;
        public XtraReport() { }
        public PrintingSystemBase PrintingSystem => ps ??= new PrintingSystem();
        public DevExpress.XtraReports.Parameters.ParameterCollection Parameters { get; } = new DevExpress.XtraReports.Parameters.ParameterCollection();
        public CalculatedFieldCollection CalculatedFields { get; } = new CalculatedFieldCollection();
        public XRControlStyleSheet StyleSheet { get; } = new XRControlStyleSheet();
        public FormattingRuleCollection FormattingRuleSheet { get; } = new FormattingRuleCollection();
        public string DisplayName { get; set; }
        public string Version { get; set; } = "24.2";
        /// <summary>
        /// Changing ReportUnit does not change Dpi in this stub, so texts are still measured at 100
        /// per inch. DevExpress switches the report's units and Dpi to match the chosen unit.
        /// </summary>
        public ReportUnit ReportUnit { get; set; }
        public bool Landscape { get; set; }
        public DevExpress.Drawing.Printing.DXPaperKind PaperKind { get; set; } = DevExpress.Drawing.Printing.DXPaperKind.A4;
        public string PaperName { get; set; }
        public float SnapGridSize { get; set; }
        public DXMargins Margins { get; set; } = new DXMargins(100, 100, 100, 100);
        /// <summary>
        /// The page size is a plain setting in this stub: PaperKind, PaperName and Landscape never
        /// change it, so an A4 report is still laid out on 850 x 1100. DevExpress derives the page
        /// size from the paper kind and orientation.
        /// </summary>
        public int PageWidth { get; set; } = 850;
        public int PageHeight { get; set; } = 1100;
        public float PageWidthF { get => PageWidth; set => PageWidth = (int)value; }
        public float PageHeightF { get => PageHeight; set => PageHeight = (int)value; }
        public Size PageSize { get => new Size(PageWidth, PageHeight); set { PageWidth = value.Width; PageHeight = value.Height; } }
        public bool RollPaper { get; set; }
        public bool ShowPreviewMarginLines { get; set; } = true;
        public bool ShowPrintMarginsWarning { get; set; }
        public bool ShowPrintStatusDialog { get; set; }
        /// <summary>
        /// This stub never reads RequestParameters and never raises the parameter request events.
        /// With it set, DevExpress asks for parameter values before the document is built.
        /// </summary>
        public bool RequestParameters { get; set; } = true;
        public bool DrawWatermark { get; set; }
        public bool DrawGrid { get; set; }
        public bool SnapToGrid { get; set; }
        public string ScriptLanguage { get; set; }
        public string ScriptsSource { get; set; }
        public string ScriptReferencesString { get; set; }
        public string DataSourceSchema { get; set; }
        public string Extensions { get; set; }
        public XRWatermark Watermark { get; } = new XRWatermark();
        public List<PageWatermark> Watermarks { get; } = new List<PageWatermark>();
        public List<IComponent> ComponentStorage { get; } = new List<IComponent>();
        public XtraPageSettings PageSettings => PrintingSystem.PageSettings;
        public PageList Pages => PrintingSystem.Pages;
        public ExportOptions ExportOptions => PrintingSystem.ExportOptions;
        public bool ExportOptionsPdfNull => false;
        public DetailBand DetailBand => Bands.OfType<DetailBand>().FirstOrDefault();
        public event EventHandler ParametersRequestSubmit, ParametersRequestBeforeShow, DataSourceDemanded;
        public event BandEventHandler FillEmptySpace;

        public void CreateDocument() => CreateDocument(false);
        /// <summary>
        /// This stub builds a single page that holds every text, however long the report, and
        /// ignores buildPagesInBackground. DevExpress splits the document into as many pages as its
        /// content fills.
        /// </summary>
        public void CreateDocument(bool buildPagesInBackground)
        {
            DataSourceDemanded?.Invoke(this, EventArgs.Empty);
            PrintingSystem.Pages.Clear();
            var page = new Page { PageSize = new SizeF(PageWidth, PageHeight), Watermark = Watermark, Dpi = Dpi };
            var layout = PageLayout.Begin(this);
            try { page.Lines.AddRange(BuildLines()); } finally { page.Texts.AddRange(layout.End()); }
            PrintingSystem.Pages.Add(page);
        }
        /// <summary>
        /// This runs synchronously and never looks at the token, unlike DevExpress, which builds
        /// the document asynchronously and can be cancelled.
        /// </summary>
        public Task CreateDocumentAsync(System.Threading.CancellationToken token = default) { CreateDocument(); return Task.CompletedTask; }
        void EnsureDocument() { if (PrintingSystem.Pages.Count == 0) CreateDocument(); }
        public void ExportToPdf(string path, PdfExportOptions options = null) { EnsureDocument(); PrintingSystem.ExportToPdf(path, options); }
        public void ExportToPdf(Stream stream, PdfExportOptions options = null) { EnsureDocument(); PrintingSystem.ExportToPdf(stream, options); }
        public void ExportToText(string path, TextExportOptions options = null) { EnsureDocument(); PrintingSystem.ExportToText(path, options ?? ExportOptions.Text); }
        public void ExportToText(Stream stream, TextExportOptions options = null) { EnsureDocument(); PrintingSystem.ExportToText(stream, options); }
        public void ExportToImage(string path, ImageExportOptions options = null) { EnsureDocument(); PrintingSystem.ExportToImage(path, options); }
        public void ExportToImage(Stream stream, ImageExportOptions options = null) { EnsureDocument(); PrintingSystem.ExportToImage(stream, options); }
        public void ExportToImage(Stream stream, System.Drawing.Imaging.ImageFormat format) { EnsureDocument(); PrintingSystem.ExportToImage(stream, format); }
        public void ExportToXlsx(string path, XlsxExportOptions options = null) { EnsureDocument(); PrintingSystem.ExportToXlsx(path, options); }
        public void ExportToXlsx(Stream stream, XlsxExportOptions options = null) { EnsureDocument(); PrintingSystem.ExportToXlsx(stream, options); }
        public void ExportToXls(string path, XlsExportOptions options = null) { EnsureDocument(); PrintingSystem.ExportToXls(path, options); }
        public void ExportToCsv(string path, CsvExportOptions options = null) { EnsureDocument(); PrintingSystem.ExportToCsv(path, options); }
        public void ExportToHtml(string path, HtmlExportOptions options = null) { EnsureDocument(); PrintingSystem.ExportToHtml(path, options); }
        public void ExportToRtf(string path, RtfExportOptions options = null) { EnsureDocument(); PrintingSystem.ExportToRtf(path, options); }
        public void ExportToDocx(string path, DocxExportOptions options = null) { EnsureDocument(); PrintingSystem.ExportToDocx(path, options); }
        public void ExportToMail(string path) { EnsureDocument(); PrintingSystem.ExportToMail(path); }
        public void Print() => Print(null);
        public void Print(string printerName) { EnsureDocument(); PrintingSystem.Print(printerName); }
        /// <summary>
        /// An empty body in this stub: no dialog appears and nothing prints. DevExpress shows the
        /// print dialog.
        /// </summary>
        public void PrintDialog() { }
        public void ShowPreview() { EnsureDocument(); PrintingSystem.ShowPreviewForm(PrintingSystem.PreviewFormEx, false); }
        public void ShowPreviewDialog() { EnsureDocument(); PrintingSystem.ShowPreviewForm(PrintingSystem.PreviewFormEx, true); }
        public void ShowRibbonPreview() { EnsureDocument(); PrintingSystem.ShowPreviewForm(PrintingSystem.PreviewRibbonFormEx, false); }
        public void ShowRibbonPreviewDialog() { EnsureDocument(); PrintingSystem.ShowPreviewForm(PrintingSystem.PreviewRibbonFormEx, true); }
        /// <summary>
        /// The designer methods do nothing in this stub, and no designer window opens.
        /// </summary>
        public void ShowDesigner() { }
        public void ShowDesignerDialog() { }
        public void ShowRibbonDesigner() { }
        public void ShowRibbonDesignerDialog() { }
        /// <summary>
        /// These three are empty in this stub: no localization is applied and the data source is
        /// neither filled nor refreshed.
        /// </summary>
        public void ApplyLocalization(string culture) { }
        public void FillDataSource() { }
        public void RefreshDataSource() { }
        public void StopPageBuilding() { }

        /// <summary>
        /// This stub writes its own XML of control types and simple property values, not the
        /// DevExpress report layout format. Files saved by DevExpress may therefore not load here,
        /// and the reverse may fail as well.
        /// </summary>
        public void SaveLayoutToXml(string path) => ReportLayout.Save(this).Save(path);
        public void SaveLayoutToXml(Stream stream) => ReportLayout.Save(this).Save(stream);
        public void SaveLayout(string path) => SaveLayoutToXml(path);
        public void SaveLayout(Stream stream) => SaveLayoutToXml(stream);
        /// <summary>
        /// throwOnError is ignored here and on the matching load overload.
        /// </summary>
        public void SaveLayout(Stream stream, bool throwOnError) => SaveLayoutToXml(stream);
        public void LoadLayoutFromXml(string path) => ReportLayout.Load(this, XDocument.Load(path));
        public void LoadLayoutFromXml(Stream stream) => ReportLayout.Load(this, XDocument.Load(stream));
        public void LoadLayoutFromXml(Stream stream, bool throwOnError) => LoadLayoutFromXml(stream);
        public void LoadLayout(string path) => LoadLayoutFromXml(path);
        public void LoadLayout(Stream stream) => LoadLayoutFromXml(stream);
        public static XtraReport FromStream(Stream stream, bool loadState = true) { var r = new XtraReport(); r.LoadLayoutFromXml(stream); return r; }
        public static XtraReport FromXmlStream(Stream stream, bool loadState = true) => FromStream(stream, loadState);
        public static XtraReport FromFile(string path, bool loadState = true) { using var f = File.OpenRead(path); return FromStream(f, loadState); }
        public static XtraReport FromXmlFile(string path, bool loadState = true) => FromFile(path, loadState);
        public static XtraReport FromCodeFile(string path) => FromFile(path);
        public static XtraReport FromStream(Stream stream) => FromStream(stream, true);
        PrintingSystemBase IDocumentSource.PrintingSystem => PrintingSystem;
        string IDocumentSource.Name => Name;
    }

    /// <summary>
    /// Places the texts of the document being created on its page as the layout places their controls: the bands one under
    /// the other from the top of the page (the top margin band as high as the top margin, the page footer and the bottom
    /// margin band at the foot of the page), their left edge on the left margin; a control at its place and in its size in
    /// its band or container (a panel), a table's rows and cells sharing the table's size by their weights, a subreport's
    /// bands inside the subreport. A control the layout gives no place (it stays at 0,0, where every control starts) goes
    /// under what its container shows already; one it gives no size (it keeps the 100 x 23 every control starts with)
    /// reaches to the container's right edge and is as high as its text: so no text lies over another.
    /// </summary>
    internal sealed class PageLayout
    {
        [ThreadStatic] static PageLayout current;
        internal static PageLayout Current => current;
        /// <summary>The bands placed into one area: the page, or a subreport (texts from the area's top left corner).</summary>
        sealed class Area { public float Left, Width, Cursor; public readonly List<PageText> Texts = new List<PageText>(); public readonly Dictionary<XRControl, object> Printed = new Dictionary<XRControl, object>(); }
        readonly Stack<Area> areas = new Stack<Area>();
        readonly XtraReport report;
        readonly PageLayout outer;
        readonly Graphics measure = Graphics.FromImage(new Bitmap(1, 1));
        PageLayout(XtraReport report) { this.report = report; outer = current; }
        internal static PageLayout Begin(XtraReport report)
        {
            var layout = new PageLayout(report);
            var m = report.Margins;
            layout.areas.Push(new Area { Left = m.Left, Width = Math.Max(1, report.PageWidth - m.Left - m.Right) });
            current = layout;
            return layout;
        }
        internal List<PageText> End() { current = outer; measure.Dispose(); return areas.Last().Texts; }
        /// <summary>A control printed its text in the band being printed.</summary>
        internal void Print(XRControl control, string text) => areas.Peek().Printed[control] = control is XRLabel { AllowMarkupText: true } ? DevExpress.XtraEditors.DialogLayout.Plain(text) : text;
        internal void BeginSubreport(XRSubreport s) => areas.Push(new Area { Width = HasSize(s) ? s.WidthF : areas.Peek().Width - s.LeftF });
        internal void EndSubreport(XRSubreport s) { var area = areas.Pop(); areas.Peek().Printed[s] = area; }
        static bool HasPlace(XRControl c) => c.LocationFloat.X != 0 || c.LocationFloat.Y != 0;
        static bool HasSize(XRControl c) => c.SizeF != new SizeF(100, 23);
        /// <summary>The band just printed goes under the bands before it (its printed texts where its controls stand).</summary>
        internal void PlaceBand(Band band)
        {
            var area = areas.Peek();
            var texts = new List<PageText>();
            float height = 0;
            if (band.Visible) height = Math.Max(band.HeightF, LayOut(band, 0, 0, area.Width, texts, area.Printed));
            float top = area.Cursor;
            if (areas.Count == 1)
            {
                var m = report.Margins;
                if (band is TopMarginBand) height = Math.Max(height, m.Top);
                else if (band is PageFooterBand) top = Math.Max(top, report.PageHeight - m.Bottom - height);
                else if (band is BottomMarginBand) top = Math.Max(top, report.PageHeight - m.Bottom);
            }
            foreach (var t in texts) { t.Bounds.Offset(area.Left, top); area.Texts.Add(t); }
            area.Cursor = top + height;
            area.Printed.Clear();
        }
        /// <summary>Lays out the children of a control from (x, y) in a width; returns the bottom of what they show.</summary>
        float LayOut(XRControl container, float x, float y, float width, List<PageText> texts, Dictionary<XRControl, object> printed)
        {
            float cursor = y, bottom = y;
            foreach (var c in container.Controls.OrderBy(c => c.TopF).ThenBy(c => c.LeftF))
            {
                if (!c.Visible || c is Band) continue;
                bool sized = HasSize(c), placed = sized || HasPlace(c);
                var r = new RectangleF(x + c.LeftF, placed ? y + c.TopF : cursor, sized ? c.WidthF : Math.Max(1, width - c.LeftF), 0);
                float h = 0;
                if (c is XRTable table) h = LayOutTable(table, r, sized, texts, printed);
                else if (printed.TryGetValue(c, out var p) && p is Area sub)
                {
                    foreach (var t in sub.Texts) { t.Bounds.Offset(r.X, r.Y); texts.Add(t); }
                    h = sub.Cursor;
                }
                else
                {
                    // A text's height is the larger of its measured height and the set height,
                    // whatever CanGrow and CanShrink say. In DevExpress a control with CanGrow off
                    // keeps its set height, and CanShrink lets it get smaller.
                    if (p is string text) { h = Measure(c, text, r.Width); texts.Add(Text(c, text, new RectangleF(r.X, r.Y, r.Width, sized ? Math.Max(c.HeightF, h) : h))); }
                    h = Math.Max(h, LayOut(c, r.X, r.Y + (sized ? 0 : h), r.Width, texts, printed) - r.Y);
                }
                if (sized) h = Math.Max(h, c.HeightF);
                cursor = Math.Max(cursor, r.Y + h);
                bottom = Math.Max(bottom, r.Y + h);
            }
            return bottom;
        }
        /// <summary>A table's rows one under the other and their cells side by side, sharing the table's height and width by
        /// their weights (a row grows to its cells' texts; a table the layout gives no size has rows as high as their texts).</summary>
        float LayOutTable(XRTable table, RectangleF r, bool sized, List<PageText> texts, Dictionary<XRControl, object> printed)
        {
            var rows = table.Rows.Where(row => row.Visible).ToList();
            double rowWeights = rows.Sum(row => row.Weight);
            float y = r.Y;
            foreach (var row in rows)
            {
                float rowHeight = sized && rowWeights > 0 ? (float)(table.HeightF * row.Weight / rowWeights) : 0;
                var cells = row.Cells.ToList();
                double cellWeights = cells.Sum(c => c.Weight);
                var laid = new List<(XRTableCell cell, RectangleF bounds, string text)>();
                float x = r.X;
                foreach (var cell in cells)
                {
                    float w = cellWeights > 0 ? (float)(r.Width * cell.Weight / cellWeights) : 0;
                    if (cell.Visible && printed.TryGetValue(cell, out var p) && p is string text)
                    {
                        rowHeight = Math.Max(rowHeight, Measure(cell, text, w));
                        laid.Add((cell, new RectangleF(x, y, w, 0), text));
                    }
                    x += w;
                }
                foreach (var (cell, bounds, text) in laid) texts.Add(Text(cell, text, new RectangleF(bounds.X, bounds.Y, bounds.Width, rowHeight)));
                y += rowHeight;
            }
            return y - r.Y;
        }
        static Font FontOf(XRControl c)
        {
            for (var k = c; k != null; k = k.Parent) if (k.Font != null) return k.Font.ToFont();
            return new DXFont("Arial", 9).ToFont();
        }
        static Color ColorOf(XRControl c)
        {
            for (var k = c; k != null; k = k.Parent) if (!k.ForeColor.IsEmpty) return k.ForeColor;
            return Color.Black;
        }
        PageText Text(XRControl c, string text, RectangleF bounds) => new PageText { Bounds = bounds, Text = text, Font = FontOf(c), Alignment = c.TextAlignment, ForeColor = ColorOf(c), WordWrap = c.WordWrap };
        /// <summary>The height of a text in a width (report units: the report's Dpi to the inch).</summary>
        float Measure(XRControl c, string text, float width)
        {
            float dpi = report.Dpi > 0 ? report.Dpi : 100;
            var size = measure.MeasureString(text, FontOf(c), c.WordWrap ? Math.Max(1, (int)(width * measure.DpiX / dpi)) : int.MaxValue);
            return size.Height * dpi / measure.DpiY;
        }
    }

    /// <summary>Saves a report's control tree (types, names and simple properties) as XML, and reads it back.</summary>
    internal static class ReportLayout
    {
        static readonly string[] skip = { nameof(XRControl.Parent), nameof(XRControl.Band), nameof(XRControl.Report), nameof(XRControl.RootReport), "Site", "Container",
            nameof(XRControl.Location), nameof(XRControl.Size), nameof(XRControl.Width), nameof(XRControl.Height), nameof(XRControl.Left), nameof(XRControl.Top),
            nameof(XRControl.BoundsF), nameof(XRControl.Bounds), nameof(XRControl.WidthF), nameof(XRControl.HeightF), nameof(XRControl.LeftF), nameof(XRControl.TopF), "PageWidthF", "PageHeightF", "PageSize" };
        public static XDocument Save(XRControl root) => new XDocument(Element(root));
        static PropertyInfo Prop(Type type, string name)
        {
            for (var t = type; t != null; t = t.BaseType) { var p = t.GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly); if (p != null) return p; }
            return null;
        }
        static XElement Element(XRControl c)
        {
            var e = new XElement("Control", new XAttribute("Type", c.GetType().AssemblyQualifiedName));
            foreach (var name in c.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance).Select(x => x.Name).Distinct())
            {
                var p = Prop(c.GetType(), name);
                if (!p.CanRead || !p.CanWrite || p.GetIndexParameters().Length > 0 || skip.Contains(p.Name)) continue;
                var v = p.GetValue(c);
                var s = ToText(v);
                if (s != null) e.Add(new XElement(p.Name, s));
            }
            foreach (var b in c.ExpressionBindings) e.Add(new XElement("ExpressionBinding", new XAttribute("Event", b.EventName ?? ""), new XAttribute("Property", b.PropertyName ?? ""), b.Expression));
            foreach (var b in c.DataBindings) e.Add(new XElement("DataBinding", new XAttribute("Property", b.PropertyName ?? ""), new XAttribute("Format", b.FormatString ?? ""), b.DataMember));
            foreach (var k in c.Controls) e.Add(Element(k));
            return e;
        }
        static string ToText(object v) => v switch
        {
            null => null,
            string s => s,
            Enum en => en.ToString(),
            bool or int or float or double or decimal or long => Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture),
            Color col => col.IsEmpty ? null : col.ToArgb().ToString(),
            PointFloat p => FormattableString.Invariant($"{p.X};{p.Y}"),
            SizeF sz => FormattableString.Invariant($"{sz.Width};{sz.Height}"),
            DXFont f => FormattableString.Invariant($"{f.Name};{f.Size};{(int)f.Style};{(int)f.Unit}"),
            PaddingInfo pi => FormattableString.Invariant($"{pi.Left};{pi.Right};{pi.Top};{pi.Bottom};{pi.Dpi}"),
            DXMargins m => FormattableString.Invariant($"{m.Left};{m.Right};{m.Top};{m.Bottom}"),
            _ => null,
        };
        static object FromText(Type t, string s)
        {
            var inv = System.Globalization.CultureInfo.InvariantCulture;
            float[] F() => s.Split(';').Select(x => float.Parse(x, inv)).ToArray();
            if (t == typeof(string)) return s;
            if (t.IsEnum) return Enum.Parse(t, s);
            if (t == typeof(Color)) return Color.FromArgb(int.Parse(s));
            if (t == typeof(PointFloat)) { var a = F(); return new PointFloat(a[0], a[1]); }
            if (t == typeof(SizeF)) { var a = F(); return new SizeF(a[0], a[1]); }
            if (t == typeof(DXFont)) { var a = s.Split(';'); return new DXFont(a[0], float.Parse(a[1], inv), (DXFontStyle)int.Parse(a[2]), (DXGraphicsUnit)int.Parse(a[3])); }
            if (t == typeof(PaddingInfo)) { var a = F(); return new PaddingInfo((int)a[0], (int)a[1], (int)a[2], (int)a[3], a[4]); }
            if (t == typeof(DXMargins)) { var a = F(); return new DXMargins(a[0], a[1], a[2], a[3]); }
            if (t == typeof(object)) return s;
            return Convert.ChangeType(s, t, inv);
        }
        public static void Load(XRControl root, XDocument doc)
        {
            root.Controls.Clear();
            Fill(root, doc.Root);
        }
        static void Fill(XRControl c, XElement e)
        {
            foreach (var x in e.Elements())
            {
                if (x.Name == "Control")
                {
                    var type = Type.GetType((string)x.Attribute("Type")) ?? typeof(XRLabel);
                    var child = (XRControl)Activator.CreateInstance(type);
                    Fill(child, x);
                    c.Controls.Add(child);
                }
                else if (x.Name == "ExpressionBinding") c.ExpressionBindings.Add(new ExpressionBinding((string)x.Attribute("Event"), (string)x.Attribute("Property"), x.Value));
                else if (x.Name == "DataBinding") c.DataBindings.Add(new XRBinding((string)x.Attribute("Property"), null, x.Value, (string)x.Attribute("Format")));
                else
                {
                    var p = Prop(c.GetType(), x.Name.LocalName);
                    if (p == null || !p.CanWrite) continue;
                    // A value that fails to convert or set is skipped silently in this stub,
                    // whatever throwOnError was passed.
                    try { p.SetValue(c, FromText(p.PropertyType, x.Value)); } catch (Exception) { }
                }
            }
        }
    }

    /// <summary>Previews and prints a report: the document is created and shown in the preview window.</summary>
    public class ReportPrintTool : IDisposable
    {
        public void ShowPageSetup() { }
        public ReportPrintTool(IReport report) { Report = report; }
        /// <summary>
        /// ownReport is ignored, and Dispose below does nothing, so the report is never disposed by
        /// this tool. DevExpress disposes an owned report along with the tool.
        /// </summary>
        public ReportPrintTool(IReport report, bool ownReport) : this(report) { }
        public IReport Report { get; }
        public PrintingSystemBase PrintingSystem => Report.PrintingSystem;
        public DevExpress.XtraPrinting.Preview.PrintPreviewFormEx PreviewForm => (PrintingSystem as PrintingSystem)?.PreviewFormEx;
        public DevExpress.XtraPrinting.Preview.PrintPreviewRibbonFormEx PreviewRibbonForm => (PrintingSystem as PrintingSystem)?.PreviewRibbonFormEx;
        public bool AutoShowParametersPanel { get; set; }
        void Preview(bool ribbon, bool dialog) { Report.CreateDocument(); PrintingSystem.ShowPreviewForm(ribbon ? PrintingSystem.PreviewRibbonFormEx : PrintingSystem.PreviewFormEx, dialog); }
        public void ShowPreview() => Preview(false, false);
        public void ShowPreviewDialog() => Preview(false, true);
        public void ShowPreviewDialog(object lookAndFeel) => Preview(false, true);
        public void ShowRibbonPreview() => Preview(true, false);
        public void ShowRibbonPreview(object lookAndFeel) => Preview(true, false);
        public void ShowRibbonPreviewDialog() => Preview(true, true);
        public void ShowRibbonPreviewDialog(object lookAndFeel) => Preview(true, true);
        public void Print() => Print(null);
        public void Print(string printerName) { if (PrintingSystem.Pages.Count == 0) Report.CreateDocument(); PrintingSystem.Print(printerName); }
        /// <summary>
        /// This stub shows no dialog and always returns false. DevExpress shows the print dialog
        /// and returns the user's choice.
        /// </summary>
        public bool? PrintDialog() => false;
        public void Dispose() { }
    }
    public class ReportDesignTool : IDisposable
    {
        public ReportDesignTool(XtraReport report) { Report = report; }
        public XtraReport Report { get; }
        public void ShowDesigner() { }
        public void ShowDesignerDialog() { }
        public void ShowRibbonDesigner() { }
        public void ShowRibbonDesignerDialog() { }
        public void Dispose() { }
    }
}

namespace DevExpress.XtraReports.Parameters
{
    public class Parameter : Component
    {
        public Parameter() { }
        public string Name { get; set; }
        public string Description { get; set; }
        public Type Type { get; set; } = typeof(string);
        public object Value { get; set; }
        public bool Visible { get; set; } = true;
        public bool MultiValue { get; set; }
        public bool AllowNull { get; set; }
        public object ValueSourceSettings { get; set; }
        public object ExpressionBindings { get; set; }
    }
    public class ParameterCollection : List<Parameter>
    {
        public Parameter this[string name] => this.FirstOrDefault(p => p.Name == name);
        public void AddRange(Parameter[] parameters) => base.AddRange(parameters);
    }
}

namespace DevExpress.XtraReports.Extensions
{
    /// <summary>Where reports are stored: the project's own storage registers itself here.</summary>
    public class ReportStorageExtension
    {
        public static ReportStorageExtension Current { get; private set; }
        public static void RegisterExtensionGlobal(ReportStorageExtension extension) => Current = extension;
        public virtual bool CanSetData(string url) => true;
        public virtual bool IsValidUrl(string url) => !string.IsNullOrEmpty(url);
        public virtual byte[] GetData(string url) => null;
        public virtual void SetData(DevExpress.XtraReports.UI.XtraReport report, string url) { }
        public virtual string SetNewData(DevExpress.XtraReports.UI.XtraReport report, string defaultUrl) => defaultUrl;
        public virtual Dictionary<string, string> GetUrls() => new Dictionary<string, string>();
        public virtual bool GetStandardUrlsSupported(object context) => true;
        public virtual string[] GetStandardUrls(object context) => GetUrls().Keys.ToArray();
    }
}

namespace DevExpress.XtraReports.Native
{
    public interface IExtensionsProvider { Dictionary<string, string> Extensions { get; } }
}

namespace DevExpress.XtraReports.Localization
{
    public enum ReportStringId { ReportDesignerToolbarPageSetup, RibbonXRDesign_PageSetup, UD_ReportDesigner }
    public class ReportLocalizer
    {
        public static ReportLocalizer Active { get; set; } = new ReportLocalizer();
        /// <summary>
        /// Only the page setup id has a text in this stub; every other id gives its enum name.
        /// DevExpress returns a localized caption for each id.
        /// </summary>
        public virtual string GetLocalizedString(ReportStringId id) => id switch
        {
            ReportStringId.ReportDesignerToolbarPageSetup => "Page Setup",
            _ => id.ToString(),
        };
    }
}

namespace DevExpress.DataAccess.ObjectBinding
{
    [AttributeUsage(AttributeTargets.Class)] public class HighlightedClassAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Constructor | AttributeTargets.Property)] public class HighlightedMemberAttribute : Attribute { }

    /// <summary>A report data source over an object or a type.</summary>
    public class ObjectDataSource : Component, IListSource, ISupportInitialize
    {
        public ObjectDataSource() { }
        public ObjectDataSource(IContainer container) { container?.Add(this); }
        public string Name { get; set; }
        public object DataSource { get; set; }
        public string DataMember { get; set; }
        public object Constructor { get; set; }
        public object Parameters { get; set; }
        /// <summary>
        /// Fill is empty in this stub, and a data source that is a Type yields no rows, since no
        /// instance is ever created from Constructor. DevExpress creates the object from the type
        /// and constructor and reads its data.
        /// </summary>
        public void Fill() { }
        public void BeginInit() { }
        public void EndInit() { }
        bool IListSource.ContainsListCollection => false;
        IList IListSource.GetList() => DataSource as IList ?? (DataSource is IEnumerable e && !(DataSource is string) ? e.Cast<object>().ToList() : DataSource is Type || DataSource == null ? new List<object>() : new List<object> { DataSource });
    }
}
