/*
 * Prepares a whole Windows Forms control tree in one recursive pass. It gives controls the shared
 * style controller and sets options by control type. It attaches this class's event handlers to
 * each control, and it reads per-control and per-field metadata and tag strings to decide
 * editability, prompts, lengths and extra buttons. Some results are kept in class state for later
 * use: the screen bounds from the first form and the tab control found. Flags set elsewhere, such
 * as HeadLessTabControl and isdisabled, change what is applied.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data.Helpers;
using DevExpress.Skins;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTab;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraLayout;
using tornevo;
using tornevo.Core;
using static tornevo.Core.Data;
using alneria.Connectivity;
using BindingSource = System.Windows.Forms.BindingSource;
using EditorButton = DevExpress.XtraEditors.Controls.EditorButton;
using ControlRenderMode = DevExpress.XtraEditors.ControlRenderMode;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraBars;
using DevExpress.XtraTreeList;
using System.Linq.Expressions;


namespace DaltaVio {
    public partial class MetaData : IDisposable {

       /// <summary>
       /// Visits the given control and then all of its descendants depth-first, so parents are
       /// configured before children. Only the first matching branch of the type chain runs: every
       /// TextEdit subclass (memo, date, combo, lookup, popup) goes through the one TextEdit
       /// branch. The PopupContainerEdit block and the tag checks then run separately.
       /// </summary>
       public void Do(Control control) {
            // Any exception is logged in the catch below. Because the recursion into children also
            // sits inside this try, a failure skips the rest of this control's setup and all of
            // its children. Siblings are still handled, since each child call catches its own
            // errors.
            try {
                // Check editors keep their own style; every other BaseControl is tied to the
                // form-wide FormStyleController.
                if (control is BaseControl) {
                    if (!(control is CheckEdit)) {
                        (control as BaseControl).StyleController = FormStyleController;
                    }
                }
                // The disabled state is recorded in the Tag. The tag-string checks further down
                // therefore see it along with any other tag words.
                if (!control.Enabled) control.Tag = AppendString(control.Tag, "disabled", " ");
                // Enter moves focus to the next control in all editors except MemoEdit, where
                // Enter has to stay free for line breaks.
                if (control is BaseEdit) if (!(control is MemoEdit)) (control as BaseEdit).EnterMoveNextControl = true;
                if (control is Form) {
                    Form form = (control as Form);
                    // Screen is set only while still empty, so the bounds come from the first form
                    // this instance processes. Later forms do not change it.
                    if (Screen == Rectangle.Empty) {
                        Screen = System.Windows.Forms.Screen.FromControl(control).Bounds;
                    }
                    control.SizeChanged += MetaData_SizeChanged;
                    // KeyPreview lets the form see key events before the focused child control
                    // does.
                    form.KeyPreview = true;
                }  else if (control is RadioGroup) {
                    (control as RadioGroup).SelectedIndexChanged += MetaData_SelectedIndexChanged;
                    (control as RadioGroup).MouseWheel += MetaData_MouseWheel;
                } else if (control is RibbonControl) {
                    // The application button dropdown may not be an ApplicationMenu; the as-cast
                    // then yields null and its item links are skipped.
                    ApplicationMenu applicationmenu = (control as RibbonControl).ApplicationButtonDropDownControl as ApplicationMenu;
                    if (applicationmenu != null) {
                        DoBarItemCollection(applicationmenu.ItemLinks);
                    }
                    DoRibbonControl(control as RibbonControl);
                } else if (control is ToolStrip) {
                    (control as ToolStrip).GripStyle = ToolStripGripStyle.Hidden;
                    foreach (ToolStripItem item in (control as ToolStrip).Items) {
                        // The image key is the item name with "BarItem" removed, and the size
                        // follows the current image. For example, "saveBarItem" holding a
                        // 16-pixel-wide image asks GetImage for "save" at SMALL. Items with no
                        // image or another width get NORMAL.
                        item.Image = GetImage(item.Name.Replace("BarItem", ""), null, (item.Image != null && item.Image.Size.Width == 16) ? ImageSizeEnum.SMALL : ImageSizeEnum.NORMAL);
                    }
                } else if (control is CheckEdit) {
                    (control as CheckEdit).EditValueChanging += ValueChanging;
                    (control as CheckEdit).EditValueChanged += ValueChanged;
                } else if (control is ToggleSwitch) {
                    (control as ToggleSwitch).EditValueChanging += ValueChanging;
                    (control as ToggleSwitch).EditValueChanged += ValueChanged;
                } else if (control is TokenEdit) {
                    (control as TokenEdit).EditValueChanging += ValueChanging;
                    (control as TokenEdit).EditValueChanged += ValueChanged;
                } else if (control is CheckedListBoxControl) {
                    (control as CheckedListBoxControl).ItemCheck -= MetaData_ItemCheck;
                    (control as CheckedListBoxControl).ItemCheck += MetaData_ItemCheck;
                    (control as CheckedListBoxControl).AppearanceSelected.ForeColor = AppAppearance.GetColor(CommonColors.HighlightText);
                    (control as CheckedListBoxControl).AppearanceSelected.BackColor = AppAppearance.GetColor(CommonColors.Highlight);
                } else if (control is SimpleButton) {
                    DoSimpleButton(control as SimpleButton);
                } else if (control is XtraTabControl) {
                    // The field keeps the last XtraTabControl visited, so on a form with several
                    // tab controls the handlers go to each one but TabControl ends up as the last.
                    TabControl = control as XtraTabControl;
                    TabControl.SelectedPageChanged += xtraTabControl_SelectedPageChanged;
                    TabControl.SelectedPageChanging += xtraTabControl_SelectedPageChanging;
                    TabControl.TabStop = false;
                    // In headless mode the tab headers are hidden, so pages can only be switched
                    // in code.
                    if (this.HeadLessTabControl) TabControl.ShowTabHeader = DefaultBoolean.False;
                } else if (control is XtraTabPage) {
                    XtraTabPage ct = control as XtraTabPage;
                    ct.Image = GetImage(control.Name, control.Text, ImageSizeEnum.NORMAL);
                }else if (control is TextEdit) {
                    TextEdit c = (TextEdit)control;
                    // The indexer below reads "tags" and "nulltext" with no key check, so
                    // GetMetaData must supply both. A missing key throws and lands in the outer
                    // catch.
                    Dictionary<string, string> MetaData = GetMetaData(c);
                    // The metadata tags are appended with no separator, e.g. Tag "bold" plus
                    // "readonly" gives "boldreadonly". Every later check uses Contains, so
                    // substrings still match.
                    c.Tag = c.Tag?.ToString() + MetaData["tags"];
                    if (c.Name == "cust_firstnameTextEdit") testvar = c;
                    c.GotFocus += c_GotFocus;
                    // The combined Tag already includes the metadata tags, so "readonly" from
                    // either source makes the editor read-only.
                    c.Properties.ReadOnly = MetaData["tags"].Contains("readonly") ||(c.Tag != null && c.Tag.ToString().Contains("readonly"));
                    // Read-only editors are removed from the tab order so keyboard navigation
                    // skips them.
                    if (c.Properties.ReadOnly) c.TabStop = false;
                    // A non-empty nulltext becomes a grey prompt that also shows when the value is
                    // an empty string, not only when it is null.
                    if (!string.IsNullOrEmpty(MetaData["nulltext"])) {
                        c.Properties.NullValuePrompt = MetaData["nulltext"];
                        c.Properties.NullValuePromptShowForEmptyValue = true;
                    }
                    // When the null text equals the library's localized default for lookups, it is
                    // replaced by a space to show a blank. Editors whose password character is '*'
                    // keep theirs.
                    if (c.Properties.PasswordChar != '*' && Localizer.Active.GetLocalizedString(StringId.LookUpEditValueIsNull) == c.Properties.NullText) c.Properties.NullText = " ";

                    // Text changes, pending edit-value changes and validation all go to shared
                    // handlers, so edits in any text-based editor take the same path.
                    c.TextChanged += ValueChanged;
                    c.EditValueChanging += ValueChanging;
                    c.Validating += ColumnChange_Validating;
                    // SetMaxLength derives a limit from the data bindings; it is applied only when
                    // it has a positive value, and then it is narrowed to int.
                    var maxlength = SetMaxLength(c.DataBindings);
                    if ((maxlength is long) && maxlength > 0) c.Properties.MaxLength = (int)maxlength.Value;
                    if (c is MemoEdit) {
                        (c as MemoEdit).KeyDown += MemoEdit_KeyDown;
                    }
                    // Masked editors show their value with the mask applied even when not focused.
                    if (c.Properties.Mask != null) c.Properties.Mask.UseMaskAsDisplayFormat = true;
                    if (control is DateEdit) (control as DateEdit).Properties.CalendarView = DevExpress.XtraEditors.Repository.CalendarView.Fluent;
                    // All four types are PopupBaseEdit subclasses, which makes the cast for the
                    // KeyDown handler valid.
                    if (((control is ComboBoxEdit) || (control is LookUpEdit) || (control is GridLookUpEdit)) || control is DateEdit) {
                        (control as TextEdit).MouseWheel += MetaData_MouseWheel;
                        (control as PopupBaseEdit).KeyDown += PopupBaseEdit_KeyDown;
                    }
                    // A clear button is added only when null input is explicitly allowed. It is
                    // skipped if a delete, combo or "clear"-tagged button already exists, which
                    // also keeps it from being added twice when Do runs again on the same editor.
                    if (c is PopupBaseEdit) {
                        PopupBaseEdit p = c as PopupBaseEdit;
                        if (p.Properties.AllowNullInput == DefaultBoolean.True) {
                            if (!p.Properties.Buttons.Any(x => x.Kind == ButtonPredefines.Delete || x.Kind == ButtonPredefines.Combo || x.Tag as string == "clear")) {
                                p.Properties.Buttons.Add(new EditorButton("clear", ButtonPredefines.Delete));
                                // The click handler is attached only together with the button it
                                // serves.
                                p.ButtonClick += popupBaseEdit_ButtonClick;
                            }
                        }
                    }
                    if (control is DevExpress.XtraEditors.ComboBoxEdit) {
                    } else if (control is LookUpEdit) {
                        ((control as LookUpEdit).Properties as RepositoryItemTextEdit).ValidateOnEnterKey = true;
                        ((control as LookUpEdit).Properties as RepositoryItemLookUpEditBase).BestFitMode = DevExpress.XtraEditors.Controls.BestFitMode.BestFitResizePopup;
                        // Headers are shown only when more than one lookup column is visible, e.g.
                        // 2 visible columns show headers and 1 hides them. The value is set both
                        // ways here.
                        int columnvisiblecount = 0;
                        foreach (LookUpColumnInfo column in (control as LookUpEdit).Properties.Columns) if (column.Visible) columnvisiblecount++;
                        if (columnvisiblecount > 1) (control as LookUpEdit).Properties.ShowHeader = true; else (control as LookUpEdit).Properties.ShowHeader = false;
                    } else if (control is GridLookUpEdit) {
                        GridLookUpEdit gridlookupedit = control as GridLookUpEdit;
                        // Tag words named after GridRowButtonsEnum members add buttons: editbutton
                        // gives an ellipsis, deletebutton a delete button and createbutton a plus.
                        // Each button carries the member name as its Tag so click handlers can
                        // tell them apart.
                        if (gridlookupedit.Tag != null && gridlookupedit.Tag.ToString().Contains(GridRowButtonsEnum.editbutton.ToString())) gridlookupedit.Properties.Buttons.Add(new DevExpress.XtraEditors.Controls.EditorButton() { Tag = GridRowButtonsEnum.editbutton.ToString(), Kind = ButtonPredefines.Ellipsis });

                        if (gridlookupedit.Tag != null && gridlookupedit.Tag.ToString().Contains(GridRowButtonsEnum.deletebutton.ToString())) gridlookupedit.Properties.Buttons.Add(new DevExpress.XtraEditors.Controls.EditorButton() { Tag = GridRowButtonsEnum.deletebutton.ToString(), Kind = ButtonPredefines.Delete });

                        if (gridlookupedit.Tag != null && gridlookupedit.Tag.ToString().Contains(GridRowButtonsEnum.createbutton.ToString())) gridlookupedit.Properties.Buttons.Add(new DevExpress.XtraEditors.Controls.EditorButton() { Tag = GridRowButtonsEnum.createbutton.ToString(), Kind = ButtonPredefines.Plus });
                        gridlookupedit.EditValueChanged += gridlookupedit_EditValueChanged;
                        ((control as GridLookUpEdit).Properties as RepositoryItemTextEdit).ValidateOnEnterKey = true;
                        ((control as GridLookUpEdit).Properties as RepositoryItemGridLookUpEditBase).BestFitMode = DevExpress.XtraEditors.Controls.BestFitMode.BestFitResizePopup;
                        // Same header rule as for LookUpEdit, counting visible columns of the
                        // popup grid view.
                        int columnvisiblecount = 0;
                        foreach (DevExpress.XtraGrid.Columns.GridColumn column in(control as GridLookUpEdit).Properties.View.Columns) if (column.Visible) columnvisiblecount++;
                        if (columnvisiblecount > 1) (control as GridLookUpEdit).Properties.View.OptionsView.ShowColumnHeaders = true; else (control as GridLookUpEdit).Properties.View.OptionsView.ShowColumnHeaders = false;
                        gridlookupedit.KeyDown += GridLookUpEdit_KeyDown;
                    }
                } else if (control is TreeList) {
                    TreeList treelist = control as TreeList;
                    treelist.CellValueChanged += MetaData_CellValueChanged;
                    treelist.AfterDropNode += MetaData_AfterDropNode;
                    treelist.InvalidNodeException += treelist_InvalidNodeException;
                    // The delete button is added only when the tree is editable, its Tag asks for
                    // it and the isdisabled flag is off.
                    if (treelist.OptionsBehavior.Editable && treelist.Tag != null && treelist.Tag.ToString().Contains(GridRowButtonsEnum.deletebutton.ToString())&& !isdisabled) {
                        adddeletebutton(control as TreeList);
                    }

                } else if (control is GridControl) {
                    (control as GridControl).BeginUpdate();
                    // BeginUpdate defers redrawing while the many options are set. The finally
                    // ensures EndUpdate runs even if configuration throws, and the exception then
                    // reaches the outer catch.
                    try {
                        (control as GridControl).UseDisabledStatePainter = false;
                        // Only a GridView main view is configured; grids with other view types get
                        // none of the settings below, including the sizing.
                        GridView gridview = (control as GridControl).MainView as GridView;
                        if (gridview != null) {
                            DoGridControlSize(control as GridControl);
                            gridview.KeyDown += GridView_KeyDown;
                            gridview.CellValueChanged += gridview_CellValueChanged;
                            gridview.OptionsView.ShowGroupPanel = false;
                            gridview.OptionsDetail.EnableMasterViewMode = false;
                            // Editable grids that do not explicitly forbid adding rows get the
                            // new-item row at the top. A "list" tag below resets it to None.
                            if (gridview.OptionsBehavior.AllowAddRows != DefaultBoolean.False && gridview.OptionsBehavior.Editable) gridview.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Top;

                            gridview.OptionsView.ShowAutoFilterRow = false;
                            gridview.OptionsSelection.MultiSelect = false;
                            gridview.OptionsMenu.EnableColumnMenu = false;
                            gridview.OptionsCustomization.AllowColumnMoving = false;
                            gridview.ValidateRow += this.gridView_ValidateRow;
                            gridview.ValidatingEditor += gridview_ValidatingEditor;
                            gridview.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;
                            gridview.OptionsView.ShowIndicator = false;
                            gridview.OptionsView.EnableAppearanceEvenRow = false;
                            gridview.EndSorting += gridview_EndSorting;
                            gridview.OptionsFilter.AllowFilterEditor = true;
                            gridview.DataSourceChanged += gridview_DataSourceChanged;
                            gridview.OptionsSelection.EnableAppearanceHotTrackedRow = DefaultBoolean.True;
                            // A Tag containing "list" (any case) turns the grid into a read-only
                            // browse list. It gets row focus, an always-visible find panel and its
                            // own popup menu handler. Other grids stay editable with cell focus,
                            // no find panel and a GotFocus handler.
                            if (control.Tag != null && control.Tag.ToString().ToLower().Contains("list")) {
                                gridview.OptionsBehavior.Editable = false;
                                gridview.OptionsView.HeaderFilterButtonShowMode = DevExpress.XtraEditors.Controls.FilterButtonShowMode.Button;
                                gridview.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
                                gridview.OptionsSelection.EnableAppearanceFocusedCell = false;
                                gridview.OptionsSelection.EnableAppearanceFocusedRow = true;
                                gridview.OptionsView.ShowIndicator = false;
                                gridview.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.None;
                                gridview.OptionsView.ShowAutoFilterRow = false;
                                gridview.OptionsFind.AlwaysVisible = true;
                                gridview.OptionsFind.ShowCloseButton = false;
                                
                                gridview.PopupMenuShowing += gridview_PopupMenuShowing;
                            } else {
                                gridview.OptionsFind.AllowFindPanel = false;
                                gridview.OptionsSelection.EnableAppearanceFocusedCell = true;
                                gridview.OptionsSelection.EnableAppearanceFocusedRow = false;
                                gridview.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.CellFocus;
                                gridview.GotFocus += gridview_GotFocus;
                            }
                            // Checked after the list/edit branch so "rowfocus" can override the
                            // cell-focus style of an editable grid.
                            if (control.Tag != null && control.Tag.ToString().ToLower().Contains("rowfocus")) {
                                gridview.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
                            }
                            // Checked last so "nofindpanel" also removes the find panel that the
                            // "list" branch made always visible.
                            if (control.Tag != null && control.Tag.ToString().ToLower().Contains("nofindpanel")) {
                                gridview.OptionsFind.AllowFindPanel = false;
                                gridview.OptionsFind.AlwaysVisible = false;
                            }
                            // The delete-button request is read from the view's Tag, not the grid
                            // control's. Gridview.Editable is read after the "list" branch, so
                            // list grids never get the button.
                            if (gridview.Editable && gridview.Tag != null && gridview.Tag.ToString().Contains(GridRowButtonsEnum.deletebutton.ToString())&& !isdisabled) {
                                adddeletebutton(control as GridControl);
                            }
                            var metadata = GetMetaData(control);

                            // Unlike the TextEdit path, the key is checked first here, so grid
                            // metadata without "nulltext" gives an empty new-item row text.
                            gridview.NewItemRowText = ((IDictionary)metadata).Contains("nulltext") ? metadata["nulltext"] : "";

                            foreach (GridColumn column in gridview.Columns) {
                                // Only visible columns that are editable and not read-only stay in
                                // the tab order, so Tab jumps between cells that accept input.
                                if (column.OptionsColumn.AllowEdit && !column.OptionsColumn.ReadOnly && column.Visible) column.OptionsColumn.TabStop = true; else column.OptionsColumn.TabStop = false;

                                // Hidden columns get their tab stop set but no editor setup.
                                if (!column.Visible) continue;

                                if (column.ColumnEdit != null) {
                                    // Column metadata is looked up by FieldName and must contain
                                    // "nulltext" and "tags", since both are read by indexer.
                                    Dictionary<string, string> DICTColumnMetaData = GetMetaData(column.FieldName);
                                    column.ColumnEdit.NullText = DICTColumnMetaData["nulltext"];
                                    column.Tag = column.Tag?.ToString() +DICTColumnMetaData["tags"];
                                    // Check editors in grid cells show the text "1" or "0" instead
                                    // of the library's default checked and unchecked text.
                                    if (column.ColumnEdit is RepositoryItemCheckEdit) {
                                        (column.ColumnEdit as RepositoryItemCheckEdit).DisplayValueChecked = "1";
                                        (column.ColumnEdit as RepositoryItemCheckEdit).DisplayValueUnchecked = "0";
                                    } else if (column.ColumnEdit is RepositoryItemLookUpEdit) {
                                        // Headers are hidden only when exactly one lookup column
                                        // is visible; other counts keep the editor's own header
                                        // setting.
                                        if ((column.ColumnEdit as RepositoryItemLookUpEdit).Columns.VisibleCount == 1) (column.ColumnEdit as RepositoryItemLookUpEdit).ShowHeader = false;
                                    } else if (column.ColumnEdit is RepositoryItemGridLookUpEdit) {
                                        if ((column.ColumnEdit as RepositoryItemGridLookUpEdit).View.VisibleColumns.Count == 1) (column.ColumnEdit as RepositoryItemGridLookUpEdit).View.OptionsView.ShowColumnHeaders = false;
                                        RepositoryItemGridLookUpEdit repositoryItemGridLookUpEdit = column.ColumnEdit as RepositoryItemGridLookUpEdit;
                                        // A repository lookup whose Tag contains "createbutton"
                                        // gets a plus button tagged "createbutton" for its click
                                        // handling.
                                        if (repositoryItemGridLookUpEdit.Tag != null && repositoryItemGridLookUpEdit.Tag.ToString().Contains("createbutton")) {
                                            repositoryItemGridLookUpEdit.Buttons.Add(new DevExpress.XtraEditors.Controls.EditorButton() { Tag = "createbutton", Kind = ButtonPredefines.Plus });
                                        }
                                        repositoryItemGridLookUpEdit.KeyDown += GridLookUpEdit_KeyDown;
                                        repositoryItemGridLookUpEdit.BestFitMode = DevExpress.XtraEditors.Controls.BestFitMode.BestFitResizePopup;
                                        repositoryItemGridLookUpEdit.Validating += ColumnChange_Validating;
                                    } else if (column.ColumnEdit is RepositoryItemMemoEdit) {
                                        (column.ColumnEdit as RepositoryItemMemoEdit).Validating += ColumnChange_Validating;
                                        // The length limit comes from the connection, keyed by the
                                        // grid's BindingSource DataMember and the column's field.
                                        // This requires the grid's DataSource to be a
                                        // BindingSource: otherwise the as-cast yields null, the
                                        // access throws and the outer catch ends setup of the
                                        // remaining columns.
                                        var maxlength = tornevo.Core.Configuration.conn.GetMaxFieldLength(((control as GridControl).DataSource as BindingSource).DataMember, column.FieldName);
                                        // A result of zero or less leaves the memo editor's
                                        // MaxLength unchanged.
                                        if (maxlength> 0) (column.ColumnEdit as RepositoryItemMemoEdit).MaxLength = Convert.ToInt32(maxlength);
                                    }
                                    // This is a separate check from the chain above, so the
                                    // memo-ex handlers are attached whenever the column editor is
                                    // a RepositoryItemMemoExEdit.
                                    if (column.ColumnEdit is RepositoryItemMemoExEdit) {
                                        (column.ColumnEdit as RepositoryItemMemoExEdit).KeyPress += RepositoryItemMemoExEdit_KeyPress;
                                        (column.ColumnEdit as RepositoryItemMemoExEdit).KeyDown += RepositoryItemMemoExEdit_KeyDown;
                                        (column.ColumnEdit as RepositoryItemMemoExEdit).Popup += RepositoryItemMemoExEdit_Popup;
                                    }
                                }
                            }
                        }
                    } finally {
                        (control as GridControl).EndUpdate();
                    }

                }
                // Runs after the type chain, so a PopupContainerEdit has already gone through the
                // TextEdit branch. Here its popup is set to stay open until closed from code or by
                // key handling: it does not close on lost focus or an outside click and shows no
                // close button.
                if (control is PopupContainerEdit) {
                    var popbase = control as PopupContainerEdit;
                    popbase.Properties.CloseOnLostFocus = false;
                    popbase.Properties.CloseOnOuterMouseClick = false;
                    popbase.Properties.ShowPopupCloseButton = false;
                    popbase.KeyDown += PopupContainerEdit_KeyDown;
                    popbase.Popup += PopupContainerEdit_Popup;
                }
                // The tag words are matched as substrings of the whole Tag. This includes the
                // "disabled" word added earlier and metadata tags appended in the TextEdit branch.
                if (control.Tag != null && control.Tag is string) {
                    String text = control.Tag as string;
                    if (text.Contains("mandatory")) {
                        // Controls tagged "mandatory" are passed to SetMandatory.
                        SetMandatory(control);
                    }
                    if (text.Contains("italic")) {
                        // Each new Font copies the current font and takes its style from the
                        // argument.
                        control.Font = new Font(control.Font, FontStyle.Italic);
                    }
                    if (text.Contains("bold")) {
                        control.Font = new Font(control.Font, FontStyle.Bold);
                    }
                }else if (control is LayoutControl) {
                    // This else belongs to the tag check, so DoLayoutControl runs only for a
                    // LayoutControl whose Tag is not a string.
                    DoLayoutControl(control as LayoutControl);
                 }

                if (control.Controls != null) {
                    foreach (Control ctrl in control.Controls) {
                        // Each child goes through the same full pass, including its own exception
                        // handling.
                        Do(ctrl);
                    }
                }
            } catch (Exception e) {
                // Errors are logged rather than rethrown, so a failure in one control never stops
                // the caller's form setup.
                Log.Exc(e);
            }
        }

        void Gridview_FilterEditorCreated(object sender, DevExpress.XtraGrid.Views.Base.FilterControlEventArgs e) {
            // Makes the filter editor show the icon that marks each operand's type.
            e.FilterControl.ShowOperandTypeIcon = true;
        }
    }
}
