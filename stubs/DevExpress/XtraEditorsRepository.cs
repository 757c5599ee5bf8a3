// Stand-in for DevExpress (v24.2 API): DevExpress.XtraEditors.Repository (the Properties of every editor, also used
// alone as in-place editors of grid columns), DevExpress.XtraEditors.Registrator, ViewInfo and Drawing.
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;

namespace DevExpress.XtraEditors.Repository
{
    using DevExpress.XtraEditors;
    public enum ExportMode { Default, Value, DisplayText }
    /// <summary>The settings of an editor. Changes raise PropertiesChanged, which the owning editor applies.</summary>
    public class RepositoryItem : Component, ISupportInitialize
    {
        public object HtmlImages { get; set; }
        public DevExpress.XtraEditors.Repository.ExportMode ExportMode { get; set; }
        bool readOnly; string nullText = string.Empty;
        public RepositoryItem() { }
        public virtual string EditorTypeName => "BaseEdit";
        public BaseEdit OwnerEdit { get; internal set; }
        public string Name { get; set; }
        public object Tag { get; set; }
        public bool ReadOnly { get => readOnly; set { readOnly = value; OnPropertiesChanged(); } }
        public bool Enabled { get; set; } = true;
        public bool AutoHeight { get; set; } = true;
        public string NullText { get => nullText; set { nullText = value; OnPropertiesChanged(); } }
        public bool AllowFocused { get; set; } = true;
        public DefaultBoolean AllowHtmlDraw { get; set; }
        public bool AllowMouseWheel { get; set; } = true;
        public bool UseReadOnlyAppearance { get; set; } = true;
        public bool UseParentBackground { get; set; }
        public bool ValidateOnEnterKey { get; set; }
        public BorderStyles BorderStyle { get; set; }
        public EditValueChangedFiringMode EditValueChangedFiringMode { get; set; }
        public int EditValueChangedDelay { get; set; }
        public ExceptionMode ExceptionMode { get; set; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public AppearanceObject AppearanceDisabled { get; } = new AppearanceObject();
        public AppearanceObject AppearanceReadOnly { get; } = new AppearanceObject();
        public AppearanceObject AppearanceFocused { get; } = new AppearanceObject();
        public FormatInfo DisplayFormat { get; } = new FormatInfo();
        public FormatInfo EditFormat { get; } = new FormatInfo();
        /// <summary>
        /// Every item here returns the shared UserLookAndFeel.Default, so a change made through one
        /// item's LookAndFeel affects all of them. In DevExpress, each repository item has its own
        /// UserLookAndFeel.
        /// </summary>
        public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel => DevExpress.LookAndFeel.UserLookAndFeel.Default;
        public ContextMenuStrip ContextMenuStrip { get; set; }
        public ImageOptions ContextImageOptions { get; } = new ImageOptions();
        public event EventHandler EditValueChanged, Click, DoubleClick, Enter, Leave, PropertiesChanged, Modified;
        public event ChangingEventHandler EditValueChanging;
        public event CustomDisplayTextEventHandler CustomDisplayText;
        public event ConvertEditValueEventHandler ParseEditValue, FormatEditValue;
        public event KeyEventHandler KeyDown, KeyUp;
        public event KeyPressEventHandler KeyPress;
        public event MouseEventHandler MouseDown, MouseUp, MouseMove, MouseWheel;
        public event CancelEventHandler Validating;
        public bool IsLockUpdate { get; private set; }
        /// <summary>
        /// The lock is a single flag, not a counter. With nested BeginUpdate/EndUpdate pairs, the
        /// first EndUpdate unlocks and raises PropertiesChanged. DevExpress counts the calls and
        /// notifies only when the outermost EndUpdate runs.
        /// </summary>
        public void BeginUpdate() => IsLockUpdate = true;
        public void EndUpdate() { IsLockUpdate = false; OnPropertiesChanged(); }
        public void CancelUpdate() => IsLockUpdate = false;
        /// <summary>
        /// BeginInit and EndInit have empty bodies in this stub, so changes made between them raise
        /// PropertiesChanged at once. DevExpress holds back change handling until EndInit.
        /// </summary>
        public void BeginInit() { }
        public void EndInit() { }
        protected void OnPropertiesChanged() { if (!IsLockUpdate) PropertiesChanged?.Invoke(this, EventArgs.Empty); }
        /// <summary>
        /// This stub copies only a few settings. Of the events, it forwards only EditValueChanged
        /// and CustomDisplayText to the source item's handlers. DevExpress Assign copies the item's
        /// full set of properties and its event handlers.
        /// </summary>
        public virtual void Assign(RepositoryItem item)
        {
            if (item == null) return;
            readOnly = item.readOnly; nullText = item.nullText; AutoHeight = item.AutoHeight; AllowHtmlDraw = item.AllowHtmlDraw;
            DisplayFormat.Assign(item.DisplayFormat); EditFormat.Assign(item.EditFormat); Appearance.Assign(item.Appearance); Tag = item.Tag;
            EditValueChanged += (s, e) => item.EditValueChanged?.Invoke(s, e);
            CustomDisplayText += (s, e) => item.CustomDisplayText?.Invoke(s, e);
        }
        public virtual RepositoryItem Clone() { var r = (RepositoryItem)Activator.CreateInstance(GetType()); r.Assign(this); return r; }
        public virtual BaseEdit CreateEditor()
        {
            var info = DevExpress.XtraEditors.Registrator.EditorRegistrationInfo.Default.Editors[EditorTypeName];
            var edit = info?.EditorType != null ? (BaseEdit)Activator.CreateInstance(info.EditorType) : BaseEdit.CreateFor(this);
            edit.Properties.Assign(this);
            return edit;
        }
        /// <summary>The text shown for a value: CustomDisplayText, then DisplayFormat.</summary>
        public virtual string GetDisplayText(object editValue) => GetDisplayText(DisplayFormat, editValue);
        public virtual string GetDisplayText(FormatInfo format, object editValue)
        {
            var text = FormatValue(format, editValue);
            if (CustomDisplayText != null) { var e = new CustomDisplayTextEventArgs(editValue, text); CustomDisplayText(OwnerEdit ?? (object)this, e); text = e.DisplayText; }
            return text;
        }
        protected virtual string FormatValue(FormatInfo format, object editValue)
        {
            if (editValue == null || editValue is DBNull) return NullText ?? string.Empty;
            return format != null && !format.IsEmpty ? format.GetDisplayText(editValue) : Convert.ToString(editValue);
        }
        internal object RaiseParseEditValue(object sender, object value) { if (ParseEditValue == null) return value; var e = new ConvertEditValueEventArgs(value); ParseEditValue(sender, e); return e.Value; }
        internal object RaiseFormatEditValue(object sender, object value) { if (FormatEditValue == null) return value; var e = new ConvertEditValueEventArgs(value); FormatEditValue(sender, e); return e.Value; }
        internal bool RaiseEditValueChanging(object sender, ChangingEventArgs e) { EditValueChanging?.Invoke(sender, e); return !e.Cancel; }
        internal void RaiseEditValueChanged(object sender) => EditValueChanged?.Invoke(sender, EventArgs.Empty);
        internal void RaiseModified(object sender) => Modified?.Invoke(sender, EventArgs.Empty);
        internal void RaiseClick(object sender, EventArgs e) => Click?.Invoke(sender, e);
        internal void RaiseDoubleClick(object sender, EventArgs e) => DoubleClick?.Invoke(sender, e);
        internal void RaiseKeyDown(object sender, KeyEventArgs e) => KeyDown?.Invoke(sender, e);
        internal void RaiseKeyUp(object sender, KeyEventArgs e) => KeyUp?.Invoke(sender, e);
        internal void RaiseKeyPress(object sender, KeyPressEventArgs e) => KeyPress?.Invoke(sender, e);
        internal void RaiseEnter(object sender) => Enter?.Invoke(sender, EventArgs.Empty);
        internal void RaiseLeave(object sender) => Leave?.Invoke(sender, EventArgs.Empty);
        internal void RaiseValidating(object sender, CancelEventArgs e) => Validating?.Invoke(sender, e);
        public bool IsNullValue(object value) => value == null || value is DBNull;
        public virtual Type GetEditValueType() => typeof(object);
    }

