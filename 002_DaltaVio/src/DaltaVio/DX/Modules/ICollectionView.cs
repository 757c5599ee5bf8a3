using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;

using DevExpress.XtraGrid.Views.Tile;

namespace DaltaVio.DX.Modules
{
    interface ICollectionView
    {
        GridControl GridControl { get; }

        GridView GridView { get; }

        TileView TileView { get; }

    }

    /// <summary>
    /// Static helpers of ICollectionView (static interface members need a newer runtime than .NET
    /// Framework).
    /// </summary>
    public static class CollectionViewHelpers
    {
        /// <summary>
        /// A column counts as the selector column only when its field name matches the grid's
        /// built-in checkbox selector name exactly, so the comparison is case-sensitive.
        /// </summary>
        public static bool IsSelectorColumn(DevExpress.XtraGrid.Columns.GridColumn gc)
        {
            if (gc.FieldName == "DX$CheckboxSelectorColumn") return true;
            return false;
        }
    }
}
