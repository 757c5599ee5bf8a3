/*
 * Computes a screen point for an alert popup beside one corner of a form and sets the alert's own
 * FormLocation from that corner. Each HTML popup already in the alert's list moves the new point
 * further away by one popup height plus padding, so the popups stack.
 */
using DevExpress.XtraBars.Alerter;
using tornevo.Core;
using System.Linq;

namespace DaltaVio.DX.Controls
{
	using System.Windows.Forms;
	using System.Drawing;
	using DaltaVio.DX.Forms;

	public static class DXAlertControl
	{
		internal static Point GetLocationRelativeToForm(Form topform, CornerPosition cornerPosition, AlertControl alert, int desiredWidth, int desiredHeight, int paddingX = 10, int paddingY = 10)
		{
			alert.FormLocation = ToAlertPosition(cornerPosition);
			//get the corners
			var rect = topform.Bounds;
			var corners = FormUtils.GetCorners(rect);
			var htmlpopuplist = alert.HtmlPopupList;
			if (htmlpopuplist != null && htmlpopuplist.LastOrDefault() != null)
			{
				// For example, with paddingY 10, two listed popups and desiredHeight 80, paddingY
				// becomes 10 + 10*2 + 80*2 = 190.
				paddingY += paddingY * htmlpopuplist.Count + desiredHeight * htmlpopuplist.Count;
			}

			Point p;
			switch (cornerPosition)
			{
				case CornerPosition.TopLeft:
					p = corners.Item4;
					return new Point(p.X - desiredWidth - paddingX, p.Y - desiredHeight - paddingY); //inverter

				case CornerPosition.BottomLeft:
					p = corners.Item2;
					return new Point(p.X - desiredWidth - paddingX, p.Y + paddingY); //inverter

				case CornerPosition.BottomRight:
					p = corners.Item3;
					return new Point(p.X + paddingX, p.Y - desiredHeight - paddingY);

				default:
					p = corners.Item1;
					return new Point(p.X + paddingX, p.Y + paddingY);
			}
		}

		private static AlertFormLocation ToAlertPosition(CornerPosition position)
		{
			// Each of the three named corners maps to a fixed alert location. Any other
			// CornerPosition value falls through to TopLeft, matching the default branch above.
			if (position == CornerPosition.TopLeft) return AlertFormLocation.BottomRight;
			else if (position == CornerPosition.BottomRight) return AlertFormLocation.BottomLeft;
			else if (position == CornerPosition.BottomLeft) return AlertFormLocation.TopRight;
			else return AlertFormLocation.TopLeft;
		}
	}
}