    public class RepositoryItemTextEdit : RepositoryItem
    {

        public DevExpress.Utils.DefaultBoolean UseAdvancedMode { get; set; }
        char passwordChar; int maxLength; CharacterCasing casing; bool useSystemPasswordChar;
        public override string EditorTypeName => "TextEdit";
        public char PasswordChar { get => passwordChar; set { passwordChar = value; OnPropertiesChanged(); } }
        public bool UseSystemPasswordChar { get => useSystemPasswordChar; set { useSystemPasswordChar = value; OnPropertiesChanged(); } }
        public int MaxLength { get => maxLength; set { maxLength = value; OnPropertiesChanged(); } }
        public CharacterCasing CharacterCasing { get => casing; set { casing = value; OnPropertiesChanged(); } }
        public MaskProperties Mask { get; } = new MaskProperties();
        public MaskSettings MaskSettings { get; } = new DevExpress.XtraEditors.Mask.MaskSettings<DevExpress.XtraEditors.Mask.MaskType>();
        public bool UseMaskAsDisplayFormat { get => Mask.UseMaskAsDisplayFormat; set => Mask.UseMaskAsDisplayFormat = value; }
        public string NullValuePrompt { get; set; }
        public bool NullValuePromptShowForEmptyValue { get; set; }
        public bool ShowNullValuePromptWhenFocused { get; set; }
        public bool HideSelection { get; set; } = true;
        public DefaultBoolean AllowNullInput { get; set; }
        public DefaultBoolean ShowClearButton { get; set; }
        public Padding Padding { get; set; }
        public Padding TextMargin { get; set; }
        public object ContextButtons { get; } = new ContextItemCollection();
        public ContextButtonOptions ContextButtonOptions { get; } = new ContextButtonOptions();
        public AutoCompleteMode AutoCompleteMode { get; set; }
        public AutoCompleteSource AutoCompleteSource { get; set; }
        public AutoCompleteStringCollection AutoCompleteCustomSource { get; set; } = new AutoCompleteStringCollection();
        public event BeforeShowMenuEventHandler BeforeShowMenu;
        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            if (item is RepositoryItemTextEdit t) { passwordChar = t.passwordChar; maxLength = t.maxLength; Mask.Assign(t.Mask); NullValuePrompt = t.NullValuePrompt; }
        }
        protected override string FormatValue(FormatInfo format, object editValue)
        {
            if (Mask.UseMaskAsDisplayFormat && Mask.MaskType == MaskType.Numeric && !string.IsNullOrEmpty(Mask.EditMask) && editValue is IFormattable f && !(editValue is DateTime))
                return f.ToString(Mask.EditMask, Mask.Culture);
            if (Mask.UseMaskAsDisplayFormat && Mask.MaskType == MaskType.DateTime && !string.IsNullOrEmpty(Mask.EditMask) && editValue is DateTime d)
                return d.ToString(Mask.EditMask, Mask.Culture);
            return base.FormatValue(format, editValue);
        }
    }
    public class BeforeShowMenuEventArgs : EventArgs { public DevExpress.Utils.Menu.DXPopupMenu Menu { get; set; } = new DevExpress.Utils.Menu.DXPopupMenu(); public bool RestoreMenu { get; set; } public Point Location { get; set; } }
    public delegate void BeforeShowMenuEventHandler(object sender, BeforeShowMenuEventArgs e);

