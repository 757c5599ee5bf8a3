/*
 * Provides a generic grid list view over ORM records, plus static helpers that decide whether a
 * cell is editable and colour it to match. Grid events such as ShowingEditor and CustomDrawCell
 * look up a FieldView by the column's field name and pass it, with the row handle, to the static
 * helpers. The helpers build a RenderContext from the row's record and row type, and the field
 * evaluates its modify condition against it. That result decides whether the editor is cancelled
 * and which colours the cell gets. Init stores the controls, and InvokeOnReload clears the
 * selection before raising the reload event.
 */
using tornevo.Core;
namespace DaltaVio.DX.Modules.Reports
{
    using DevExpress.Utils;
    using DevExpress.XtraEditors.Repository;
    using DevExpress.XtraGrid;
    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraGrid.Views.Base;
    using DevExpress.XtraGrid.Views.Grid;
    using DevExpress.XtraPivotGrid;
    using tornevo.Core.ORM.ListViews;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;

    public class ListView_UI<T> : ListView<T>,IListView_UI, IListView_UITooltips
        where T : tornevo.Core.ORM.Model.ORMObject, new()
    {
        /// <summary>
        /// Assigned only by Init, so it stays null until Init runs; it is protected so derived
        /// views can reach it.
        /// </summary>
        protected GridControl GridControl = null;
        protected PivotGridControl PivotControl = null;

        public ListView_UI() : base()
        {
            Name = typeof(T).Name;
            // InvokeOnReload clears this collection before each reload is raised.
            SelectedObjectCodes = new System.Collections.ObjectModel.ObservableCollection<int>();
        }

        public override object CreateBindingList(IEnumerable<tornevo.Core.ORM.Model.ITimeValue> data)
        {
            // The raw items go through FilterData<T>, and ToList materialises them so the grid
            // binds to a fixed list rather than a lazy query.
            IEnumerable<T> filtereddata = FilterData<T>(data);
            return filtereddata.ToList();
        }

        internal virtual void view_ShowingEditor(object sender, CancelEventArgs e)
        {
            GridView gridview = sender as GridView;
            // The focused column's field name selects the FieldView. GetFieldView adds an empty
            // FieldView for any unknown name, so Fields grows as new columns are focused.
            string fieldname = gridview.FocusedColumn.FieldName;

            FieldView field = GetFieldView(fieldname);
            // Setting e.Cancel to true stops the grid from opening an editor on the focused cell.
            e.Cancel = CancelShowingEditor(gridview, field);
        }

        internal static bool CancelShowingEditor(GridView gridview, FieldView field)
        {
            int rowhandle = gridview.FocusedRowHandle;
            // A null condition (no field, or no modify condition) or an unfinished one leaves the
            // editor allowed. A finished condition whose state is anything other than Disabled or
            // Hidden cancels it.
            var modifycondition = ListView_UI.GetStateCondition(gridview, field, rowhandle);
            if (modifycondition?.Finished == true)
            {
                State state = modifycondition.Object;
                if (state != State.Disabled
                    && state != State.Hidden)
                    return true;
            }
            return false;
        }

        protected virtual void DetailViewChanged(DevExpress.XtraGrid.Views.Grid.GridView masterview, DevExpress.XtraGrid.Views.Grid.GridView detailview, T masterrow)
        {
        }

        /// <summary>
        /// The row is cast with as, so a row of another type yields null. Without a row handle, the
        /// view's focused row is used.
        /// </summary>
        internal static K GetCurrentRecord<K>(DevExpress.XtraGrid.Views.Base.ColumnView view, int? rowhandler = null, GridTypeEnum? gridtype = null) where K : class
        {
            return ListView_UI.GetCurrentRecord(view, rowhandler ?? view.FocusedRowHandle, gridtype) as K;
        }

        internal virtual void view_CustomDrawCell(object view, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e)
        {
            GridView gridview = view as GridView;
            // GetFieldByName does not add missing entries. An unknown column gives a null field,
            // which GetCellEditability treats as not editable, so the cell gets the disabled
            // colours.
            ListView_UI.SetCellAppearanceFromEditability(gridview, e.RowHandle
                , GetFieldByName(e.Column.FieldName)
                , e.Appearance);
        }

        FieldView GetFieldByName(string fieldName)
        {
            // When no key matches, FirstOrDefault on a dictionary returns a default pair whose
            // Value is null.
            return Fields.FirstOrDefault(x => x.Key == fieldName).Value;
        }

        public event Action OnReload;

        public void InvokeOnReload()
        {
            // The selection is cleared before subscribers run, so reload handlers see it empty.
            SelectedObjectCodes.Clear();
            OnReload();
        }

        public virtual void Init(MetaData metadata, GridControl gc, PivotGridControl pc)
        {
            GridControl = gc;
            PivotControl = pc;
        }

        public virtual void LoadCustomEvents(GridControl gc, PivotGridControl pc)
        {
        }

        protected FieldView GetFieldView(string fieldname)
        {
            if (!Fields.ContainsKey(fieldname))
                Fields.Add(fieldname, new FieldView());

            return Fields[fieldname];
        }

        protected virtual bool MasterRowEligibleForEditing(DevExpress.XtraGrid.Views.Grid.GridView detailview)
        {
            return true;
        }

        /// <summary>
        /// Calls EditorAlwaysEditable for the editor of the focused column.
        /// </summary>
        protected virtual bool FocusedEditorAlwaysEditable(DevExpress.XtraGrid.Views.Grid.GridView gridview)
        {
            GridColumn col = gridview.FocusedColumn;
            if (EditorAlwaysEditable(col.ColumnEdit))
                return true;

            return false;
        }

        /// <summary>
        /// Editors that are allowed to be edited, i.e. clicked, even when Editable = false. Of the default DevEx editors,
        /// RepositoryItemHypertextLabel is the only one I know of like this.
        /// </summary>
        public bool EditorAlwaysEditable(RepositoryItem columnedit)
        {
            if (columnedit is RepositoryItemHypertextLabel)
                return true;

            return false;
        }

        public virtual bool GetToolTip(GridView view, int rowHandle, GridColumn column, DevExpress.Utils.ToolTipControlInfo info)
        {
            if (GetToolTipForSelector(view, rowHandle, column, info))
                return true;

            return false;
        }

        public bool GetToolTipForSelector(GridView view, int rowHandle, GridColumn column, DevExpress.Utils.ToolTipControlInfo info)
        {
            // Only the selector column gets a tooltip here. If AllowEnabledRowSelection for the
            // row's record is not finished, its first error message becomes the tooltip text, and
            // true tells the caller a tooltip was supplied.
            if (CollectionViewHelpers.IsSelectorColumn(column))
            {
                var record = ListView_UI<T>.GetCurrentRecord<T>(view, rowHandle);
                var check = this.AllowEnabledRowSelection(record);
                if (!check.Finished)
                {
                    info.Text = check.GetFirstError.Message;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Derived views can override this to block particular event handler types; by default
        /// every type is allowed.
        /// </summary>
        public virtual bool AllowEvent<TEventHandler>() => true;
    }

    /// <summary>
    /// Holds stateless helpers that turn a grid row plus a FieldView into an editability decision
    /// and cell colours.
    /// </summary>
    public class ListView_UI
    {
        /// <summary>
        /// Sets colours of cell based on how editable it is.
        /// </summary>
        /// <returns>Editability of cell, and whether it set any colours</returns>
        public static bool SetCellAppearanceFromEditability(GridView gridview, int rowhandle, FieldView field, AppearanceObject appearance)
        {
            // True selects the highlight colours, and false selects the default colours.
            bool editable = GetCellEditability(gridview, rowhandle, field);

            if (editable)
                SetEditableCellColors(appearance);
            else
                SetDisabledCellColors(appearance);

            return editable;
        }

        /// <summary>
        /// Returns whether a cell is editable or not.
        /// </summary>
        public static bool GetCellEditability(GridView gridview, int rowhandle, FieldView field)
        {
            // A null field or Editable false gives false, and Editable with no modify condition
            // gives true. With a condition, a null or unfinished result gives false, a finished
            // Disabled or Hidden state keeps true, and any other finished state gives false.
            bool editable = false;
            if (field != null)
            {
                if (field.Editable)
                {
                    editable = true;
                    if (field.HasModifyCondition())
                    {
                        var modifycondition = GetStateCondition(gridview, field, rowhandle);
                        if (modifycondition?.Finished == true)
                        {
                            State state = modifycondition.Object;
                            if (state != State.Disabled && state != State.Hidden)
                                editable = false;
                        }
                        else
                        {
                            editable = false;
                        }
                    }
                }
            }

            return editable;
        }

        public static void SetEditableCellColors(AppearanceObject appearance)
        {
            Color BackColor = tornevo.Core.AppAppearance.HighlightBackColor;
            appearance.BackColor = BackColor;
            appearance.ForeColor = tornevo.Core.AppAppearance.HighlightForeColor;
        }

        public static void SetDisabledCellColors(AppearanceObject appearance)
        {
            Color BackColor = tornevo.Core.AppAppearance.DefaultBackColor;
            Color ForeColor = tornevo.Core.AppAppearance.DefaultForeColor;
            appearance.BackColor = BackColor;
            // EnsureContrastingColor adjusts the default foreground against the default background
            // so the text remains distinguishable.
            appearance.ForeColor = tornevo.Core.API.Utils.Drawing.EnsureContrastingColor(ForeColor, BackColor).Value;
        }

        internal static tornevo.Core.API.Result<State> GetStateCondition(GridView gridview, FieldView field, int rowhandle)
        {
            // Without a field or a modify condition this returns null, which callers treat as no
            // condition. The render context is built only when there is a condition to evaluate.
            if (field != null && field.HasModifyCondition())
            {
                RenderContext context = GetRenderContext(gridview, rowhandle);
                return field.EvaluateModifyCondition(context);
            }
            return null;
        }

        /// <summary>
        /// Returns a rendercontext for the focused grid row.
        /// </summary>
        public static RenderContext GetRenderContext(GridView gridview, int? rowhandle)
        {
            // A missing row handle falls back to the focused row.
            rowhandle ??= gridview.FocusedRowHandle;
            if (rowhandle is null)
                return null;

            var record = GetCurrentRecord(gridview, rowhandle.Value);
            RenderRowType type = RenderRowType.Unknown;
            type = GetRowType(gridview, record, rowhandle.Value);

            // The context carries the record, the row handle and the row type to
            // EvaluateModifyCondition.
            var context = new RenderContext(record, rowhandle.Value, type);
            return context;
        }

        internal static object GetCurrentRecord(DevExpress.XtraGrid.Views.Base.ColumnView view, int rowhandler, GridTypeEnum? gridtype = default)
        {
            // A null grid type counts as Grid. Only Grid and BandedView read the row from the
            // view; any other type yields null.
            gridtype ??= GridTypeEnum.Grid;
            if (gridtype == GridTypeEnum.Grid || gridtype == GridTypeEnum.BandedView)
            {
                return view.GetRow(rowhandler);
            }

            return null;
        }

        public static RenderRowType GetRowType(GridView gridview, object record, int rowhandle)
        {
            RenderRowType type = RenderRowType.Unknown;
            // A data row whose record is an ORMObject with a negative Code, for example -1, counts
            // as NewRow; other data rows are DataRow. The grid's new-item row is NewRow, a group
            // row is GroupHead, and anything else stays Unknown.
            if (gridview.IsDataRow(rowhandle))
            {
                if (record != null && record is tornevo.Core.ORM.Model.ORMObject recordorm && recordorm.Code < 0)
                    type = RenderRowType.NewRow;
                else if (gridview.IsDataRow(rowhandle))
                    type = RenderRowType.DataRow;
            }
            else if (gridview.IsNewItemRow(rowhandle))
                type = RenderRowType.NewRow;
            else if (gridview.IsGroupRow(rowhandle))
                type = RenderRowType.GroupHead;

            return type;
        }
    }
}
