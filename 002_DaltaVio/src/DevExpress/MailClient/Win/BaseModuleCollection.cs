/*
 * Hosts one grid-based list of ORM records of type T inside the mail client shell, and opens each
 * record in an edit form. InitModule wires the grid events and either builds navigation items or
 * loads the first data set. The first ShowModule call then builds the metadata and ListPresenter
 * that later calls depend on. ShowData stores the loaded set in CurrentKey, which
 * ReloadViewAndRefocus reuses to fetch again, rebind and focus a record by Code. Double-click,
 * Enter and the ribbon's New and Edit buttons all go through EditObject, which reloads the list
 * once the dialog closes.
 */
namespace DevExpress.MailClient.Win {
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using DaltaVio;
    using DevExpress.Utils.Menu;
    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraGrid.Views.Base;
    using DevExpress.XtraEditors;
    using DaltaVio.ORM;
    using tornevo.Core.ORM.Model;
    using tornevo.Core;
    using DevExpress.XtraGrid.Views.Grid;
    using DevExpress.MailClient.Win.Forms;
    using System.Drawing;
    using DevExpress.XtraGrid;
    using DaltaVio.DX.Forms;
    using DaltaVio.Properties;
    using DaltaVio.DX.Helpers;
    using DaltaVio.DX.Modules;
    using DevExpress.XtraNavBar;
    public class BaseModule<T> : BaseModule where T : ORMObject, new() {
        public ListPresenter<T> ListPresenter { get; set; }
        /// <summary>
        /// ListPresenter is only created on the first ShowModule, so hiding before then finds no
        /// grid view and skips closing the column customization window.
        /// </summary>
        internal override void HideModule() {
            base.HideModule();
            var item = ListPresenter?.gridViewCore;
            if(item != null)
                item.HideCustomization();
        }
    }
    public abstract class BaseModuleCollection<T> : BaseModule<T> where T : ORMObject, new() {
        protected EditorHelper EditorHelper = null;
        /// <summary>
        /// Being static in a generic class, there is one flag per record type T, read and cleared
        /// on the next non-first ShowModule of that type.
        /// </summary>
        public static bool ForceReload = false;
        protected abstract List<T> GetData(bool issales);
        public BaseModuleCollection()
            : base() {
            EditorHelper = new EditorHelper();
        }


        /// <summary>
        /// A NavBarGroup as data means the navigation items are built (but not in the designer) and
        /// no data is loaded here; any other data loads the non-sales set under ModuleName.
        /// </summary>
        internal override void InitModule(IDXMenuManager manager, object data) {
            base.InitModule(manager, data);
            gridView.KeyDown += gridView1_KeyDown;
            gridView.ColumnFilterChanged +=
                new EventHandler(gridView1_ColumnFilterChanged);
            gridView.FocusedRowChanged +=
            new FocusedRowChangedEventHandler(gridView1_FocusedRowChanged);
            gridView.RowCellClick += gridView1_RowCellClick;
            gridView.CustomColumnDisplayText +=
                gridView1_CustomColumnDisplayText;
            gridView.CustomDrawCell += gridView1_CustomDrawCell;
            var group = data as NavBarGroup;
            if (group != null) {
                if (!DevExpress.Utils.Design.DesignTimeTools.IsDesignMode) {
                    CreateNavBarItems(group);
                }
            }
            else
                ShowData(new ModuleData(GetData(false), false), ModuleName);
        }
        protected virtual void CreateNavBarItems(NavBarGroup group) {
        }
        protected ModuleData CurrentKey { get; set; }
        /// <summary>
        /// The record of the focused grid row, or null.
        /// </summary>
        protected T CurrentItem { get { return gridView?.GetFocusedRow() as T; } }
        protected GridView gridView { get; set; }
        protected GridControl gridControl { get; set; }