    public class RepositoryItemButtonEdit : RepositoryItemTextEdit
    {
        public RepositoryItemButtonEdit() { Buttons.CollectionChanged += (s, e) => OnPropertiesChanged(); }
        public override string EditorTypeName => "ButtonEdit";
        public EditorButtonCollection Buttons { get; } = new EditorButtonCollection();
        public TextEditStyles TextEditStyle { get; set; }
        public BorderStyles ButtonsStyle { get; set; }
        public event ButtonPressedEventHandler ButtonClick, ButtonPressed;
        internal void RaiseButtonClick(object sender, ButtonPressedEventArgs e) => ButtonClick?.Invoke(sender, e);
        internal void RaiseButtonPressed(object sender, ButtonPressedEventArgs e) => ButtonPressed?.Invoke(sender, e);
        public void UpdateButtons() => OnPropertiesChanged();
        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            if (item is RepositoryItemButtonEdit b && !ReferenceEquals(b, this))
            {
                TextEditStyle = b.TextEditStyle;
                if (Buttons.Count == 0) foreach (var x in b.Buttons) Buttons.Add(x);
                ButtonClick += (s, e) => b.ButtonClick?.Invoke(s, e);
                ButtonPressed += (s, e) => b.ButtonPressed?.Invoke(s, e);
            }
        }
        public void CreateDefaultButton() { if (Buttons.Count == 0) Buttons.Add(new EditorButton(ButtonPredefines.Combo)); }
    }

    public class RepositoryItemPopupBase : RepositoryItemButtonEdit
    {
        public RepositoryItemPopupBase() { }
        public override string EditorTypeName => "PopupBaseEdit";
        public bool ShowPopupShadow { get; set; }
        public bool PopupSizeable { get; set; }
        public Size PopupFormSize { get; set; }
        public Size PopupFormMinSize { get; set; }
        public ShowDropDown ShowDropDown { get; set; }
        public bool CloseOnOuterMouseClick { get; set; } = true;
        public bool CloseOnLostFocus { get; set; } = true;
        public DefaultBoolean AllowDropDownWhenReadOnly { get; set; }
        public bool ImmediatePopup { get; set; }
        public bool ShowPopupCloseButton { get; set; }
        public PopupWidthMode PopupWidthMode { get; set; }
        public AppearanceObject AppearanceDropDown { get; } = new AppearanceObject();
        public event EventHandler Popup;
        public event CancelEventHandler QueryPopUp, QueryCloseUp;
        public event CloseUpEventHandler CloseUp;
        public event ClosedEventHandler Closed;
        internal void RaisePopup(object s) => Popup?.Invoke(s, EventArgs.Empty);
        internal bool RaiseQueryPopUp(object s) { var e = new CancelEventArgs(); QueryPopUp?.Invoke(s, e); return !e.Cancel; }
        internal void RaiseCloseUp(object s, CloseUpEventArgs e) => CloseUp?.Invoke(s, e);
        internal void RaiseClosed(object s, PopupCloseMode m) => Closed?.Invoke(s, new ClosedEventArgs(m));
    }
    public class RepositoryItemPopupBaseAutoSearchEdit : RepositoryItemPopupBase
    {
        public SearchMode SearchMode { get; set; }
        public PopupFilterMode PopupFilterMode { get; set; }
        public DevExpress.Data.Filtering.Helpers.ClauseType SearchModeClause { get; set; }
    }

    /// <summary>Rows of a lookup's data source: the display text and value member of each.</summary>
    public class RepositoryItemLookUpEditBase : RepositoryItemPopupBaseAutoSearchEdit
    {
        public RepositoryItemCollection RepositoryItems { get; } = new RepositoryItemCollection();
        object dataSource; string displayMember, valueMember;
        public override string EditorTypeName => "LookUpEditBase";
        public object DataSource { get => dataSource; set { dataSource = value; OnPropertiesChanged(); DataSourceChanged?.Invoke(this, EventArgs.Empty); } }
        public string DisplayMember { get => displayMember; set { displayMember = value; OnPropertiesChanged(); } }
        public string ValueMember { get => valueMember; set { valueMember = value; OnPropertiesChanged(); } }
        public string KeyMember { get; set; }
        public bool ThrowExceptionOnInvalidLookUpEditValueType { get; set; }
        public bool ShowFooter { get; set; }
        public BestFitMode BestFitMode { get; set; }
        public event EventHandler DataSourceChanged;
        public event ProcessNewValueEventHandler ProcessNewValue;
        public IList<object> Rows => LookUpRows.Of(DataSource);
        public object GetRowByKeyValue(object keyValue) => GetDataSourceRowByKeyValue(keyValue);
        public virtual object GetDataSourceRowByKeyValue(object keyValue) => Rows.FirstOrDefault(r => LookUpRows.KeyEquals(LookUpRows.Value(r, ValueMember), keyValue));
        public object GetDataSourceRowByDisplayValue(object displayValue) => Rows.FirstOrDefault(r => Equals(Convert.ToString(LookUpRows.Value(r, DisplayMember)), Convert.ToString(displayValue)));
        public object GetDisplayValueByKeyValue(object keyValue) { var r = GetDataSourceRowByKeyValue(keyValue); return r == null ? null : LookUpRows.Value(r, DisplayMember); }
        public string GetDisplayTextByKeyValue(object keyValue) => Convert.ToString(GetDisplayValueByKeyValue(keyValue)) ?? string.Empty;
        public object GetKeyValueByDisplayValue(object displayValue) { var r = GetDataSourceRowByDisplayValue(displayValue); return r == null ? null : LookUpRows.Value(r, ValueMember); }
        public object GetKeyValueByDisplayText(string displayText) => GetKeyValueByDisplayValue(displayText);
        public object GetDataSourceValue(string fieldName, int rowIndex) { var rows = Rows; return rowIndex >= 0 && rowIndex < rows.Count ? LookUpRows.Value(rows[rowIndex], fieldName) : null; }
        public object GetDataSourceValue(object column, int rowIndex) => GetDataSourceValue(column is LookUpColumnInfo c ? c.FieldName : Convert.ToString(column), rowIndex);
        public int GetDataSourceRowIndex(string fieldName, object value) { var rows = Rows; for (int i = 0; i < rows.Count; i++) if (LookUpRows.KeyEquals(LookUpRows.Value(rows[i], fieldName), value)) return i; return -1; }
        public int GetDataSourceRowIndex(object column, object value) => GetDataSourceRowIndex(column is LookUpColumnInfo c ? c.FieldName : Convert.ToString(column), value);
        public virtual string GetRowDisplayText(object row) => Convert.ToString(LookUpRows.Value(row, string.IsNullOrEmpty(DisplayMember) ? ValueMember : DisplayMember)) ?? Convert.ToString(row);
        protected override string FormatValue(FormatInfo format, object editValue)
        {
            if (editValue == null || editValue is DBNull) return NullText ?? string.Empty;
            var row = GetDataSourceRowByKeyValue(editValue);
            return row != null ? GetRowDisplayText(row) : string.IsNullOrEmpty(ValueMember) ? Convert.ToString(editValue) : string.Empty;
        }
        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            if (item is RepositoryItemLookUpEditBase l && !ReferenceEquals(l, this)) { dataSource = l.dataSource; displayMember = l.displayMember; valueMember = l.valueMember; }
        }
    }

    /// <summary>Reads rows and their members from any data source a lookup or grid is given.</summary>
    public static class LookUpRows
    {
        public static IList<object> Of(object dataSource, string dataMember = null)
        {
            if (dataSource == null) return new List<object>();
            object list;
            try { list = ListBindingHelper.GetList(dataSource, dataMember ?? ""); } catch (Exception) { list = dataSource; }
            if (list is IEnumerable e && !(list is string)) return e.Cast<object>().ToList();
            return new List<object> { list };
        }
        public static object Value(object row, string member)
        {
            if (row == null) return null;
            if (string.IsNullOrEmpty(member)) return row;
            if (row is System.Data.DataRowView drv) return drv.Row.Table.Columns.Contains(member) ? Null(drv[member]) : null;
            if (row is System.Data.DataRow dr) return dr.Table.Columns.Contains(member) ? Null(dr[member]) : null;
            if (row is IDictionary d) return d.Contains(member) ? d[member] : null;
            var pd = TypeDescriptor.GetProperties(row).Find(member, true);
            if (pd != null) return pd.GetValue(row);
            if (member.Contains('.')) { object cur = row; foreach (var part in member.Split('.')) cur = Value(cur, part); return cur; }
            return null;
        }
        public static void SetValue(object row, string member, object value)
        {
            if (row == null || string.IsNullOrEmpty(member)) return;
            if (row is System.Data.DataRowView drv) { drv[member] = value ?? DBNull.Value; return; }
            if (row is System.Data.DataRow dr) { dr[member] = value ?? DBNull.Value; return; }
            if (row is IDictionary d) { d[member] = value; return; }
            var pd = TypeDescriptor.GetProperties(row).Find(member, true);
            if (pd == null || pd.IsReadOnly) return;
            pd.SetValue(row, Convert(value, pd.PropertyType));
        }
        public static object Convert(object value, Type type)
        {
            if (value == null || value is DBNull) return type.IsValueType && Nullable.GetUnderlyingType(type) == null ? Activator.CreateInstance(type) : null;
            var t = Nullable.GetUnderlyingType(type) ?? type;
            if (t.IsInstanceOfType(value)) return value;
            if (t.IsEnum) return value is string s ? Enum.Parse(t, s) : Enum.ToObject(t, value);
            try { return System.Convert.ChangeType(value, t, System.Globalization.CultureInfo.CurrentCulture); } catch (Exception) { return value; }
        }
        static object Null(object v) => v is DBNull ? null : v;
        public static bool KeyEquals(object a, object b)
        {
            if (a == null || a is DBNull) return b == null || b is DBNull;
            if (b == null || b is DBNull) return false;
            if (Equals(a, b)) return true;
            if (a is IConvertible && b is IConvertible && !(a is string) && !(b is string))
                try { return System.Convert.ToDecimal(a) == System.Convert.ToDecimal(b); } catch (Exception) { }
            return a.ToString() == b.ToString();
        }
        public static PropertyDescriptorCollection Properties(object dataSource, string dataMember = null)
        {
            // (Mono leaves ListBindingHelper.GetListItemProperties(source, member, accessors) unimplemented)
            try
            {
                var list = ListBindingHelper.GetList(dataSource, dataMember ?? "");
                if (list is ITypedList typed) return typed.GetItemProperties(null);
                var itemType = list?.GetType().GetInterfaces().Concat(new[] { list.GetType() }).Where(t => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(IEnumerable<>)).Select(t => t.GetGenericArguments()[0]).FirstOrDefault();
                if (itemType != null && itemType != typeof(object)) return TypeDescriptor.GetProperties(itemType);
                if (list is IList l && l.Count > 0 && l[0] != null) return TypeDescriptor.GetProperties(l[0]);
                return list == null || list is IEnumerable ? PropertyDescriptorCollection.Empty : TypeDescriptor.GetProperties(list);
            }
            catch (Exception) { return PropertyDescriptorCollection.Empty; }
        }
    }

    public class RepositoryItemLookUpEdit : RepositoryItemLookUpEditBase
    {

        public bool UseDropDownRowsAsMaxCount { get; set; }
        public override string EditorTypeName => "LookUpEdit";
        public LookUpColumnInfoCollection Columns { get; } = new LookUpColumnInfoCollection();
        public bool ShowHeader { get; set; } = true;
        public bool ShowLines { get; set; } = true;
        public int DropDownRows { get; set; } = 7;
        public int DropDownItemHeight { get; set; }
        public int SortColumnIndex { get; set; }
        public HeaderClickMode HeaderClickMode { get; set; }
        public int AutoSearchColumnIndex { get; set; }
        public bool CaseSensitiveSearch { get; set; }
        public bool AllowFocusedRowChanged { get; set; }
        public int PopupWidth { get; set; }
        public event GetNotInListValueEventHandler GetNotInListValue;
        public event ListBoxDrawItemEventHandler DrawItem;
        public void PopulateColumns()
        {
            Columns.Clear();
            foreach (PropertyDescriptor p in LookUpRows.Properties(DataSource)) Columns.Add(new LookUpColumnInfo(p.Name, p.DisplayName));
        }
        /// <summary>
        /// This method has an empty body in this stub. In DevExpress, ForceInitialize makes the
        /// lookup finish initializing and binding its data source immediately.
        /// </summary>
        public void ForceInitialize() { }
        public override string GetRowDisplayText(object row)
        {
            if (!string.IsNullOrEmpty(DisplayMember)) return base.GetRowDisplayText(row);
            var col = Columns.FirstOrDefault(c => c.Visible);
            return col != null ? Convert.ToString(LookUpRows.Value(row, col.FieldName)) : base.GetRowDisplayText(row);
        }
    }
    public class RepositoryItemGridLookUpEditBase : RepositoryItemLookUpEditBase
    {
        public void PopulateViewColumns() { View.Columns.Clear(); foreach (PropertyDescriptor p in LookUpRows.Properties(DataSource)) View.Columns.AddVisible(p.Name); }
        DevExpress.XtraGrid.Views.Base.ColumnView view;
        public override string EditorTypeName => "GridLookUpEditBase";
        public DevExpress.XtraGrid.Views.Base.ColumnView View { get => view ??= Own(CreateViewInstance()); set => view = Own(value); }
        DevExpress.XtraGrid.Views.Base.ColumnView Own(DevExpress.XtraGrid.Views.Base.ColumnView v) { if (v != null) v.LookUpOwner = this; return v; }
        public DevExpress.XtraGrid.Views.Base.ColumnView PopupView { get => View; set => View = value; }
        protected virtual DevExpress.XtraGrid.Views.Base.ColumnView CreateViewInstance() => new DevExpress.XtraGrid.Views.Grid.GridView();
        public bool AutoComplete { get; set; }
        public bool ShowFilterPanel { get; set; }
        public event EventHandler<EventArgs> CustomFilter;
        public override string GetRowDisplayText(object row)
        {
            if (!string.IsNullOrEmpty(DisplayMember)) return base.GetRowDisplayText(row);
            var col = View.Columns.OfType<DevExpress.XtraGrid.Columns.GridColumn>().FirstOrDefault(c => c.Visible);
            return col != null ? Convert.ToString(LookUpRows.Value(row, col.FieldName)) : base.GetRowDisplayText(row);
        }
    }
    public enum GridLookUpSearchMode { AutoFilter, AutoSearch, AutoSuggest, OnEachKeyPress, OnEveryKeyPress }
    public enum CalendarView { Default, Classic, Fluent, Vista, TouchUI }
    public class RepositoryItemGridLookUpEdit : RepositoryItemGridLookUpEditBase { public override string EditorTypeName => "GridLookUpEdit"; public new GridLookUpSearchMode SearchMode { get; set; } public new DevExpress.XtraGrid.Views.Grid.GridView View { get => (DevExpress.XtraGrid.Views.Grid.GridView)base.View; set => base.View = value; } }
    public class RepositoryItemSearchLookUpEdit : RepositoryItemGridLookUpEdit
    {
        public override string EditorTypeName => "SearchLookUpEdit";
        public bool ShowAddNewButton { get; set; }
        public event EventHandler AddNewValue;
    }
    public class RepositoryItemTreeListLookUpEdit : RepositoryItemLookUpEditBase
    {
        public override string EditorTypeName => "TreeListLookUpEdit";
        DevExpress.XtraTreeList.TreeList tree;
        public DevExpress.XtraTreeList.TreeList TreeList { get => tree ??= new DevExpress.XtraTreeList.TreeList(); set => tree = value; }
        public DevExpress.XtraTreeList.TreeList PopupView => TreeList;
        public bool AutoExpandAllNodes { get; set; }
        public override string GetRowDisplayText(object row)
        {
            if (!string.IsNullOrEmpty(DisplayMember)) return base.GetRowDisplayText(row);
            var col = TreeList.Columns.FirstOrDefault(c => c.Visible);
            return col != null ? Convert.ToString(LookUpRows.Value(row, col.FieldName)) : base.GetRowDisplayText(row);
        }
        public override object GetDataSourceRowByKeyValue(object keyValue) => LookUpRows.Of(DataSource ?? TreeList.DataSource).FirstOrDefault(r => LookUpRows.KeyEquals(LookUpRows.Value(r, ValueMember), keyValue));
    }

    public class RepositoryItemComboBox : RepositoryItemPopupBaseAutoSearchEdit
    {

        public DevExpress.Utils.Html.HtmlTemplateCollection HtmlTemplates { get; } = new DevExpress.Utils.Html.HtmlTemplateCollection();
        public RepositoryItemComboBox() { items.CollectionChanged += (s, e) => OnPropertiesChanged(); }
        public override string EditorTypeName => "ComboBoxEdit";
        readonly ComboBoxItemCollection items = new ComboBoxItemCollection();
        protected virtual ComboBoxItemCollection ItemsCore => items;
        public ComboBoxItemCollection Items => ItemsCore;
        public int DropDownRows { get; set; } = 7;
        public bool Sorted { get; set; }
        public bool CycleOnDblClick { get; set; } = true;
        public bool UseCtrlScroll { get; set; }
        public bool AutoComplete { get; set; } = true;
        public bool HighlightedItemStyle { get; set; }
        public event ListBoxDrawItemEventHandler DrawItem;
        public event CustomItemDisplayTextEventHandler CustomItemDisplayText;
        public event EventHandler SelectedIndexChanged, SelectedValueChanged;
        internal void RaiseSelectedIndexChanged(object s) { SelectedIndexChanged?.Invoke(s, EventArgs.Empty); SelectedValueChanged?.Invoke(s, EventArgs.Empty); }
        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            if (item is RepositoryItemComboBox c && !ReferenceEquals(c, this) && Items.Count == 0) foreach (var i in c.Items) Items.Add(i);
        }
    }
    public class RepositoryItemImageComboBox : RepositoryItemComboBox
    {
        public DevExpress.Utils.DefaultBoolean UseAdvancedMode { get; set; }
        readonly ImageComboBoxItemCollection imageItems = new ImageComboBoxItemCollection();
        public RepositoryItemImageComboBox() { imageItems.CollectionChanged += (s, e) => OnPropertiesChanged(); }
        public override string EditorTypeName => "ImageComboBoxEdit";
        public new ImageComboBoxItemCollection Items => imageItems;
        protected override ComboBoxItemCollection ItemsCore => imageItems;
        public object SmallImages { get; set; }
        public object LargeImages { get; set; }
        public HorzAlignment GlyphAlignment { get; set; }
        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            if (item is RepositoryItemImageComboBox c && !ReferenceEquals(c, this) && imageItems.Count == 0) foreach (ImageComboBoxItem i in c.Items) imageItems.Add(i);
        }
        protected override string FormatValue(FormatInfo format, object editValue)
        {
            var item = imageItems.GetItem(editValue);
            return item != null ? item.Description : base.FormatValue(format, editValue);
        }
    }
    public class RepositoryItemMRUEdit : RepositoryItemComboBox { public override string EditorTypeName => "MRUEdit"; public int MaxItemCount { get; set; } }
    public class RepositoryItemFontEdit : RepositoryItemComboBox { public override string EditorTypeName => "FontEdit"; }
    public class RepositoryItemCheckedComboBoxEdit : RepositoryItemPopupBase
    {
        public override string EditorTypeName => "CheckedComboBoxEdit";
        public CheckedListBoxItemCollection Items { get; } = new CheckedListBoxItemCollection();
        public char SeparatorChar { get; set; } = ',';
        public object DataSource { get; set; }
        public string DisplayMember { get; set; }
        public string ValueMember { get; set; }
        public bool SelectAllItemVisible { get; set; } = true;
        public bool ShowButtons { get; set; } = true;
        public bool SynchronizeEditValueWithCheckedItems { get; set; } = true;
        public DefaultBoolean AllowMultiSelect { get; set; }
        public object EditValueType { get; set; }
        public string GetCheckedItems() => string.Join(SeparatorChar + " ", Items.Where(i => i.CheckState == CheckState.Checked).Select(i => i.Value));
    }

    public class RepositoryItemDateEdit : RepositoryItemPopupBase
    {
        public override string EditorTypeName => "DateEdit";
        public DateTime MinValue { get; set; } = DateTime.MinValue;
        public DateTime MaxValue { get; set; } = DateTime.MaxValue;
        public DateTime NullDate { get; set; } = DateTime.MinValue;
        public DevExpress.XtraEditors.Repository.RepositoryItemTimeEdit CalendarTimeProperties { get; } = new RepositoryItemTimeEdit();
        public DefaultBoolean CalendarTimeEditing { get; set; }
        public CalendarView CalendarView { get; set; }
        public VistaCalendarViewStyle VistaCalendarViewStyle { get; set; }
        public DefaultBoolean VistaDisplayMode { get; set; }
        public DefaultBoolean VistaEditTime { get; set; }
        public bool ShowToday { get; set; } = true;
        public bool ShowClear { get; set; } = true;
        public bool ShowWeekNumbers { get; set; }
        public DayOfWeek FirstDayOfWeek { get; set; }
        public DateOnlyType DateOnly { get; set; }
        public object TodayDate { get; set; }
        public event EventHandler<EventArgs> DrawItem;
        protected override string FormatValue(FormatInfo format, object editValue)
        {
            if (editValue is DateTime d && d == NullDate) return NullText;
            if (editValue is DateTime dt && (format == null || format.IsEmpty)) return dt.ToShortDateString();
            return base.FormatValue(format, editValue);
        }
    }
    public enum DateOnlyType { Default }
    public class RepositoryItemTimeEdit : RepositoryItemButtonEdit
    {
        public override string EditorTypeName => "TimeEdit";
        public DefaultBoolean TimeEditStyle { get; set; }
    }
    public class RepositoryItemTimeSpanEdit : RepositoryItemTimeEdit { public override string EditorTypeName => "TimeSpanEdit"; }

    public class RepositoryItemSpinEdit : RepositoryItemButtonEdit
    {

        public string EditMask { get => Mask.EditMask; set => Mask.EditMask = value; }
        decimal min, max;
        public override string EditorTypeName => "SpinEdit";
        public decimal MinValue { get => min; set { min = value; OnPropertiesChanged(); } }
        public decimal MaxValue { get => max; set { max = value; OnPropertiesChanged(); } }
        public decimal Increment { get; set; } = 1;
        public bool IsFloatValue { get; set; } = true;
        public bool AllowNullInput3 { get; set; }
        public SpinStyles SpinStyle { get; set; }
        public override void Assign(RepositoryItem item) { base.Assign(item); if (item is RepositoryItemSpinEdit s && !ReferenceEquals(s, this)) { min = s.min; max = s.max; Increment = s.Increment; IsFloatValue = s.IsFloatValue; } }
    }
    public enum SpinStyles { Vertical, Horizontal }
    public class RepositoryItemCalcEdit : RepositoryItemPopupBase { public override string EditorTypeName => "CalcEdit"; public int Precision { get; set; } = 6; }

    public class RepositoryItemMemoEdit : RepositoryItemTextEdit
    {
        bool wordWrap = true; ScrollBars scrollBars = ScrollBars.Vertical;
        public override string EditorTypeName => "MemoEdit";
        public bool WordWrap { get => wordWrap; set { wordWrap = value; OnPropertiesChanged(); } }
        public ScrollBars ScrollBars { get => scrollBars; set { scrollBars = value; OnPropertiesChanged(); } }
        public bool AcceptsReturn { get; set; } = true;
        public bool AcceptsTab { get; set; }
        public int LinesCount { get; set; }
        public DefaultBoolean UseAdvancedMode { get; set; }
    }
    public class RepositoryItemMemoExEdit : RepositoryItemPopupBase
    {
        public override string EditorTypeName => "MemoExEdit";
        public bool WordWrap { get; set; } = true;
        public ScrollBars ScrollBars { get; set; } = ScrollBars.Vertical;
        public bool ShowIcon { get; set; }
        public bool AcceptsReturn { get; set; } = true;
    }
    public class RepositoryItemRichTextEdit : RepositoryItem { public override string EditorTypeName => "RichTextEdit"; public int DocumentFormat { get; set; } }

    public class RepositoryItemHyperLinkEdit : RepositoryItemButtonEdit
    {
        public override string EditorTypeName => "HyperLinkEdit";
        public bool SingleClick { get; set; }
        public string Caption { get; set; }
        public System.Diagnostics.ProcessWindowStyle BrowserWindowStyle { get; set; }
        public Image Image { get; set; }
        public HorzAlignment ImageAlignment { get; set; }
        public Color LinkColor { get; set; }
        public string StartKey { get; set; }
        public event OpenLinkEventHandler OpenLink;
        internal bool RaiseOpenLink(object sender, OpenLinkEventArgs e) { OpenLink?.Invoke(sender, e); return e.Handled; }
        protected override string FormatValue(FormatInfo format, object editValue) => !string.IsNullOrEmpty(Caption) ? Caption : base.FormatValue(format, editValue);
    }
    public class RepositoryItemPopupContainerEdit : RepositoryItemPopupBase
    {
        public override string EditorTypeName => "PopupContainerEdit";
        public PopupContainerControl PopupControl { get; set; }
        public event QueryResultValueEventHandler QueryResultValue;
        public event QueryDisplayTextEventHandler QueryDisplayText;
        internal object RaiseQueryResultValue(object s, object value) { var e = new QueryResultValueEventArgs { Value = value }; QueryResultValue?.Invoke(s, e); return e.Value; }
    }
    public class QueryResultValueEventArgs : EventArgs { public object Value { get; set; } }
    public delegate void QueryResultValueEventHandler(object sender, QueryResultValueEventArgs e);
    public class QueryDisplayTextEventArgs : EventArgs { public object EditValue { get; set; } public string DisplayText { get; set; } }
    public delegate void QueryDisplayTextEventHandler(object sender, QueryDisplayTextEventArgs e);
    public class RepositoryItemColorEdit : RepositoryItemPopupBase { public override string EditorTypeName => "ColorEdit"; public bool ShowSystemColors { get; set; } = true; public bool StoreColorAsInteger { get; set; } }
    public class RepositoryItemColorPickEdit : RepositoryItemColorEdit { public override string EditorTypeName => "ColorPickEdit"; }
    public class RepositoryItemImageEdit : RepositoryItemPopupBase { public override string EditorTypeName => "ImageEdit"; public PictureSizeMode SizeMode { get; set; } public bool ShowMenu { get; set; } = true; }

    public class RepositoryItemCheckEdit : RepositoryItem
    {
        /// <summary>Raised for a link (&lt;href&gt;) in an HTML caption (the stand-in's check box shows plain text, so never).</summary>
        public event HyperlinkClickEventHandler HyperlinkClick;

        public CheckBoxOptions CheckBoxOptions { get; } = new CheckBoxOptions();

        public string DisplayValueUnchecked { get; set; }

        public string DisplayValueChecked { get; set; }

        public bool AutoWidth { get; set; }
        string caption; CheckStyles checkStyle;
        public override string EditorTypeName => "CheckEdit";
        public string Caption { get => caption; set { caption = value; OnPropertiesChanged(); } }
        public CheckStyles CheckStyle { get => checkStyle; set { checkStyle = value; OnPropertiesChanged(); } }
        public int RadioGroupIndex { get; set; } = -1;
        public bool AllowGrayed { get; set; }
        public object ValueChecked { get; set; } = true;
        public object ValueUnchecked { get; set; } = false;
        public object ValueGrayed { get; set; }
        public StyleIndeterminate NullStyle { get; set; }
        public HorzAlignment GlyphAlignment { get; set; }
        public HorzAlignment GlyphVAlignment { get; set; }
        public bool FullFocusRect { get; set; }
        public object Images { get; set; }
        public int ImageIndexChecked { get; set; } = -1;
        public int ImageIndexUnchecked { get; set; } = -1;
        public Image PictureChecked { get; set; }
        public Image PictureUnchecked { get; set; }
        public DevExpress.XtraEditors.CheckBoxImageOptions ImageOptions { get; } = new DevExpress.XtraEditors.CheckBoxImageOptions();
        public event EventHandler CheckedChanged, CheckStateChanged;
        public event QueryCheckStateByValueEventHandler QueryCheckStateByValue;
        public event QueryValueByCheckStateEventHandler QueryValueByCheckState;
        internal void RaiseCheckedChanged(object s) { CheckedChanged?.Invoke(s, EventArgs.Empty); CheckStateChanged?.Invoke(s, EventArgs.Empty); }
        public override void Assign(RepositoryItem item) { base.Assign(item); if (item is RepositoryItemCheckEdit c && !ReferenceEquals(c, this)) { caption = c.caption; ValueChecked = c.ValueChecked; ValueUnchecked = c.ValueUnchecked; CheckStyle = c.CheckStyle; } }
        protected override string FormatValue(FormatInfo format, object editValue) => Equals(editValue, ValueChecked) || editValue is true ? "✔" : string.Empty;
    }
    public class QueryCheckStateByValueEventArgs : EventArgs { public object Value { get; set; } public CheckState CheckState { get; set; } public bool Handled { get; set; } }
    public delegate void QueryCheckStateByValueEventHandler(object sender, QueryCheckStateByValueEventArgs e);
    public class QueryValueByCheckStateEventArgs : EventArgs { public object Value { get; set; } public CheckState CheckState { get; set; } public bool Handled { get; set; } }
    public delegate void QueryValueByCheckStateEventHandler(object sender, QueryValueByCheckStateEventArgs e);
    public class RepositoryItemBaseToggleSwitch : RepositoryItemCheckEdit { }
    public class RepositoryItemToggleSwitch : RepositoryItemBaseToggleSwitch
    {
        /// <summary>The values of on and off (the check edit's checked and unchecked values).</summary>
        public object ValueOn { get => ValueChecked; set => ValueChecked = value; }
        public object ValueOff { get => ValueUnchecked; set => ValueUnchecked = value; }
        public DevExpress.Utils.HorzAlignment ContentAlignment { get; set; }
        public bool AutoWidth { get; set; }
        string onText = "On", offText = "Off";
        public override string EditorTypeName => "ToggleSwitch";
        public string OnText { get => onText; set { onText = value; OnPropertiesChanged(); } }
        public string OffText { get => offText; set { offText = value; OnPropertiesChanged(); } }
        public bool ShowText { get; set; } = true;
        public event EventHandler Toggled;
        internal void RaiseToggled(object s) => Toggled?.Invoke(s, EventArgs.Empty);
        public override void Assign(RepositoryItem item) { base.Assign(item); if (item is RepositoryItemToggleSwitch t && !ReferenceEquals(t, this)) { onText = t.onText; offText = t.offText; } }
        protected override string FormatValue(FormatInfo format, object editValue) => Equals(editValue, ValueChecked) || editValue is true ? OnText : OffText;
    }

    public class RepositoryItemRadioGroup : RepositoryItem
    {
        public RepositoryItemRadioGroup() { Items.Changed += (s, e) => OnPropertiesChanged(); }
        public override string EditorTypeName => "RadioGroup";
        public RadioGroupItemCollection Items { get; } = new RadioGroupItemCollection();
        public int Columns { get; set; }
        public bool EnableFocusRect { get; set; }
        public RadioGroupItemsLayout ItemsLayout { get; set; }
        public HorzAlignment GlyphAlignment { get; set; }
        public bool AllowAsyncSelection { get; set; }
        public event EventHandler SelectedIndexChanged;
        internal void RaiseSelectedIndexChanged(object s) => SelectedIndexChanged?.Invoke(s, EventArgs.Empty);
        protected override string FormatValue(FormatInfo format, object editValue) => Items.FirstOrDefault(i => Equals(i.Value, editValue))?.Description ?? base.FormatValue(format, editValue);
    }
    public enum RadioGroupItemsLayout { Default, Column, Flow }

    public class RepositoryItemPictureEdit : RepositoryItem
    {

        public DevExpress.Utils.SvgImageColorizationMode SvgImageColorizationMode { get; set; }
        public override string EditorTypeName => "PictureEdit";
        public PictureSizeMode SizeMode { get; set; }
        public bool ShowMenu { get; set; } = true;
        public bool ShowZoomSubMenu { get; set; }
        public DefaultBoolean ShowEditMenuItem { get; set; }
        public CameraMenuItemVisibility ShowCameraMenuItem { get; set; }
        public ContentAlignment PictureAlignment { get; set; } = ContentAlignment.MiddleCenter;
        public int ZoomPercent { get; set; } = 100;
        public DefaultBoolean AllowZoom { get; set; }
        public bool AllowScrollViaMouseDrag { get; set; }
        public PictureStoreMode PictureStoreMode { get; set; }
        public Image ErrorImage { get; set; }
        public Image InitialImage { get; set; }
        public bool ShowScrollBars { get; set; }
        public event EventHandler<EventArgs> ImageChanged2;
        protected override string FormatValue(FormatInfo format, object editValue) => string.Empty;
    }
    public enum PictureStoreMode { Default, Image, ByteArray }
    public class RepositoryItemBaseProgressBar : RepositoryItem
    {
        public bool ShowTitle { get; set; }
        public bool PercentView { get; set; } = true;
        public Color StartColor { get; set; }
        public Color EndColor { get; set; }
        public ProgressViewStyle ProgressViewStyle { get; set; }
        public ProgressKind ProgressKind { get; set; }
        public bool Stopped { get; set; }
        public int MarqueeAnimationSpeed { get; set; } = 100;
        public int MarqueeWidth { get; set; }
        public DefaultBoolean FlowAnimationEnabled { get; set; }
    }
    public enum ProgressViewStyle { Solid, Broken }
    public enum ProgressKind { Horizontal, Vertical }
    public class RepositoryItemProgressBar : RepositoryItemBaseProgressBar
    {
        public override string EditorTypeName => "ProgressBarControl";
        public int Minimum { get; set; }
        public int Maximum { get; set; } = 100;
        public int Step { get; set; } = 10;
    }
    public class RepositoryItemMarqueeProgressBar : RepositoryItemBaseProgressBar { public override string EditorTypeName => "MarqueeProgressBarControl"; }
    public class RepositoryItemTrackBar : RepositoryItem
    {
        public override string EditorTypeName => "TrackBarControl";
        public int Minimum { get; set; }
        public int Maximum { get; set; } = 10;
        public int SmallChange { get; set; } = 1;
        public int LargeChange { get; set; } = 5;
        public int TickFrequency { get; set; } = 1;
        public TickStyle TickStyle { get; set; }
        public bool ShowValueToolTip { get; set; }
        public Orientation Orientation { get; set; }
        public bool ShowLabels { get; set; }
        public List<TrackBarLabel> Labels { get; } = new List<TrackBarLabel>();
    }
    public class TrackBarLabel { public TrackBarLabel() { } public TrackBarLabel(string label, int value) { Label = label; Value = value; } public string Label { get; set; } public int Value { get; set; } public bool Visible { get; set; } = true; }
    public class RepositoryItemZoomTrackBar : RepositoryItemTrackBar { public override string EditorTypeName => "ZoomTrackBarControl"; public int Middle { get; set; } }
    public class RepositoryItemRangeTrackBar : RepositoryItemTrackBar { public override string EditorTypeName => "RangeTrackBarControl"; }
    public class RepositoryItemHypertextLabel : RepositoryItem
    {
        public event OpenHyperlinkEventHandler OpenHyperlink;
        public bool SingleClick { get; set; }
        public override string EditorTypeName => "HypertextLabel";
        public object HtmlImages { get; set; }
        public event HyperlinkClickEventHandler HyperlinkClick;
        protected override string FormatValue(FormatInfo format, object editValue) => System.Text.RegularExpressions.Regex.Replace(base.FormatValue(format, editValue), "<[^>]+>", "");
    }
    public class RepositoryItemTokenEdit : RepositoryItem
    {
        public TokenEditGlyphLocation TokenGlyphLocation { get; set; }
        public TokenEditDropDownShowMode DropDownShowMode { get; set; }
        public bool ShowTokenGlyph { get; set; }
        public DevExpress.Utils.DefaultBoolean ShowDropDownOnClick { get; set; }
        public override string EditorTypeName => "TokenEdit";
        public TokenEditTokenCollection Tokens { get; } = new TokenEditTokenCollection();
        public TokenEditMode EditMode { get; set; }
        public List<string> Separators { get; } = new List<string> { "," };
        public int MaxExpandLines { get; set; }
        public int MinRowCount { get; set; }
        public bool ShowDropDown { get; set; } = true;
        public int DropDownRowCount { get; set; }
        public object DataSource { get; set; }
        public string DisplayMember { get; set; }
        public string ValueMember { get; set; }
        public DefaultBoolean ShowRemoveTokenButtons { get; set; }
        public TokenEditValueType EditValueType { get; set; }
        public string EditValueSeparatorChar { get; set; } = ",";
        public TokenEditPopupPanelOptions PopupPanelOptions { get; } = new TokenEditPopupPanelOptions();
        public event TokenEditValidateTokenEventHandler ValidateToken;
        public event DevExpress.XtraEditors.TokenEditCustomDrawTokenTextEventHandler CustomDrawTokenText;
        public event TokenEditTokenClickEventHandler TokenClick;
        public event EventHandler SelectedItemsChanged;
        internal bool RaiseValidateToken(object s, TokenEditValidateTokenEventArgs e) { ValidateToken?.Invoke(s, e); return e.IsValid; }
    }

    public class TokenEditPopupPanelOptions { public bool ShowPopupPanel { get; set; } public Point Location { get; set; } }
    public class RepositoryItemSearchControl : RepositoryItemMRUEdit
    {
        public override string EditorTypeName => "SearchControl";
        public bool ShowSearchButton { get; set; } = true;
        public bool ShowMRUButton { get; set; }
        public int FindDelay { get; set; }
        public Control Client { get; set; }
    }
    public class RepositoryItemBreadCrumbEdit : RepositoryItemPopupBase { public override string EditorTypeName => "BreadCrumbEdit"; public event BreadCrumbValidatePathEventHandler ValidatePath; }
    public enum BreadCrumbValidatePathResult { Valid, CreateNodes, Cancel }
    public class BreadCrumbValidatePathEventArgs : EventArgs { public string Path { get; set; } public BreadCrumbValidatePathResult ValidationResult { get; set; } }
    public delegate void BreadCrumbValidatePathEventHandler(object sender, BreadCrumbValidatePathEventArgs e);

    public class SearchButton : EditorButton { public SearchButton() : base(ButtonPredefines.Search) { } }
    public class ClearButton : EditorButton { public ClearButton() : base(ButtonPredefines.Clear) { } }
    public class MRUButton : EditorButton { public MRUButton() : base(ButtonPredefines.Combo) { } }

    public class RepositoryItemCollection : CollectionBase, IEnumerable<RepositoryItem>
    {
        public RepositoryItem this[int index] => (RepositoryItem)List[index];
        public RepositoryItem this[string name] => InnerList.Cast<RepositoryItem>().FirstOrDefault(r => r.Name == name);
        public int Add(RepositoryItem item) => List.Contains(item) ? List.IndexOf(item) : List.Add(item);
        public RepositoryItem Add(string editorTypeName)
        {
            var info = DevExpress.XtraEditors.Registrator.EditorRegistrationInfo.Default.Editors[editorTypeName];
            // Without a registration the standard editors are created by their type name (RepositoryItem + name);
            // a button edit created so gets its default button.
            var item = info?.CreateRepositoryItem()
                ?? (Type.GetType(typeof(RepositoryItem).FullName + editorTypeName) is Type t && typeof(RepositoryItem).IsAssignableFrom(t) ? (RepositoryItem)Activator.CreateInstance(t) : new RepositoryItemTextEdit());
            if (item is RepositoryItemButtonEdit be && be.Buttons.Count == 0) be.Buttons.Add(new DevExpress.XtraEditors.Controls.EditorButton());
            Add(item); return item;
        }
        public void AddRange(RepositoryItem[] items) { foreach (var i in items) Add(i); }
        public void Remove(RepositoryItem item) => List.Remove(item);
        public bool Contains(RepositoryItem item) => List.Contains(item);
        public new IEnumerator<RepositoryItem> GetEnumerator() => InnerList.Cast<RepositoryItem>().GetEnumerator();
    }
    public class PersistentRepository : Component, ISupportInitialize
    {
        public PersistentRepository() { }
        public PersistentRepository(IContainer container) { container?.Add(this); }
        public RepositoryItemCollection Items { get; } = new RepositoryItemCollection();
     public void BeginInit() { } public void EndInit() { } }
    public class EditorsRepositoryBase : Component
    {
        public RepositoryItemCollection Items { get; } = new RepositoryItemCollection();
        public PersistentRepository ExternalRepository { get; set; }
    }
}

