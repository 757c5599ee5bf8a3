using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraLayout;
using DevExpress.XtraTab;
using DevExpress.XtraTreeList;
using tornevo.Core;
using static tornevo.Core.Configuration;
using DevExpress.XtraPrinting;

namespace DaltaVio
{
    /// <summary>
    /// The state a screen's MetaData keeps (its user control and host form, the record shown, the
    /// modified state, the mandatory and disabled controls) and the members the screens call to
    /// change it.
    /// </summary>
    public partial class MetaData : IDisposable
    {
        /// <summary>
        /// userform: the user control (or form) whose controls follow the shared conventions;
        /// modalform: the form that hosts it (null for a tab document until it is shown);
        /// mainform: the main window, whose closing asks every open document; fullload: apply the
        /// conventions to the whole control tree now; sc: the style controller of the editors.
        /// </summary>
        public MetaData(Control userform, Form modalform, bool mainform = false, bool fullload = true, StyleController sc = null, bool store = false)
        {
            this.userform = userform as MyUserControl;
            this.rootcontrol = userform;
            this.ismainform = mainform;
            FormStyleController = sc ?? new StyleController();
            ErProvider = new DXErrorProvider();
            if (userform is ContainerControl cc) ErProvider.ContainerControl = cc;
            Tooltip = new ToolTipController();
            Init();
            ModalForm = modalform;
            if (fullload && userform != null) Do(userform);
        }

        Control rootcontrol;
        bool ismainform;
        int selectedcode;
        int focusedrowcode;
        string primarykey;
        string mastertable;
        GridView gridview;
        ModifiedEnum ismodified = ModifiedEnum.MODIFIED_NO;
        bool isdisabled;
        System.Drawing.Rectangle Screen = System.Drawing.Rectangle.Empty;
        List<FormButton> formButtons = new List<FormButton>();
        Dictionary<object, EnabledBarItemCallback> stripbuttons = new Dictionary<object, EnabledBarItemCallback>();
        Dictionary<string, object> fillFields = new Dictionary<string, object>();
        Dictionary<BindingSource, string> bindingsourcefilters = new Dictionary<BindingSource, string>();
        List<KeyValuePair<string, GridView>> detailgridviews = new List<KeyValuePair<string, GridView>>();
        List<LayoutControl> layoutcontrolwithtooltips = new List<LayoutControl>();
        CompositeLink link;
        Control testvar;
        string edata = "";

        public MyUserControl UserForm => userform;

        /// <summary>
        /// The screen has finished loading: EndInit for the screens that end it when their window is shown
        /// (options, invoice); the others (customer, item) hide themselves while they load and are shown again at its end.
        /// </summary>
        public bool UserFormIsInitialized => userform == null || userform.IsInitialized || !userform.EndsInitOnFormShown && userform.Visible;

        /// <summary>
        /// The form that hosts the screen: the dialog it was opened in, else the window its
        /// document sits in.
        /// </summary>
        public Form ModalForm
        {
            get => modalform ?? userform?.TopLevelControl as Form;
            set
            {
                modalform = value;
                if (value != null && !keydownalreadyregistered.Contains(value))
                {
                    keydownalreadyregistered.Add(value);
                    AnswersClosingOf(value);
                    value.FormClosed += ModalForm_RegisteredKeyEventsFormClosed;
                }
            }
        }

        Form closingform;

        /// <summary>
        /// This MetaData's screen answers the closing of the form (ModalForm_FormClosing: RequestClosing asks about unsaved
        /// changes). The dialog a screen is shown in is the screen's to answer, also when the caller's MetaData named the
        /// dialog its ModalForm first (CreateModalForm).
        /// </summary>
        internal void AnswersClosingOf(Form form)
        {
            if (closingform == form) return;
            closingform = form;
            form.FormClosing += ModalForm_FormClosing;
        }

        public bool SetAsModal { get; set; }

        public bool IsModal => !ismainform && (SetAsModal || (modalform != null && modalform.Modal));

