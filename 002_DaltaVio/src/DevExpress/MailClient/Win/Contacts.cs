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
    /// Customers and suppliers module: the list of contacts in a grid; a double click or Enter
    /// opens the customer dialog.
    /// </summary>
    public class Contacts : BaseModuleCollection<Individual> {
        public override string ModuleName { get { return Resource1.Customer; } }

        public Contacts() {
            gridControl = new GridControl { Dock = DockStyle.Fill };
            gridView = new GridView(gridControl);
            gridControl.MainView = gridView;
            // The list's columns: who the contact is and how to reach them (without columns of its
            // own the grid would show every property of the record).
            gridView.Columns.AddVisible(nameof(Individual.IntCode), "Κωδικός");
            gridView.Columns.AddVisible(nameof(Individual.FullName), "Επωνυμία");
            gridView.Columns.AddVisible(nameof(Individual.AFM), Resource1.AFM);
            gridView.Columns.AddVisible(nameof(Individual.Phone1), "Τηλέφωνο");
            gridView.Columns.AddVisible(nameof(Individual.Email), "Email");
            gridView.Columns.AddVisible(nameof(Individual.Area), "Πόλη");
            Controls.Add(gridControl);
        }

        protected override GridControl Grid { get { return gridControl; } }

        protected override List<Individual> GetData(bool issales) {
            ObjectLists.ResetContacts();    // the customers as saved now (a customer saved from its form since the list was read)
            return ObjectLists.Customers.Where(c => (c.IsSales ?? true) == issales).ToList();
        }

        protected override void CreateNavBarItems(NavBarGroup group) {
            group.SelectedLink = AddNavBarItem(group, Resource1.Customer, true, "people/customer.svg", true);
            AddNavBarItem(group, Resource1.Customer_Purchases, false, "people/customer.svg", false);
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

        protected override frmCommon OpenEditForm(Individual obj, IDXMenuManager menuManager, List<int> prefilledvouchertypes = null) {
            if (obj.IsSales == null) obj.IsSales = CurrentKey?.Issales ?? true;
            return new frmEditCustomer(obj, menuManager);
        }

        /// <summary>
        /// Opens the customer dialog for contact (Code -1 for a new one); afterwards the contact
        /// carries the code of the saved record.
        /// </summary>
        public static DialogResult EditContact(Individual contact, MyRibbonForm owner, List<int> vouchertypes = null, bool disabled = false) {
            using (var frm = new frmEditCustomer(contact, owner?.Ribbon, disabled)) {
                if (frm.DialogResult == DialogResult.Abort)
                    return frm.DialogResult;
                FormUtils.PlaceFormCenter(frm, new Size(720, 560), _Program.mainFormNew, 9, 9, false, new Size(720, 560));
                var result = frm.ShowDialog(owner);
                if (contact.Code == -1 && result == DialogResult.OK)
                    contact.Code = frm.NewCode;
                return result;
            }
        }
    }
}
