namespace DevExpress.MailClient.Win {
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using DaltaVio;
    using DaltaVio.DX.Forms;
    using DevExpress.MailClient.Win.Forms;
    using DevExpress.Utils.Menu;
    using DevExpress.XtraGrid;
    using DevExpress.XtraGrid.Views.Grid;
    using DevExpress.XtraNavBar;
    using tornevo.Core.ORM.Model;
    using tornevo.Core.PersistentData;

    /// <summary>
    /// Items and services module: the list of sales or purchase items; a double click or Enter
    /// opens the item dialog.
    /// </summary>
    public class Items : BaseModuleCollection<Item> {
        public override string ModuleName { get { return Resource1.Item; } }

        public Items() {
            gridControl = new GridControl { Dock = DockStyle.Fill };
            gridView = new GridView(gridControl);
            gridControl.MainView = gridView;
            // The list's columns, captioned as the item dialog captions them (without columns of
            // its own the grid would show every property of the record under its code name).
            gridView.Columns.AddVisible(nameof(Item.CodeName), "Κωδικός");
            gridView.Columns.AddVisible(nameof(Item.Description), "Περιγραφή");
            gridView.Columns.AddVisible(nameof(Item.ItemCategoryFullPath), "Κατηγορία");
            gridView.Columns.AddVisible(nameof(Item.UnitMeasurementName), "Μονάδα μέτρησης");
            gridView.Columns.AddVisible(nameof(Item.Unitvalue), "Τιμή μονάδας");
            Controls.Add(gridControl);
        }

        protected override GridControl Grid { get { return gridControl; } }

        protected override List<Item> GetData(bool issales) {
            return ObjectLists.Items.Where(i => i.IsSales == issales).ToList();
        }

        protected override void CreateNavBarItems(NavBarGroup group) {
            group.SelectedLink = AddNavBarItem(group, Resource1.ItemForm_ItemSales, true, "business objects/bo_product.svg", true);
            AddNavBarItem(group, Resource1.ItemForm_ItemPurchases, false, "business objects/bo_product.svg", false);
        }

        protected override void ShowData(NavBarItem item) {
            var data = (ModuleData)item.Tag;
            ShowData(new ModuleData(GetData(data.Issales), data.Issales), item.Caption);
        }

        internal override void ShowModule(bool firstShow, NavBarGroup group) {
            base.ShowModule(firstShow, group);
            if (firstShow && group?.SelectedLink != null)
                ShowData(group.SelectedLink.Item);
        }

        protected override frmCommon OpenEditForm(Item obj, IDXMenuManager menuManager, List<int> prefilledvouchertypes = null) {
            if (obj.Code == -1) obj.IsSales = CurrentKey?.Issales ?? true;
            return new frmEditItem(obj, prefilledvouchertypes, true, menuManager);
        }

        /// <summary>
        /// Opens the item dialog for item (Code -1 for a new one); afterwards the item carries the
        /// code of the saved record.
        /// </summary>
        public static DialogResult EditItem(Item item, MyRibbonForm owner, List<int> vouchertypes = null) {
            using (var frm = new frmEditItem(item, vouchertypes, true, owner?.Ribbon)) {
                if (frm.DialogResult == DialogResult.Abort)
                    return frm.DialogResult;
                FormUtils.PlaceFormCenter(frm, new Size(720, 560), _Program.mainFormNew, 9, 9, false, new Size(720, 560));
                var result = frm.ShowDialog(owner);
                if (item.Code == -1 && result == DialogResult.OK)
                    item.Code = frm.NewCode;
                return result;
            }
        }
    }
}