namespace DevExpress.XtraEditors.Registrator
{
    using DevExpress.XtraEditors.Repository;
    [AttributeUsage(AttributeTargets.Class)]
    public class UserRepositoryItemAttribute : Attribute { public UserRepositoryItemAttribute(string registerMethodName) { RegisterMethodName = registerMethodName; } public string RegisterMethodName { get; } }

    public enum EditImageIndexes { TextEdit, ButtonEdit, LookUpEdit, GridLookUpEdit }
    public class EditorClassInfo
    {
        /// <summary>
        /// The accessibleType argument is accepted but not stored.
        /// </summary>
        public EditorClassInfo(string name, Type editorType, Type propertiesType, Type viewInfoType, DevExpress.XtraEditors.Drawing.BaseEditPainter painter, bool designTimeVisible, Image image = null, Type accessibleType = null)
        { Name = name; EditorType = editorType; PropertiesType = propertiesType; ViewInfoType = viewInfoType; Painter = painter; DesignTimeVisible = designTimeVisible; Image = image; }
        /// <summary>
        /// This overload drops both imageIndex and accessibleType. The resulting Image is null.
        /// </summary>
        public EditorClassInfo(string name, Type editorType, Type propertiesType, Type viewInfoType, DevExpress.XtraEditors.Drawing.BaseEditPainter painter, bool designTimeVisible, EditImageIndexes imageIndex, Type accessibleType = null)
            : this(name, editorType, propertiesType, viewInfoType, painter, designTimeVisible) { }
        public string Name { get; }
        public Type EditorType { get; }
        public Type PropertiesType { get; }
        public Type ViewInfoType { get; }
        public DevExpress.XtraEditors.Drawing.BaseEditPainter Painter { get; }
        public bool DesignTimeVisible { get; }
        public Image Image { get; }
        public RepositoryItem CreateRepositoryItem() => PropertiesType == null ? null : (RepositoryItem)Activator.CreateInstance(PropertiesType);
    }
    public class EditorClassInfoCollection : List<EditorClassInfo>
    {
        public EditorClassInfo this[string name] => name == null ? null : this.LastOrDefault(e => e.Name == name);
        public bool Contains(string name) => this[name] != null;
    }
    public class EditorRegistrationInfo
    {
        /// <summary>
        /// Editors starts empty in this stub, so a name lookup returns null unless the program
        /// registers entries itself. In that case, the callers fall back to their own defaults. In
        /// DevExpress, the default registration already lists the standard editors.
        /// </summary>
        public static EditorRegistrationInfo Default { get; } = new EditorRegistrationInfo();
        public EditorClassInfoCollection Editors { get; } = new EditorClassInfoCollection();
    }
}

