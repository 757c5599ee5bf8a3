/*
 * Extension helpers that build and configure ribbon and toolbar items. CreateBarItem creates an
 * item, registers it with a bar manager and places it in a link collection. SetCaptionIcon then
 * sets the caption, image and tooltip, passing the tooltip through SetTooltip. HideIfEmpty shows
 * or hides a ribbon group depending on whether any of its items are visible.
 */
using DaltaVio.DX.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraPivotGrid.Data;
using tornevo.Core;
using tornevo.Core.DataTypes.Utilities;
using System;
using System.Linq;

namespace DaltaVio.DX.Controls.DXBars
{
    public static class DXBars
    {
        public static void HideIfEmpty(this RibbonPageGroup rpg)
        {
            // The group stays visible only if at least one linked item's visibility converts to
            // true, so a group with no links is hidden.
            rpg.Visible = rpg.ItemLinks.Any(x=>x.Item.Visibility.FromDXVisibility());
        }

        public static TItem CreateBarItem<TItem>(string name, BarManager manager,
            BarItemLinkCollection toolbar,
            int? id,
            BarItemLinkAlignment horAlignment,
            int? position = null,
            bool beginGroup = false)
            where TItem : BarItem, new()
        {
            var item = Activator.CreateInstance<TItem>();
            item.Manager = manager;
            // Without an explicit id the next number after the manager's highest is taken, e.g.
            // MaxItemId 41 gives 42.
            item.Id = id ?? manager.MaxItemId + 1;
            item.AllowHtmlText = DevExpress.Utils.DefaultBoolean.True; // HTML Toilette
            item.Alignment = horAlignment;
            item.Name = name;
            // With a position the item is inserted at that index and beginGroup is not applied;
            // otherwise it is appended and may start a new group.
            if (position != null)
                toolbar.Insert(position.Value, item);
            else
                toolbar.Add(item, beginGroup);
            return item;
        }

        internal static void SetTooltip(this BarItem bi, string? text, string? title = null, string? footer = null, bool useSuperTooltip = true)
        {
            // By default a super tooltip is built from title, text and footer; otherwise only the
            // text goes into the plain hint.
            if (useSuperTooltip)
            {
                bi.SuperTip = DXTooltip.CreateSuperToolTip(title, text, footer);
            }
            else
                bi.Hint = text;
        }
        internal static void SetCaptionIcon(this BarItem bi, string description, DialogType dialogType, string? tooltip = null)
        {
            // Looks up the SVG image URI for the dialog type and hands it to the image overload.
            bi.SetCaptionIcon(description, ImageUriUtils.DialogType_ImageUri[dialogType].SvgImageUri.ToDXImageUri(), tooltip);
        }
        /// <summary>
        /// The caption-and-glyph paint style is set only when an image is given; without one the
        /// item keeps its existing paint style.
        /// </summary>
        internal static void SetCaptionIcon(this BarItem bi, string description, DevExpress.Utils.DxImageUri image, string? tooltip = null)
        {
            // HTML Toilette

            if (image != null)
                bi.PaintStyle = BarItemPaintStyle.CaptionGlyph; 
            bi.Caption = description;
            bi.ImageUri = image;
            // The tooltip becomes the text of a super tooltip with no title or footer.
            bi.SetTooltip(tooltip);
        }
    }
}
