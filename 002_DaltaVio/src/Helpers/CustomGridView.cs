using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace Helpers
{
    /// <summary>
    /// The grid view that CustomGridInfoRegistrator creates by the name "CustomGridView" (drawn by
    /// CustomGridPainter, which highlights the find text anywhere in a cell).
    /// </summary>
    public class CustomGridView : GridView
    {
        public CustomGridView() : base() { }

        public CustomGridView(GridControl grid) : base(grid) { }

        /// <summary>
        /// The buttons of the button-edit columns report their clicks to onclick, also when the
        /// view is read-only (the "more" button of a line).
        /// </summary>
        public void EnableButtonEditClickEvents(System.Action<DevExpress.XtraEditors.Controls.EditorButton> onclick)
        {
            foreach (DevExpress.XtraGrid.Columns.GridColumn col in Columns)
                if (col.ColumnEdit is RepositoryItemButtonEdit be)
                    be.ButtonClick += (o, e) => onclick(e.Button);
        }

        /// <summary>Attaches the view to the grid control that created it.</summary>
        public void SetGridControlAccessMetod(GridControl grid)
        {
            GridControl = grid;
        }
    }

    /// <summary>
    /// The settings of CustomGridLookUpEdit: a grid lookup whose popup is a CustomGridView. The
    /// editor is registered under the name CustomGridLookUpEdit.EditorTypeName returns.
    /// </summary>
    [UserRepositoryItem("RegisterCustomGridLookUpEdit")]
    public class RepositoryItemCustomGridLookUpEdit : RepositoryItemGridLookUpEdit
    {
        public const string CustomGridLookUpEditName = "CustomGridLookUpEdit";

        static RepositoryItemCustomGridLookUpEdit()
        {
            RegisterCustomGridLookUpEdit();
        }

        public override string EditorTypeName => CustomGridLookUpEditName;

        public static void RegisterCustomGridLookUpEdit()
        {
            if (!EditorRegistrationInfo.Default.Editors.Contains(CustomGridLookUpEditName))
                EditorRegistrationInfo.Default.Editors.Add(new EditorClassInfo(CustomGridLookUpEditName, typeof(CustomGridLookUpEdit), typeof(RepositoryItemCustomGridLookUpEdit), typeof(GridLookUpEditBaseViewInfo), new ButtonEditPainter(), true));
        }

        protected override ColumnView CreateViewInstance() => new CustomGridView();
    }
}
