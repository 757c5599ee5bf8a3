/*
 * Builds a check-box repository item with an SVG style. If a colour is given, it is used for both
 * the checked and unchecked glyphs. The glyph size defaults to 14 by 14 pixels.
 */
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using System.Drawing;

namespace DaltaVio.DX.Controls
{
	public class DXCheckEdit
	{
		public static RepositoryItemCheckEdit Create(CheckBoxStyle checkboxstyle = CheckBoxStyle.SvgRadio1, Color? color = null, Size? size = null)
		{
			RepositoryItemCheckEdit a = new RepositoryItemCheckEdit();
			a.CheckBoxOptions.Style = checkboxstyle;
			if (color.HasValue) a.CheckBoxOptions.SvgColorChecked = a.CheckBoxOptions.SvgColorUnchecked = color.Value;
			if (!size.HasValue) size = new Size(14, 14);
			a.CheckBoxOptions.SvgImageSize = size.Value;
			return a;
		}
	}
}
