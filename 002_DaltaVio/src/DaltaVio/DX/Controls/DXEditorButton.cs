/*
 * Turns ButtonOptions values into DevExpress buttons: header buttons on layout groups, editor
 * buttons on button edits, and image and tooltip settings on layout items. Each created button
 * stores its ButtonOptions in its Tag. Click and enable handlers read the options back from there
 * and call PushAction or Enabled. The file also maps mouse-downs on grid cells to clicks on
 * button-edit buttons, and toggles password masking on a button edit.
 */
using DevExpress.Utils;
using DevExpress.XtraBars.Docking2010;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.ButtonPanel;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraLayout;
using tornevo.Core;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.ButtonsPanelControl;

namespace DaltaVio.DX.Controls
{
	using System;
	using System.Linq;

	class DXEditorButton
	{
		public static void SetupCustomHeaderOptions(LayoutControlGroup lcg, params ButtonOptions[] buttons)
		{
			// Clearing first means a second call replaces the header buttons instead of appending
			// to them. The -= then += pair keeps exactly one click handler attached.
			lcg.CustomHeaderButtons.Clear();
			var cb = new List<GroupBoxButton>();
			foreach (var b in buttons)
			{
				var gb = CreateGroupBoxButton(b);
				cb.Add(gb);
			}
			lcg.CustomHeaderButtons.AddRange(cb.ToArray());
			lcg.CustomButtonClick -= PushActionDelegate;
			lcg.CustomButtonClick += PushActionDelegate;
			lcg.HeaderButtonsLocation = GroupElementLocation.AfterText;
		}

		public static GroupBoxButton CreateGroupBoxButton(ButtonOptions b)
		{
			var imageoptions = new DevExpress.XtraEditors.ButtonsPanelControl.ButtonImageOptions();
			imageoptions.ImageUri.Uri = b.ImageUri;
			// Enabled is evaluated once here, with the options themselves as argument. A null
			// Enabled delegate yields false.
			var gb = new DevExpress.XtraEditors.ButtonsPanelControl.GroupBoxButton(b.Caption, false, imageoptions, b.Enabled?.Invoke(b) ?? false, b.Caption);
			gb.Tag = b;
			if (!string.IsNullOrWhiteSpace(b.Tooltip)) gb.SuperTip = DXTooltip.CreateSuperToolTip(null, b.Tooltip, null);
			gb.GroupIndex = 1;
			return gb;
		}

		private static void PushActionDelegate(object sender, BaseButtonEventArgs e)
		{
			// This cast relies on every header button having been built by CreateGroupBoxButton,
			// so that its Tag holds ButtonOptions.
			var o = (ButtonOptions)e.Button.Properties.Tag;
			if (o.PushAction == null) return;
			o.PushAction(o);
		}

		internal static void InvokeEnabledCustomHeaderButtons(LayoutControlGroup lcgn)
		{
			// Re-evaluates each header button's Enabled delegate against its stored options. This
			// requires every header button to carry ButtonOptions whose Enabled is not null.
			lcgn.CustomHeaderButtons.ForEach(x =>
			{
				var bo = (ButtonOptions)x.Properties.Tag;
				var e = bo.Enabled;
				x.Properties.Enabled = e(bo);
			});
		}

		public static EditorButton[] AddEditorButtons(RepositoryItemButtonEdit edit, ButtonOptions[] buttons, bool enableonvaluechange = true, bool append = false)
		{
			// Unless appending, the edit is trimmed back to its first button, which survives every
			// call. With three buttons, index 2 and then index 1 are removed.
			if (!append)
			{
				while (edit.Buttons.Count > 1) edit.Buttons.RemoveAt(edit.Buttons.Count - 1);
			}
			var r = new List<EditorButton>();

			foreach (var bo in buttons)
			{
				ButtonPredefines bp = ButtonPredefines.Close;
				EditorButtonImageOptions io = null;
				EditorButton eb = null;
				// An image or image URI makes the button a Glyph button. Otherwise the options'
				// ButtonPredefines is used if it holds that enum type, and Close is the fallback.
				if (bo.ImageUri != null || bo.Image != null)
				{
					io = new EditorButtonImageOptions();
					io.Image = bo.Image as Image;
					io.ImageUri = bo.ImageUri;
					bp = ButtonPredefines.Glyph;
					eb = new EditorButton(io, bp, null);
				}
				else
				{
					if (bo.ButtonPredefines is ButtonPredefines) bp = (ButtonPredefines)bo.ButtonPredefines;
					eb = new EditorButton(bp);
				}
				eb.Caption = bo.Caption;
				eb.Tag = bo;

				if (bo.Enabled != null)
				{
					// The starting state comes from Enabled(null). Each later value change
					// re-evaluates Enabled with the editor as sender.
					eb.Enabled = bo.Enabled(null);
					if (enableonvaluechange)
					{
						edit.EditValueChanged += (sender, e) => eb.Enabled = bo.Enabled(sender);
					}
				}
				if (bo.PushAction != null)
				{
					edit.ButtonClick += (sender, e) =>
					{
						// Every button adds its own ButtonClick handler to the edit. Each handler
						// therefore compares the clicked button's Tag with its own options using
						// Equals, and runs PushAction only on a match.
						if (e.Button.Tag is ButtonOptions && ((ButtonOptions)e.Button.Tag).Equals(bo))
						{
							bo.PushAction(sender);
						}
					};
				}

				edit.Buttons.Add(eb);
				r.Add(eb);
			}

			return r.ToArray();
		}

