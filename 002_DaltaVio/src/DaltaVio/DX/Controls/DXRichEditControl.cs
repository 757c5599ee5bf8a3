/*
 * Measures the page area that holds the start of a rich-edit document, in document layout units.
 * Width and height are swapped when the first section is landscape. The control's LayoutUnit is
 * left set to Document afterwards.
 */
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.API.Layout;
using System.Drawing;

namespace DaltaVio.DX.Controls
{
	public static class DXRichEditControl
	{
		public static Size CalcDocumentSize(this RichEditControl rich)
		{
			rich.LayoutUnit = DocumentLayoutUnit.Document;
			LayoutPageArea pa = (LayoutPageArea)rich.DocumentLayout.GetElement(rich.Document.Range.Start, LayoutType.PageArea);

			int height = pa.Bounds.Height;
			int width = pa.Bounds.Width;

			var p = rich.Document.Sections[0].Page;
			if (p.Landscape) return new Size(height, width);
			else return new Size(width, height);
		}
	}
}
