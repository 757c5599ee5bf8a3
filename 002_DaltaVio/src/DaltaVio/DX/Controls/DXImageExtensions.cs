/*
 * Copies every key and its SVG image from another collection into this one, under the same keys.
 */
using DevExpress.Utils;
using DevExpress.Utils.Svg;
using System.Windows.Forms;



namespace DaltaVio.DX.Controls {
  public static class DXImageExtensions {
    public static void Merge(this SvgImageCollection source, SvgImageCollection other) {
      foreach (string k in other.Keys)
        source.Add(k, other[k]);
    }
  }

}
