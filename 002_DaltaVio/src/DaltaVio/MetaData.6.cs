/*
 * Handles the ribbon buttons, grid actions and record lifecycle of a form's metadata.
 * BindRibbonButton registers a FormButton in FormButtons with click and enable callbacks.
 * AddRibbonItem places its bar item into a ribbon group found by GetGroupNameFromBarItem, and
 * UpdateEnabled later recomputes its enabled state and that of any parent submenu. Grid commands
 * read the focused record's key through selectFocusedRow into SelectedCode. editRow and CreateNew
 * then open the edit form in a tab or a modal form. Deletion asks the user to confirm, refuses
 * records that other tables still reference (CheckForRelativeRecords), deletes through the API or
 * the local connection, and then refreshes the list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Drawing;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking2010;
using DevExpress.XtraBars.Docking2010.Views;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraLayout;
using DevExpress.XtraNavBar;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using tornevo.Core;
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.API.Utils.SimplifiedHTML;
using static tornevo.Core.Configuration;
using tornevo.Core.ORM;
using tornevo.Core.ORM.Model;
using tornevo.Core.Sql;
using alneria.Connectivity;
#nullable disable

namespace DaltaVio
{
    public partial class MetaData : IDisposable
    {
        public static OutResult AskForInternet(Form parent, string text)
        {
            // Shows the warning on the parent's UI thread through Invoke. With a null parent the
            // ?. yields null and no dialog appears.
            var out_result = parent?.Invoke(new Func<OutResult>(() => Out.ShowWarning(text, OutChoices.CancelTryContinue, Resource1.Internet_Connection, true)));
            // Any non-OutResult value, including the null from a missing parent, maps to Cancel.
            return out_result is OutResult r ? r : OutResult.Cancel;
        }

        public void RemoveItemClickEvent(BarButtonItem b)
        {
            // A static non-public field holds the key under which the item's click handlers are
            // stored in the component's protected Events list. Because the field is static,
            // GetValue ignores the instance passed.
            FieldInfo f = typeof(BarButtonItem).GetField("ItemClick", BindingFlags.NonPublic | BindingFlags.Static);
            object obj = f.GetValue(b);

            PropertyInfo pi = b.GetType().GetProperty("Events",
                BindingFlags.NonPublic | BindingFlags.Instance);
            EventHandlerList list = (EventHandlerList)pi.GetValue(b, null);
            // Passing list[obj], the combined delegate for that key, removes every click handler
            // registered under it in one call.
            list.RemoveHandler(obj, list[obj]);
        }

        /// <summary>
        /// Puts a registered button's bar item on the ribbon. Buttons marked HideOnTopBar are
        /// skipped entirely. The rest may also be placed in the page header or toolbar, and are
        /// always filed into a ribbon group.
        /// </summary>
        public void AddRibbonItem(PageType pagetype, BarItem item)
        {
            string groupName = "";
            FormButton fm = GetButtonByBarItem(item);
            if (fm.HideOnTopBar) return;
            
            
            // close_detail is added to the page header only once, checked through its first link.
            // refresh goes to the quick-access toolbar. Either way the item still goes on to group
            // placement below.
            if (fm.name.ToLower() == "close_detail" && !AM.Ribbon.PageHeaderItemLinks.Contains(item.Links[0]))
            {
                item.Enabled = !fm.AlwaysDisabled;
                AM.Ribbon.PageHeaderItemLinks.Add(item);
            }
            else if (fm.name.ToLower() == "refresh")
            {
                AM.Ribbon.Toolbar.ItemLinks.Add(item);
            }
           

            groupName = GetGroupNameFromBarItem(item);
            // Subgroup buttons are inserted at the top of each submenu link in the group that does
            // not yet contain them.
            if (fm.SubGroup != null && CurrentRibbonPage != null)
            {
                foreach (BarItemLink link in CurrentRibbonPage.Groups[groupName].ItemLinks)
                {
                    if (!link.ContainsSubItemLink(item.Links[0]))
                    {
                        CurrentRibbonPage.Groups[groupName].Visible = true;
                        if (link is BarSubItemLink)
                        {
                            ((BarSubItemLink)link).Item.ItemLinks.Insert(0, item);
                            // The parent submenu is enabled only when the button is not
                            // AlwaysDisabled and at least one of its child links is enabled.
                            bool enable = false;
                            foreach (BarItemLink i in ((BarSubItemLink)link).Item.ItemLinks)
                            {
                                if(!fm.AlwaysDisabled && i.Enabled) { enable = true; break; }
                            }
                            link.Item.Enabled = !fm.AlwaysDisabled && enable;
                        }
                    }
                }
            }
            else
            {
                // A plain button whose name already appears in the tab page's group is not added
                // twice; only the existing link's enabled state is updated. The comparison
                // lowercases the link name but not fm.name.
                bool contained = false;
                if (RibbonTabPage.Groups.Count > 0)
                {
                    foreach (BarItemLink linkItem in RibbonTabPage.Groups[groupName].ItemLinks)
                    {
                        if (linkItem.Item.Name.ToLower() == fm.name)
                        {
                            contained = true;
                            linkItem.Item.Enabled = !fm.AlwaysDisabled && item.Enabled;
                            break;
                        }
                    }
                }
                // When nothing matched, the item goes first in the named group of the current
                // page, and that group is made visible.
                if (!contained && CurrentRibbonPage != null)
                {
                    RibbonPageGroup pagegroup = (CurrentRibbonPage).GetGroupByName(groupName);
                    if (pagegroup != null)
                    {
                        pagegroup.Visible = true;
                        pagegroup.ItemLinks.Insert(0, item);
                    }
                }
            }
        }
        /// <summary>
        /// If fm.bitem activates then activate the ribbonitem and if there is a submenu of such ribbonitem activate it
        /// </summary>
        ///<remarks>
        /// BarItem: If the visible property has been modified, call the BarItem.Refresh method to repaint it.
        /// </remarks>
        /// <param name="fm"></param>
        public void UpdateEnabled(FormButton fm)
        {
            // Without a name there is no bar item to look up. Without an enable callback the
            // button stays disabled.
            if (fm.name == null) return;
            BarItem bitem = GetFormButton(fm.name);
            if(fm.methodenabled == null)
            {
                bitem.Enabled = false;
            }
            else
            {
                bitem.Enabled = !fm.AlwaysDisabled && fm.methodenabled(bitem);
            }

            // For subgroup buttons, every submenu in the group that holds one of this item's links
            // is re-evaluated. It is enabled when any child link is enabled and the button is not
            // AlwaysDisabled. The foreach casts every link in the group to BarSubItemLink.
            if (fm.SubGroup != null)
            {
                string groupName = GetGroupNameFromBarItem(bitem);
                if (RibbonTabPage != null)
                {
                    foreach (BarSubItemLink linkItem in RibbonTabPage.Groups[groupName].ItemLinks)
                    {
                        foreach (BarItemLink item in bitem.Links)
                        {
                            if (linkItem.ContainsSubItemLink(item))
                            {
                                bool enable = false;
                                foreach (BarItemLink i in ((BarSubItemLink)linkItem).Item.ItemLinks)
                                {
                                    if (i.Enabled) { enable = !fm.AlwaysDisabled; break; }
                                }
                                linkItem.Item.Enabled = !fm.AlwaysDisabled && enable;

                                linkItem.Refresh();
                            }
                        }
                    }
                }
            }
            bitem.Refresh();
        }

        public string GetGroupNameFromBarItem(BarItem bitem)
        {
            // Scans the groups configured for the current page type, in dictionary order; the
            // first match wins and "Unspecified" is the fallback. A match is a group listing the
            // item's lowercased name, or an entry that, after "sub#" is removed, prefixes the
            // lowercased SubGroup. Example: entry "sub#print" and SubGroup "PrintOptions" give
            // "printoptions".StartsWith("print"), so that group is chosen.
            string result = "Unspecified";
            FormButton fm = GetButtonByBarItem(bitem);
            foreach (KeyValuePair<string, List<string>> pair in RibbonGroups[userform.PageType])
            {
                if (pair.Value.Contains(bitem.Name.ToLower()))
                {
                    result = pair.Key;
                    break;
                }
                else if (fm.SubGroup != null && pair.Value.Find(p => fm.SubGroup.ToLower().StartsWith(p.Replace("sub#", ""))) != null)
                {
                    result = pair.Key;
                    break;
                }
            }

            
            return result;
        }

        /// <summary>
        /// Concrete the action that the ribbon executes on click
        /// </summary>
        /// <param name="tagname"></param>
        /// <param name="itemClicked"></param>
        /// <param name="enabled"></param>

        public FormButton BindRibbonButton(string tagname,
               Action<BarButtonItem> itemClicked, Function<bool, BarButtonItem> enabled, bool disableIfInReadOnly = false, bool unsubscribeevents = false) {

            FormButton fmb = null;
            // Wraps the typed callbacks in the untyped forms FormButton stores. Clicks on items
            // that are not BarButtonItem are ignored, and such items evaluate as disabled.
            ItemClickEventHandler postevent = (sender, e) =>
            {
                if (e.Item is BarButtonItem)
                    itemClicked((BarButtonItem)e.Item);
            };
            EnabledBarItemCallback methodenabled = (tsi) => tsi is BarButtonItem && enabled((BarButtonItem)tsi);
            
            // An existing button with the same name (case-sensitive) keeps its identity, and only
            // its callbacks and flags are replaced. Otherwise a new button using tagname as both
            // names is appended, so repeated binding never duplicates entries.
            fmb = FormButtons.FirstOrDefault(p => p.name == tagname);
            if (fmb != null)
            {
                fmb.postevent = postevent;
                fmb.methodenabled = methodenabled;
                fmb.Unsubscribeevents = unsubscribeevents;
                fmb.DisableIfInReadOnly = disableIfInReadOnly;
            }
            else
            {
                fmb = new FormButton(tagname, tagname, true, true, postevent, methodenabled, typeof(object), new object[] {  })
                { DisableIfInReadOnly = disableIfInReadOnly, Unsubscribeevents = unsubscribeevents };

                FormButtons.Add(fmb);
            }

            return fmb;
        }

        private void RemoveAllClickEvents(BarItem b)
        {
            // Same removal as RemoveItemClickEvent, but the key is read from BarItem's "itemClick"
            // field.
            FieldInfo f = typeof(BarItem).GetField("itemClick", BindingFlags.NonPublic | BindingFlags.Static);
            object obj = f.GetValue(b);

            PropertyInfo pi = b.GetType().GetProperty("Events", BindingFlags.NonPublic | BindingFlags.Instance);
            EventHandlerList list = (EventHandlerList)pi.GetValue(b, null);
            list.RemoveHandler(obj, list[obj]);
        }

        public object[] GetArgsOfBarItem(object baritem)
        {
           // Matches the stored control by reference and returns null for an unregistered item.
           FormButton fb = formButtons.Find(p => p.control == baritem);
            return fb == null ? null : fb.args;
        }

        /// <summary>
        /// Manage quicklinks
        /// NavBarItem
        /// If the visible property has been modified, call the BarItem.Refresh method to repaint it.
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public NavBarItem GetQuickLink(string name)
        {
            if (UC == null) return null;

            return null;
        }

        public BarItem GetPopupLink(string name)
        {
            // Linear search of the popup menu by exact, case-sensitive item name. Returns null
            // when there is no user control or no match.
            if (UC == null) return null;

            foreach (BarItemLink item in popup.ItemLinks)
            {
                if (item.Item.Name == name) return item.Item;
            }
            return null;
        }

        public void RefreshCorrespondingListOf(Type editform, ActivityEnum activity)
        {
            // Refreshes the module of modalform through RefreshDXModule; the result depends only
            // on modalform.
            RefreshDXModule(modalform);
        }

        public void Close_Document()
        {
            // A form shown modally is simply closed. Otherwise, including when ModalForm is null,
            // the user control's tab is removed from the main document manager and the control is
            // disposed.
            if (ModalForm?.Modal ?? false)
            {
                ModalForm.Close();
            }
            else
            {
                _Program.mainForm.DocManager.View.RemoveDocument(UC);
                UC.Dispose();
            }

        }
        public BaseDocument GetDocument()
        {
            // Returns null when the main form does not exist.
            return _Program.mainForm != null ? _Program.mainForm.DocManager.GetDocument(UC) : null;
        }
        /// <summary>
        /// Event method toolsaveclosedetail_Click
        /// </summary>
        /// <param name="sender">Control that generates the event</param>
        /// <param name="e">Event arguments</param>
        public void toolsaveclosedetail_ClickEvent(object sender, EventArgs e)
        {
            // Event-signature adapter that discards the bool result.
            toolsaveclosedetail_Click(sender, e);
        }
        public bool toolsaveclosedetail_Click(object sender, EventArgs e)
        {
            // Saves first, then closes only when the form is ready to save and the state is
            // MODIFIED_DISABLED, MODIFIED_SAVED or MODIFIED_NO. For example, after a successful
            // save IsModified is MODIFIED_SAVED, so the document closes and true is returned.
            toolsave_Click(null, null);
            if (IsReadyToSave && (!(IsModified != ModifiedEnum.MODIFIED_DISABLED && IsModified != ModifiedEnum.MODIFIED_SAVED) || IsModified == ModifiedEnum.MODIFIED_NO))
            {
                Close_Document();
                return true;
            }
            return false;
        }

        public void tooledit_Click(object sender, EventArgs e)
        {
            if (gridview != null)
            {
                // A null e skips editing; any non-null e satisfies the first clause.
                if (!(!(e is KeyEventArgs) && e == null) || e is MouseEventArgs && gridview.CalcHitInfo(((MouseEventArgs)e).Location).InRowCell)
                {
                    FormButton fb = GetButtonByName("Edit");
                    // Opens the editor only if the Edit button's enable callback approves;
                    // otherwise the wait cursor is restored.
                    if (fb.methodenabled(fb.control))
                        editRow(gridview, primarykey);
                    else
                        Configuration.Out.RestoreCursor();

                }
            }
        }

        public void toolselect_Click(object sender, EventArgs e)
        {
            // Only a positive key closes the modal picker with DialogResult.OK. Without a modal
            // form the key is just stored in SelectedCode.
            SelectedCode = selectFocusedRow(gridview, primarykey);

            if (SelectedCode > 0)
            {
                if (modalform != null)
                {
                    modalform.DialogResult = DialogResult.OK;
                    modalform.Close();
                }
            }
        }
        
        public static int selectFocusedRowHandle(GridView gridview)
        {
            return gridview.FocusedRowHandle;
        }
        public static T GetFocusedData<T>(GridView gridview, bool datarowonly = true)
        {
            // Group rows are skipped when datarowonly is set. A row of a different type, or a view
            // that is neither on its first row nor focused, yields default(T).
            if (gridview.IsFirstRow || gridview.IsFocusedView)
            {
                if (!datarowonly || !gridview.IsGroupRow(gridview.FocusedRowHandle))
                {
                    object row = gridview.GetRow(gridview.FocusedRowHandle);
                    if (row is T)
                        return (T)row;
                }
            }
            return default;
        }
        /// <summary>
        /// The key of the focused row: its primarykey column, else the row object's Code (a
        /// model record) or the data row's primarykey field; 0 when no data row has the focus.
        /// </summary>
        public static int selectFocusedRow(GridView gridview, string primarykey)
        {
            if (gridview == null) return 0;
            int handle = gridview.FocusedRowHandle;
            // Negative handles, such as DevExpress group rows or an invalid handle, have no record
            // key.
            if (handle < 0) return 0;
            object v = null;
            if (!string.IsNullOrEmpty(primarykey))
            {
                // A missing column throws here; the exception is swallowed so the row-object
                // fallbacks below can try.
                try { v = gridview.GetRowCellValue(handle, primarykey); } catch (Exception) { v = null; }
            }
            if (v == null || v is DBNull)
            {
                var row = gridview.GetRow(handle);
                if (row is tornevo.Core.ORM.Model.ORMObject orm) return orm.Code;
                if (row is System.Data.DataRowView drv && !string.IsNullOrEmpty(primarykey) && drv.Row.Table.Columns.Contains(primarykey)) v = drv.Row[primarykey];
                else if (row is System.Data.DataRow dr && !string.IsNullOrEmpty(primarykey) && dr.Table.Columns.Contains(primarykey)) v = dr[primarykey];
            }
            if (v is int i) return i;
            // Non-int keys go through their text form. For example, a long 42 becomes "42" and
            // then 42, while a decimal 3.5 becomes "3.5", fails to parse and gives 0.
            return int.TryParse(Convert.ToString(v), out int n) ? n : 0;
        }

        /// <summary>
        /// Arguments to add to a detail row
        /// </summary>
        public object[] DetailRowArguments { get; set; }

        public void editRow(GridView gv, string primarykey)
        {
            // Opens the edit form for the focused record; a zero key does nothing.
            SelectedCode = selectFocusedRow(gv, primarykey);
            if (SelectedCode != 0)
            {
                if (EditForm != null)
                {

                    // The record code always comes last, after any DetailRowArguments. For
                    // example, DetailRowArguments {7, "x"} with code 15 gives {7, "x", 15}.
                    var args = new List<object>() { SelectedCode };
                    if (DetailRowArguments != null && DetailRowArguments.Length > 0)
                    {
                        args.InsertRange(0, DetailRowArguments);
                    }


                    // The static InModal flag decides between a new tab and a panel inside a
                    // freshly created modal form.
                    bool inmodal = DecideInModalFromType(editform);

                    if (inmodal == false)
                        OpenUserControlInTab(editform, null, args.ToArray());
                    else
                    {
                        MySimpleForm msf = CreateModalForm(this);
                        OpenUserControlInModal(editform, msf.MyPanel, null, args.ToArray());
                    }

                }
            }
        }

        public bool DecideInModalFromType(Type eform)
        {
            if (eform == null) eform = editform;
            // The eform argument is resolved, but the value comes from the public static InModal
            // field of UserForm's runtime type, including inherited fields through
            // FlattenHierarchy.
            return (bool)((MyUserControl)UserForm).GetType().GetField("InModal", BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy).GetValue(UserForm);
        }

        public Form GetSimpleForm()
        {
            // Returns the MySimpleForm that hosts the user control two parents up, falling back to
            // modalform.
            return UC.Parent.Parent is MySimpleForm ? UC.Parent.Parent as MySimpleForm : modalform;
        }


        public void toolnew_Click(object sender, ItemClickEventArgs e)
        {
            // When called without event args, sender itself is treated as the bar item. Nothing
            // opens unless its button has an edit form type.
            Type eform = GetButtonByBarItem(e == null ? sender : e.Item).editform;

            if (eform != null)
                CreateNew(eform);
        }

        public void CreateNew(Type eform)
        {
            if (eform == null) eform = editform;
            // -1 takes the place of the record code that editRow passes, with DetailRowArguments
            // prepended in the same way.
            var args = new List<object>() { -1 };
            if (DetailRowArguments != null && DetailRowArguments.Length > 0)
            {
                args.InsertRange(0, DetailRowArguments);
            }


            bool inmodal = DecideInModalFromType(eform);

            // The modal decision uses eform, while both branches open editform. Only the modal
            // path reloads the list afterwards.
            if (inmodal == false)
                OpenUserControlInTab(editform, null, args.ToArray());
            else
            {
                MySimpleForm msf = CreateModalForm(this);
                OpenUserControlInModal(editform, msf.MyPanel, null, args.ToArray());
                RefreshDocument();
            }
        }

        public void RefreshDocument()
        {
            MyUserControl uc = UserForm;
            // Only master lists with a grid are reloaded. The focused row handle is restored by
            // position, so after a reload that reorders or removes rows, focus may land on a
            // different record.
            if (uc.PageType == PageType.MASTERLIST)
            {
                if (uc.Metadata.gridview != null)
                {
                    int saved_focusedrowhandle = uc.Metadata.gridview.FocusedRowHandle;

                    uc.Metadata.ReloadMethod(null, null);

                    uc.Metadata.gridview.FocusedRowHandle = saved_focusedrowhandle;

                }
            }
        }

        public void tooldelete_Click(object sender, EventArgs e)
        {
            // When triggered from a bar item whose button's enable callback returns false, nothing
            // happens.
            if ((e as ItemClickEventArgs) != null && (e as ItemClickEventArgs).Item != null)
            {
                if(GetButtonByBarItem((e as ItemClickEventArgs).Item) != null && !GetButtonByBarItem((e as ItemClickEventArgs).Item).methodenabled((e as ItemClickEventArgs).Item)) return;
            }

            
            // If the focused record is already open in a document of the edit form's type, that
            // document is activated and deletes itself. Its call passes null args, so the enable
            // gate above is skipped, and this instance stops.
            if (gridview != null && gridview.FocusedRowHandle >= 0 && gridview.GetRow(gridview.FocusedRowHandle) is DataRowView drv)
            {
                int docu_id = int.Parse(drv[primarykey].ToString());
                foreach (MetaData m in GetOpenedUserControls)
                {
                    if (EditForm == m.UserForm.GetType())
                    {
                        if (m.SelectedCode == docu_id)
                        {
                            _Program.mainForm.DocManager.View.ActivateDocument(m.UC);
                            m.tooldelete_Click(null, null);
                            return;
                        }
                    }
                }
            }

            // Nothing is deleted unless the user answers Yes.
            if (Out.ShowWarning(Resource1.CONFIRM_DELETE, OutChoices.YesNo, default) == OutResult.Yes)
            {

                // A focused grid row goes through deleteRowGeneric. On a detail page, or when no
                // row has focus, SelectedCode is deleted from MasterTable inside a transaction.
                if (gridview != null && gridview.FocusedRowHandle >= 0)
                {
                    if (deleteRowGeneric(gridview.FocusedRowHandle, primarykey))
                    {
                        //DELETE IN BACKEND and reload data if it's necessary
                        RefreshCorrespondingListOf(editform, UserForm.Activity);
                        return;
                    }
                }
                else
                {
                    if (!CheckForRelativeRecords(primarykey, SelectedCode, null, null))
                    {

                        try
                        {
                            using (var cc = new ConnContext(UserForm != null ? UserForm.CurrentVersion : Configuration.conn.AskForCurrentVersion()))
                            {
                                cc.BeginTransaction();
                                Configuration.conn.DeleteLocalRecord(MasterTable, PrimaryKey, selectedcode);
                                cc.Transaction.Commit();
                            }

                        }
                        catch (Exception ex)
                        {
                            // On failure the shared connection state is reset and the exception is
                            // translated for the user. DeletedRecorder is cleared and the method
                            // returns without refreshing.
                            ConnContext.ResetStatic();
                            Translations.HandleDBExceptions(ex);
                            DeletedRecorder = false;
                            return;
                        }

                        DeletedRecorder = true;
                        Touched = true;
                        // A deleted detail record closes its document; a list reloads instead.
                        if (userform.PageType == PageType.DETAIL)
                        {
                            Close_Document();
                        }
                        else
                        {
                            RefreshDocument();
                        }
                    }
                }
                // Also reached when the grid delete at 510 returns false.
                RefreshCorrespondingListOf(editform, UserForm.Activity);
            }
        }

        /// <summary>
        /// Do the refresh of the reopened module
        /// </summary>
        /// <param name="modalform"></param>
        private void RefreshDXModule(System.Windows.Forms.Form modalform)
        {
            // Acts only when the modal form is the main mail-client window. It reloads that
            // window's current module and passes -1.
            if (modalform is DevExpress.MailClient.Win.frmMain) {
                ((DevExpress.MailClient.Win.frmMain)modalform).modulesNavigator.CurrentModule.ReloadViewAndRefocus([-1]);
            }
        }

        /// <summary>
        /// Save all controls that has changed
        /// </summary>
        public void toolsave_Click(object sender, EventArgs e)
        {
            // SaveAll runs for its side effects. With && false, save_issue is false in every case,
            // so the branch below depends only on IsModified and controls_with_issues.
            bool save_issue =  UserForm.SaveAll() == false && false;
            if (IsModified == ModifiedEnum.MODIFIED_SAVED)
            {
                RefreshCorrespondingListOf(EditForm, UserForm.Activity);
            }
            Out.RestoreCursor();
            // The error list is shown only when the save did not complete and issues were
            // recorded; otherwise the title is updated.
            if (IsModified != ModifiedEnum.MODIFIED_SAVED && controls_with_issues.Count > 0 && !save_issue)
            {
                ShowMessageWhenControlsWithErrors();
            }
            else
            {
                UserForm.ProcessTitleModified();
            }
        }

        public void ShowMessageWhenControlsWithErrors()
        {
            string Err = Resource1.Cannot_Save_Please_Check_Errors;

            List<string> controlswitherrors = new();
            // Builds one label per control with an issue. Grid and tree columns use their caption.
            // Controls use the text of each layout item that holds them, so a control found in
            // several layout controls is listed once per match.
            controls_with_issues.ToList().ForEach(p =>
            {
                if (p.Value is GridColumn)
                {
                    string cap = ((GridColumn)p.Value).Caption;
                    if (!string.IsNullOrEmpty(cap))
                        controlswitherrors.Add(cap);
                }
                else if (p.Value is TreeListColumn)
                {
                    string cap = ((TreeListColumn)p.Value).Caption;
                    if (!string.IsNullOrEmpty(cap))
                        controlswitherrors.Add(cap);
                }
                else if (p.Value is Control)
                {
                    LayoutControls.ForEach(l =>
                    {
                        LayoutControlItem lci = l.GetItemByControl((Control)p.Value);
                        if (lci != null)
                        {
                            // Removes mnemonic '&', drops everything from the first '<', trims,
                            // bolds, and appends the provider's error. Example: "&Name <b>*</b>"
                            // with error "Required" becomes bold "Name" followed by ": Required".
                            string text = lci.Text.Replace("&", string.Empty).Split('<')[0].Trim();
                            text = text.Bold();
                            // Faster than error info
                            string error = ErProvider.GetError(lci.Control);
                            if (!String.IsNullOrWhiteSpace(error)) text += ": " + error;
                            if (!string.IsNullOrEmpty(text))
                                controlswitherrors.Add(text);
                        }
                    });

                }
            });
            // Each label gets a 16x16 error icon in front. The lines form one paragraph placed two
            // newlines after the main message.
            var final = (from x in controlswitherrors select PureHTML.Image("", AppAppearance.DefaultErrorIconInfo.Item1, null, new Size(16, 16),null) + " " + x).ToTextLines().Paragraph();
            Out.ShowError(Err + TextUtils.RepeatString(CommonAPI.NEWLINE, 2) + final);

        }




        ConnBase conn => Configuration.conn;

        public bool CheckForRelativeRecords(string primary_key, object primary_key_code, GridView gv, string table = null)
        {
            string tablerow;


            string tablename = "";

            // Resolves the table name in this order: the explicit table, gv's BindingSource
            // DataMember, the own grid's DataMember, the ORM metadata for the primary key, and
            // finally MasterTable. Both DataSource branches cast to BindingSource.
            if (!string.IsNullOrEmpty(table))
                tablename = table;
            else
            if (gv != null && gv.DataSource != null)
                tablename = ((BindingSource)gv.DataSource).DataMember;
            else if (gridview != null && gridview.DataSource != null)
                tablename = ((BindingSource)gridview.DataSource).DataMember;


            if (string.IsNullOrEmpty(tablename))
            {

                var dbm = ORMObject.GetDBMetadata(null, primary_key);
                if (dbm != null)
                    tablename = dbm.Table;
            }

            if (string.IsNullOrEmpty(tablename)) tablename = MasterTable;

            Table masterTable = conn.GetTable(tablename, null, false, null, TableTypeEnum.Table);

            masterTable?.LoadTableReferencedFK();


            // Only IndividualFK references are checked. An unknown table yields no references, and
            // the method returns false.
            var tifks = masterTable?.TableReferencedFK?.Where(x => x.RelationshipType == RelationshipType.IndividualFK)?.ToList();
            foreach (var tableReferencedFK in tifks ?? new List<TableIndexFK>())
            {
                string row_table = tableReferencedFK.TABLE_NAME;
                string row_primary_key = tableReferencedFK.Table.PK_TableField.NAME;

                // For each referencing table, fetches a row whose foreign-key column equals the
                // code. It projects that row's primary key as "code" and the enclosed table name
                // as "tablename".
                var row = conn.SelectLocalRecord(row_table, $"{tableReferencedFK.COLUMN_NAME} = {primary_key_code}", null, null, null, false, -1, tableReferencedFK.Table.DBMetaData.Prefix, new[] { row_primary_key + " as code", $"{row_table.Enclose()} as tablename" });
                if (row != null && row.Any())
                {
                    if (row.ContainsKey("tablename") && (tablerow = row["tablename"] as string) != null)
                    {
                        // Invoice references get a preview builder for the warning text.
                        var getwarning = tablerow.EqNoCase("invoices") ? new Func<Dict, string>(row => VoucherDetail.GetInvoicePreview(row)) : null;
                        var check = conn.GetAssociatedRecordInfo(tablerow, row_primary_key, int.Parse(row["code"].ToString()), conn.GetCS(), getwarning);

                        // The first reference that GetAssociatedRecordInfo reports blocks the
                        // delete: the message is shown and logged, and true is returned.
                        if (check != null)
                        {
                            tornevo.Core.Configuration.Out.ShowError(check.ErrorMessage);
                            Log.Write(check.ErrorMessage);
                            return true;
                        }


                    }
                }
            }
            return false;
        }

        public bool deleteRowGeneric(int rowHandle, string primarykey)
        {
            if (gridview.GetRow(rowHandle) is ORMObject)
            {
                // ORM rows are deleted through the API, with CurrentVersion passed as the
                // last-update value. Rows without table metadata, or with blocking references, are
                // not deleted.
                long lastupdate = (gridview.GetRow(rowHandle) as ORMObject).CurrentVersion;
                ORMObject table = gridview.GetRow(rowHandle) as ORMObject;
                int selected_code = table.Code;
                string tablename = table.DBMetaData?.Table;
                if (tablename != null)
                {
                    if (CheckForRelativeRecords(primarykey, selected_code, null, tablename)) return false;
                }
                else
                    return false;
                var res = APIClass.Delete(table.DBMetaData.Table, table.Code, lastupdate, true);
                // When the API neither finished nor handled the delete itself, both messages of
                // its first item are shown. The result is Finished.
                if(!res.Finished && !res.Handled)
                {
                    tornevo.Core.Configuration.Out.ShowWarning(res.Items[0].Message + Environment.NewLine + Environment.NewLine + res.Items[0].Message2);
                }

                return res.Finished;
            }
            else
            {
                // Data-row path: the reference check uses the row's key column, but the local
                // delete uses focusedrowcode. The row handle is stored in result.Number before
                // RowDelete is raised, and true is returned once the reference check passes.
                DataRowView drv = (DataRowView)gridview.GetRow(rowHandle);

                if (CheckForRelativeRecords(primarykey, drv[primarykey], null, null)) return false;

                var result = conn.DeleteLocalRecord(MasterTable, PrimaryKey, focusedrowcode);
                result.Number = rowHandle;
                if(RowDelete != null) RowDelete(gridview, result);
                return true;
            }
        }


        /// <summary>
        /// Ready-made enable callbacks: keep the item's current Enabled state, always enable, or
        /// always disable.
        /// </summary>
        public bool Neutral(object item)
        {
            return (item as BarItem).Enabled;
        }

        public bool AlwaysTrue(object item)
        {
            return true;
        }
        public bool AlwaysFalse(object item)
        {
            return false;
        }

        public bool CheckIfFormButtonIsVisible(object item)
        {
            // False for a BarItem whose name matches neither a form button nor a popup link. Also
            // false for a NavBarItem that GetQuickLink does not find; because that method returns
            // null, this covers every NavBarItem. Any other item is visible.
            if (!(!(item is BarItem) || GetFormButton((item as BarItem).Name) != null || GetPopupLink((item as BarItem).Name) != null)
                || item is NavBarItem && GetQuickLink((item as NavBarItem).Name) == null) return false;
            return true;
        }
    }
}
