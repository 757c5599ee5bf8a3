/*
 * Drives a drop-down button whose popup lists coded, captioned items as check items in one group.
 * Choosing an item, by click or through SetSelectedItem, stores it as SelectedItem, checks it,
 * shows its caption on the button and raises CheckedItemChanged. UpdateItems rebuilds the popup
 * and PopupItems from a new list. The old selection is checked again only if the same instance is
 * still in that list.
 */
using DevExpress.Utils.Menu;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using tornevo.Core;
using tornevo.Core.ORM.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace DaltaVio.DX.Controls
{
	public class DropDownButtonCreator<T> where T : class, ICaption<int>
	{
		public delegate void ReloadHandler(object sender, EventArgs e);

		public delegate bool EnabledHandler(object tsi);

		public delegate void CheckedItemHandler(T c);

		public T SelectedItem { get; private set; }

		public DevExpress.XtraEditors.DropDownButton Control { get; private set; }

		DevExpress.XtraBars.BarManager barmanager { get; set; }

		public DropDownButtonCreator(DevExpress.XtraEditors.DropDownButton ddb_editor, BarManager manager, List<T> popupitems, T selecteditem = null)
		{
			// The manager must be stored before UpdateItems builds the popup with it. PopupItems
			// must exist before SetSelectedItem searches it.
			barmanager = manager;
			Control = ddb_editor;
			UpdateItems(popupitems);
			if (selecteditem != null) SetSelectedItem(selecteditem);
		}

		public void UpdateItems(List<T> popupitems)
		{ Control.DropDownControl = CreatePopup(barmanager, popupitems); }

		public event CheckedItemHandler CheckedItemChanged;

		public List<BarCheckItem> PopupItems { get; set; }

		private PopupMenu CreatePopup(BarManager manager, List<T> items, int groupindex = 1)
		{
			PopupMenu pm = new PopupMenu();
			pm.Manager = manager;
			PopupItems = new List<DevExpress.XtraBars.BarCheckItem>();
			PopupItems.AddRange(items.Select(x => CreatePopupItem(x, groupindex)).ToList());
			pm.AddItems(PopupItems.ToArray());
			UpdateCheckedState();

			PopupItems.ForEach(x => x.ItemClick += ItemClicked);

			return pm;
		}

		private DevExpress.XtraBars.BarCheckItem CreatePopupItem(T item, int groupindex)
		{
			var bci = new DevExpress.XtraBars.BarCheckItem();
			// AllowAllUp lets the group have no checked item at all, so a freshly built popup can
			// start with nothing checked.
			bci.AllowAllUp = true;
			bci.GroupIndex = groupindex;
			bci.Name = item.Code.ToString();
			bci.Caption = item.GetCaption(new System.Drawing.Size(24, 24));
			bci.AllowHtmlText = DevExpress.Utils.DefaultBoolean.True;
			bci.Tag = item;

			return bci;
		}

		public void UpdateCheckedState()
		{
			// The match is by reference, so an equal but distinct item from a new list is not
			// checked. This method only sets Checked to true; it never unchecks anything.
			var w = PopupItems.FirstOrDefault(x => x.Tag is T && x.Tag == SelectedItem);
			if (w != null) w.Checked = true;
		}

		public void SetSelectedItem(T item)
		{
			// The lookup is by Code, and the stored item is the popup's own instance rather than
			// the argument, so later reference checks match. The argument's Code must exist among
			// the popup items.
			var bci = PopupItems.FirstOrDefault(x => (x.Tag as T).Code == item.Code);
			SelectedItem = bci.Tag as T;
			UpdateCheckedState();
			UpdateSelectedText(SelectedItem);

			if (CheckedItemChanged != null) CheckedItemChanged(SelectedItem);
		}

		void UpdateSelectedText(T item)
		{
			if (Control != null && SelectedItem != null)
			{
				Control.Text = SelectedItem.GetCaption(new System.Drawing.Size(20, 20));
			}
		}

		private void ItemClicked(object sender, ItemClickEventArgs e)
		{
			if (e.Item != null)
			{
				var tag = (T)e.Item.Tag;
				// Clicking the item that is already selected does nothing, so CheckedItemChanged
				// fires only when the selection actually changes.
				if (SelectedItem == null || tag.Code != SelectedItem.Code)
				{
					SetSelectedItem(tag);
				}
			}
		}
	}
}
