namespace DevExpress.MailClient.Win {
    using System.Windows.Forms;
    using DaltaVio;
    using DevExpress.XtraEditors;
    using tornevo.Core.ORM.Model;

    /// <summary>
    /// Picks the voucher type of a new invoice from the tree of voucher types (a check on a leaf
    /// chooses it). OK returns the type in Code.
    /// </summary>
    public class frmInvoiceTreeSelect : MyNotDirectXForm, ICaption<int> {
        readonly ucInvoicesTreeForSelection tree = new ucInvoicesTreeForSelection { Dock = DockStyle.Fill };

        public frmInvoiceTreeSelect() {
            Text = "Επιλογή τύπου παραστατικού";
            Size = new System.Drawing.Size(480, 620);
            StartPosition = FormStartPosition.CenterParent;
            var buttons = new PanelControl { Dock = DockStyle.Bottom, Height = 40 };
            var ok = new SimpleButton { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Right, Width = 100 };
            var cancel = new SimpleButton { Text = DaltaVio.Resource1.Cancel, DialogResult = DialogResult.Cancel, Dock = DockStyle.Right, Width = 100 };
            buttons.Controls.Add(ok);
            buttons.Controls.Add(cancel);
            Controls.Add(tree);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        public int Code {
            get { return tree.SelectedNode?.Tag is int code ? code : 0; }
            set { }
        }

        public string Caption { get { return tree.SelectedNode?.GetDisplayText(0); } }

        public string GetCaption<T>(T context) { return Caption; }
    }
}