        public int SelectedCode { get => selectedcode; set => selectedcode = value; }

        public GridView Gridview { get => gridview; set => gridview = value; }

        public List<KeyValuePair<string, GridView>> DetailGridViews => detailgridviews;

        public List<LayoutControl> LayoutControls { get; } = new List<LayoutControl>();

        public XtraTabControl TabControl { get; set; }

        public bool HeadLessTabControl { get; set; }

        public TabTypeEnum TabType { get; set; }

        public Dictionary<string, object> FillFields { get => fillFields; set => fillFields = value ?? new Dictionary<string, object>(); }

        public Dictionary<string, List<string>> MultipleFilters { get; set; } = new Dictionary<string, List<string>>();

        public Dictionary<string, string> PrintValuesText { get; } = new Dictionary<string, string>();

        public Dictionary<string, object> PrintValues { get; } = new Dictionary<string, object>();

        public Dictionary<string, DevExpress.XtraBars.BarItem> MenuBarItems { get; } = new Dictionary<string, DevExpress.XtraBars.BarItem>();

        public List<FormButton> DefaultFormButtons { get; } = new List<FormButton>();

        public DXErrorProvider ErProvider { get; private set; }

        public StyleController FormStyleController { get; set; }

        public ToolTipController Tooltip { get; set; }

        public bool DisableHighlightFocusedItem { get; set; }

        /// <summary>NOTHING, CLOSEONSELECT or CLOSEONOK: what the screen does once its record is saved.</summary>
        public int ReturnType { get; set; } = NOTHING;

        public bool ByPassRequestClosing { get; set; }

        public bool DeletedRecorder { get; set; }

        /// <summary>Set once a record of the screen was saved or deleted.</summary>
        public bool Touched { get; set; }

        /// <summary>True while the screen is being printed or exported.</summary>
        public bool IsPrinting { get; set; }

        public ReloadMethodDelegate ReloadMethod { get; set; }

        /// <summary>Raised when the screen's disabled state is applied again (on activation).</summary>
        public EventHandler isdisabledevent;

        public event RowDeleteHandler RowDelete;
        public event RowDeleteHandler RowDeleteBefore;
        public event IsModifiedHandler IsModifiedCalled;

        Type editform { get => EditForm; set => EditForm = value; }

        /// <summary>The ribbon page that shows the screen's buttons.</summary>
        public RibbonPage RibbonTabPage { get => ribbontabpage ?? CurrentRibbonPage; set => ribbontabpage = value; }
        RibbonPage ribbontabpage;

        /// <summary>Per kind of page: ribbon group name to the (lower-case) names of the buttons it holds.</summary>
        public static Dictionary<PageType, Dictionary<string, List<string>>> RibbonGroups = new Dictionary<PageType, Dictionary<string, List<string>>>
        {
            { PageType.MASTERLIST, new Dictionary<string, List<string>>() },
            { PageType.DETAIL, new Dictionary<string, List<string>>() },
        };

        /// <summary>The main window, whose ribbon holds the buttons of the tab documents.</summary>
        static Main AM => _Program.mainForm;

        /// <summary>The MetaData of every screen open as a document of the main window.</summary>
        public static List<MetaData> GetOpenedUserControls =>
            _Program.mainForm?.DocManager?.View?.Documents
                .Select(d => (d.Control as UserContainer)?.GetMyUserControl?.Metadata)
                .Where(m => m != null).ToList() ?? new List<MetaData>();

        /// <summary>Extra data the screen was opened with, e.g. "selectrow" for a pick list.</summary>
        public void ProcessFormExtraData(string extradata)
        {
            edata = extradata ?? "";
            if (edata.Contains("selectrow")) ReturnType = CLOSEONSELECT;
            // "tabonly=NAME": of the screen's tab pages only the named one is shown (the vouchers command opens the options on
            // their vouchers page).
            var tabonly = edata.Split(';', ',', ' ').FirstOrDefault(p => p.StartsWith("tabonly="))?.Substring("tabonly=".Length);
            if (tabonly != null && TabControl != null)
            {
                foreach (XtraTabPage page in TabControl.TabPages) page.PageVisible = page.Name == tabonly;
                TabControl.SelectedTabPage = TabControl.TabPages.Cast<XtraTabPage>().FirstOrDefault(p => p.Name == tabonly) ?? TabControl.SelectedTabPage;
            }
        }

