namespace DevExpress.MailClient.Win {
    using System.Linq;
    using System.Windows.Forms;
    using DaltaVio;
    using DevExpress.XtraEditors;
    using tornevo.Core.ORM.Model;
    using tornevo.Core.PersistentData;

    /// <summary>
    /// Picks the voucher type of a new invoice from the flat list of the active voucher types (not the
    /// cancel and credit vouchers, which an invoice's Cancel and Credit make).
    /// OK (or a double click) returns the type in Code.
    /// </summary>
    public class frmVoucherTypesSelect : MyNotDirectXForm, ICaption<int> {
        readonly ListBoxControl list = new ListBoxControl { Dock = DockStyle.Fill };

        public frmVoucherTypesSelect() {
            Text = "Επιλογή τύπου παραστατικού";
            Size = new System.Drawing.Size(480, 620);
            StartPosition = FormStartPosition.CenterParent;
            list.DisplayMember = nameof(VoucherType.Caption);
            list.DataSource = ObjectLists.VoucherTypes.Where(v => v.IsInitial && v.Enabled && !v.IsNotActiveByUser && v.AvailableInModuleResult.Finished).ToList();
            list.DoubleClick += (s, e) => { if (list.SelectedItem != null) { DialogResult = DialogResult.OK; Close(); } };
            var buttons = new PanelControl { Dock = DockStyle.Bottom, Height = 40 };
            var ok = new SimpleButton { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Right, Width = 100 };
            var cancel = new SimpleButton { Text = DaltaVio.Resource1.Cancel, DialogResult = DialogResult.Cancel, Dock = DockStyle.Right, Width = 100 };
            buttons.Controls.Add(ok);
            buttons.Controls.Add(cancel);
            Controls.Add(list);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        public int Code {
            get { return (list.SelectedItem as VoucherType)?.Code ?? 0; }
            set { }
        }

        public string Caption { get { return (list.SelectedItem as VoucherType)?.Caption; } }

        public string GetCaption<T>(T context) { return Caption; }
    }
}
