/*
 * Ribbon helper that finds bar items of a given type by name or tag.
 */
using DevExpress.XtraBars;
using System.Collections.Generic;
using XtraRibbon = DevExpress.XtraBars.Ribbon;
using System.Linq;

namespace DaltaVio.DX.Controls {
    public static class DXRibbonControl {
        /// <summary>
        /// An item matches if its Name equals name, or its Tag is a string equal to tag. When both
        /// are null, nothing matches and the sequence is empty.
        /// </summary>
        public static IEnumerable<TBarItem> GetBarItemByName<TBarItem>(
            this XtraRibbon.RibbonControl rc, string? name = null, string? tag = null) where TBarItem : BarItem
            => rc.Items.OfType<TBarItem>().Where(x => (name != null && x.Name == name) || (tag != null && x.Tag as string == tag));
    }
}