        /// <summary>
        /// The first show builds the metadata and ListPresenter that every later show and reload
        /// relies on; later shows only reload when ForceReload was raised, passing -1 so no row is
        /// refocused.
        /// </summary>
        internal override void ShowModule(bool firstShow, NavBarGroup group) {
            base.ShowModule(firstShow, group);
            if (firstShow) {
                gridControl.ForceInitialize();
                GridHelper.SetFindControlImages(this.gridControl);
                this.metadata = new MetaData(new MyUserControl(), this.OwnerForm, false);
                metadata.Gridview = gridView;
                metadata.ApplyDefaultFormButtons("delete#DeleteItem"); // the ribbon's Delete deletes the focused record
                metadata.DoGridControlSize(gridControl);
                EditorHelper.MetaData = this.metadata;
                ListPresenter = new ListPresenter<T>(gridControl, null, this);
                gridView.GroupFormat = "{0}: [#image]{1}";
                gridView.FocusedRowHandle = 0;
            }
            else {
                if (ForceReload) {
                    ReloadViewAndRefocus(-1);
                    ForceReload = false;
                }
            }
            ListPresenter.SetEvents(this.metadata);
            ListPresenter.UpdateHiddenColumnsCaption();
            metadata.PrepareBarItems();
            ORMObject_UI<T>.UpdateColumnsForCustomFields(typeof(T).Name, ListPresenter);
            if (firstShow)
                ListPresenter.RestoreLayout(false);
            Configuration.Out.RestoreCursor();
            this.gridControl.UseWaitCursor = false;
        }
        /// <summary>
        /// CurrentKey keeps the loaded set and its Issales flag so ReloadViewAndRefocus can fetch
        /// the same kind of data again.
        /// </summary>
        protected override void ShowData(ModuleData data, string caption) {
            base.ShowData(data, caption);
            CurrentKey = data;
            partName = caption;
            gridControl.DataSource = data.Data;
            MetaData.PrepareGridView(gridView, GridOptions.All, false, true);
            gridView.ShowFindPanel();

            ShowInfo(gridView);
        }
        protected virtual frmCommon OpenEditForm(T obj, IDXMenuManager menuManager, List<int> prefilledvouchertypes = null) {
            return null;
        }
        protected void LoadDefaultLayout() {
            gridView.ClearGrouping();
            gridView.ClearSorting();
            gridView.ActiveFilterString = string.Empty;
        }

        void gridView1_FocusedRowChanged(object sender,
                                FocusedRowChangedEventArgs e) {
            if (metadata != null)
                metadata.CheckAllToolStripIfEnabled();
            UpdateCurrentTask();
        }
        void gridView1_ColumnFilterChanged(object sender, EventArgs e) {
            UpdateCurrentTask();
        }
        private void UpdateCurrentTask() {
        }



        void gridView1_CustomDrawCell(object sender,
                                      RowCellCustomDrawEventArgs e) {
        }

        /// <summary>
        /// Only a left double-click on a data row opens the editor; group rows have negative
        /// handles and are ignored.
        /// </summary>
        void gridView1_RowCellClick(object sender, RowCellClickEventArgs e) {

            if (CurrentItem == null)
                return;

            if ((e.Button == MouseButtons.Left) && (e.RowHandle >= 0) && (e.Clicks == 2)) {
                EditObject(CurrentItem,
                            OwnerForm, this);
            }
        }

        void gridView1_KeyDown(object sender, KeyEventArgs e) {
            if (e.KeyData == Keys.Enter && gridView.FocusedRowHandle >= 0)
                EditObject(CurrentItem,
                                OwnerForm, this);
        }

        /// <summary>
        /// A nullable DateTime column shows Resources.None instead of an empty cell when the value
        /// is null.
        /// </summary>
        void gridView1_CustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e) {
            if (e.Column.ColumnType == typeof(DateTime?)) {
                var dateTime = e.Value as DateTime?;
                if (!dateTime.HasValue)
                    e.DisplayText = Resources.None;
            }
        }



