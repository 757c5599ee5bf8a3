// Stand-in for DevExpress (v24.2 API): DevExpress.XtraEditors. Every editor is a WinForms control underneath: the
// editor hosts a TextBox, ComboBox, CheckBox, DateTimePicker, NumericUpDown... EditValue and Text read back what was
// set or typed, and EditValueChanged, clicks and keys fire from the WinForms events underneath.
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    /// <summary>
    /// Imitates the DevExpress XtraEditors editors on top of plain WinForms controls. Each BaseEdit
    /// subclass builds one inner control in CreateInnerControl, which the BaseEdit constructor
    /// calls before the subclass's constructor body runs, and forwards that control's key, mouse
    /// and focus events as its own. A value typed into the inner control goes through
    /// SetEditValue(value, false), which raises EditValueChanging, marks the editor modified,
    /// raises EditValueChanged and writes EditValue bindings to the data source. A value set from
    /// code goes the other way through UpdateInner, with the updating counter set so that the inner
    /// control's change handlers ignore the echo. Properties is made on first use, from the
    /// registered editor type when there is one, and OnPropertiesChanged applies it again to the
    /// inner control on each change it reports. CreateInPlace and CreateFor give a grid cell an
    /// editor that shares the column's repository item.
    /// </summary>
    public enum PopupCloseMode { Normal, Cancel, Immediate, CloseUpKey, ButtonClick }
    public enum VistaCalendarViewStyle { Default, MonthView, YearView, YearsGroupView, CenturyView, All }
    public enum TokenEditMode { Default, Manual, TokenList }
    public enum ImageLocation { Default, MiddleCenter, MiddleLeft, MiddleRight, TopCenter, TopLeft, TopRight, BottomCenter, BottomLeft, BottomRight }
    public enum ImageAlignToText { None, LeftTop, LeftCenter, LeftBottom, RightTop, RightCenter, RightBottom, TopLeft, TopCenter, TopRight, BottomLeft, BottomCenter, BottomRight }
    public enum DropDownArrowStyle { Default, SplitButton, Show, Hide }
    public enum ControlRenderMode { Default, DirectX, GDIPlus }
    public enum FormBorderEffect { Default, None, Shadow, Glow }
    public enum LabelAutoSizeMode { Default, None, Horizontal, Vertical }
    public enum FormatConditionComparisonType { Greater, GreaterOrEqual }
    public enum FormatConditionValueType { Automatic, Number, Percent }
    public enum IndicatorDrawMode { Default, Gradient, Solid, ActiveStateImage, InactiveStateImage, Full, None }
    public enum SplitFixedPanel { None, Panel1, Panel2 }
    public enum SplitPanelVisibility { Both, Panel1, Panel2 }

    public interface IStyleController { }
    public class StyleController : Component, IStyleController
    {
        public StyleController() { }
        public StyleController(IContainer container) { container?.Add(this); }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public AppearanceObject AppearanceFocused { get; } = new AppearanceObject();
        public AppearanceObject AppearanceDisabled { get; } = new AppearanceObject();
        public AppearanceObject AppearanceDropDown { get; } = new AppearanceObject();
        public DevExpress.XtraEditors.Controls.BorderStyles BorderStyle { get; set; }
        /// <summary>
        /// In this stub every StyleController returns the shared UserLookAndFeel.Default. In
        /// DevExpress each controller has a look-and-feel object of its own.
        /// </summary>
        public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel => DevExpress.LookAndFeel.UserLookAndFeel.Default;
    }

    /// <summary>A control with the DevExpress extras (look-and-feel, tooltips, menu manager, style controller).</summary>
    public class BaseControl : Control
    {
        protected override void OnCreateControl() { base.OnCreateControl(); OnLoad(EventArgs.Empty); }
        protected virtual bool UpdateTouchUIMode() => false;
        protected virtual void OnLoad(EventArgs e) { }
        protected virtual void LookAndFeelStyleChanged() { }
        public BaseControl() { }
        /// <summary>
        /// In this stub every control returns UserLookAndFeel.Default instead of a look-and-feel
        /// object of its own as in DevExpress. A style set through one control's LookAndFeel
        /// therefore goes to the shared default object.
        /// </summary>
        public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel => DevExpress.LookAndFeel.UserLookAndFeel.Default;
        public string ToolTip { get; set; }
        public string ToolTipTitle { get; set; }
        public ToolTipIconType ToolTipIconType { get; set; }
        public SuperToolTip SuperTip { get; set; }
        public ToolTipController ToolTipController { get; set; }
        public DefaultBoolean AllowHtmlTextInToolTip { get; set; }
        public DevExpress.Utils.Menu.IDXMenuManager MenuManager { get; set; }
        public IStyleController StyleController { get; set; }
        /// <summary>
        /// In this stub IsLoading is always false, and BaseEdit's BeginInit and EndInit do nothing.
        /// In DevExpress it reads true between BeginInit and EndInit, so code that skips work while
        /// loading never skips it here.
        /// </summary>
        public bool IsLoading => false;
        public bool IsDesignMode => DesignMode;
        public DevExpress.XtraEditors.Controls.BorderStyles BorderStyle { get; set; }
    }

    /// <summary>An editor: hosts a WinForms control and keeps the EditValue in step with it.</summary>
    public class BaseEdit : BaseControl, ISupportInitialize
    {
        RepositoryItem properties; object editValue, oldEditValue; int updating;
        protected readonly Control inner;
        public BaseEdit()
        {
            inner = CreateInnerControl();
            if (inner != null)
            {
                inner.Dock = DockStyle.Fill;
                Controls.Add(inner);
                inner.KeyDown += (s, e) => { OnKeyDown(e); Properties.RaiseKeyDown(this, e); };
                inner.KeyUp += (s, e) => { OnKeyUp(e); Properties.RaiseKeyUp(this, e); };
                inner.KeyPress += (s, e) => { OnKeyPress(e); Properties.RaiseKeyPress(this, e); };
                inner.Click += (s, e) => { OnClick(e); Properties.RaiseClick(this, e); };
                inner.DoubleClick += (s, e) => { OnDoubleClick(e); Properties.RaiseDoubleClick(this, e); };
                inner.MouseDown += (s, e) => OnMouseDown(e);
                inner.MouseUp += (s, e) => OnMouseUp(e);
                inner.MouseMove += (s, e) => OnMouseMove(e);
                inner.MouseClick += (s, e) => OnMouseClick(e);
                inner.MouseDoubleClick += (s, e) => OnMouseDoubleClick(e);
                inner.MouseEnter += (s, e) => OnMouseEnter(e);
                inner.MouseLeave += (s, e) => OnMouseLeave(e);
                inner.GotFocus += (s, e) => OnGotFocus(e);
                inner.LostFocus += (s, e) => OnLostFocus(e);
            }
            Size = DefaultEditSize;
        }
        protected virtual Size DefaultEditSize => new Size(100, 20);
        protected override Size DefaultSize => new Size(100, 20);
        protected virtual Control CreateInnerControl() => null;
        protected virtual void OnLoaded() { }
        protected override void OnCreateControl() { base.OnCreateControl(); OnLoaded(); }
        public Control InnerControl => inner;
        public virtual string EditorTypeName => "BaseEdit";
        public RepositoryItem Properties
        {
            get
            {
                if (properties == null)
                {
                    properties = DevExpress.XtraEditors.Registrator.EditorRegistrationInfo.Default.Editors[EditorTypeName]?.CreateRepositoryItem() ?? CreateRepositoryItem();
                    properties.OwnerEdit = this;
                    properties.PropertiesChanged += (s, e) => { if (updating == 0) OnPropertiesChanged(); };
                    OnPropertiesChanged();
                }
                return properties;
            }
        }
        protected virtual RepositoryItem CreateRepositoryItem() => new RepositoryItem();
        /// <summary>A grid cell's editor: its Properties are the column's repository item itself (the item's events see it
        /// as sender), its value the cell's, set without events.</summary>
        internal static BaseEdit CreateInPlace(RepositoryItem item, object value)
        {
            var edit = item == null ? new TextEdit() : CreateFor(item);
            if (item != null) edit.properties = item;
            edit.editValue = value;
            if (item is RepositoryItemGridLookUpEditBase g) g.View.RefreshData();
            return edit;
        }
        internal static BaseEdit CreateFor(RepositoryItem item) => item switch
        {
            RepositoryItemToggleSwitch => new ToggleSwitch(),
            RepositoryItemCheckEdit => new CheckEdit(),
            RepositoryItemSearchLookUpEdit => new SearchLookUpEdit(),
            RepositoryItemGridLookUpEdit => new GridLookUpEdit(),
            RepositoryItemTreeListLookUpEdit => new TreeListLookUpEdit(),
            RepositoryItemLookUpEdit => new LookUpEdit(),
            RepositoryItemImageComboBox => new ImageComboBoxEdit(),
            RepositoryItemComboBox => new ComboBoxEdit(),
            RepositoryItemDateEdit => new DateEdit(),
            RepositoryItemTimeEdit => new TimeEdit(),
            RepositoryItemSpinEdit => new SpinEdit(),
            RepositoryItemMemoEdit => new MemoEdit(),
            RepositoryItemMemoExEdit => new MemoExEdit(),
            RepositoryItemHyperLinkEdit => new HyperLinkEdit(),
            RepositoryItemButtonEdit => new ButtonEdit(),
            RepositoryItemTextEdit => new TextEdit(),
            RepositoryItemRadioGroup => new RadioGroup(),
            RepositoryItemPictureEdit => new PictureEdit(),
            RepositoryItemTokenEdit => new TokenEdit(),
            _ => new TextEdit(),
        };
        /// <summary>Applies the settings of Properties to the control underneath.</summary>
        protected virtual void OnPropertiesChanged()
        {
            if (inner is TextBoxBase tb) tb.ReadOnly = properties.ReadOnly;
            ApplyAppearance();
        }
        protected void ApplyAppearance()
        {
            if (inner == null || properties == null) return;
            var a = properties.Appearance;
            if (a.Options.UseBackColor && !a.BackColor.IsEmpty) inner.BackColor = a.BackColor;
            if (a.Options.UseForeColor && !a.ForeColor.IsEmpty) inner.ForeColor = a.ForeColor;
            if (a.Options.UseFont) inner.Font = a.Font;
        }
        public virtual object EditValue
        {
            get => editValue;
            set => SetEditValue(value, true);
        }
        public object OldEditValue => oldEditValue;
        protected bool IsUpdatingInner => updating > 0;
        /// <summary>Sets the value (from code when fromCode, else from the control underneath) and raises the events.</summary>
        protected internal bool SetEditValue(object value, bool fromCode)
        {
            if (Equals(editValue, value) && !(value is IList)) { if (fromCode) UpdateInnerFromValue(); return false; }
            var changing = new ChangingEventArgs(editValue, value);
            EditValueChanging?.Invoke(this, changing);
            if (changing.Cancel || !Properties.RaiseEditValueChanging(this, changing)) { if (!fromCode) UpdateInnerFromValue(); return false; }
            oldEditValue = editValue;
            editValue = changing.NewValue;
            if (fromCode) UpdateInnerFromValue();
            if (!fromCode) { IsModified = true; Properties.RaiseModified(this); Modified?.Invoke(this, EventArgs.Empty); }
            OnEditValueChanged();
            WriteBindings();
            return true;
        }
        /// <summary>A changed value (entered or set by code) reaches the bound data source at once: Mono's
        /// ContainerControl.Validate does nothing and its EndCurrentEdit pulls nothing, so a value still in the editor when
        /// a command saves would never be written by an OnValidation binding. The binding's own push (the source's value
        /// already) writes nothing.</summary>
        void WriteBindings()
        {
            foreach (Binding b in DataBindings)
                if (b.PropertyName == nameof(EditValue) && b.DataSourceUpdateMode != DataSourceUpdateMode.Never)
                    try
                    {
                        var row = b.BindingManagerBase?.Current;
                        var pd = row == null ? null : TypeDescriptor.GetProperties(row).Find(b.BindingMemberInfo.BindingField, true);
                        if (pd != null && Repository.LookUpRows.KeyEquals(pd.GetValue(row), editValue)) continue;
                        b.WriteValue();
                    }
                    catch (Exception) { }
        }
        protected void UpdateInnerFromValue()
        {
            updating++;
            try { UpdateInner(editValue); } finally { updating--; }
        }
        protected virtual void UpdateInner(object value) { if (inner != null) inner.Text = DisplayTextOf(value); }
        protected string DisplayTextOf(object value) => Properties.GetDisplayText(Properties.RaiseFormatEditValue(this, value));
        protected virtual void OnEditValueChanged()
        {
            EditValueChanged?.Invoke(this, EventArgs.Empty);
            Properties.RaiseEditValueChanged(this);
            OnTextChanged(EventArgs.Empty);
        }
        public event EventHandler EditValueChanged, Modified;
        public event ChangingEventHandler EditValueChanging;
        /// <summary>
        /// In this stub InvalidValue is declared but never raised, so a handler added to it is
        /// never called. DevExpress raises it when a value fails validation.
        /// </summary>
        public event InvalidValueExceptionEventHandler InvalidValue;
        public event CustomDisplayTextEventHandler CustomDisplayText { add => Properties.CustomDisplayText += value; remove => Properties.CustomDisplayText -= value; }
        public event ConvertEditValueEventHandler ParseEditValue { add => Properties.ParseEditValue += value; remove => Properties.ParseEditValue -= value; }
        public event ConvertEditValueEventHandler FormatEditValue { add => Properties.FormatEditValue += value; remove => Properties.FormatEditValue -= value; }
        public bool IsModified { get; set; }
        public virtual string DisplayText => DisplayTextOf(editValue);
        public override string Text { get => inner?.Text ?? base.Text; set { if (inner != null) inner.Text = value; else base.Text = value; } }
        public string ErrorText { get => errorText; set { errorText = value; errorProvider ??= new ErrorProvider { BlinkStyle = ErrorBlinkStyle.NeverBlink }; errorProvider.SetError(this, value ?? ""); } }
        string errorText; ErrorProvider errorProvider;
        public Image ErrorImage { get; set; }

        public ErrorIconAlignment ErrorIconAlignment { get; set; }
        public bool ReadOnly { get => Properties.ReadOnly; set => Properties.ReadOnly = value; }
        public bool EnterMoveNextControl { get; set; }
        public bool InplaceType { get; set; }
        public bool AutoSizeInLayoutControl { get; set; }

        public virtual bool EditorContainsFocus => ContainsFocus;
        public virtual bool IsEditorActive => ContainsFocus;
        public virtual void SelectAll() { if (inner is TextBoxBase tb) tb.SelectAll(); }
        public virtual void DeselectAll() { if (inner is TextBoxBase tb) tb.SelectionLength = 0; }
        public void Reset() => EditValue = null;
        public virtual bool DoValidate() { var e = new CancelEventArgs(); OnValidating(e); return !e.Cancel; }
        public virtual bool DoValidate(PopupCloseMode mode) => DoValidate();
        public void RefreshEditValue() => UpdateInnerFromValue();
        /// <summary>
        /// SendKey, SendMouse, ShowToolTip, LayoutChanged and ForceInitialize have empty bodies in
        /// this stub. In DevExpress, SendKey and SendMouse pass the event to the editor as if the
        /// user had made it; here that event reaches nothing.
        /// </summary>
        public void SendKey(Keys key) { }
        public void SendKey(object message, KeyEventArgs e) { }
        public void SendMouse(MouseEventArgs e) { }
        public void ClosePopup2() { }
        public void ShowToolTip() { }
        public void LayoutChanged() { }
        public void ForceInitialize() { }
        public new bool Focus() => inner?.Focus() ?? base.Focus();
        protected override void OnGotFocus(EventArgs e) { base.OnGotFocus(e); if (inner != null && !inner.Focused && inner.CanFocus) inner.Focus(); }
        protected override void OnEnter(EventArgs e) { base.OnEnter(e); Properties.RaiseEnter(this); }
        protected override void OnLeave(EventArgs e) { base.OnLeave(e); Properties.RaiseLeave(this); if (!IsUpdatingInner && inner is TextBox) UpdateInnerFromValue(); }
        protected override void OnValidating(CancelEventArgs e) { base.OnValidating(e); Properties.RaiseValidating(this, e); }
        protected override void OnEnabledChanged(EventArgs e) { base.OnEnabledChanged(e); }
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (!e.Handled && EnterMoveNextControl && e.KeyCode == Keys.Enter && !(inner is TextBox t && t.Multiline)) { e.Handled = true; Parent?.SelectNextControl(this, true, true, true, true); }
        }
     public void BeginInit() { } public void EndInit() { } }

    /// <summary>A text editor over a TextBox.</summary>
    public class TextEdit : BaseEdit
    {
        public TextEdit() { }
        protected override Control CreateInnerControl()
        {
            var t = new TextBox { BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle };
            t.TextChanged += (s, e) => { if (!IsUpdatingInner) { SetEditValue(ParseText(t.Text), false); if (!t.Focused && DrawsHtml) UpdateInnerFromValue(); } };
            return t;
        }
        public override string EditorTypeName => "TextEdit";
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemTextEdit();
        public new RepositoryItemTextEdit Properties => (RepositoryItemTextEdit)base.Properties;
        protected TextBox TextBox => inner as TextBox;
        /// <summary>
        /// In this stub MaskBox is always null, even though the editor types into the TextBox
        /// underneath. DevExpress returns the editor's inner mask box here, so code that reads
        /// MaskBox without a null check throws in this stub.
        /// </summary>
        public MaskBox MaskBox => null;
        /// <summary>Typed text as a value: a number under a numeric mask, a date under a date mask, else the text.</summary>
        protected virtual object ParseText(string text)
        {
            object value = text;
            var mask = Properties.Mask;
            if (mask.MaskType == DevExpress.XtraEditors.Mask.MaskType.Numeric) value = decimal.TryParse(text, NumberStyles.Any, mask.Culture ?? CultureInfo.CurrentCulture, out var d) ? d : string.IsNullOrEmpty(text) ? null : (object)text;
            else if (mask.MaskType == DevExpress.XtraEditors.Mask.MaskType.DateTime || mask.MaskType == DevExpress.XtraEditors.Mask.MaskType.DateOnly) value = DateTime.TryParse(text, mask.Culture ?? CultureInfo.CurrentCulture, DateTimeStyles.None, out var dt) ? dt : string.IsNullOrEmpty(text) ? null : (object)text;
            else if (text.Length == 0 && EditValue is null or DBNull) value = EditValue;
            return Properties.RaiseParseEditValue(this, value);
        }
        protected override void UpdateInner(object value)
        {
            if (inner == null) return;
            var text = Focused || ContainsFocus ? EditTextOf(value) : DrawsHtml ? DialogLayout.Plain(DisplayTextOf(value)).Replace("\n", " ") : DisplayTextOf(value);
            if (inner.Text != text) inner.Text = text;
        }
        /// <summary>AllowHtmlDraw: the text's HTML (&lt;b&gt;, &lt;size=-1&gt;, &lt;p align=center&gt;, &lt;a href=#&gt;...) is shown, while not
        /// focused, as its text without the tags, on the box's one line (set as Text or EditValue).</summary>
        bool DrawsHtml => Properties.AllowHtmlDraw == DefaultBoolean.True;
        string EditTextOf(object value) => value == null ? "" : Properties.EditFormat.IsEmpty ? Convert.ToString(value) : Properties.EditFormat.GetDisplayText(value);
        protected override void OnPropertiesChanged()
        {
            base.OnPropertiesChanged();
            if (inner is TextBox t)
            {
                var p = Properties;
                t.PasswordChar = p.PasswordChar;
                t.UseSystemPasswordChar = p.UseSystemPasswordChar;
                t.MaxLength = p.MaxLength > 0 ? p.MaxLength : 32767;
                t.CharacterCasing = p.CharacterCasing;
            }
        }
        public int SelectionStart { get => TextBox?.SelectionStart ?? 0; set { if (TextBox != null) TextBox.SelectionStart = value; } }
        public int SelectionLength { get => TextBox?.SelectionLength ?? 0; set { if (TextBox != null) TextBox.SelectionLength = value; } }
        public string SelectedText { get => TextBox?.SelectedText ?? ""; set { if (TextBox != null) TextBox.SelectedText = value; } }
        public void Select(int start, int length) => TextBox?.Select(start, length);
        public void Copy() => TextBox?.Copy();
        public void Paste() => TextBox?.Paste();
        public void Cut() => TextBox?.Cut();
        public void Undo() => TextBox?.Undo();
        public void ScrollToCaret() => TextBox?.ScrollToCaret();
        public bool CanUndo => TextBox?.CanUndo ?? false;
        public int MaxLength { get => Properties.MaxLength; set => Properties.MaxLength = value; }
        public void AppendText(string text) { TextBox?.AppendText(text); }
        public event EventHandler Spin2;
    }
    public class MaskBox : TextBox { }

    /// <summary>A text editor with buttons beside it (ellipsis, combo, glyph...).</summary>
    public class ButtonEdit : TextEdit
    {
        readonly FlowLayoutPanel buttonPanel = new FlowLayoutPanel { Dock = DockStyle.Right, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, WrapContents = false, Margin = Padding.Empty, Padding = Padding.Empty };
        public ButtonEdit() { Controls.Add(buttonPanel); buttonPanel.SendToBack(); if (inner != null) inner.BringToFront(); }
        public override string EditorTypeName => "ButtonEdit";
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemButtonEdit();
        public new RepositoryItemButtonEdit Properties => (RepositoryItemButtonEdit)base.Properties;
        public event ButtonPressedEventHandler ButtonClick, ButtonPressed;
        protected override void OnPropertiesChanged()
        {
            base.OnPropertiesChanged();
            if (buttonPanel == null) return;
            buttonPanel.Controls.Clear();
            foreach (var b in Properties.Buttons)
            {
                if (!b.Visible) continue;
                var btn = new Button { Text = b.DisplayText, Width = b.Width > 0 ? b.Width : Math.Max(22, TextRenderer.MeasureText(b.DisplayText, Font).Width + 8), Height = 20, Margin = Padding.Empty, Enabled = b.Enabled, FlatStyle = FlatStyle.System };
                if (b.ImageOptions.Image != null && string.IsNullOrEmpty(b.Caption)) { btn.Image = b.ImageOptions.Image; btn.Text = ""; }
                var eb = b;
                btn.Click += (s, e) => PerformClick(eb);
                buttonPanel.Controls.Add(btn);
            }
            if (inner is TextBox t) t.ReadOnly = Properties.ReadOnly || Properties.TextEditStyle != TextEditStyles.Standard;
        }
        /// <summary>Presses a button: ButtonPressed then ButtonClick, on the editor and on its Properties.</summary>
        public virtual void PerformClick(EditorButton button)
        {
            var e = new ButtonPressedEventArgs(button);
            ButtonPressed?.Invoke(this, e);
            Properties.RaiseButtonPressed(this, e);
            ButtonClick?.Invoke(this, e);
            Properties.RaiseButtonClick(this, e);
            OnButtonClick(button);
        }
        protected virtual void OnButtonClick(EditorButton button) { }
    }

    /// <summary>An editor with a drop-down part.</summary>
    public class PopupBaseEdit : ButtonEdit, DevExpress.Utils.Win.IPopupControl
    {
        /// <summary>The drop-down window as the program sizes it (in its Popup handler): a drop-down list's size is the size of
        /// the list it drops (Mono lays the list out before Popup, so a size set there shows from the next opening).</summary>
        public virtual Control PopupWindow => inner is ComboBox c ? popupWindow ??= new DropDownSize(c) : null;
        Control popupWindow;
        sealed class DropDownSize : Control
        {
            readonly ComboBox combo;
            public DropDownSize(ComboBox combo) { this.combo = combo; }
            protected override void OnSizeChanged(EventArgs e) { base.OnSizeChanged(e); combo.IntegralHeight = false; combo.DropDownWidth = Math.Max(1, Width); combo.DropDownHeight = Math.Max(1, Height); }
        }
        public override string EditorTypeName => "PopupBaseEdit";
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemPopupBase();
        public new RepositoryItemPopupBase Properties => (RepositoryItemPopupBase)base.Properties;
        public bool IsPopupOpen { get; protected set; }
        public event EventHandler Popup;
        public event CancelEventHandler QueryPopUp, QueryCloseUp;
        public event CloseUpEventHandler CloseUp;
        public event ClosedEventHandler Closed;
        /// <summary>
        /// Only QueryPopUp handlers added through Properties are asked here. A handler added to the
        /// editor's own QueryPopUp event is never called in this stub. In DevExpress the editor's
        /// event and the one on Properties reach the same handlers.
        /// </summary>
        public virtual void ShowPopup() { if (!Properties.RaiseQueryPopUp(this)) return; IsPopupOpen = true; if (inner is ComboBox c && c.Items.Count > 0) c.DroppedDown = true; Popup?.Invoke(this, EventArgs.Empty); Properties.RaisePopup(this); }
        public virtual void ClosePopup() { if (inner is ComboBox c) c.DroppedDown = false; RaiseClosed(PopupCloseMode.Normal); }
        public void CancelPopup() { if (inner is ComboBox c) c.DroppedDown = false; RaiseClosed(PopupCloseMode.Cancel); }
        protected void RaiseClosed(PopupCloseMode mode)
        {
            if (!IsPopupOpen) return;
            IsPopupOpen = false;
            var cu = new CloseUpEventArgs(EditValue, mode != PopupCloseMode.Cancel, mode);
            CloseUp?.Invoke(this, cu); Properties.RaiseCloseUp(this, cu);
            Closed?.Invoke(this, new ClosedEventArgs(mode)); Properties.RaiseClosed(this, mode);
        }
        protected void HookComboPopup(ComboBox c)
        {
            c.DropDown += (s, e) => { IsPopupOpen = true; Popup?.Invoke(this, EventArgs.Empty); Properties.RaisePopup(this); };
            c.DropDownClosed += (s, e) => RaiseClosed(PopupCloseMode.Normal);
        }
        /// <summary>
        /// In this stub this always returns null. DevExpress returns the drop-down form while it
        /// exists.
        /// </summary>
        public object GetPopupEditForm() => null;
        public void RefreshEditValue2() { }
        /// <summary>Asks QueryCloseUp whether the drop-down may close on the row picked; false when refused.</summary>
        protected bool RaiseQueryCloseUp() { var e = new CancelEventArgs(); QueryCloseUp?.Invoke(this, e); return !e.Cancel; }
    }

    /// <summary>The editors with a drop-down list (combo boxes and lookups): a WinForms ComboBox underneath.</summary>
    public class PopupBaseAutoSearchEdit : PopupBaseEdit
    {
        public PopupBaseAutoSearchEdit() { }
        protected override Control CreateInnerControl()
        {
            var c = new ComboBox { DropDownStyle = ComboBoxStyle.DropDown, FlatStyle = FlatStyle.Standard };
            c.SelectedIndexChanged += (s, e) => { if (IsUpdatingInner) return; var it = ItemAt(c.SelectedIndex); if (c.SelectedIndex >= 0 && !AcceptItem(it)) { UpdateInnerFromValue(); return; } if (c.SelectedIndex >= 0) SetEditValue(ValueOfItem(it), false); OnSelectedIndexChanged(); };
            c.TextChanged += (s, e) => { if (!IsUpdatingInner && c.DropDownStyle == ComboBoxStyle.DropDown && c.SelectedIndex < 0) SetEditValue(c.Text.Length == 0 ? null : c.Text, false); };
            c.DropDown += (s, e) => { if (ItemsList.Count != c.Items.Count) RefillItems(); }; // (a list that tells no changes)
            HookComboPopup(c);
            return c;
        }
        protected ComboBox Combo => (ComboBox)inner;
        public event EventHandler SelectedIndexChanged, SelectedValueChanged;
        protected virtual void OnSelectedIndexChanged() { SelectedIndexChanged?.Invoke(this, EventArgs.Empty); SelectedValueChanged?.Invoke(this, EventArgs.Empty); }
        protected virtual IList ItemsList => new List<object>();
        protected object ItemAt(int index) { var l = ItemsList; return index >= 0 && index < l.Count ? l[index] : null; }
        protected virtual object ValueOfItem(object item) => item;
        protected virtual string TextOfItem(object item) => Convert.ToString(item);
        protected virtual bool ListOnly => false;
        /// <summary>A row the user picks is taken unless the editor refuses it (the tree lookup asks QueryCloseUp).</summary>
        protected virtual bool AcceptItem(object item) => true;
        protected virtual int IndexOfValue(object value) { var l = ItemsList; for (int i = 0; i < l.Count; i++) if (Repository.LookUpRows.KeyEquals(ValueOfItem(l[i]), value)) return i; return -1; }
        protected override void OnPropertiesChanged()
        {
            base.OnPropertiesChanged();
            if (!(inner is ComboBox c)) return;
            var buttons = Controls.OfType<FlowLayoutPanel>().FirstOrDefault();
            if (buttons != null) buttons.Visible = false;
            c.DropDownStyle = ListOnly || base.Properties is RepositoryItemButtonEdit b && b.TextEditStyle != TextEditStyles.Standard ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown;
            RefillItems();
        }
        protected void RefillItems()
        {
            if (!(inner is ComboBox c)) return;
            SetUpdating(true);
            try
            {
                c.BeginUpdate();
                c.Items.Clear();
                foreach (var it in ItemsList) c.Items.Add(TextOfItem(it) ?? string.Empty);
                c.EndUpdate();
            }
            finally { SetUpdating(false); }
            UpdateInnerFromValue();
        }
        int upd; void SetUpdating(bool on) { upd += on ? 1 : -1; }
        protected override void UpdateInner(object value)
        {
            if (!(inner is ComboBox c)) return;
            int i = IndexOfValue(value);
            if (i >= 0 && i < c.Items.Count) { if (c.SelectedIndex != i) c.SelectedIndex = i; }
            else { c.SelectedIndex = -1; if (c.DropDownStyle == ComboBoxStyle.DropDown) c.Text = DisplayTextOf(value); }
        }
        public int SelectedIndex { get => IndexOfValue(EditValue); set { var it = ItemAt(value); EditValue = value < 0 ? null : ValueOfItem(it); } }
        public object SelectedItem { get => ItemAt(SelectedIndex); set => EditValue = ValueOfItem(value); }
    }

    /// <summary>A combo box editor: EditValue is the chosen item (or the typed text).</summary>
    public class ComboBoxEdit : PopupBaseAutoSearchEdit
    {
        public ComboBoxEdit() { }
        public override string EditorTypeName => "ComboBoxEdit";
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemComboBox();
        public new RepositoryItemComboBox Properties => (RepositoryItemComboBox)base.Properties;
        protected override IList ItemsList => Properties.Items.Cast<object>().ToList();
        protected override void OnSelectedIndexChanged() { base.OnSelectedIndexChanged(); Properties.RaiseSelectedIndexChanged(this); }
    }
    public class MRUEdit : ComboBoxEdit { public override string EditorTypeName => "MRUEdit"; protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemMRUEdit(); public new RepositoryItemMRUEdit Properties => (RepositoryItemMRUEdit)base.Properties; }
    public class FontEdit : ComboBoxEdit
    {
        public FontEdit() { foreach (var f in FontFamily.Families) Properties.Items.Add(f.Name); }
        public override string EditorTypeName => "FontEdit";
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemFontEdit();
    }

    /// <summary>A combo box of ImageComboBoxItems: EditValue is the Value of the chosen item.</summary>
    public class ImageComboBoxEdit : ComboBoxEdit
    {
        public override string EditorTypeName => "ImageComboBoxEdit";
        protected override bool ListOnly => true;
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemImageComboBox();
        public new RepositoryItemImageComboBox Properties => (RepositoryItemImageComboBox)base.Properties;
        protected override IList ItemsList => Properties.Items.Cast<object>().ToList();
        protected override object ValueOfItem(object item) => item is ImageComboBoxItem i ? i.Value : item;
        protected override string TextOfItem(object item) => item is ImageComboBoxItem i ? i.Description : Convert.ToString(item);
        public new ImageComboBoxItem SelectedItem { get => ItemAt(SelectedIndex) as ImageComboBoxItem; set => EditValue = value?.Value; }
    }

    /// <summary>The base of the lookups: a drop-down list of the data source's rows, EditValue the value member of the chosen row.</summary>
    public class LookUpEditBase : PopupBaseAutoSearchEdit
    {
        public override string EditorTypeName => "LookUpEditBase";
        protected override bool ListOnly => true;
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemLookUpEditBase();
        public new RepositoryItemLookUpEditBase Properties => (RepositoryItemLookUpEditBase)base.Properties;
        protected override IList ItemsList => Properties.Rows.ToList();
        protected override object ValueOfItem(object row) => string.IsNullOrEmpty(Properties.ValueMember) ? row : Repository.LookUpRows.Value(row, Properties.ValueMember);
        protected override string TextOfItem(object row) => Properties.GetRowDisplayText(row);
        public object GetSelectedDataRow() => Properties.GetDataSourceRowByKeyValue(EditValue);
        public int ItemIndex { get => SelectedIndex; set => SelectedIndex = value; }
        public object GetColumnValue(string fieldName) => Repository.LookUpRows.Value(GetSelectedDataRow(), fieldName);
        public object GetColumnValue(LookUpColumnInfo column) => GetColumnValue(column?.FieldName);
        public void RefreshEditValue3() => RefillItems();
        IBindingList watched;
        /// <summary>Rows added to or removed from the data source after binding show in the list.</summary>
        protected override void OnPropertiesChanged()
        {
            var list = ((Properties.DataSource as IListSource)?.GetList() ?? Properties.DataSource) as IBindingList;
            if (list != watched) { if (watched != null) watched.ListChanged -= DataSourceListChanged; watched = list; if (list != null) list.ListChanged += DataSourceListChanged; }
            base.OnPropertiesChanged();
        }
        void DataSourceListChanged(object sender, ListChangedEventArgs e) { if (IsDisposed) watched.ListChanged -= DataSourceListChanged; else RefillItems(); }
        /// <summary>
        /// In this stub ProcessNewValue and AutoSearch are declared but never raised. DevExpress
        /// raises ProcessNewValue when text that matches no row is entered, so an added value never
        /// reaches the list this way here.
        /// </summary>
        public event ProcessNewValueEventHandler ProcessNewValue;
        public event EventHandler<EventArgs> AutoSearch;
    }
    public class LookUpEdit : LookUpEditBase
    {
        /// <summary>
        /// In this stub BeforePopup, CustomDrawCell, GetNotInListValue and DrawItem are declared
        /// but never raised, so handlers added to them never run here.
        /// </summary>
        public event CancelEventHandler BeforePopup;
        public event DevExpress.XtraEditors.Popup.LookUpCustomDrawCellEventHandler CustomDrawCell;
        public override string EditorTypeName => "LookUpEdit";
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemLookUpEdit();
        public new RepositoryItemLookUpEdit Properties => (RepositoryItemLookUpEdit)base.Properties;
        public event GetNotInListValueEventHandler GetNotInListValue;
        public event ListBoxDrawItemEventHandler DrawItem;
    }
    public class GridLookUpEditBase : LookUpEditBase
    {
        public override string EditorTypeName => "GridLookUpEditBase";
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemGridLookUpEditBase();
        public new RepositoryItemGridLookUpEditBase Properties => (RepositoryItemGridLookUpEditBase)base.Properties;
    }
    public class GridLookUpEdit : GridLookUpEditBase
    {
        public override string EditorTypeName => "GridLookUpEdit";
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemGridLookUpEdit();
        public new RepositoryItemGridLookUpEdit Properties => (RepositoryItemGridLookUpEdit)base.Properties;
    }
    public class SearchLookUpEdit : GridLookUpEdit
    {
        public override string EditorTypeName => "SearchLookUpEdit";
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemSearchLookUpEdit();
        public new RepositoryItemSearchLookUpEdit Properties => (RepositoryItemSearchLookUpEdit)base.Properties;
    }
    public class TreeListLookUpEdit : LookUpEditBase
    {
        public override string EditorTypeName => "TreeListLookUpEdit";
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemTreeListLookUpEdit();
        public new RepositoryItemTreeListLookUpEdit Properties => (RepositoryItemTreeListLookUpEdit)base.Properties;
        /// <summary>The rows as the tree shows them: each under its parent (ParentFieldName), in the data source's order.</summary>
        protected override IList ItemsList
        {
            get
            {
                var rows = Repository.LookUpRows.Of(Properties.DataSource ?? Properties.TreeList.DataSource).ToList();
                var ordered = new List<object>();
                void Add(object r) { if (ordered.Contains(r)) return; ordered.Add(r); foreach (var c in rows.Where(c => IsParent(r, c))) Add(c); }
                foreach (var r in rows.Where(r => !rows.Any(p => IsParent(p, r)))) Add(r);
                return ordered;
            }
        }
        bool IsParent(object parent, object row) => Repository.LookUpRows.Value(parent, Properties.TreeList.KeyFieldName) is object key && Repository.LookUpRows.KeyEquals(Repository.LookUpRows.Value(row, Properties.TreeList.ParentFieldName), key);
        /// <summary>A row is indented by its depth in the tree, so that a group and its category of the same name can be told apart.</summary>
        protected override string TextOfItem(object row)
        {
            var rows = ItemsList.Cast<object>().ToList();
            int level = 0;
            for (var r = rows.FirstOrDefault(p => IsParent(p, row)); r != null && level < rows.Count; r = rows.FirstOrDefault(p => IsParent(p, r))) level++;
            return new string(' ', 4 * level) + base.TextOfItem(row);
        }
        /// <summary>The row picked is the tree's focused node when the drop-down asks QueryCloseUp (the form may refuse a group node).</summary>
        protected override bool AcceptItem(object item)
        {
            var tree = Properties.TreeList;
            if (Properties.DataSource != null) tree.DataSource = Properties.DataSource;     // (the tree of the rows as they are now)
            tree.FocusedNode = tree.FindNodeByKeyID(Repository.LookUpRows.Value(item, tree.KeyFieldName));
            return RaiseQueryCloseUp();
        }
    }

    /// <summary>A combo box with check boxes: EditValue is the checked values joined by the separator.</summary>
    public class CheckedComboBoxEdit : PopupBaseEdit
    {
        readonly ToolStripDropDown drop = new ToolStripDropDown();
        readonly CheckedListBox list = new CheckedListBox { CheckOnClick = true, BorderStyle = System.Windows.Forms.BorderStyle.None, Height = 150 };
        public CheckedComboBoxEdit()
        {
            drop.Items.Add(new ToolStripControlHost(list) { AutoSize = false, Size = new Size(200, 150) });
            list.ItemCheck += (s, e) => BeginInvokeSafe(() => { for (int i = 0; i < Properties.Items.Count && i < list.Items.Count; i++) Properties.Items[i].CheckState = list.GetItemCheckState(i); SetEditValue(Properties.GetCheckedItems(), false); UpdateInnerFromValue(); });
            if (inner is TextBox t) { t.ReadOnly = true; t.Click += (s, e) => ShowPopup(); }
        }
        void BeginInvokeSafe(Action a) { if (IsHandleCreated) BeginInvoke(a); else a(); }
        public override string EditorTypeName => "CheckedComboBoxEdit";
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemCheckedComboBoxEdit();
        public new RepositoryItemCheckedComboBoxEdit Properties => (RepositoryItemCheckedComboBoxEdit)base.Properties;
        public override void ShowPopup()
        {
            list.Items.Clear();
            foreach (var i in Properties.Items) list.Items.Add(i, i.CheckState == CheckState.Checked);
            base.ShowPopup();
            drop.Show(this, new Point(0, Height));
        }
        protected override void UpdateInner(object value)
        {
            var set = Convert.ToString(value)?.Split(Properties.SeparatorChar).Select(x => x.Trim()).Where(x => x.Length > 0).ToList() ?? new List<string>();
            foreach (var i in Properties.Items) i.CheckState = set.Contains(Convert.ToString(i.Value)) ? CheckState.Checked : CheckState.Unchecked;
            if (inner != null) inner.Text = string.Join(Properties.SeparatorChar + " ", Properties.Items.Where(i => i.CheckState == CheckState.Checked).Select(i => i.ToString()));
        }
        public void CheckAll() { foreach (var i in Properties.Items) i.CheckState = CheckState.Checked; EditValue = Properties.GetCheckedItems(); }
        public void SetEditValue(object value) => EditValue = value;
        public void RefreshEditValue4() { }
    }

    /// <summary>A date editor over a DateTimePicker (with a check box for the empty value).</summary>
    public class DateEdit : PopupBaseEdit
    {
        protected override Control CreateInnerControl()
        {
            var d = new DateTimePicker { Format = DateTimePickerFormat.Short, ShowCheckBox = true, Checked = false };
            d.ValueChanged += (s, e) => { if (!IsUpdatingInner) SetEditValue(d.Checked ? (object)d.Value : null, false); };
            d.DropDown += (s, e) => { IsPopupOpen = true; };
            d.CloseUp += (s, e) => RaiseClosed(PopupCloseMode.Normal);
            return d;
        }
        public override string EditorTypeName => "DateEdit";
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemDateEdit();
        public new RepositoryItemDateEdit Properties => (RepositoryItemDateEdit)base.Properties;
        DateTimePicker Picker => (DateTimePicker)inner;
        protected override void OnPropertiesChanged()
        {
            base.OnPropertiesChanged();
            var buttons = Controls.OfType<FlowLayoutPanel>().FirstOrDefault();
            if (buttons != null) buttons.Visible = false;
            if (inner is DateTimePicker d)
            {
                var fmt = Properties.Mask.EditMask;
                if (!string.IsNullOrEmpty(fmt) && fmt.Length > 1) { d.Format = DateTimePickerFormat.Custom; d.CustomFormat = fmt; }
                else if (!string.IsNullOrEmpty(Properties.DisplayFormat.FormatString) && Properties.DisplayFormat.FormatString.Length > 1) { d.Format = DateTimePickerFormat.Custom; d.CustomFormat = Properties.DisplayFormat.FormatString; }
                d.Enabled = !Properties.ReadOnly;
            }
        }
        protected override void UpdateInner(object value)
        {
            if (!(inner is DateTimePicker d)) return;
            if (value is DateTime dt && dt >= d.MinDate && dt <= d.MaxDate) { d.Value = dt; d.Checked = true; }
            else if (value is DateTimeOffset o) { d.Value = o.DateTime; d.Checked = true; }
            else d.Checked = false;
        }
        public DateTime DateTime { get => EditValue is DateTime d ? d : DateTime.MinValue; set => EditValue = value; }
        public DateTimeOffset DateTimeOffset { get => new DateTimeOffset(DateTime); set => EditValue = value.DateTime; }
        public override string Text { get => EditValue is DateTime d ? Properties.GetDisplayText(d) : string.Empty; set { if (DateTime.TryParse(value, out var d)) EditValue = d; else EditValue = null; } }
    }

    public class TimeEdit : BaseEdit
    {
        protected override Control CreateInnerControl()
        {
            var d = new DateTimePicker { Format = DateTimePickerFormat.Time, ShowUpDown = true };
            d.ValueChanged += (s, e) => { if (!IsUpdatingInner) SetEditValue(d.Value, false); };
            return d;
        }
        public override string EditorTypeName => "TimeEdit";
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemTimeEdit();
        public new RepositoryItemTimeEdit Properties => (RepositoryItemTimeEdit)base.Properties;
        protected override void UpdateInner(object value) { if (inner is DateTimePicker d && value is DateTime dt && dt >= d.MinDate && dt <= d.MaxDate) d.Value = dt; else if (inner is DateTimePicker d2 && value is TimeSpan ts) d2.Value = DateTime.Today + ts; }
        public DateTime Time { get => EditValue is DateTime d ? d : DateTime.MinValue; set => EditValue = value; }
        public TimeSpan TimeSpan { get => EditValue is DateTime d ? d.TimeOfDay : EditValue is TimeSpan t ? t : TimeSpan.Zero; set => EditValue = DateTime.Today + value; }
    }
    public class TimeSpanEdit : TimeEdit { public override string EditorTypeName => "TimeSpanEdit"; }

    /// <summary>A number editor over a NumericUpDown: EditValue is a decimal.</summary>
    public abstract class BaseSpinEdit : BaseEdit { }
    public class SpinEdit : BaseSpinEdit
    {
        protected override Control CreateInnerControl()
        {
            var n = new NumericUpDown { Minimum = decimal.MinValue, Maximum = decimal.MaxValue, DecimalPlaces = 2, ThousandsSeparator = false };
            n.ValueChanged += (s, e) => { if (!IsUpdatingInner) SetEditValue(n.Value, false); };
            n.TextChanged += (s, e) => { if (!IsUpdatingInner && decimal.TryParse(n.Text, NumberStyles.Any, CultureInfo.CurrentCulture, out var v) && v != (EditValue as decimal? ?? decimal.MinValue)) SetEditValue(v, false); };
            return n;
        }
        public override string EditorTypeName => "SpinEdit";
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemSpinEdit();
        public new RepositoryItemSpinEdit Properties => (RepositoryItemSpinEdit)base.Properties;
        NumericUpDown Num => (NumericUpDown)inner;
        protected override void OnPropertiesChanged()
        {
            base.OnPropertiesChanged();
            if (!(inner is NumericUpDown n)) return;
            var p = Properties;
            bool limited = p.MinValue != 0 || p.MaxValue != 0;
            n.Minimum = limited ? p.MinValue : decimal.MinValue;
            n.Maximum = limited ? Math.Max(p.MinValue, p.MaxValue) : decimal.MaxValue;
            n.Increment = p.Increment;
            n.DecimalPlaces = p.IsFloatValue ? Decimals(p.Mask.EditMask ?? p.DisplayFormat.FormatString) : 0;
            n.ReadOnly = p.ReadOnly; n.Increment = p.ReadOnly ? 0 : p.Increment;
        }
        static int Decimals(string fmt)
        {
            if (string.IsNullOrEmpty(fmt)) return 2;
            if ((fmt[0] == 'n' || fmt[0] == 'N' || fmt[0] == 'f' || fmt[0] == 'F' || fmt[0] == 'c' || fmt[0] == 'C') && fmt.Length > 1 && int.TryParse(fmt.Substring(1), out var d)) return Math.Min(d, 10);
            int dot = fmt.IndexOf('.');
            return dot < 0 ? 0 : Math.Min(10, fmt.Substring(dot + 1).Count(ch => ch == '0' || ch == '#'));
        }
        protected override void UpdateInner(object value)
        {
            if (!(inner is NumericUpDown n)) return;
            decimal v = 0;
            try { v = value == null ? 0 : Convert.ToDecimal(value); } catch (Exception) { }
            n.Value = Math.Max(n.Minimum, Math.Min(n.Maximum, v));
        }
        public decimal Value { get => EditValue is null or DBNull ? 0 : Convert.ToDecimal(EditValue); set => EditValue = value; }
        /// <summary>
        /// In this stub Spin is declared but never raised, even when the NumericUpDown's arrows
        /// change the value. DevExpress raises Spin for the spin buttons and the up and down keys.
        /// </summary>
        public event SpinEventHandler Spin;
    }
    public class SpinEventArgs : HandledEventArgs { public bool IsSpinUp { get; set; } }
    public delegate void SpinEventHandler(object sender, SpinEventArgs e);
    /// <summary>
    /// In this stub CalcEdit is only the spin box above it, with no calculator drop-down as in
    /// DevExpress.
    /// </summary>
    public class CalcEdit : SpinEdit { public override string EditorTypeName => "CalcEdit"; }

    public class MemoEdit : TextEdit
    {

        public Size CalcBestSize() => TextBox?.GetPreferredSize(new Size(Width, 0)) ?? Size;

        public bool UseOptimizedRendering { get; set; }
        public MemoEdit() { if (inner is TextBox t) { t.Multiline = true; t.ScrollBars = ScrollBars.Vertical; t.AcceptsReturn = true; t.WordWrap = true; } Size = new Size(100, 96); }
        public override string EditorTypeName => "MemoEdit";
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemMemoEdit();
        public new RepositoryItemMemoEdit Properties => (RepositoryItemMemoEdit)base.Properties;
        protected override void OnPropertiesChanged()
        {
            base.OnPropertiesChanged();
            if (inner is TextBox t && base.Properties is RepositoryItemMemoEdit p) { t.WordWrap = p.WordWrap; t.ScrollBars = p.ScrollBars; t.AcceptsTab = p.AcceptsTab; t.AcceptsReturn = p.AcceptsReturn; }
        }
        public string[] Lines { get => TextBox?.Lines ?? new string[0]; set { if (TextBox != null) TextBox.Lines = value; } }
    }
    public class MemoExEdit : ButtonEdit
    {
        /// <summary>
        /// In this stub MemoExEdit derives from ButtonEdit, so it has none of PopupBaseEdit's popup
        /// members or events. This ShowPopup does nothing, while DevExpress opens a memo drop-down.
        /// </summary>
        public void ShowPopup() { }
        public override string EditorTypeName => "MemoExEdit";
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemMemoExEdit();
        public new RepositoryItemMemoExEdit Properties => (RepositoryItemMemoExEdit)base.Properties;
    }

    /// <summary>A hyperlink editor: the text is a link opened on click (OpenLink first).</summary>
    public class HyperLinkEdit : ButtonEdit
    {
        public HyperLinkEdit() { if (inner is TextBox t) { t.ForeColor = Color.Blue; t.Font = new Font(t.Font, FontStyle.Underline); t.DoubleClick += (s, e) => ShowBrowser(); } }
        public override string EditorTypeName => "HyperLinkEdit";
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemHyperLinkEdit();
        public new RepositoryItemHyperLinkEdit Properties => (RepositoryItemHyperLinkEdit)base.Properties;
        public event OpenLinkEventHandler OpenLink;
        public void ShowBrowser() => ShowBrowser(EditValue);
        public void ShowBrowser(object link)
        {
            var e = new OpenLinkEventArgs(link);
            OpenLink?.Invoke(this, e);
            if (Properties.RaiseOpenLink(this, e) || e.Handled || e.EditValue == null) return;
            try { System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(e.EditValue.ToString()) { UseShellExecute = true }); } catch (Exception) { }
        }
    }

    public class PopupContainerEdit : PopupBaseEdit
    {
        // (made when first shown, so on the thread that shows it: a form built on a worker thread would own its window there,
        // and Mono would neither place nor size it, leaving it at the screen's corner)
        ToolStripDropDown drop;
        public override string EditorTypeName => "PopupContainerEdit";
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemPopupContainerEdit();
        public new RepositoryItemPopupContainerEdit Properties => (RepositoryItemPopupContainerEdit)base.Properties;
        public event QueryResultValueEventHandler QueryResultValue;
        public event QueryDisplayTextEventHandler QueryDisplayText;
        protected override void OnButtonClick(EditorButton button) { if (button.Kind == ButtonPredefines.Combo || button.Kind == ButtonPredefines.DropDown) ShowPopup(); }
        public override void ShowPopup()
        {
            base.ShowPopup();
            var pc = Properties.PopupControl;
            if (pc == null) return;
            if (drop == null)
            {
                drop = new ToolStripDropDown();
                drop.Closed += (s, e) => { var r = new QueryResultValueEventArgs { Value = EditValue }; QueryResultValue?.Invoke(this, r); r.Value = Properties.RaiseQueryResultValue(this, r.Value); EditValue = r.Value; RaiseClosed(PopupCloseMode.Normal); };
            }
            drop.Items.Clear();
            pc.OwnerEdit = this;
            drop.Items.Add(new ToolStripControlHost(pc) { AutoSize = false, Size = new Size(Math.Max(pc.Width, Width), pc.Height) });   // (as wide as the editor at least)
            pc.Visible = true;
            // under the editor (above it when the screen has no room below), moved left as far as the screen needs
            var need = drop.GetPreferredSize(Size.Empty);
            var screen = Screen.FromControl(this).WorkingArea;
            var at = PointToScreen(new Point(0, Height));
            if (at.Y + need.Height > screen.Bottom) at.Y = Math.Max(screen.Top, at.Y - Height - need.Height);
            at.X = Math.Max(screen.Left, Math.Min(at.X, screen.Right - need.Width));
            drop.Show(at);
        }
        public override void ClosePopup() { drop?.Close(); }
    }
    public class PopupContainerControl : PanelControl
    {
        public PopupContainerEdit OwnerEdit { get; internal set; }
        /// <summary>Hidden where the designer placed it: it shows only in its editor's drop-down.</summary>
        public PopupContainerControl() { Visible = false; }

    }

    /// <summary>A check box editor over a CheckBox: EditValue is ValueChecked/ValueUnchecked (true/false by default).</summary>
    public class CheckEdit : BaseEdit
    {
        protected override Control CreateInnerControl()
        {
            var c = new CheckBox { AutoSize = false, TextAlign = ContentAlignment.MiddleLeft };
            // (Mono raises only CheckedChanged when Checked is set, CheckStateChanged when the state is: both are followed)
            EventHandler follow = (s, e) => { if (IsUpdatingInner || Equals(ValueOf(c.CheckState), EditValue)) return; SetEditValue(ValueOf(c.CheckState), false); CheckedChanged?.Invoke(this, EventArgs.Empty); CheckStateChanged?.Invoke(this, EventArgs.Empty); Properties.RaiseCheckedChanged(this); };
            c.CheckStateChanged += follow; c.CheckedChanged += follow;
            return c;
        }
        public CheckEdit() { if (EditValue == null) SetEditValue(Properties.ValueUnchecked, true); }
        public override string EditorTypeName => "CheckEdit";
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemCheckEdit();
        public new RepositoryItemCheckEdit Properties => (RepositoryItemCheckEdit)base.Properties;
        protected CheckBox Box => inner as CheckBox;
        object ValueOf(CheckState s) => s == CheckState.Checked ? Properties.ValueChecked : s == CheckState.Unchecked ? Properties.ValueUnchecked : Properties.ValueGrayed;
        CheckState StateOf(object v) => Repository.LookUpRows.KeyEquals(v, Properties.ValueChecked) ? CheckState.Checked : Properties.AllowGrayed && (v == null || Repository.LookUpRows.KeyEquals(v, Properties.ValueGrayed)) ? CheckState.Indeterminate : CheckState.Unchecked;
        protected override void UpdateInner(object value) { if (Box != null) Box.CheckState = StateOf(value); }
        protected override void OnPropertiesChanged()
        {
            base.OnPropertiesChanged();
            if (Box == null) return;
            Box.Text = Properties.Caption ?? string.Empty;
            Box.ThreeState = Properties.AllowGrayed;
            Box.AutoCheck = !Properties.ReadOnly;
            Box.Appearance = Properties.CheckStyle == CheckStyles.Radio ? System.Windows.Forms.Appearance.Normal : System.Windows.Forms.Appearance.Normal;
        }
        public bool Checked { get => StateOf(EditValue) == CheckState.Checked; set => EditValue = value ? Properties.ValueChecked : Properties.ValueUnchecked; }
        public CheckState CheckState { get => StateOf(EditValue); set => EditValue = ValueOf(value); }
        public override string Text { get => Properties.Caption ?? string.Empty; set => Properties.Caption = value; }
        public event EventHandler CheckedChanged, CheckStateChanged;
        public CheckBoxImageOptions ImageOptions => Properties.ImageOptions;
    }
    public class CheckBoxImageOptions : ImageCollectionImageOptions { public Image ImageChecked { get; set; } public Image ImageUnchecked { get; set; } public Image ImageGrayed { get; set; } public DevExpress.Utils.Svg.SvgImage SvgImageChecked { get; set; } public DevExpress.Utils.Svg.SvgImage SvgImageUnchecked { get; set; } }

    /// <summary>An on/off switch over a CheckBox shown as a button: IsOn, Toggled.</summary>
    public class ToggleSwitch : CheckEdit
    {
        public ToggleSwitch() { if (Box != null) { Box.Appearance = System.Windows.Forms.Appearance.Button; Box.TextAlign = ContentAlignment.MiddleCenter; } CheckedChanged += (s, e) => { UpdateCaption(); Toggled?.Invoke(this, EventArgs.Empty); Properties.RaiseToggled(this); }; UpdateCaption(); }
        public override string EditorTypeName => "ToggleSwitch";
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemToggleSwitch();
        public new RepositoryItemToggleSwitch Properties => (RepositoryItemToggleSwitch)base.Properties;
        public bool IsOn { get => Checked; set => Checked = value; }
        public event EventHandler Toggled;
        protected override void OnPropertiesChanged() { base.OnPropertiesChanged(); UpdateCaption(); }
        protected override void UpdateInner(object value) { base.UpdateInner(value); UpdateCaption(); }
        void UpdateCaption() { if (Box != null && base.Properties is RepositoryItemToggleSwitch p) Box.Text = (Box.Checked ? p.OnText : p.OffText) ?? ""; }
        public void Toggle() => IsOn = !IsOn;
    }

    /// <summary>Radio buttons for the Items: EditValue is the Value of the chosen item.</summary>
    public class RadioGroup : BaseEdit
    {
        protected override Control CreateInnerControl() => new FlowLayoutPanel { FlowDirection = FlowDirection.LeftToRight, WrapContents = true, AutoScroll = true };
        public override string EditorTypeName => "RadioGroup";
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemRadioGroup();
        public new RepositoryItemRadioGroup Properties => (RepositoryItemRadioGroup)base.Properties;
        public event EventHandler SelectedIndexChanged;
        protected override void OnPropertiesChanged()
        {
            base.OnPropertiesChanged();
            if (!(inner is FlowLayoutPanel p)) return;
            p.Controls.Clear(); itemOf.Clear();
            int cols = Properties.Columns > 0 ? Properties.Columns : Math.Max(1, Properties.Items.Count);
            foreach (var item in Properties.Items)
            {
                var rb = new RadioButton { Text = item.Description, AutoSize = true, Enabled = item.Enabled && !Properties.ReadOnly, Visible = item.Visible };
                var it = item;
                itemOf[rb] = it;
                rb.CheckedChanged += (s, e) => { if (rb.Checked && !IsUpdatingInner) { SetEditValue(it.Value, false); SelectedIndexChanged?.Invoke(this, EventArgs.Empty); Properties.RaiseSelectedIndexChanged(this); } };
                p.Controls.Add(rb);
            }
            UpdateInnerFromValue();
        }
        protected override void UpdateInner(object value)
        {
            if (!(inner is FlowLayoutPanel p)) return;
            foreach (RadioButton rb in p.Controls.OfType<RadioButton>()) rb.Checked = itemOf.TryGetValue(rb, out var i) && Repository.LookUpRows.KeyEquals(i.Value, value);
        }
        // the item each radio button stands for (the buttons' Tags stay free: the program reads every control's Tag as text)
        readonly Dictionary<RadioButton, RadioGroupItem> itemOf = new Dictionary<RadioButton, RadioGroupItem>();
        public int SelectedIndex { get => Properties.Items.FindIndex(i => Repository.LookUpRows.KeyEquals(i.Value, EditValue)); set { if (value >= 0 && value < Properties.Items.Count) { EditValue = Properties.Items[value].Value; SelectedIndexChanged?.Invoke(this, EventArgs.Empty); } else EditValue = null; } }
    }

    /// <summary>An image editor over a PictureBox: EditValue is an Image or the bytes of one.</summary>
    public class PictureEdit : BaseEdit
    {
        protected override Control CreateInnerControl() => new PictureBox { SizeMode = PictureBoxSizeMode.Zoom, BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle };
        public override string EditorTypeName => "PictureEdit";
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemPictureEdit();
        public new RepositoryItemPictureEdit Properties => (RepositoryItemPictureEdit)base.Properties;
        protected override void UpdateInner(object value)
        {
            if (!(inner is PictureBox pb)) return;
            pb.Image = value as Image ?? (value is byte[] b && b.Length > 0 ? TryImage(b) : null);
        }
        static Image TryImage(byte[] b) { try { return Image.FromStream(new MemoryStream(b)); } catch (Exception) { return null; } }
        protected override void OnPropertiesChanged()
        {
            base.OnPropertiesChanged();
            if (inner is PictureBox pb) pb.SizeMode = Properties.SizeMode switch { PictureSizeMode.Clip => PictureBoxSizeMode.Normal, PictureSizeMode.Stretch => PictureBoxSizeMode.StretchImage, _ => PictureBoxSizeMode.Zoom };
        }
        public Image Image { get => (inner as PictureBox)?.Image; set => EditValue = value; }
        /// <summary>
        /// In this stub SvgImage is only stored and never drawn. Only Image or image bytes in
        /// EditValue reach the PictureBox.
        /// </summary>
        public DevExpress.Utils.Svg.SvgImage SvgImage { get; set; }
        public void LoadImage() { using var d = new OpenFileDialog(); if (d.ShowDialog() == DialogResult.OK) Image = Image.FromFile(d.FileName); }
        public void LoadAsync(string path) { try { Image = Image.FromFile(path); } catch (Exception) { } }
        /// <summary>
        /// In this stub ImageChanged is declared but never raised, not even when Image or EditValue
        /// changes. DevExpress raises it on each change of the image.
        /// </summary>
        public event EventHandler ImageChanged;
    }
    public class ImageEdit : PopupBaseEdit
    {
        public override string EditorTypeName => "ImageEdit";
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemImageEdit();
        public new RepositoryItemImageEdit Properties => (RepositoryItemImageEdit)base.Properties;
        public Image Image { get => EditValue as Image; set => EditValue = value; }
    }
    public class ColorEdit : PopupBaseEdit
    {
        public override string EditorTypeName => "ColorEdit";
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemColorEdit();
        public Color Color { get => EditValue is Color c ? c : Color.Empty; set => EditValue = value; }
        /// <summary>
        /// In this stub an editor button opens the WinForms ColorDialog, and its choice becomes
        /// EditValue. DevExpress drops down a colour palette under the editor.
        /// </summary>
        protected override void OnButtonClick(EditorButton button) { using var d = new ColorDialog { Color = Color }; if (d.ShowDialog(this) == DialogResult.OK) Color = d.Color; }
    }
    public class ColorPickEdit : ColorEdit { public override string EditorTypeName => "ColorPickEdit"; }

    /// <summary>Tokens typed into a text box, separated by commas: EditValue is the joined text.</summary>
    public class TokenEdit : BaseEdit
    {
        protected override Control CreateInnerControl()
        {
            var t = new TextBox { BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle };
            t.TextChanged += (s, e) => { if (!IsUpdatingInner) SetEditValue(t.Text.Length == 0 ? null : t.Text, false); };
            return t;
        }
        public override string EditorTypeName => "TokenEdit";
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemTokenEdit();
        public new RepositoryItemTokenEdit Properties => (RepositoryItemTokenEdit)base.Properties;
        public List<TokenEditToken> SelectedItems => (Convert.ToString(EditValue) ?? "").Split(',').Select(x => x.Trim()).Where(x => x.Length > 0)
            .Select(x => Properties.Tokens.FirstOrDefault(t => t.Description == x || Convert.ToString(t.Value) == x) ?? new TokenEditToken(x)).ToList();
        public event TokenEditValidateTokenEventHandler ValidateToken { add => Properties.ValidateToken += value; remove => Properties.ValidateToken -= value; }
    }

    public class SearchControl : MRUEdit
    {
        public override string EditorTypeName => "SearchControl";
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemSearchControl();
        public new RepositoryItemSearchControl Properties => (RepositoryItemSearchControl)base.Properties;
        public Control Client { get => Properties.Client; set => Properties.Client = value; }
        public void ClearFilter() => EditValue = null;
    }
    public class BreadCrumbEdit : PopupBaseEdit { public override string EditorTypeName => "BreadCrumbEdit"; protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemBreadCrumbEdit(); }

    public class ProgressBarControl : BaseEdit
    {
        protected override Control CreateInnerControl() => new ProgressBar { Minimum = 0, Maximum = 100 };
        public override string EditorTypeName => "ProgressBarControl";
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemProgressBar();
        public new RepositoryItemProgressBar Properties => (RepositoryItemProgressBar)base.Properties;
        ProgressBar Bar => (ProgressBar)inner;
        protected override void OnPropertiesChanged() { base.OnPropertiesChanged(); if (inner is ProgressBar b) { b.Minimum = Properties.Minimum; b.Maximum = Math.Max(Properties.Minimum, Properties.Maximum); b.Step = Properties.Step; } }
        protected override void UpdateInner(object value) { if (inner is ProgressBar b) { int v = 0; try { v = Convert.ToInt32(value ?? 0); } catch (Exception) { } b.Value = Math.Max(b.Minimum, Math.Min(b.Maximum, v)); } }
        public int Position { get => EditValue is null or DBNull ? 0 : Convert.ToInt32(EditValue); set => EditValue = value; }
        public void PerformStep() => Position = Math.Min(Properties.Maximum, Position + Properties.Step);
        public void Increment(int value) => Position = Math.Min(Properties.Maximum, Position + value);
        public void ResetProgress() => Position = Properties.Minimum;
    }
    public class MarqueeProgressBarControl : BaseEdit
    {
        protected override Control CreateInnerControl() => new ProgressBar { Style = ProgressBarStyle.Marquee, MarqueeAnimationSpeed = 100 };
        public override string EditorTypeName => "MarqueeProgressBarControl";
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemMarqueeProgressBar();
        public new RepositoryItemMarqueeProgressBar Properties => (RepositoryItemMarqueeProgressBar)base.Properties;
        public override string Text { get => base.Text; set => base.Text = value; }
    }
    public class TrackBarControl : BaseEdit
    {
        protected override Control CreateInnerControl()
        {
            var t = new TrackBar();
            t.ValueChanged += (s, e) => { if (!IsUpdatingInner) { SetEditValue(t.Value, false); ValueChanged?.Invoke(this, EventArgs.Empty); } };
            return t;
        }
        public override string EditorTypeName => "TrackBarControl";
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemTrackBar();
        public new RepositoryItemTrackBar Properties => (RepositoryItemTrackBar)base.Properties;
        protected override void OnPropertiesChanged() { base.OnPropertiesChanged(); if (inner is TrackBar t) { t.Minimum = Properties.Minimum; t.Maximum = Math.Max(Properties.Minimum, Properties.Maximum); t.SmallChange = Properties.SmallChange; t.LargeChange = Properties.LargeChange; t.TickFrequency = Properties.TickFrequency; } }
        protected override void UpdateInner(object value) { if (inner is TrackBar t) { int v = 0; try { v = Convert.ToInt32(value ?? 0); } catch (Exception) { } t.Value = Math.Max(t.Minimum, Math.Min(t.Maximum, v)); } }
        public int Value { get => EditValue is null or DBNull ? 0 : Convert.ToInt32(EditValue); set => EditValue = value; }
        public event EventHandler ValueChanged;
    }
    public class ZoomTrackBarControl : TrackBarControl { public override string EditorTypeName => "ZoomTrackBarControl"; }
    /// <summary>
    /// In this stub the control holds one int, as TrackBarControl does. In DevExpress its value is
    /// a TrackBarRange with a minimum and a maximum.
    /// </summary>
    public class RangeTrackBarControl : TrackBarControl { public override string EditorTypeName => "RangeTrackBarControl"; }

    /// <summary>A label with HTML-like text (the tags are dropped): over a Label.</summary>
    public class HypertextLabel : BaseEdit
    {
        protected override Control CreateInnerControl() => new Label { AutoEllipsis = true };
        public override string EditorTypeName => "HypertextLabel";
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemHypertextLabel();
    }
}