        #region modified state
        public ModifiedEnum IsModified
        {
            get => ismodified;
            set => SetModified(value);
        }

        public void SetModified(ModifiedEnum status)
        {
            var previous = ismodified;
            ismodified = status;
            ProcessModifiedStatus();
            if (previous != status) IsModifiedCalled?.Invoke(status, previous);
        }

        /// <summary>Marks the screen as changed, unless change tracking is switched off.</summary>
        public void SetModifiedIfNotDisabled(ModifiedEnum status = ModifiedEnum.MODIFIED_YES)
        {
            if (ismodified != ModifiedEnum.MODIFIED_DISABLED) SetModified(status);
        }

        /// <summary>Switches change tracking off (read-only screens).</summary>
        public void SetModifyDisabled()
        {
            SetModified(ModifiedEnum.MODIFIED_DISABLED);
        }

        /// <summary>
        /// Shows the modified state: the title marker, the top bar label and the save buttons.
        /// </summary>
        public void ProcessModifiedStatus()
        {
            userform?.ProcessTitleModified();
            if (ModifiedLabel != null)
                ModifiedLabel.Text = ismodified == ModifiedEnum.MODIFIED_YES ? Translations.S("ISMODIFIED") ?? "*" : "";
            foreach (var name in new[] { "save", "saveclose" })
            {
                var bi = GetFormButton(name);
                if (bi != null) EnableBarItem(bi, !isdisabled && ismodified == ModifiedEnum.MODIFIED_YES);
            }
        }
        #endregion

        #region disabled and mandatory controls
        /// <summary>A disabled screen shows its record read-only.</summary>
        public bool IsDisabled
        {
            get => isdisabled;
            set
            {
                isdisabled = value;
                if (rootcontrol != null) PostDo(rootcontrol);
                isdisabledevent?.Invoke(this, EventArgs.Empty);
                ProcessModifiedStatus();
            }
        }

        public void DisableControl(Control c)
        {
            DisableControl_Static(c);
        }

        public void EnableControl(Control c)
        {
            if (c == null) return;
            if (c.Tag is string tag) c.Tag = string.Join(" ", tag.Split(' ').Where(t => t != "disable" && t != "disabled"));
            c.Enabled = !isdisabled || (c.Tag is string t2 && t2.Contains("alwaysenabled"));
        }

        /// <summary>Disables the control for good: PostDo keeps it disabled by its "disable" tag.</summary>
        public static void DisableControl_Static(Control c)
        {
            if (c == null) return;
            if (!(c.Tag is string tag && tag.Contains("disable"))) c.Tag = AppendString(c.Tag, "disable");
            c.Enabled = false;
        }

        public static void SetEnabledState(Control c, bool enabled)
        {
            if (c == null) return;
            c.Enabled = enabled;
            if (c.Parent is LayoutControl lc && lc.GetItemByControl(c) is LayoutControlItem it) it.Enabled = enabled;
        }

        public bool CheckIfMandatory(Control c) => c?.Tag is string tag && tag.Contains("mandatory");

        /// <summary>The controls of the screen that are mandatory now.</summary>
        public List<Control> MandatoryControls
        {
            get
            {
                var list = new List<Control>();
                void walk(Control c)
                {
                    if (CheckIfMandatory(c)) list.Add(c);
                    foreach (Control child in c.Controls) walk(child);
                }
                if (rootcontrol != null) walk(rootcontrol);
                return list;
            }
        }