namespace DevExpress.XtraEditors.ViewInfo
{
    using DevExpress.XtraEditors.Repository;
    public class BaseEditViewInfo
    {
        public BaseEditViewInfo(RepositoryItem item) { Item = item; }
        public RepositoryItem Item { get; }
        public object EditValue { get; set; }
        public string DisplayText { get; set; }
        public Rectangle Bounds { get; set; }
        public AppearanceObject PaintAppearance { get; } = new AppearanceObject();
        public string MatchedString { get; set; }
        public bool MatchedStringUseContains { get; set; }
        public bool AllowDrawFocusRect { get; set; }
        public object ErrorIcon { get; set; }
        public Rectangle DescriptionBounds { get; set; }
    }
    public class TextEditViewInfo : BaseEditViewInfo { public TextEditViewInfo(RepositoryItem item) : base(item) { } public Rectangle MaskBoxRect { get; set; } }
    /// <summary>
    /// ButtonInfoByPoint returns null for every point in this stub. In DevExpress, it returns the
    /// info of the editor button under the point, if there is one.
    /// </summary>
    public class ButtonEditViewInfo : TextEditViewInfo { public ButtonEditViewInfo(RepositoryItem item) : base(item) { } public DevExpress.XtraEditors.Drawing.EditorButtonObjectInfoArgs ButtonInfoByPoint(Point p) => null; }
    public class PopupBaseEditViewInfo : ButtonEditViewInfo { public PopupBaseEditViewInfo(RepositoryItem item) : base(item) { } }
    public class LookUpEditViewInfo : PopupBaseEditViewInfo { public LookUpEditViewInfo(RepositoryItem item) : base(item) { } }
    public class GridLookUpEditBaseViewInfo : PopupBaseEditViewInfo { public GridLookUpEditBaseViewInfo(RepositoryItem item) : base(item) { } }
    public class HyperLinkEditViewInfo : ButtonEditViewInfo { public HyperLinkEditViewInfo(RepositoryItem item) : base(item) { } }
    public class MemoEditViewInfo : TextEditViewInfo { public MemoEditViewInfo(RepositoryItem item) : base(item) { } }
    public class CheckEditViewInfo : BaseEditViewInfo { public CheckEditViewInfo(RepositoryItem item) : base(item) { } }
    public class EditHitInfo { public object HitObject { get; set; } public Point HitPoint { get; set; } }
}