		internal static void ClearCustomHeaderButtons(LayoutControlGroup lcg)
		{
			lcg.CustomHeaderButtons.Clear();
		}

		internal static void SetupLayoutItemOptions(LayoutControlItem lci, ButtonOptions? o)
		{
			// A null options value clears both the image and the tooltip; ClearLayoutItemOptions
			// relies on this.
			if (o.HasValue && o.Value.ImageUri != null)
			{
				lci.ImageOptions.ImageUri = o.Value.ImageUri;
				lci.ImageOptions.Alignment = ContentAlignment.MiddleLeft;
			}
			else lci.ImageOptions.ImageUri = null;
			if (o.HasValue && o.Value.Tooltip != null) lci.OptionsToolTip.ToolTip = o.Value.Tooltip;
			else lci.OptionsToolTip.ToolTip = null;
		}

		internal static void ClearLayoutItemOptions(LayoutControlItem lci)
		{
			SetupLayoutItemOptions(lci, null);
		}

		public static void EnableButtonEditClickEvents(GridView gridview, Action<EditorButton> OnButtonClick)
		{
			//handle events for button
			MouseEventHandler be = (sender, e) =>
			{
				// On each mouse-down the handler hit-tests the grid and shifts the point into the
				// cell's value area. It then asks the cell's button-edit view info which button
				// lies under the point. The row under the mouse is focused whenever the cell is a
				// button edit, even if no button was hit.
				var vi = gridview.GetViewInfo() as GridViewInfo;
				GridHitInfo hi = gridview.CalcHitInfo(e.Location);
				var cellinfo = vi.GetGridCellInfo(hi);

				if (!(cellinfo != null && cellinfo.Column != null && cellinfo.Column.View != null)) return;

				Point cellpoint = GetCellPoint(cellinfo, e.Location);

				// check the BaseEditViewInfo
				var editviewinfo = cellinfo.ViewInfo as ButtonEditViewInfo;
				if (editviewinfo == null) return;
				var pressedButton = editviewinfo.ButtonInfoByPoint(cellpoint);

				if (!(gridview.FocusedRowHandle == hi.RowHandle)) gridview.FocusedRowHandle = hi.RowHandle;
				if (pressedButton != null)
					OnButtonClick(pressedButton.Button);
			};
			gridview.MouseDown -= be;
			gridview.MouseDown += be;
		}

		protected static Point GetCellPoint(object cellInfo, Point point)
		{
			var ginfo = cellInfo as GridCellInfo;
			// For example, a mouse at (120, 45) over a cell value rect at (100, 40) gives (20, 5),
			// the point passed to ButtonInfoByPoint. A cell info that is not a GridCellInfo leaves
			// the point unchanged.
			if (ginfo != null) point.Offset(-ginfo.CellValueRect.X, -ginfo.CellValueRect.Y);
			return point;
		}

		/// <summary>
		/// Image URIs for the first button: "show" appears while the text is masked, "hide" while
		/// it is visible.
		/// </summary>
		static string icon_show = "show;Size16x16;Office2013";
		static string icon_hide = "hide;Size16x16;Office2013";

		internal static void EnableShowPasswordText(ButtonEdit be, bool startashidden)
		{
			// The first button becomes the toggle. PasswordChar '*' masks the text and '\0' shows
			// it as plain text.
			be.Properties.PasswordChar = '*';
			be.Properties.Buttons[0].Kind = ButtonPredefines.Glyph;

			if (startashidden)
			{
				be.Properties.PasswordChar = '*';
				be.Properties.Buttons[0].ImageUri = icon_show;
			}
			else
			{
				be.Properties.PasswordChar = '\0';
				be.Properties.Buttons[0].ImageUri = icon_hide;
			}

			be.ButtonClick += (sender, e) =>
			{
				// The current PasswordChar serves as the state. The handler does not check which
				// button was clicked, so any button of the edit flips it.
				if (be.Properties.PasswordChar == '*')
				{
					be.Properties.PasswordChar = '\0';
					be.Properties.Buttons[0].ImageUri = icon_hide;
				}
				else
				{
					be.Properties.PasswordChar = '*';
					be.Properties.Buttons[0].ImageUri = icon_show;
				}
			};
		}
	}
}