        /// <summary>
        /// Makes the control mandatory or optional: the "mandatory" tag that Validate checks and the
        /// marker on its layout caption. applystate false changes the tag only.
        /// </summary>
        public void SetMandatory(Control c, bool mandatory = true, bool applystate = true)
        {
            if (c == null) return;
            var tags = (c.Tag as string ?? "").Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Where(t => t != "mandatory").ToList();
            if (mandatory) tags.Add("mandatory");
            c.Tag = string.Join(" ", tags);
            if (!mandatory && controls_with_issues != null && controls_with_issues.ContainsKey(c.Name))
            {
                controls_with_issues.Remove(c.Name);
                ErProvider.SetError(c, null);
            }
            if (applystate) ApplyMandatoryStateToControl(c);
        }

        /// <summary>Mandatory only while the control is enabled.</summary>
        public void SetMandatoryIfEnabled(Control c, bool mandatory)
        {
            if (c == null) return;
            SetMandatory(c, mandatory && c.Enabled);
        }

        void ApplyMandatoryStateToControl(Control c)
        {
            if (c?.Parent is LayoutControl lc && lc.GetItemByControl(c) is LayoutControlItem it)
                ApplyMandatoryStateOnly(it, CheckIfMandatory(c));
        }

        /// <summary>Marks a layout caption as mandatory ("Name <b>*</b>") or takes the mark off.</summary>
        public static void ApplyMandatoryStateOnly(LayoutControlItem item, bool mandatory)
        {
            if (item == null) return;
            const string mark = " <b>*</b>";
            string text = item.Text ?? "";
            if (text.EndsWith(mark)) text = text.Substring(0, text.Length - mark.Length);
            item.AllowHtmlStringsInCaption = true;
            item.Text = mandatory ? text + mark : text;
        }

        public void SetError(Control c, string text, ErrorType errortype = ErrorType.Critical)
        {
            if (c == null) return;
            ErProvider.SetError(c, text, string.IsNullOrEmpty(text) ? ErrorType.None : errortype);
        }

        public void HandleExceptionOnLoading(Exception e = null)
        {
            Out.RestoreCursor();
            SetModifyDisabled();
            Out.ShowError(Resource1.Error + (e != null ? Environment.NewLine + e.Message : ""));
        }
        #endregion

        #region buttons and grids
        public FormButton GetFormButtonFromName(string name) => GetButtonByName(name);

        /// <summary>The print preview of the screen (the same document the export preview builds).</summary>
        public void tool_preview(object sender, EventArgs e) => tool_export(sender, e);

        /// <summary>Enables the named button as its enabled callback says, or disables it.</summary>
        public void ApplyEnabledMethodOnItem(string name, bool enable)
        {
            var fb = GetButtonByName(name);
            if (fb?.control == null) return;
            EnableBarItem(fb.control, enable && !fb.AlwaysDisabled && (fb.methodenabled == null || fb.methodenabled(fb.control)));
        }

        void GridView_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter on a browse list opens the focused record, as a double click does.
            if (e.KeyCode == Keys.Enter && sender is GridView gv && gv == gridview && !gv.OptionsBehavior.Editable)
            {
                tooledit_Click(sender, e);
                e.Handled = true;
            }
        }

        void MultipleFilter_GridLookUpEdit(object sender, EventArgs e)
        {
            var lookup = sender as GridLookUpEdit;
            if (lookup == null) return;
            // The popup's search looks in every column listed for the value field.
            if (MultipleFilters.TryGetValue(lookup.Properties.ValueMember, out var fields))
                lookup.Properties.View.OptionsFind.FindFilterColumns = string.Join(";", new[] { lookup.Properties.DisplayMember }.Concat(fields));
        }

        void MultipleFilter_GridLookUpEdit_EditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
        {
            if (!SenderIsNoSave(sender)) SetModifiedIfNotDisabled(ModifiedEnum.MODIFIED_YES);
        }

        /// <summary>Rows of the grid are edited in the grid's edit form.</summary>
        public void EnableEditForm(GridView gv) => EnableEditFormStatic(gv);

        public static void EnableEditFormStatic(GridView gv)
        {
            if (gv == null) return;
            gv.OptionsBehavior.Editable = true;
            gv.OptionsBehavior.EditingMode = GridEditingMode.EditForm;
        }

