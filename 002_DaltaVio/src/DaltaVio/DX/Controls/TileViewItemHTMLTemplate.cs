/*
 * Connects the shared HTML template base to a TileView's TileHtmlTemplate. Added images are copied
 * back onto the view, and Set copies a named entry from TileViewTemplates into Templates before
 * the base class applies it.
 */
using tornevo.Core;
using tornevo.Core.API;
using tornevo.Core.Output.Templates;
using DevExpress.XtraGrid.Views.Tile;
using tornevo.Core.API.Utils;
using tornevo.Core.DataTypes.Utilities;
using tornevo.Core.ORM.Enums;

namespace DaltaVio.DX.Controls
{
    using DevExpress.XtraGrid.Views.Base;
    using DevExpress.XtraGrid.Views.Layout;

    public class TileViewItemHTMLTemplate : HTMLTemplateBase
    {

        public TileViewItemHTMLTemplate(TileView control, int itemWidth) : base(control.TileHtmlTemplate)
        {
            Control = control;
        }

        public override void AddHtmlImage(string key, string imageUri)
        {
            base.AddHtmlImage(key, imageUri);
            // Points the view's HtmlImages at the base collection after each addition, so
            // templates can reference the new key.
            if (Control is TileView tileView)
                tileView.HtmlImages = HtmlImages;
        }


        // Sets the Html Template for TileView
        public override Result Set(string key = "default")
        {
            Result result = new();

            // For an unknown key nothing is copied, but base.Set is still called with that key.
            if (TileViewTemplates.ContainsKey(key))
            {
                var (HtmlTemplate,styles) = TileViewTemplates[key];
                Templates.Add(key, (HtmlTemplate.ToTextLines(), styles.ToTextLines()));

            }
            base.Set(key);
            // The caller receives the Result created above, not the value returned by base.Set.
            return result;
        }
    }
}
