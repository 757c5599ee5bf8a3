/*
 * Provides the shared event handlers that a MetaData form wires to its grids, tree lists, editors
 * and window, plus the validation bookkeeping behind saving. Edits flow through ValueChanging and
 * ValueChanged, which set the modified state, clear error marks and raise EditValueChanged.
 * gridView_ValidateRow records empty mandatory columns in controls_with_issues.
 * CheckTabPageForError then puts an error icon on the layout group or tab page holding each
 * recorded item, and IsReadyToSave reports true only while that dictionary is null or empty. Field
 * metadata such as null text, tags and help tips is built once per lowercased field name and
 * cached in Configuration2.data.Metadata.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using DaltaVio.DX.Forms;

using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using tornevo.Core.API;
using tornevo.Core.ORM.Model;
using alneria.Connectivity;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraLayout;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraBars;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraReports.UI;
using tornevo.Core;
using Color = System.Drawing.Color;
using CellValueChangedEventArgs = DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs;
using PopupMenuShowingEventArgs = DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventArgs;
using DevExpress.XtraPrinting;

namespace DaltaVio
{
    public partial class MetaData : IDisposable
    {
        /// <summary>
        /// Validate uses this form only when userform is null.
        /// </summary>
        Form modalform;
        MyUserControl userform;
        UserContainer uc;
        public UserContainer UC { get => uc; set => uc = value; }
        public PanelControl TopBar { get; set; }
        public LabelControl ModifiedLabel { get; set; }
        /// <summary>
        /// Text shown by SetColumnError on a mandatory grid column whose value is DBNull.
        /// </summary>
        string mandatory_field_is_empty;
        public Type EditForm { get; set; }
        /// <summary>
        /// Context menu shown over grid rows; each of its item links is matched to a FormButton
        /// before display.
        /// </summary>
        PopupMenu popup;
        /// <summary>
        /// Pending validation problems keyed by control or column Name; values are Controls,
        /// GridColumns or TreeListColumns. Items sharing a Name collapse into one entry.
        /// ValueChanged and ValidateRow dereference it, so ClearControlsWithIssues must create it
        /// first.
        /// </summary>
        Dictionary<string, object> controls_with_issues;

        /// <summary>
        /// Editor placed in "deleteicon" cells of data rows and the new item row; other rows get
        /// emptytextedit so no button is drawn.
        /// </summary>
        RepositoryItemButtonEdit deletebutton;
        RepositoryItemTextEdit emptytextedit;

        /// <summary>
        /// Works out whether the click came from a tree list or a grid. A GridView sender gives its
        /// GridControl directly, while an in-place ButtonEdit is hosted by the grid or tree, so its
        /// Parent is checked as either.
        /// </summary>
        private void deletebutton_Click(object sender, EventArgs e)
        {
            GridControl gridcontrol = null;
            TreeList treelist = null;
            if (sender is GridView)
                gridcontrol = (sender as GridView).GridControl;
            else if (sender is ButtonEdit)
            {
                gridcontrol = (sender as ButtonEdit).Parent as GridControl;
                treelist = (sender as ButtonEdit).Parent as TreeList;
            }
            if (treelist != null)
            {
                // Deletes only when the clicked editor is the tree's active editor and a node is
                // focused.
                if ((treelist.ActiveEditor == sender) && (treelist.FocusedNode != null))
                {
                    object record = treelist.GetDataRecordByNode(treelist.FocusedNode);

                    if (record is tornevo.Core.ORM.Model.ORMObject)
                    {
                        tornevo.Core.ORM.Model.ORMObject o = record as tornevo.Core.ORM.Model.ORMObject;
                        DataChange<tornevo.Core.ORM.Model.ORMObject> ch = new DataChange<tornevo.Core.ORM.Model.ORMObject>
                        {
                            Object = o,
                            Number = treelist.FocusedNode.Id
                        };
                        // Subscribers to RowDeleteBefore decide what happens next. If they leave
                        // Finished false, RowDelete is raised with the same change and the
                        // built-in deletion is skipped. If they set it true, the default deletion
                        // below still runs.
                        if (RowDeleteBefore != null)
                        {
                            RowDeleteBefore.Invoke(sender, ch);
                            if (!ch.Finished)
                            {
                                if (RowDelete != null) RowDelete.Invoke(sender, ch);
                                return;
                            }
                        }

                        // Objects with a positive Code are deleted through the ORM and the tree is
                        // refreshed from its source, which marks the form modified. Any other
                        // object is only removed as a node and the change is tagged as a Delete.
                        if (o.Code>0)
                        {
                            DataChange ch2 = o.Delete(false, false);
                            treelist.RefreshDataSource();
                            IsModified = ModifiedEnum.MODIFIED_YES;
                        }
                        else
                        {
                            treelist.DeleteNode(treelist.FocusedNode);
                            ch.ExecutionType = TypeOfChange.Delete;
                        }

                        if (RowDelete != null)
                        {
                            RowDelete.Invoke(sender, ch);
                        }

                    }

                }
            }
            else
            {
                // Finds the registered detail view whose view is this grid's main view. The
                // entry's key is the field used as the row identifier. If no entry matches, the
                // view is null and nothing is deleted.
                KeyValuePair<string, GridView> pair = DetailGridViews.Find(p => p.Value == (gridcontrol.MainView as GridView));
                GridView gridview = pair.Value;
                string fieldname;
                if (gridview != null && (fieldname = pair.Key) != null)
                {
                    if (gridview.ActiveEditor == sender || gridview.FocusedRowHandle >= 0)
                    {

                        int currentrow = gridview.FocusedRowHandle;
                        // A handle below -1 is not a stored data row, so its pending edit is
                        // cancelled. A data row is removed only if its key is empty or
                        // CheckForRelativeRecords returns false for that key.
                        if (currentrow < -1)
                            gridview.CancelUpdateCurrentRow();
                        else if (currentrow >= 0 && !(gridview.GetDataRow(currentrow)[pair.Key].ToString() != "" && CheckForRelativeRecords(fieldname, (int)gridview.GetDataRow(currentrow)[fieldname], gridview)))
                        {
                            // always delete rows that were never saved
                            if (gridview.GetDataRow(currentrow)[fieldname].ToString() == "" || (int)gridview.GetDataRow(currentrow)[fieldname] < 1)
                                gridview.DeleteRow(currentrow);
                            else
                            {
                                // Rows with a key of 1 or more go through SoftDelete. For example,
                                // key 0 or an empty key calls DeleteRow, while key 42 is
                                // soft-deleted.
                                SoftDelete(gridview.GetDataRow(currentrow), fieldname);
                            }
                            // Focus is cleared before each refresh so no row stays focused on a
                            // record that has just been removed.
                            gridview.FocusedRowHandle = -1;
                            gridview.RefreshData();
                            // workaround
                            gridview.CancelUpdateCurrentRow();
                            gridview.FocusedRowHandle = -1;
                            gridview.RefreshData();
                            IsModified = ModifiedEnum.MODIFIED_YES;
                            // Unlike the tree branch, subscribers receive a Result whose Number is
                            // the former row handle.
                            if (RowDelete != null) RowDelete.Invoke(sender, new Result { Number = currentrow });
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Looks in the ribbon's first page for the group named "PageSetup". It hides that group's
        /// caption button and appends a button that opens the print tool's page setup dialog.
        /// </summary>
        internal static void AddPageSetupAsButtonItem(RibbonControl rc, ReportPrintTool printTool)
        {
            var groups = from media in rc.Pages[0].Groups.Cast<RibbonPageGroup>() select media;
            RibbonPageGroup rpg = groups.FirstOrDefault(x => x.Name == "PageSetup");
            rpg.ShowCaptionButton = false;
            // The caption comes from the active report localizer, so it follows the current UI
            // language.
            string captiontext = DevExpress.XtraReports.Localization.ReportLocalizer.Active.GetLocalizedString(DevExpress.XtraReports.Localization.ReportStringId.ReportDesignerToolbarPageSetup);
            BarButtonItem psb = new BarButtonItem(rc.Manager, captiontext)
            {
                ImageUri = new DevExpress.Utils.DxImageUri
                {
                    Uri = "pagemargins;Office2013"
                }
            };
            psb.ItemClick += (o, e) => printTool.ShowPageSetup();
            rpg.ItemLinks.Add(psb);
        }

        /// <summary>
        /// Chooses the in-place editor for "deleteicon" cells per row. Data rows and the new item
        /// row get the delete button with the column made focusable, so the button can be clicked.
        /// Any other row gets the empty text editor.
        /// </summary>
        private void gridview_CustomRowCellEdit(object sender, CustomRowCellEditEventArgs e)
        {
            if (e.Column.Name == "deleteicon")
            {
                GridView view = sender as GridView;

                if (view.IsDataRow(e.RowHandle) || view.IsNewItemRow(e.RowHandle))
                {
                    e.Column.OptionsColumn.AllowFocus = true;
                    e.RepositoryItem = deletebutton;
                }
                else
                    e.RepositoryItem = emptytextedit;
            }
        }

        /// <summary>
        /// The Down arrow opens the lookup popup instead of leaving the editor; Handled stops the
        /// default key processing.
        /// </summary>
        private void GridLookUpEdit_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Down)
            {
                (sender as GridLookUpEdit).ShowPopup();
                e.Handled = true;
            }
        }

        private void RepositoryItemMemoExEdit_Popup(object sender, EventArgs e)
        {
            // Ctrl+Home is sent to the focused popup editor, moving the caret to the start of the
            // text. SendWait blocks until the keystroke has been processed.
            SendKeys.SendWait("^{HOME}");
        }

        private void RepositoryItemMemoExEdit_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Down)
            {
                MemoExEdit ed = sender as MemoExEdit;
                ed.ShowPopup();
                e.Handled = true;
            }
        }

        /// <summary>
        /// Any letter or digit opens the memo popup. The key is marked handled, so it is not typed
        /// into the closed editor.
        /// </summary>
        private void RepositoryItemMemoExEdit_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (char.IsLetterOrDigit(e.KeyChar))
            {
                MemoExEdit ed = sender as MemoExEdit;
                string curr = e.KeyChar.ToString();
                ed.ShowPopup();
                e.Handled = true;
            }

        }

        /// <summary>
        /// Only buttons whose DialogResult is OK get the skin's primary fill color.
        /// </summary>
        public static void DoSimpleButton(SimpleButton s)
        {
            if (s.DialogResult == DialogResult.OK)
                s.Appearance.BackColor = DevExpress.LookAndFeel.DXSkinColors.FillColors.Primary;
        }

        /// <summary>
        /// Counts how often MetaData_Move has widened a form.
        /// </summary>
        public int TestI { get; set; }

        /// <summary>
        /// Compares the bounds of the screen now holding the form with Screen. When they differ,
        /// the handler detaches itself, so it acts once per subscription. It then sets the form
        /// width to twice the working area, for example 3840 for a 1920-pixel working area.
        /// </summary>
        private void MetaData_Move(object sender, EventArgs e)
        {
            if (sender is Form)
            {
                Form form = sender as Form;
                Screen s = System.Windows.Forms.Screen.FromControl(form);
                if (Screen != s.Bounds)
                {
                    form.Move -= new EventHandler(MetaData_Move);
                    form.Width = s.WorkingArea.Size.Width *2;
                    TestI++;
                }

            }
        }


        /// <summary>
        /// Only groups on the currently selected page are processed: caption buttons are hidden and
        /// each group's links go to DoBarItemCollection.
        /// </summary>
        private void DoRibbonControl(RibbonControl ribbonControl)
        {

            RibbonPage rp = ribbonControl.SelectedPage;
            foreach (RibbonPageGroup ribgroup in rp.Groups)
            {
                ribgroup.ShowCaptionButton = false;
                DoBarItemCollection(ribgroup.ItemLinks);
            }
        }

        private void MetaData_MouseWheel(object sender, MouseEventArgs e)
        {
            // Any nonzero wheel delta marks the DevExpress mouse args handled, so DevExpress
            // controls skip their own wheel handling.
            if (e.Delta != 0)
                DevExpress.Utils.DXMouseEventArgs.GetMouseArgs(e).Handled = true;
        }

        /// <summary>
        /// After every sort, focus returns to the first row.
        /// </summary>
        private void gridview_EndSorting(object sender, EventArgs e)
        {
            ((GridView)sender).MoveFirst();
        }

        /// <summary>
        /// Copies the database length of the editor's first bound field into MaxLength. A null or
        /// non-positive length leaves MaxLength unchanged.
        /// </summary>
        internal static void SetMaxLength(TextEdit c)
        {
            long? l = SetMaxLength(c.DataBindings);
            if (l is long && l > 0)
                c.Properties.MaxLength = (int)(l);
        }


        /// <summary>
        /// A length is only looked up when the first binding's source is a BindingSource over a
        /// DataView, so the table name is known. If GetMaxFieldLength returns 50, the result is 50.
        /// Any exception is rethrown unchanged to the caller.
        /// </summary>
        private static long? SetMaxLength(ControlBindingsCollection cbind)
        {
            try
            {
                if (cbind.Count > 0)
                {
                    if (cbind[0].DataSource is BindingSource)
                    {
                        BindingSource bs = cbind[0].DataSource as BindingSource;
                        DataTable dt = (bs.DataSource as DataView)?.Table;
                        if (dt == null)
                            return null;
                        long l = Configuration.conn.GetMaxFieldLength(dt.TableName, cbind[0].BindingMemberInfo.BindingField);
                        if (l > 0) return (l);
                    }
                }
            }
            catch (Exception ex)
            {
                throw;
            }
            return null;
        }

        /// <summary>
        /// Keeps previousWindowState in step with the form's current window state.
        /// </summary>
        private void MetaData_SizeChanged(object sender, EventArgs e)
        {
            if ((sender as Form).WindowState != previousWindowState)
                previousWindowState = (sender as Form).WindowState;
        }
        FormWindowState previousWindowState;

        private void gridview_ValidatingEditor(object sender, DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventArgs e)
        {

        }

        /// <summary>
        /// On focus, the caret goes to position 0 with nothing selected, so typing does not replace
        /// the existing text.
        /// </summary>
        private void c_GotFocus(object sender, EventArgs e)
        {
            if (sender is TextEdit)
            {
                (sender as TextEdit).Select(0, 0);
            }
        }

        /// <summary>
        /// Runs only when EditForm is set and the right-click hit a data row. The row is focused,
        /// and the menu is placed at the grid's absolute position offset by the hit point.
        /// </summary>
        private void gridview_PopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
        {
            if (EditForm == null) return;
            GridView gridview = sender as GridView;
            GridHitInfo hi = gridview.CalcHitInfo(e.Point);
            if (e.MenuType == GridMenuType.Row && hi.InRow && hi.RowHandle >= 0)
            {
                gridview.FocusedRowHandle = hi.RowHandle;
                Point p = GetAbsolutePosition((sender as GridView).GridControl);
                p.Offset(hi.HitPoint);
                foreach (BarItemLink bmi in popup.ItemLinks)
                {
                    // Items whose FormButton is not meant for grids are hidden; the others are
                    // enabled or disabled by the button's methodenabled check.
                    FormButton fb = GetButtonByBarItem(bmi.Item);
                    if (!fb.ShowOnGrid)
                        bmi.Item.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                    else
                        bmi.Item.Enabled = fb.methodenabled(bmi.Item);
                }
                popup.ShowPopup(uc.BarManager, p);
            }
        }

        private void gridview_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            // Any grid cell edit marks the form modified unless modification tracking is disabled.
            SetModifiedIfNotDisabled(ModifiedEnum.MODIFIED_YES);
        }

        /// <summary>
        /// Checks each column whose Tag text contains "mandatory". If the row's value is DBNull,
        /// the column gets an error and an issue entry. Every other column, including mandatory
        /// ones with a value, has its entry removed. An empty string is not DBNull and passes.
        /// </summary>
        public void gridView_ValidateRow(object sender, ValidateRowEventArgs e)
        {
            foreach (GridColumn col in (sender as GridView).Columns)
            {
                if (col.Tag != null && col.Tag.ToString().Contains("mandatory"))
                {
                    
                    if ((e.Row as DataRowView).Row[col.FieldName] is DBNull)
                    {
                        (sender as GridView).SetColumnError(col, mandatory_field_is_empty);
                        if (!controls_with_issues.ContainsKey(col.Name)) controls_with_issues.Add(col.Name, col);
                        // Removing before adding keeps exactly one subscription however often
                        // validation runs.
                        col.View.InvalidRowException -= gridView_InvalidRowException;
                        col.View.InvalidRowException += gridView_InvalidRowException;
                        continue;
                    }
                }
                ClearColumnWithIssues(col);
            }
        }

        /// <summary>
        /// While closing is requested, Ignore discards the invalid row so it cannot block closing.
        /// Otherwise NoAction suppresses the default error message and keeps the row in edit.
        /// </summary>
        private void gridView_InvalidRowException(object sender, InvalidRowExceptionEventArgs e)
        {
            if (ClosingRequested)
            {
                e.ExceptionMode = DevExpress.XtraEditors.Controls.ExceptionMode.Ignore;
            }
            else
                e.ExceptionMode = ExceptionMode.NoAction;
        }

        private void treelist_InvalidNodeException(object sender, InvalidNodeExceptionEventArgs e)
        {
            if (ClosingRequested)
            {
                e.ExceptionMode = DevExpress.XtraEditors.Controls.ExceptionMode.Ignore;
            }
            else
                e.ExceptionMode = ExceptionMode.NoAction;
        }

        /// <summary>
        /// Replaces the issue dictionary with a new empty one, so IsReadyToSave becomes true.
        /// </summary>
        public void ClearControlsWithIssues()
        {
            controls_with_issues = new Dictionary<string, object>();
        }

        public void ClearColumnWithIssues(GridColumn col)
        {
            if (controls_with_issues.ContainsKey(col.Name)) controls_with_issues.Remove(col.Name);
        }
        public void ClearColumnWithIssues(TreeListColumn col)
        {
            if (controls_with_issues.ContainsKey(col.Name)) controls_with_issues.Remove(col.Name);
        }

        /// <summary>
        /// True only for a TextEdit whose Tag is a string containing "nosave".
        /// </summary>
        private bool SenderIsNoSave(object sender)
        {
            return(sender is TextEdit && (sender as TextEdit).Tag is string && ((string)((sender as TextEdit).Tag)).Contains("nosave")); 
        }

        /// <summary>
        /// Does nothing for already cancelled, "nosave" or not yet initialized edits. The change is
        /// cancelled when a value is replaced by DBNull, when DBNull is replaced by null, or when
        /// old and new have the same text form, such as 5 and "5". Other changes mark the form
        /// modified unless tracking is disabled.
        /// </summary>
        public void ValueChanging(object sender, ChangingEventArgs e)
        {
            if(e.Cancel || SenderIsNoSave(sender) ||  !UserFormIsInitialized) return;

            if ((e.NewValue == DBNull.Value && e.OldValue != DBNull.Value) || (e.OldValue is DBNull && e.NewValue == null) || (e.OldValue !=null && e.NewValue!=null && e.OldValue.ToString()==e.NewValue.ToString()))
                e.Cancel = true;
            else
            {
                if (IsModified != ModifiedEnum.MODIFIED_DISABLED)
                {
                    SetModifiedIfNotDisabled(ModifiedEnum.MODIFIED_YES);
                    e.Cancel = false;
                }
            }
        }

        /// <summary>
        /// Trims surrounding whitespace on validation, turning " abc " into "abc". It applies to
        /// memo editors and plain text editors. Lookup and date editors also derive from TextEdit
        /// and are excluded, so their values are not turned into strings.
        /// </summary>
        private void ColumnChange_Validating(object sender, CancelEventArgs e)
        {

            if (sender is MemoEdit)
            {
                if ((sender as MemoEdit).EditValue!=null)
                    (sender as MemoEdit).EditValue = (sender as MemoEdit).EditValue.ToString().Trim();
            }
            else if (sender is TextEdit && !((sender is LookUpEdit) || (sender is DateEdit)))
            {
                if ((sender as TextEdit).EditValue != null)
                    (sender as TextEdit).EditValue = (sender as TextEdit).EditValue.ToString().Trim();
            }
        }

        /// <summary>
        /// Raised from ValueChanged for BaseEdit senders while modification tracking is enabled.
        /// </summary>
        public delegate void BaseEditHandler(DevExpress.XtraEditors.BaseEdit sender);
        public event BaseEditHandler EditValueChanged;

        /// <summary>
        /// While tracking is enabled, the control's error text is cleared. Its issue entry is
        /// dropped and its tab page icon removed, then subscribers are notified.
        /// ApplyMandatoryStateToControl runs even when tracking is disabled.
        /// </summary>
        public void ValueChanged(object sender, EventArgs e)
        {
            if (sender is Control c)
            {
                if (IsModified != ModifiedEnum.MODIFIED_DISABLED)
                {
                    if (ErProvider.HasErrors && ErProvider.GetErrorType(c) != ErrorType.None)
                    {
                            ErProvider.SetError(c, "");
                    }
                    if (controls_with_issues.ContainsKey(c.Name))
                    {
                        controls_with_issues.Remove(c.Name);
                        CheckTabPageForError(c);
                    }
                    if(EditValueChanged != null && c is DevExpress.XtraEditors.BaseEdit ee)
                        EditValueChanged(ee);
                }
                ApplyMandatoryStateToControl(c);
            }
        }

        #region Validators
        /// <summary>
        /// Uses the field of the first binding. Unbound controls get a new default dictionary with
        /// empty nulltext, tags and helptip, which is not cached.
        /// </summary>
        public Dictionary<String, String> GetMetaData(Control c)
        {
            if ((c.DataBindings != null) && (c.DataBindings.Count > 0) && (c.DataBindings[0].BindingMemberInfo is BindingMemberInfo) && (c.DataBindings[0].BindingMemberInfo.BindingField != null))
            {
                return GetMetaData(c.DataBindings[0].BindingMemberInfo.BindingField);
            }
            else return new Dictionary<String, String> { { "nulltext", "" }, {"tags",""}, {"helptip","" }  };
        }


        /// <summary>
        /// Names are lowercased, so "Name" and "NAME" share one cache entry. The cached dictionary
        /// instance itself is returned, so changes made by a caller are seen by later calls.
        /// </summary>
        public Dictionary<String, String> GetMetaData(String name)
        {
            name = name.ToLower();
            if (Configuration2.data.Metadata.ContainsKey(name)) return Configuration2.data.Metadata[name];
            else
            {
                Dictionary<String, String> md = new Dictionary<String, String> { { "nulltext", "" }, { "tags", "" }, { "helptip", "" } };
                // A field marked both mandatory and readonly gets tags " mandatory readonly", with
                // a leading space. An unknown field is still cached, with empty defaults.
                if (Configuration2.data.Fields.ContainsKey(name))
                {
                    Dict fld = Configuration2.data.Fields[name] as Dict;
                    md["nulltext"] = fld["fld_nulltext"].ToString();
                    md["tags"] += ((bool)fld["fld_mandatory"]) ? " mandatory" : "";
                    md["tags"] += ((bool)fld["fld_readonly"]) ? " readonly" : "";
                    md["helptip"] = fld["fld_helptip"].ToString();
                }
                Configuration2.data.Metadata.Add(name, md);
                return md;
            }
        }
        #endregion

        /// <summary>
        /// Validates all controls on current form
        /// </summary>

        public void Validate(Result apiresult = null)
        {
            // Validates the user control when present, otherwise the modal form.
            if (userform != null)
                Validate(userform, apiresult);
            else
                Validate(modalform, apiresult);
            CheckTabPageForError();
            // Only the first result item is shown, and Handled keeps it from being shown again.
            if (apiresult != null && !apiresult.Handled && apiresult.Items.Count > 0)
            {
                ResultItem ri = apiresult.Items.First();
                Configuration.Out.ShowDialog(ri);
                apiresult.Handled = true;
            }

            if (!IsReadyToSave)
                Configuration.Out.RestoreCursor();
        }

        private void CheckTabPageForError()
        {
            CheckTabPageForError(null);
        }

        /// <summary>
        /// Given a control, clears the image of the tab page that holds it. With null, it walks a
        /// copy of the issue keys and marks each item's layout group, or else its tab page, with
        /// the error icon.
        /// </summary>
        internal void CheckTabPageForError(Control c)
        {
            if (c != null)
            {
                DevExpress.XtraTab.XtraTabPage p = c.GetParent<DevExpress.XtraTab.XtraTabPage>();
                if (p!=null)
                    p.Image = null;
            }
            else
            {
                String[] a = new string[controls_with_issues.Keys.Count];
                controls_with_issues.Keys.CopyTo(a, 0);
                foreach (String s in a)
                {
                    LayoutControlGroup lcg = GetLayoutControlTabPage(controls_with_issues[s]);
                    if(lcg != null)
                        SetupGroupCaptionImage(lcg.CaptionImageOptions);
                    else
                    {
                        DevExpress.XtraTab.XtraTabPage p = (controls_with_issues[s] as Control).GetParent<DevExpress.XtraTab.XtraTabPage>();
                        if (p != null)
                            SetupGroupCaptionImage(p.ImageOptions);
                    }
                }
            }
        }

        /// <summary>
        /// Applies the application's default error icon at 16 by 16 pixels.
        /// </summary>
        private void SetupGroupCaptionImage(DevExpress.Utils.ImageCollectionImageOptions imageopt)
        {
            imageopt.SvgImage = AppAppearance.DefaultErrorIcon;
            imageopt.SvgImageSize = new Size(16, 16);

        }

        /// <summary>
        /// Maps a column to the grid or tree that shows it, then climbs parents until a control
        /// sits directly in a LayoutControl whose item belongs to a group. It returns that group,
        /// or null once the chain of parents ends.
        /// </summary>
        private LayoutControlGroup GetLayoutControlTabPage(object container)
        {
            Control c = null;
            if (container is GridColumn)
                c = (container as GridColumn).View.GridControl;
            else if (container is TreeListColumn)
                c = (container as TreeListColumn).TreeList;
            else
                c = container as Control;

            if (c == null)
                return null;
            if (c.Parent is LayoutControl)
            {
                LayoutControl lc = c.Parent as LayoutControl;
                LayoutControlItem lci = lc.GetItemByControl(c);
                if (lci != null)
                {
                    // this is our group !
                    LayoutControlGroup lcg = lci.Parent as LayoutControlGroup;
                    if (lcg != null)
                        return lcg;
                }

            }
            return GetLayoutControlTabPage(c.Parent);

        }

        public bool IsReadyToSave
        {
            get
            {
                // Also true when the issue dictionary has never been created.
                if (controls_with_issues == null || controls_with_issues.Count == 0) return true;
                return false;
            }
        }


    }
}