        /// <summary>
        /// The look every list grid shares: header and cell alignment (GridOptions), editable or
        /// not, and the column widths fitted to the data.
        /// </summary>
        public static void PrepareGridView(GridView gv, GridOptions options, bool editable, bool bestfit)
        {
            if (gv == null) return;
            gv.BeginUpdate();
            try
            {
                gv.OptionsBehavior.Editable = editable;
                foreach (DevExpress.XtraGrid.Columns.GridColumn col in gv.Columns)
                {
                    if ((options & (GridOptions.All | GridOptions.HeaderAlign)) != 0)
                    {
                        col.AppearanceHeader.Options.UseTextOptions = true;
                        col.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
                    }
                    if ((options & (GridOptions.All | GridOptions.CellAlign)) != 0 && IsNumeric(col.ColumnType))
                    {
                        col.AppearanceCell.Options.UseTextOptions = true;
                        col.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;
                    }
                }
                if (bestfit) gv.BestFitColumns();
            }
            finally
            {
                gv.EndUpdate();
            }
        }

        /// <summary>
        /// The preview text of a selected or focused row is drawn in the selection's text colour,
        /// so it stays readable on the selection background.
        /// </summary>
        public static void FixRowPreviewColors(object sender, DevExpress.XtraGrid.Views.Grid.RowObjectCustomDrawEventArgs e)
        {
            if (sender is GridView view && (view.IsRowSelected(e.RowHandle) || view.FocusedRowHandle == e.RowHandle))
                e.Appearance.ForeColor = System.Drawing.SystemColors.HighlightText;
        }

        static bool IsNumeric(Type t)
        {
            t = Nullable.GetUnderlyingType(t) ?? t;
            return t == typeof(int) || t == typeof(long) || t == typeof(short) || t == typeof(decimal) || t == typeof(double) || t == typeof(float);
        }

        public void PrepareTreeListLookUpEdit(TreeList treelist)
        {
            if (treelist == null) return;
            treelist.OptionsView.ShowColumns = false;
            treelist.OptionsView.ShowIndicator = false;
            treelist.OptionsBehavior.Editable = false;
            treelist.OptionsBehavior.EnableFiltering = true;
        }

        /// <summary>Replaces each value of the field by its translation.</summary>
        public void TranslateSource(BindingSource source, string field)
        {
            var table = (source?.DataSource as DataView)?.Table ?? source?.DataSource as DataTable;
            if (table == null || !table.Columns.Contains(field)) return;
            bool lov = table.Columns.Contains("lval_typename");
            foreach (DataRow row in table.Rows)
            {
                // a list-of-values row reads as the list's value does (its caption key, e.g. TaxTypeEnum_<name>), other rows by their text
                if (row[field] is string s && !string.IsNullOrEmpty(s))
                    row[field] = (lov ? tornevo.Core.PersistentData.ObjectLists.GetListOfValues(row["lval_typename"] as string, s).FirstOrDefault()?.TranslatedCaption : null) ?? Translations.S(s) ?? s;
            }
            table.AcceptChanges();
        }

        public static bool IsTouchMode() => WindowsFormsSettings.TouchUIMode == DevExpress.LookAndFeel.TouchUIMode.True;
        #endregion

        // user32 is there only on Windows; elsewhere no such window (the tablet keyboard) exists.
        static IntPtr FindWindow(string lpClassName, string lpWindowName) =>
            Environment.OSVersion.Platform == PlatformID.Win32NT ? FindWindowWin32(lpClassName, lpWindowName) : IntPtr.Zero;

        [DllImport("user32.dll", EntryPoint = "FindWindow")]
        static extern IntPtr FindWindowWin32(string lpClassName, string lpWindowName);

        [DllImport("user32.dll")]
        static extern int SendMessage(IntPtr hWnd, uint Msg, int wParam, int lParam);

        const int SC_CLOSE = 0xF060;
    }
}
