/*
 * Hides a ribbon page group when no item in its item links counts as visible under
 * FromDXVisibility, and shows it otherwise.
 */
using DaltaVio.DX.Forms;
using DevExpress.XtraBars.Ribbon;
using System.Linq;

namespace DaltaVio.DX.Controls {
  public static class DXBars {
    public static void HideIfEmpty(this RibbonPageGroup rpg) {
      rpg.Visible = rpg.ItemLinks.Any(x => x.Item.Visibility.FromDXVisibility());
    }
  }
}
