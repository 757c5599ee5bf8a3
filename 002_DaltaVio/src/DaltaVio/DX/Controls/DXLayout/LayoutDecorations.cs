/*
 * Pairs controls hosted in a LayoutControl with a layout item that carries a caption: the item
 * itself when it has text, otherwise the first captioned ancestor group found, or null when there
 * is none.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using DaltaVio.DX;

using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;


namespace DaltaVio.DX.Controls.DXLayout
{
	public static class LayoutDecorations
	{

		public static void SetDisabledStyle(this Control control, DisabledStyle styles)
		{
			var item = control.GetLayoutItem();
			// Stays null when the control has no layout item, so the captioned-item lookup is
			// skipped.
			var x = item is not null ? item.GetClosestLayoutItemWithText() : default((BaseLayoutItem item, Control control)?);
			if (styles.HasFlag(DisabledStyle.TooltipOnControlClick)) {


			}
		}


		public static List<(BaseLayoutItem? item, Control control)> GetAllControlsWithParentContainers(this LayoutControl lc)
			=> lc.GetAllLayoutItems([typeof(BaseEdit), typeof(Control)], true, false, false, true)
				 .Select(x => x.GetClosestLayoutItemWithText())
				 .ToList();

		private static (BaseLayoutItem? item, Control control) GetClosestLayoutItemWithText(this LayoutControlItem x)
		{
			if (x.HasText()) return (x, x.Control);
			// Only groups with text pass the filter; First then takes whichever such group
			// GetAllParentItems returns first.
			var l = x.GetAllParentItems(i => i is LayoutControlGroup a && a.HasText()).OfType<LayoutControlGroup>().ToList();
			if (l.Any())
				return (l.First(), x.Control);
			else
			{
				return (null, x.Control);
			}
		}
	}
}
