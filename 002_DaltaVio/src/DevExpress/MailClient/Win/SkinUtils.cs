/*
 * Applies skin rules to DevExpress ribbon galleries. SkinChanged switches to compact mode for the
 * WXI skin, saves the ribbon color scheme to settings and filters the palette gallery to the
 * palettes listed for the current theme. InitGallerySkins hides the WXI skin item and then either
 * hides the skin dropdown or limits its gallery. Both paths use HideGalleryItems, which sets item
 * visibility by caption and then hides groups that have no visible items left.
 */
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraBars.Ribbon.Gallery;
using DevExpress.XtraEditors;
using tornevo.Core;
using tornevo.Core.ORM.Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DevExpress.MailClient.Win
{
    public class SkinUtils
	{
		const string VECTOR_SKIN_TAG = "VectorSkin";
		public static void SkinChanged(RibbonControl ribbon, SkinPaletteDropDownButtonItem skinPalette)
		{
            if (AppAppearance.Skin.Name == "WXI")
            {
                AppAppearance.SetCompactUIMode();
            }
			// Settings are saved and palettes filtered only when a ribbon is passed. The
			// compact-mode step above runs in either case.
			if (ribbon != null) {
				tornevo.Core.Properties.Settings.Default.ColorScheme = (int)ribbon.ColorScheme;
				tornevo.Core.Properties.Settings.Default.Save();
                if (AppAppearance.DefaultSkinsWithPalettes.TryGetValue(AppAppearance.ThemeName, out var palettes))
                {
                    HidePalettes(skinPalette, palettes, true);
                }
            } 
		}

		static void HidePalettes(SkinPaletteDropDownButtonItem skinItem, string[] palettes, bool hideOthers = true) {
			// Because this uses an "as" cast, a dropdown control that is not a GalleryDropDown
			// gives null, and reading .Gallery from it throws.
			GalleryItemGroupCollection skinGroups = (skinItem.DropDownControl as GalleryDropDown).Gallery.Groups;
			HideGalleryItems(skinGroups, palettes, hideOthers);
		}

		static void HideGalleryItems(GalleryItemGroupCollection skinGroups, string[] itemNames, bool hideOthers = true) {
			List<GalleryItem> items = skinGroups.SelectMany(x => x.Items).ToList();
			for(int i = 0; i < items.Count();i++)
			{
				GalleryItem item = items[i];
				if (item != null)
				{
                    // Matching captions get Visible = hideOthers. With hideOthers false, matches
                    // are hidden and other items are left unchanged, so the flag inverts the
                    // filter.
                    if (itemNames.ContainsNoCase(item.Caption))
                        item.Visible = hideOthers;
                    else
                    {
                        if (hideOthers)
                            item.Visible = false;
                    }
                }
                    
            }
            // This pass runs after every item is set, so a group is hidden only when all of its
            // items ended up hidden. Groups are never shown again here.
            foreach (GalleryItemGroup group in skinGroups.Cast<GalleryItemGroup>())
                if (!group.HasVisibleItems())
                    group.Visible = false;
        }

        public static void InitGallerySkins(SkinDropDownButtonItem skinDropDown, Dictionary<string, string[]> enabledSkins)
		{
			GalleryControlGallery gallery = skinDropDown.DropDownGallery.Gallery;
			GalleryItemGroupCollection skinGroups = gallery.Groups;
            GalleryItem item = gallery.GetItemByCaption("WXI");
            if (item != null)
                item.Visible = false;
            if (enabledSkins.TryGetValue(AppAppearance.ThemeName, out string[] skins))
            {
                // With only one configured theme there is nothing to choose, so the dropdown is
                // hidden.
                if (enabledSkins.Keys.Count == 1)
                    skinDropDown.Visibility = BarItemVisibility.Never;
                else
                {
                    skinDropDown.Visibility = BarItemVisibility.Always;
                    // The dictionary keys, not the looked-up skins array, are passed as the
                    // captions to keep visible.
                    HideGalleryItems(skinGroups, enabledSkins.Keys.ToArray());
                }
            }
		}
	}
}