namespace DevExpress.XtraEditors.Drawing
{
    /// <summary>
    /// Draw has an empty body in this stub, and every painter here inherits it, so nothing is
    /// painted. The DevExpress painters render the editor from its view info.
    /// </summary>
    public class BaseEditPainter { public virtual void Draw(ControlGraphicsInfoArgs info) { } }
    public class TextEditPainter : BaseEditPainter { }
    public class ButtonEditPainter : TextEditPainter { }
    public class PopupBaseEditPainter : ButtonEditPainter { }
    public class LookUpEditPainter : PopupBaseEditPainter { }
    public class GridLookUpEditBasePainter : PopupBaseEditPainter { }
    public class HyperLinkEditPainter : ButtonEditPainter { }
    public class MemoEditPainter : TextEditPainter { }
    public class CheckEditPainter : BaseEditPainter { }
    public class ControlGraphicsInfoArgs
    {
        public ControlGraphicsInfoArgs(DevExpress.XtraEditors.ViewInfo.BaseEditViewInfo viewInfo, DevExpress.Utils.Drawing.GraphicsCache cache, Rectangle bounds) { ViewInfo = viewInfo; Cache = cache; Bounds = bounds; }
        public DevExpress.XtraEditors.ViewInfo.BaseEditViewInfo ViewInfo { get; }
        public DevExpress.Utils.Drawing.GraphicsCache Cache { get; }
        public Rectangle Bounds { get; }
        public Graphics Graphics => Cache?.Graphics;
    }
}
