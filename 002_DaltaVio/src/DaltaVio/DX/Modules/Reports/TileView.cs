/*
 * Provides a generic list view meant for tile display. The constructor names it after the record
 * type and seeds TileView_Columns with the six ITile properties, each mapped to null. The flavour
 * and template properties are left to callers to set.
 */
namespace DaltaVio.DX.Modules.Reports
{
    using tornevo.Core;
    using tornevo.Core.ORM.Model;
    using System.Windows.Forms;
    using tornevo.Core.ORM.ListViews;

    public class TileView<T> : ListView_UI<T> where T : ORMObject, new()
    {
        public TileView() : base()
        {
            Name = typeof(T).Name;

            // Each ITile property starts with a null value.
            TileView_Columns = new Dict
            {
                { nameof(ITile.Title), null },
                { nameof(ITile.SubTitle), null },
                { nameof(ITile.PlainText), null },
                { nameof(ITile.Date), null },
                { nameof(ITile.Read), null },
                { nameof(ITile.Priority), null }
            };
        }

        public Dict TileView_Columns { get; set; }

        public string TileView_Flavour { get; set; }

        public TileViewTemplateEnum TileView_Template { get; set; }
    }
}