        protected internal override void ButtonClick(string tag) {
            base.ButtonClick(tag);

            // Tags with this prefix reset grouping, sorting and filter inside one
            // BeginUpdate/EndUpdate pair, then the first row is focused and scrolled into view.
            if (tag.IndexOf("xxxx") == 0) //Load Default Layout
            {
                gridView.BeginUpdate();
                try {
                    LoadDefaultLayout();
                }
                finally {
                    gridView.FocusedRowHandle = 0;
                    gridView.MakeRowVisible(gridView.FocusedRowHandle);

                    gridView.EndUpdate();
                }
            }
            else
                DoButtonClick(tag);



        }
        void DoButtonClick(string tag) {
            if (CurrentItem == null)
                return;

            // If the focused handle is past the last data row, it is moved back by one before the
            // record is edited.
            int i = gridView.FocusedRowHandle;
            if (i > gridView.DataRowCount - 1)
                i--;
            gridView.FocusedRowHandle = i;
            switch (tag) {
                case "NewTask":
                case "NewMail": {      // the ribbon's New (frmMain names it as the invoices do)
                        // A blank record is only created once ShowData has set CurrentKey.
                        if (CurrentKey != null) {
                            T t = new T();
                            EditObject(t, OwnerForm, this);
                        }

                        break;
                    }
                case "EditTask":
                case "EditMail": {     // the ribbon's Edit (frmMain names it as the invoices do)

                        EditObject(CurrentItem, OwnerForm, this);

                        break;
                    }

            }

        }
        /// <summary>
        /// Each pass reads obj.Code before opening the form; after the dialog a deleted record sets
        /// the code to -2, and a code of -1 is replaced by the form's NewCode. While the form
        /// reports create_new, the loop starts again with a fresh T. The last code is passed on to
        /// ReloadViewAndRefocus, so -2 reloads without refocusing. An Abort result returns at once
        /// and skips the reload.
        /// </summary>
        protected DialogResult EditObject(T obj, MyRibbonForm owner, BaseModuleCollection<T> frmcommon, List<int> vouchertypes = null) {
            if (obj == null)
                return DialogResult.Ignore;

            var dlgResult = DialogResult.Cancel;
            Cursor.Current = Cursors.WaitCursor;
            var code = 0;
            var run = true;
            while (run) {
                code = obj.Code;
                using (var frm = OpenEditForm(obj, owner.Ribbon, vouchertypes)) {
                    if (frm.DialogResult == DialogResult.Abort)
                        return frm.DialogResult;
                    FormUtils.PlaceFormCenter(frm, new Size(720, 560), _Program.mainFormNew, 9, 9, false, new Size(720, 560));
                    dlgResult = frm.ShowDialog(owner);
                    if (frm.MyUserControl.Metadata.DeletedRecorder)
                        code = obj.Code = -2;
                    if (code == -1) {
                        code = frm.NewCode;
                        obj.Code = code;
                    }
                    if (frm.create_new) {
                        obj = new T();
                        run = true;
                    }
                    else
                        run = false;
                }
            }
            frmcommon?.ReloadViewAndRefocus(code);

            return dlgResult;
        }
        /// <summary>
        /// Clears the shared object lists, fetches again with the stored Issales flag and rebinds.
        /// When id[0] is zero or more, the row with that Code is focused; for example, code 57
        /// found at list index 3 focuses GetRowHandle(3). An unmatched code, a negative code or no
        /// argument leaves focus to the grid.
        /// </summary>
        public override void ReloadViewAndRefocus(params int[] id) {
            PersistentData.ObjectLists.ResetItems();
            CurrentKey.Data = this.GetData(CurrentKey.Issales);
            ORMObject_UI<T>.UpdateColumnsForCustomFields(typeof(T).Name, this.ListPresenter);

            gridControl.DataSource = CurrentKey.Data;
            if (id.Length > 0) {
                if (id[0] >= 0) {
                    var index = (CurrentKey.Data as List<T>).FindIndex(p => p.Code == id[0]);
                    if (index >= 0) {
                        gridView.FocusedRowHandle = gridView.GetRowHandle(index);
                    }
                }
            }
            UpdateCurrentTask();
        }
    }
}
