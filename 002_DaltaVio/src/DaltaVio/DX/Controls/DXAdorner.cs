/*
 * Attaches a critical-style badge with the given text to the top-right of a target element. It
 * reuses the badge passed in, or else one already bound to that target, and only creates a new one
 * if neither exists.
 */
using DevExpress.Utils.VisualEffects;
using System.Drawing;
using System.Linq;

namespace DaltaVio.DX.Controls
{
	static class DXAdorner
	{
		public static void InitBadge(this AdornerUIManager adorner, string text, object target, Badge badge = null)
		{
			badge = badge ?? adorner.Elements.OfType<Badge>().FirstOrDefault(x => x.TargetElement == target);
			badge = badge ?? new Badge();

			badge.BeginUpdate();
			badge.Properties.PaintStyle = BadgePaintStyle.Critical;
			badge.Properties.Location = ContentAlignment.TopRight;
			badge.TargetElement = target;
			badge.Properties.Text = text;
			badge.EndUpdate();
			adorner.Elements.Add(badge);
		}
	}
}
