/*
 * Gives items of a checked list box a tooltip whose text is the item's Tag, but only when that Tag
 * is a string. It does this by hooking the control's tooltip controller and creates a controller
 * if the control has none.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using System.Windows.Forms;

namespace DaltaVio.DX.Controls
{
	public class DXCheckedListBoxControl
	{
		public static void SetupTooltipOnItems(BaseCheckedListBoxControl clbc)
		{
			if (clbc.ToolTipController == null) clbc.ToolTipController = new ToolTipController();
			// The handler is a static method, so removing it before adding it again keeps repeated
			// setup calls from attaching it twice.
			clbc.ToolTipController.GetActiveObjectInfo -= BaseListBoxControl_GetActiveObjectInfo;
			clbc.ToolTipController.GetActiveObjectInfo += BaseListBoxControl_GetActiveObjectInfo;
		}

		private static void BaseListBoxControl_GetActiveObjectInfo(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e)
		{
			if (e.SelectedControl is BaseCheckedListBoxControl)
			{
				var clbc = e.SelectedControl as BaseCheckedListBoxControl;

				int index = clbc.IndexFromPoint(e.ControlMousePosition);

				// IndexFromPoint returns -1 over empty space, so no tooltip is shown there.
				if (index > -1 && clbc.Items.Count > index)
				{
					var item = clbc.Items[index];
					var tag = item?.Tag as string;
					if (tag != null)
						e.Info = new ToolTipControlInfo(index, tag);
				}
			}
		}
	}
}
