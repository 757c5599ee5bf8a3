// Stand-in for DevExpress (v24.2 API): DevExpress.XtraEditors.Controls (editor buttons, lookup columns, items and the
// event argument types of the editors), DevExpress.XtraEditors.Mask and DXErrorProvider.
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraEditors.Controls
{
    /// <summary>
    /// Imitates DevExpress editor support types: editor buttons and their collection, lookup
    /// columns, combo, radio, checked-list and token items, the editors' event argument types, mask
    /// settings and the error and validation providers. Collections raise a change event after each
    /// edit, editor buttons raise Changed when a shown property is set, and the error provider
    /// forwards each error to a WinForms ErrorProvider and the control's ErrorText.
    /// DXValidationProvider keeps one rule per control, tests the control's value against it, then
    /// shows or clears the error through its own DXErrorProvider.
    /// </summary>
    public enum ButtonPredefines { Glyph, Close, Right, Left, Up, Down, OK, Plus, Minus, Redo, Undo, Delete, Ellipsis, Combo, SpinUp, SpinDown, SpinRight, SpinLeft, DropDown, Clear, Search, Separator }
    public enum BorderStyles { Default, NoBorder, Simple, Flat, HotFlat, UltraFlat, Style3D, Office2003 }
    public enum TextEditStyles { Standard, DisableTextEditor, HideTextEditor }
    public enum BestFitMode { None, BestFit, BestFitResizePopup, Full }
    public enum EditValueChangedFiringMode { Default, Buffered }
    public enum ExceptionMode { Default, DisplayError, ThrowException, NoAction, Ignore }
    public enum CheckStyles { Standard, Radio, UserDefined, Style1, Style2, Style3, Style4, Style5, Style6, Style7, Style8, Style9, Style10, Style11, Style12, Style13, Style14, Style15, Style16 }
    public enum StyleIndeterminate { Grayed, Inactive, Unchecked, Checked }
    public enum PictureSizeMode { Clip, Stretch, Zoom, StretchHorizontal, StretchVertical, Squeeze }
    public enum HeaderClickMode { Default, AutoSearch, Sorting }
    public enum FilterButtonShowMode { Default, SmartTag, Button }
    public enum CameraMenuItemVisibility { Auto, Always, Never }
    public enum SearchMode { OnlyInPopup, AutoComplete, AutoFilter, AutoSearch }
    public enum ShowDropDown { SingleClick, DoubleClick, Never }
    public enum NullStyle { Default, Inactive, Unchecked }
    public enum PopupFormSizeMode { Default }
    public enum IncrementalSearchMode { Default }

    /// <summary>A button of a ButtonEdit (ellipsis, combo, glyph...): shown as a small WinForms button beside the text.</summary>
    public class EditorButton
    {
        internal void RaiseClick() => Click?.Invoke(this, EventArgs.Empty);
        public event EventHandler Click;
        public DxImageUri ImageUri { get => ImageOptions.ImageUri; set => ImageOptions.ImageUri = value; }
        public EditorButton() { }
        public EditorButton(ButtonPredefines kind) { Kind = kind; }
        public EditorButton(ButtonPredefines kind, string caption) : this(kind) { Caption = caption; }
        public EditorButton(ButtonPredefines kind, string caption, int width, bool enabled, bool visible, bool isLeft, ImageLocation imageLocation, Image image)
        { Kind = kind; Caption = caption; Width = width; Enabled = enabled; Visible = visible; IsLeft = isLeft; ImageOptions.Image = image; }
        public EditorButton(ButtonPredefines kind, string caption, int width, bool enabled, bool visible, bool isLeft, EditorButtonImageOptions imageOptions, KeyShortcut shortcut, SerializableAppearanceObject appearance, SerializableAppearanceObject appearanceHovered, SerializableAppearanceObject appearancePressed, SerializableAppearanceObject appearanceDisabled, string toolTip, object tag, SuperToolTip superTip, ToolTipAnchor anchor)
        { Kind = kind; Caption = caption; Width = width; Enabled = enabled; Visible = visible; IsLeft = isLeft; if (imageOptions != null) ImageOptions = imageOptions; ToolTip = toolTip; Tag = tag; SuperTip = superTip; }
        public EditorButton(ButtonPredefines kind, string caption, int width, bool enabled, bool visible, bool isLeft, ImageLocation imageLocation, Image image, KeyShortcut shortcut, SerializableAppearanceObject appearance, string toolTip, object tag, SuperToolTip superTip, bool enableImageTransparency)
        { Kind = kind; Caption = caption; Width = width; Enabled = enabled; Visible = visible; IsLeft = isLeft; ImageOptions.Image = image; ToolTip = toolTip; Tag = tag; SuperTip = superTip; }
        public EditorButton(ButtonPredefines kind, string caption, int width, bool enabled, bool visible, bool isLeft, EditorButtonImageOptions imageOptions) : this(kind, caption) { Width = width; Enabled = enabled; Visible = visible; IsLeft = isLeft; if (imageOptions != null) ImageOptions = imageOptions; }
        public EditorButton(object tag, ButtonPredefines kind) : this(kind) { Tag = tag; }
        public EditorButton(object tag, ButtonPredefines kind, string caption) : this(kind, caption) { Tag = tag; }
        public EditorButton(Image image) : this(ButtonPredefines.Glyph) { ImageOptions.Image = image; }
        ButtonPredefines kind; bool visible = true, enabled = true; string caption;
        public ButtonPredefines Kind { get => kind; set { kind = value; Changed?.Invoke(this, EventArgs.Empty); } }
        public string Caption { get => caption; set { caption = value; Changed?.Invoke(this, EventArgs.Empty); } }
        public bool Visible { get => visible; set { visible = value; Changed?.Invoke(this, EventArgs.Empty); } }
        public bool Enabled { get => enabled; set { enabled = value; Changed?.Invoke(this, EventArgs.Empty); } }
        public int Width { get; set; } = -1;
        public bool IsLeft { get; set; }
        public bool IsDefaultButton { get; set; }
        public object Tag { get; set; }
        public string ToolTip { get; set; }
        public SuperToolTip SuperTip { get; set; }
        public ToolTipAnchor ToolTipAnchor { get; set; }
        public KeyShortcut Shortcut { get; set; } = new KeyShortcut();
        public EditorButtonImageOptions ImageOptions { get; set; } = new EditorButtonImageOptions();
        public Image Image { get => ImageOptions.Image; set => ImageOptions.Image = value; }
        public ImageLocation ImageLocation { get; set; }
        public SerializableAppearanceObject Appearance { get; } = new SerializableAppearanceObject();
        public SerializableAppearanceObject AppearanceHovered { get; } = new SerializableAppearanceObject();
        public SerializableAppearanceObject AppearancePressed { get; } = new SerializableAppearanceObject();
        public SerializableAppearanceObject AppearanceDisabled { get; } = new SerializableAppearanceObject();
        public EditorButtonCollection Collection { get; internal set; }
        public int Index => Collection?.IndexOf(this) ?? -1;
        public bool EnableImageTransparency { get; set; }
        public event EventHandler Changed;
        public string DisplayText => !string.IsNullOrEmpty(Caption) ? Caption : Kind switch
        {
            ButtonPredefines.Ellipsis => "…", ButtonPredefines.Combo or ButtonPredefines.DropDown or ButtonPredefines.Down => "▾", ButtonPredefines.Close or ButtonPredefines.Delete or ButtonPredefines.Clear => "×",
            ButtonPredefines.Plus => "+", ButtonPredefines.Minus => "-", ButtonPredefines.OK => "OK", ButtonPredefines.Search => "⌕", ButtonPredefines.Up or ButtonPredefines.SpinUp => "▴",
            ButtonPredefines.Right or ButtonPredefines.SpinRight => "›", ButtonPredefines.Left or ButtonPredefines.SpinLeft => "‹", ButtonPredefines.Undo => "↶", ButtonPredefines.Redo => "↷", _ => "…",
        };
    }
    public class EditorButtonImageOptions : ImageCollectionImageOptions
    {
        public EditorButtonImageOptions() { }
        public EditorButtonImageOptions(Image image) { Image = image; }
    }

    public class EditorButtonCollection : CollectionBase, IEnumerable<EditorButton>
    {
        public event CollectionChangeEventHandler CollectionChanged;
        public EditorButton this[int index] => (EditorButton)List[index];
        public int Add(EditorButton button) { button.Collection = this; button.Changed += (s, e) => Raise(); var i = List.Add(button); return i; }
        public void AddRange(EditorButton[] buttons) { foreach (var b in buttons) Add(b); }
        public void Insert(int index, EditorButton button) { button.Collection = this; List.Insert(index, button); }
        public void Remove(EditorButton button) => List.Remove(button);
        public bool Contains(EditorButton button) => List.Contains(button);
        public int IndexOf(EditorButton button) => List.IndexOf(button);
        public int VisibleCount => this.Count(b => b.Visible);
        public void Assign(EditorButtonCollection other) { Clear(); foreach (var b in other) Add(b); }
        protected override void OnInsertComplete(int index, object value) { base.OnInsertComplete(index, value); Raise(); }
        protected override void OnRemoveComplete(int index, object value) { base.OnRemoveComplete(index, value); Raise(); }
        protected override void OnClearComplete() { base.OnClearComplete(); Raise(); }
        void Raise() => CollectionChanged?.Invoke(this, new CollectionChangeEventArgs(CollectionChangeAction.Refresh, null));
        public new IEnumerator<EditorButton> GetEnumerator() => InnerList.Cast<EditorButton>().GetEnumerator();
        public static EditorButtonCollection Empty => new EditorButtonCollection();
    }

    public class LookUpColumnInfo
    {
        public LookUpColumnInfo() { }
        public LookUpColumnInfo(string fieldName) { FieldName = fieldName; }
        public LookUpColumnInfo(string fieldName, string caption) : this(fieldName) { Caption = caption; }
        public LookUpColumnInfo(string fieldName, int width) : this(fieldName) { Width = width; }
        public LookUpColumnInfo(string fieldName, string caption, int width) : this(fieldName, caption) { Width = width; }
        public LookUpColumnInfo(string fieldName, string caption, int width, FormatType formatType, string formatString, bool visible, HorzAlignment alignment)
            : this(fieldName, caption, width) { FormatType = formatType; FormatString = formatString; Visible = visible; Alignment = alignment; }
        public LookUpColumnInfo(string fieldName, string caption, int width, FormatType formatType, string formatString, bool visible, HorzAlignment alignment, DevExpress.Data.ColumnSortOrder sortOrder)
            : this(fieldName, caption, width, formatType, formatString, visible, alignment) { SortOrder = sortOrder; }
        public LookUpColumnInfo(string fieldName, string caption, int width, FormatType formatType, string formatString, bool visible, HorzAlignment alignment, DevExpress.Data.ColumnSortOrder sortOrder, DefaultBoolean allowSort)
            : this(fieldName, caption, width, formatType, formatString, visible, alignment, sortOrder) { AllowSort = allowSort; }
        public string FieldName { get => fieldName; set => fieldName = value ?? ""; } string fieldName = "";
        public string Caption { get; set; }
        public int Width { get; set; } = 20;
        public bool Visible { get; set; } = true;
        public FormatType FormatType { get; set; }
        public string FormatString { get; set; }
        public HorzAlignment Alignment { get; set; }
        public DevExpress.Data.ColumnSortOrder SortOrder { get; set; }
        public DefaultBoolean AllowSort { get; set; }
        public string Name { get; set; }
        public int Index { get; internal set; }
        public object Tag { get; set; }
    }
    public class LookUpColumnInfoCollection : List<LookUpColumnInfo>
    {
        public LookUpColumnInfo this[string fieldName] => this.FirstOrDefault(c => c.FieldName == fieldName);
        public new void Add(LookUpColumnInfo c) { c.Index = Count; base.Add(c); }
        public void AddRange(LookUpColumnInfo[] columns) { foreach (var c in columns) Add(c); }
        public int VisibleCount => this.Count(c => c.Visible);
        public LookUpColumnInfo GetVisibleColumn(int index) => this.Where(c => c.Visible).ElementAtOrDefault(index);
    }

    public class ComboBoxItem
    {
        public ComboBoxItem() { }
        public ComboBoxItem(object value) { Value = value; }
        public object Value { get; set; }
        public override string ToString() => Convert.ToString(Value);
    }
    public class ComboBoxItemCollection : CollectionBase, IEnumerable<object>
    {
        public event CollectionChangeEventHandler CollectionChanged;
        public object this[int index] { get => List[index]; set => List[index] = value; }
        public int Add(object item) => List.Add(item);
        public void AddRange(object[] items) { foreach (var i in items) List.Add(i); }
        public void AddRange(ICollection items) { foreach (var i in items) List.Add(i); }
        public void Insert(int index, object item) => List.Insert(index, item);
        public void Remove(object item) => List.Remove(item);
        public bool Contains(object item) => List.Contains(item);
        public int IndexOf(object item) => List.IndexOf(item);
        /// <summary>
        /// BeginUpdate does nothing in this stub, so CollectionChanged still fires after every
        /// insert, remove or set, and EndUpdate fires it once more; in DevExpress, change
        /// notifications are held back until EndUpdate.
        /// </summary>
        public void BeginUpdate() { }
        public void EndUpdate() { Raise(); }
        public void Assign(ComboBoxItemCollection c) { Clear(); foreach (var i in c) Add(i); }
        protected override void OnInsertComplete(int index, object value) { base.OnInsertComplete(index, value); Raise(); }
        protected override void OnRemoveComplete(int index, object value) { base.OnRemoveComplete(index, value); Raise(); }
        protected override void OnClearComplete() { base.OnClearComplete(); Raise(); }
        protected override void OnSetComplete(int index, object oldValue, object newValue) { base.OnSetComplete(index, oldValue, newValue); Raise(); }
        void Raise() => CollectionChanged?.Invoke(this, new CollectionChangeEventArgs(CollectionChangeAction.Refresh, null));
        public new IEnumerator<object> GetEnumerator() => InnerList.Cast<object>().GetEnumerator();
    }

    public class ImageComboBoxItem : ComboBoxItem
    {
        public ImageComboBoxItem() { }
        public ImageComboBoxItem(object value) : base(value) { Description = Convert.ToString(value); }
        public ImageComboBoxItem(string description, object value) : base(value) { Description = description; }
        public ImageComboBoxItem(string description, object value, int imageIndex) : this(description, value) { ImageIndex = imageIndex; }
        public ImageComboBoxItem(object description, object value, int imageIndex) : this(Convert.ToString(description), value, imageIndex) { }
        public ImageComboBoxItem(string description, int imageIndex) : this(description, (object)description, imageIndex) { }
        public ImageComboBoxItem(object value, int imageIndex) : this(Convert.ToString(value), value, imageIndex) { }
        public string Description { get; set; }
        public int ImageIndex { get; set; } = -1;
        public override string ToString() => Description ?? Convert.ToString(Value);
    }
    public class ImageComboBoxItemCollection : ComboBoxItemCollection
    {
        public new ImageComboBoxItem this[int index] => (ImageComboBoxItem)List[index];
        public void Add(ImageComboBoxItem item) => base.Add(item);
        public void AddRange(ImageComboBoxItem[] items) { foreach (var i in items) base.Add(i); }
        public void AddEnum(Type enumType) => AddEnum(enumType, false);
        public void AddEnum(Type enumType, bool addEnumeratorIntegerValues) { foreach (var v in Enum.GetValues(enumType)) base.Add(new ImageComboBoxItem(v.ToString(), addEnumeratorIntegerValues ? Convert.ToInt32(v) : v)); }
        public void AddEnum<T>(Converter<T, string> displayText = null) { foreach (T v in Enum.GetValues(typeof(T))) base.Add(new ImageComboBoxItem(displayText?.Invoke(v) ?? v.ToString(), v)); }
        public ImageComboBoxItem GetItem(object value) => this.OfType<ImageComboBoxItem>().FirstOrDefault(i => Equals(i.Value, value) || i.Value != null && value != null && i.Value.ToString() == value.ToString());
    }

    public class RadioGroupItem
    {
        public RadioGroupItem() { }
        public RadioGroupItem(object value, string description) { Value = value; Description = description; }
        public RadioGroupItem(object value, string description, bool enabled) : this(value, description) { Enabled = enabled; }
        public RadioGroupItem(object value, string description, bool enabled, object tag) : this(value, description, enabled) { Tag = tag; }
        public object Value { get; set; }
        public string Description { get; set; }
        public bool Enabled { get; set; } = true;
        public bool Visible { get; set; } = true;
        public object Tag { get; set; }
        public override string ToString() => Description ?? "";
    }
    public class RadioGroupItemCollection : List<RadioGroupItem>
    {
        public RadioGroupItem GetItemByValue(object value) => this.FirstOrDefault(i => Equals(i.Value, value));
        public event EventHandler Changed;
        public new void Add(RadioGroupItem i) { base.Add(i); Changed?.Invoke(this, EventArgs.Empty); }
        public void AddRange(RadioGroupItem[] items) { base.AddRange(items); Changed?.Invoke(this, EventArgs.Empty); }
        public new void Clear() { base.Clear(); Changed?.Invoke(this, EventArgs.Empty); }
        public int GetItemIndexByValue(object value) => FindIndex(i => Equals(i.Value, value));
        /// <summary>
        /// BeginUpdate does nothing in this stub, so Add, AddRange and Clear still raise Changed at
        /// once, and EndUpdate raises it again; DevExpress holds these notifications until
        /// EndUpdate.
        /// </summary>
        public void BeginUpdate() { }
        public void EndUpdate() => Changed?.Invoke(this, EventArgs.Empty);
    }

    public class CheckedListBoxItem : ListBoxItem
    {
        public CheckedListBoxItem() { }
        public CheckedListBoxItem(object value) { Value = value; }
        public CheckedListBoxItem(object value, bool isChecked) : this(value) { CheckState = isChecked ? CheckState.Checked : CheckState.Unchecked; }
        public CheckedListBoxItem(object value, string description) : this(value) { Description = description; }
        public CheckedListBoxItem(object value, string description, CheckState state) : this(value, description) { CheckState = state; }
        public CheckedListBoxItem(object value, string description, CheckState state, bool enabled) : this(value, description, state) { Enabled = enabled; }
        public CheckedListBoxItem(object value, CheckState state) : this(value) { CheckState = state; }
        public CheckedListBoxItem(object value, string description, CheckState state, bool enabled, object tag) : this(value, description, state, enabled) { Tag = tag; }
        public CheckedListBoxItem(object value, string description, bool isChecked, bool enabled, object tag) : this(value, description, isChecked ? CheckState.Checked : CheckState.Unchecked, enabled) { Tag = tag; }
        public string Description { get; set; }
        public CheckState CheckState { get; set; }
        public bool Enabled { get; set; } = true;
        public override string ToString() => Description ?? Convert.ToString(Value);
    }
    public class CheckedListBoxItemCollection : List<CheckedListBoxItem>
    {
        public CheckedListBoxItemCollection Items => this;
        public event EventHandler Changed;
        public CheckedListBoxItem Add(object value) { var i = value as CheckedListBoxItem ?? new CheckedListBoxItem(value); base.Add(i); Changed?.Invoke(this, EventArgs.Empty); return i; }
        public CheckedListBoxItem Add(object value, bool isChecked) { var i = new CheckedListBoxItem(value, isChecked); base.Add(i); Changed?.Invoke(this, EventArgs.Empty); return i; }
        public CheckedListBoxItem Add(object value, string description) { var i = new CheckedListBoxItem(value, description); base.Add(i); Changed?.Invoke(this, EventArgs.Empty); return i; }
        public CheckedListBoxItem Add(object value, string description, CheckState state, bool enabled) { var i = new CheckedListBoxItem(value, description, state, enabled); base.Add(i); Changed?.Invoke(this, EventArgs.Empty); return i; }
        public void AddRange(CheckedListBoxItem[] items) { base.AddRange(items); Changed?.Invoke(this, EventArgs.Empty); }
        public CheckedListBoxItem this[object value] => this.FirstOrDefault(i => Equals(i.Value, value));
        public int IndexOf(object item) => FindIndex(i => ReferenceEquals(i, item) || Equals(i.Value, item));
        public new void Clear() { base.Clear(); Changed?.Invoke(this, EventArgs.Empty); }
        /// <summary>
        /// BeginUpdate does nothing in this stub, so every Add, AddRange and Clear raises Changed
        /// at once, and EndUpdate raises it again; DevExpress holds these notifications until
        /// EndUpdate.
        /// </summary>
        public void BeginUpdate() { }
        public void EndUpdate() => Changed?.Invoke(this, EventArgs.Empty);
        public List<object> GetCheckedValues() => this.Where(i => i.CheckState == CheckState.Checked).Select(i => i.Value).ToList();
        public void AddEnum(Type enumType) { foreach (var v in Enum.GetValues(enumType)) Add(v, v.ToString()); }
    }

    public class ListBoxItem
    {
        public ListBoxItem() { }
        public ListBoxItem(object value, object tag) : this(value) { Tag = tag; }
        public ListBoxItem(object value) { Value = value; }
        public object Value { get; set; }
        public object Tag { get; set; }
        public override string ToString() => Convert.ToString(Value);
    }

    public class ButtonPressedEventArgs : EventArgs
    {
        public ButtonPressedEventArgs(EditorButton button) { Button = button; }
        public EditorButton Button { get; }
    }
    public delegate void ButtonPressedEventHandler(object sender, ButtonPressedEventArgs e);
    public class ChangingEventArgs : CancelEventArgs
    {
        public ChangingEventArgs(object oldValue, object newValue) { OldValue = oldValue; NewValue = newValue; }
        public ChangingEventArgs(object oldValue, object newValue, bool cancel) : this(oldValue, newValue) { Cancel = cancel; }
        public object OldValue { get; }
        public object NewValue { get; set; }
    }
    public delegate void ChangingEventHandler(object sender, ChangingEventArgs e);
    public class CustomDisplayTextEventArgs : EventArgs
    {
        public CustomDisplayTextEventArgs(object value, string displayText) { Value = value; DisplayText = displayText; }
        public object Value { get; }
        public string DisplayText { get; set; }
    }
    public delegate void CustomDisplayTextEventHandler(object sender, CustomDisplayTextEventArgs e);
    public class ConvertEditValueEventArgs : EventArgs
    {
        public ConvertEditValueEventArgs(object value) { Value = value; }
        public object Value { get; set; }
        public bool Handled { get; set; }
    }
    public delegate void ConvertEditValueEventHandler(object sender, ConvertEditValueEventArgs e);
    public class ClosedEventArgs : EventArgs
    {
        public ClosedEventArgs(PopupCloseMode mode) { CloseMode = mode; }
        public PopupCloseMode CloseMode { get; }
    }
    public delegate void ClosedEventHandler(object sender, ClosedEventArgs e);
    public class CloseUpEventArgs : EventArgs
    {
        public CloseUpEventArgs(object value) { Value = value; AcceptValue = true; }
        public CloseUpEventArgs(object value, bool accept, PopupCloseMode mode) { Value = value; AcceptValue = accept; CloseMode = mode; }
        public object Value { get; set; }
        public bool AcceptValue { get; set; }
        public PopupCloseMode CloseMode { get; }
    }
    public delegate void CloseUpEventHandler(object sender, CloseUpEventArgs e);
    public class QueryPopUpEventArgs : CancelEventArgs { }
    public class OpenLinkEventArgs : EventArgs
    {
        public OpenLinkEventArgs(object editValue) { EditValue = editValue; }
        public object EditValue { get; set; }
        public bool Handled { get; set; }
    }
    public delegate void OpenLinkEventHandler(object sender, OpenLinkEventArgs e);
    public class GetNotInListValueEventArgs : EventArgs
    {
        public GetNotInListValueEventArgs(string fieldName, int recordIndex) { FieldName = fieldName; RecordIndex = recordIndex; }
        public string FieldName { get; }
        public int RecordIndex { get; }
        public object Value { get; set; }
    }
    public delegate void GetNotInListValueEventHandler(object sender, GetNotInListValueEventArgs e);
    public class ProcessNewValueEventArgs : EventArgs { public ProcessNewValueEventArgs(object v) { DisplayValue = v; } public object DisplayValue { get; set; } public bool Handled { get; set; } }
    public delegate void ProcessNewValueEventHandler(object sender, ProcessNewValueEventArgs e);
    public class ItemCheckEventArgs : EventArgs
    {
        public ItemCheckEventArgs(int index, CheckState state) { Index = index; State = state; }
        public int Index { get; }
        public CheckState State { get; }
    }
    public delegate void ItemCheckEventHandler(object sender, ItemCheckEventArgs e);
    public class ItemCheckingEventArgs : CancelEventArgs
    {
        public ItemCheckingEventArgs(int index, CheckState newValue, CheckState oldValue) { Index = index; NewValue = newValue; OldValue = oldValue; }
        public int Index { get; }
        public CheckState NewValue { get; set; }
        public CheckState OldValue { get; }
    }
    public delegate void ItemCheckingEventHandler(object sender, ItemCheckingEventArgs e);
    public class BaseContainerValidateEditorEventArgs : EventArgs
    {
        public BaseContainerValidateEditorEventArgs(object value) { Value = value; }
        public object Value { get; set; }
        public bool Valid { get; set; } = true;
        public string ErrorText { get; set; }
    }
    public delegate void BaseContainerValidateEditorEventHandler(object sender, BaseContainerValidateEditorEventArgs e);
    public class InvalidValueExceptionEventArgs : ExceptionEventArgs
    {
        public InvalidValueExceptionEventArgs(string errorText, Exception e, object value) : base(errorText, e) { Value = value; }
        public object Value { get; }
    }
    public class ExceptionEventArgs : EventArgs
    {
        public ExceptionEventArgs(string errorText, Exception e) { ErrorText = errorText; Exception = e; }
        public string ErrorText { get; set; }
        public Exception Exception { get; }
        public ExceptionMode ExceptionMode { get; set; }
        public string WindowCaption { get; set; }
    }
    public delegate void InvalidValueExceptionEventHandler(object sender, InvalidValueExceptionEventArgs e);
    public class ListBoxDrawItemEventArgs : EventArgs
    {
        public int Index { get; set; }
        public object Item { get; set; }
        public Rectangle Bounds { get; set; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public DevExpress.Utils.Drawing.GraphicsCache Cache { get; set; }
        public bool Handled { get; set; }
        public DrawItemState State { get; set; }
        /// <summary>
        /// DefaultDraw does nothing in this stub; in DevExpress it paints the item with the list
        /// box's default rendering.
        /// </summary>
        public void DefaultDraw() { }
    }
    public delegate void ListBoxDrawItemEventHandler(object sender, ListBoxDrawItemEventArgs e);
    public class CustomItemDisplayTextEventArgs : EventArgs
    {
        public object Value { get; set; }
        public string DisplayText { get; set; }
        public object Item { get; set; }
    }
    public delegate void CustomItemDisplayTextEventHandler(object sender, CustomItemDisplayTextEventArgs e);
    public class ListItemDisplayTextEventArgs : CustomItemDisplayTextEventArgs { }

}

namespace DevExpress.XtraEditors
{
    public class TokenEditToken
    {
        public TokenEditToken() { }
        public TokenEditToken(object value) { Value = value; Description = Convert.ToString(value); }
        public TokenEditToken(string description, object value) { Description = description; Value = value; }
        public object Value { get; set; }
        public string Description { get; set; }
        public override string ToString() => Description ?? "";
    }
    public class TokenEditTokenCollection : List<TokenEditToken>
    {
        public void AddToken(object value) => Add(new TokenEditToken(value));
        public void AddToken(string description, object value) => Add(new TokenEditToken(description, value));
        public void AddRange(TokenEditToken[] tokens) => base.AddRange(tokens);
        /// <summary>
        /// BeginUpdate and EndUpdate do nothing in this stub; in DevExpress they batch changes to
        /// the tokens.
        /// </summary>
        public void BeginUpdate() { }
        public void EndUpdate() { }
    }
    public class TokenEditCustomDrawTokenTextEventArgs : EventArgs { public string Description { get; set; } public object Value { get; set; } public bool Handled { get; set; } public DevExpress.XtraEditors.ViewInfo.BaseEditViewInfo Info { get; set; } = new DevExpress.XtraEditors.ViewInfo.BaseEditViewInfo(null); public DevExpress.Utils.Drawing.GraphicsCache Cache { get; set; } public Rectangle Bounds { get; set; } }
    public class TokenEditValidateTokenEventArgs : EventArgs { public TokenEditValidateTokenEventArgs(string text) { Description = text; } public string Description { get; } public object Value { get; set; } public bool IsValid { get; set; } }
    public delegate void TokenEditValidateTokenEventHandler(object sender, TokenEditValidateTokenEventArgs e);
    public class TokenEditTokenClickEventArgs : EventArgs { public object Value { get; set; } public string Description { get; set; } }
    public delegate void TokenEditTokenClickEventHandler(object sender, TokenEditTokenClickEventArgs e);
}

namespace DevExpress.XtraEditors.Mask
{
    public enum MaskType { None, DateTime, DateTimeAdvancingCaret, Numeric, RegEx, Regular, Simple, Custom, TimeSpan, DateOnly, TimeOnly }
    public enum AutoCompleteType { Default, None, Strong, Optimistic }
    public class MaskProperties
    {
        public MaskType MaskType { get; set; }
        public string EditMask { get; set; } = string.Empty;
        public bool UseMaskAsDisplayFormat { get; set; }
        public bool IgnoreMaskBlank { get; set; } = true;
        public bool SaveLiteral { get; set; } = true;
        public bool ShowPlaceHolders { get; set; } = true;
        public char PlaceHolder { get; set; } = '_';
        public bool BeepOnError { get; set; }
        public AutoCompleteType AutoComplete { get; set; }
        public System.Globalization.CultureInfo Culture { get; set; }
        /// <summary>
        /// Assign copies only MaskType, EditMask and UseMaskAsDisplayFormat in this stub.
        /// PlaceHolder, SaveLiteral, IgnoreMaskBlank, ShowPlaceHolders, BeepOnError, AutoComplete
        /// and Culture keep the target's own values. In DevExpress, Assign copies all the mask
        /// settings.
        /// </summary>
        public void Assign(MaskProperties m) { MaskType = m.MaskType; EditMask = m.EditMask; UseMaskAsDisplayFormat = m.UseMaskAsDisplayFormat; }
    }
    /// <summary>Mask settings keyed by the mask type enum (designer code casts to it).</summary>
    public class MaskSettings<T> : MaskSettings { }
    public class MaskSettings
    {
        readonly Dictionary<string, object> values = new();
        public string MaskExpression { get; set; }
        public string MaskManagerType { get; set; }
        public Type MaskManagerSettingsType { get; set; }
        public bool UseMaskAsDisplayFormat { get; set; }
        /// <summary>
        /// This stub builds the settings object and runs the configure callback on it, but it keeps
        /// only the type. The configured values are lost, and the parameterless overload returns a
        /// new object that is not stored. In DevExpress, the configured settings stay with the
        /// mask.
        /// </summary>
        public void Configure<T>(Action<T> configure = null) where T : new() { var t = new T(); configure?.Invoke(t); MaskManagerSettingsType = typeof(T); }
        public T Configure<T>() where T : new() => new T();
        public void Set(string key, object value) => values[key] = value;
        public object Get(string key) => values.TryGetValue(key, out var v) ? v : null;
        public T Get<T>(string key) => values.TryGetValue(key, out var v) && v is T t ? t : default;
    }
}

namespace DevExpress.XtraEditors.DXErrorProvider
{
    public enum ErrorType { None, Default, Information, Warning, Critical, User1, User2, User3, User4, User5, User6, User7, User8, User9 }
    public enum ConditionOperator { None, Equals, NotEquals, Between, NotBetween, Less, Greater, GreaterOrEqual, LessOrEqual, BeginsWith, EndsWith, Contains, NotContains, Like, NotLike, IsBlank, IsNotBlank, AnyOf, NotAnyOf }
    public enum CompareControlOperator { Equals, NotEquals, Less, Greater, GreaterOrEqual, LessOrEqual }

    /// <summary>Shows an error icon and text beside a control: hands on to a WinForms ErrorProvider.</summary>
    public class DXErrorProvider : Component, ISupportInitialize
    {
        readonly ErrorProvider provider = new ErrorProvider { BlinkStyle = ErrorBlinkStyle.NeverBlink };
        readonly Dictionary<Control, (string text, ErrorType type)> errors = new();
        public DXErrorProvider() { }
        public DXErrorProvider(IContainer container) { container?.Add(this); }
        public ContainerControl ContainerControl { get => provider.ContainerControl; set => provider.ContainerControl = value; }
        public object DataSource { get => provider.DataSource; set => provider.DataSource = value; }
        public string DataMember { get => provider.DataMember; set => provider.DataMember = value; }
        public bool HasErrors => errors.Values.Any(e => !string.IsNullOrEmpty(e.text) && e.type != ErrorType.None);
        public void SetError(Control control, string text) => SetError(control, text, ErrorType.Default);
        public void SetError(Control control, string text, ErrorType type)
        {
            if (control == null) return;
            if (string.IsNullOrEmpty(text) || type == ErrorType.None) errors.Remove(control); else errors[control] = (text, type);
            provider.SetError(control, type == ErrorType.None ? "" : text ?? "");
            if (control is BaseEdit be) { be.ErrorText = text; }
        }
        public string GetError(Control control) => errors.TryGetValue(control, out var e) ? e.text : string.Empty;
        public ErrorType GetErrorType(Control control) => errors.TryGetValue(control, out var e) ? e.type : ErrorType.None;
        public void ClearErrors() { foreach (var c in errors.Keys.ToList()) SetError(c, null); }
        public Control[] GetControlsWithError() => errors.Keys.ToArray();
        public Control[] GetControlsWithError(ErrorType type) => errors.Where(e => e.Value.type == type).Select(e => e.Key).ToArray();
        public void SetIconAlignment(Control control, ErrorIconAlignment alignment) => provider.SetIconAlignment(control, alignment);
        public void UpdateBinding() => provider.UpdateBinding();
        public void BindToDataAndErrors(object dataSource, string dataMember) { provider.DataSource = dataSource; provider.DataMember = dataMember; }
        /// <summary>
        /// Registering does nothing in this stub, so a custom image is never used. DevExpress keeps
        /// the image as the icon for that error type.
        /// </summary>
        public static void RegisterErrorIcon(ErrorType type, Image image) { }
        /// <summary>
        /// This stub returns the system error icon for every error type. In DevExpress, each type
        /// such as Warning or Information has its own icon.
        /// </summary>
        public static Image GetErrorIconInternal(ErrorType type) => SystemIcons.Error.ToBitmap();
        protected override void Dispose(bool disposing) { if (disposing) provider.Dispose(); base.Dispose(disposing); }
     public void BeginInit() { } public void EndInit() { } }

    public abstract class ValidationRuleBase
    {
        public string ErrorText { get; set; }
        public ErrorType ErrorType { get; set; } = ErrorType.Critical;
        public bool CaseSensitive { get; set; }
        public abstract bool Validate(Control control, object value);
    }
    /// <summary>
    /// In this stub, this rule passes every value whatever its settings.
    /// </summary>
    public class ValidationRule : ValidationRuleBase { public override bool Validate(Control control, object value) => true; }
    public class ConditionValidationRule : ValidationRuleBase
    {
        public ConditionValidationRule() { }
        public ConditionValidationRule(ConditionOperator op, object value1) { ConditionOperator = op; Value1 = value1; }
        public ConditionValidationRule(string name, ConditionOperator op, object value1, object value2 = null) : this(op, value1) { Value2 = value2; }
        public ConditionOperator ConditionOperator { get; set; }
        public object Value1 { get; set; }
        public object Value2 { get; set; }
        public override bool Validate(Control control, object value)
        {
            var s = Convert.ToString(value) ?? string.Empty;
            int Cmp(object b) => DevExpress.Data.Filtering.EvalVisitor.Compare(value, b);
            return ConditionOperator switch
            {
                ConditionOperator.IsNotBlank => !string.IsNullOrWhiteSpace(s),
                ConditionOperator.IsBlank => string.IsNullOrWhiteSpace(s),
                ConditionOperator.Equals => Cmp(Value1) == 0,
                ConditionOperator.NotEquals => Cmp(Value1) != 0,
                ConditionOperator.Greater => Cmp(Value1) > 0,
                ConditionOperator.GreaterOrEqual => Cmp(Value1) >= 0,
                ConditionOperator.Less => Cmp(Value1) < 0,
                ConditionOperator.LessOrEqual => Cmp(Value1) <= 0,
                ConditionOperator.Between => Cmp(Value1) >= 0 && Cmp(Value2) <= 0,
                ConditionOperator.NotBetween => !(Cmp(Value1) >= 0 && Cmp(Value2) <= 0),
                ConditionOperator.Contains => s.IndexOf(Convert.ToString(Value1), CaseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase) >= 0,
                ConditionOperator.NotContains => s.IndexOf(Convert.ToString(Value1), CaseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase) < 0,
                ConditionOperator.BeginsWith => s.StartsWith(Convert.ToString(Value1), !CaseSensitive, null),
                ConditionOperator.EndsWith => s.EndsWith(Convert.ToString(Value1), !CaseSensitive, null),
                _ => true,
            };
        }
    }
    public class CompareAgainstControlValidationRule : ValidationRuleBase
    {
        public Control Control { get; set; }
        public CompareControlOperator CompareControlOperator { get; set; }
        public override bool Validate(Control control, object value)
        {
            var other = Control is BaseEdit be ? be.EditValue : Control?.Text;
            int c = DevExpress.Data.Filtering.EvalVisitor.Compare(value, other);
            return CompareControlOperator switch { CompareControlOperator.Equals => c == 0, CompareControlOperator.NotEquals => c != 0, CompareControlOperator.Less => c < 0, CompareControlOperator.Greater => c > 0, CompareControlOperator.GreaterOrEqual => c >= 0, _ => c <= 0 };
        }
    }

    public enum ValidationMode { Manual, Auto }
    /// <summary>Validates editors by their rules and shows the errors through a DXErrorProvider.</summary>
    public class DXValidationProvider : Component, ISupportInitialize
    {
        readonly Dictionary<Control, ValidationRuleBase> rules = new();
        readonly DXErrorProvider errors = new DXErrorProvider();
        public DXValidationProvider() { }
        public DXValidationProvider(IContainer container) { container?.Add(this); }
        public ValidationMode ValidationMode { get; set; }
        public event ValidationFailedEventHandler ValidationFailed;
        public event ValidationSucceededEventHandler ValidationSucceeded;
        public void SetValidationRule(Control control, ValidationRuleBase rule)
        {
            if (rule == null) { rules.Remove(control); return; }
            rules[control] = rule;
            if (ValidationMode == ValidationMode.Auto) control.Validating += (s, e) => Validate(control);
        }
        public ValidationRuleBase GetValidationRule(Control control) => rules.TryGetValue(control, out var r) ? r : null;
        public bool Validate() { bool ok = true; foreach (var c in rules.Keys.ToList()) ok &= Validate(c); return ok; }
        public bool Validate(Control control)
        {
            if (!rules.TryGetValue(control, out var rule)) return true;
            var value = control is BaseEdit be ? be.EditValue : control.Text;
            var ok = rule.Validate(control, value);
            errors.SetError(control, ok ? null : rule.ErrorText, ok ? ErrorType.None : rule.ErrorType);
            if (ok) ValidationSucceeded?.Invoke(this, new ValidationSucceededEventArgs(control)); else ValidationFailed?.Invoke(this, new ValidationFailedEventArgs(control, rule.ErrorText));
            return ok;
        }
        public void RemoveControlError(Control control) => errors.SetError(control, null);
        public Control[] GetInvalidControls() => errors.GetControlsWithError();
        public IList<Control> InvalidControls => errors.GetControlsWithError();
     public void BeginInit() { } public void EndInit() { } }
    public class ValidationFailedEventArgs : EventArgs { public ValidationFailedEventArgs(Control c, string t) { InvalidControl = c; ErrorText = t; } public Control InvalidControl { get; } public string ErrorText { get; set; } }
    public delegate void ValidationFailedEventHandler(object sender, ValidationFailedEventArgs e);
    public class ValidationSucceededEventArgs : EventArgs { public ValidationSucceededEventArgs(Control c) { ValidControl = c; } public Control ValidControl { get; } }
    public delegate void ValidationSucceededEventHandler(object sender, ValidationSucceededEventArgs e);
}
