using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Tile;

namespace DaltaVio.DX.Modules
{
    /// <summary>
    /// The tile lists of the tile list views (ListView TileView_Flavour "2", "3", "4"): a tile view
    /// whose columns are the tile slots (ITile: Title, SubTitle, PlainText, Date, Read, Priority, and Details); the list
    /// view maps each slot to a field of its records (TileView_Columns). The flavours show more
    /// of the slots: 2 the title and subtitle, 3 also the details, 4 also the date and the read mark.
    /// </summary>
    public abstract class TileView_Flavour : TileView_Base
    {
        protected TileView_Flavour(params string[] shown)
        {
            tileView = new TileView { Name = GetType().Name };
            foreach (var slot in new[] { "Title", "SubTitle", "PlainText", "Details", "Read", "Date", "Priority" })
            {
                var column = new GridColumn { FieldName = slot, Name = "col" + slot };
                tileView.Columns.Add(column);
                if (System.Array.IndexOf(shown, slot) >= 0)
                    tileView.TileTemplate.Add(new TileViewItemElement { Column = column, Text = slot });
            }
        }
    }

    public class TileView_2 : TileView_Flavour
    {
        public TileView_2() : base("Title", "SubTitle") { }
    }

    public class TileView_3 : TileView_Flavour
    {
        public TileView_3() : base("Title", "SubTitle", "Details", "PlainText") { }
    }

    public class TileView_4 : TileView_Flavour
    {
        public TileView_4() : base("Title", "SubTitle", "Details", "PlainText", "Date", "Read") { }
    }
}
