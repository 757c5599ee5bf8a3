/*
 * Asks for an e-mail address in a drop-down filled from the given addresses, with OK and Cancel
 * buttons bound to Enter and Escape. The caller reads Email once the dialog closes with OK.
 */
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace DaltaVio.Mod.Registration
{
    /// <summary>
    /// Asks for the e-mail address to send the password recovery to, offering the verified
    /// addresses of the installation.
    /// </summary>
    public class PasswordRecoveryForm : MyXtraForm
    {
        private readonly ComboBoxEdit cbEmail = new ComboBoxEdit { Dock = DockStyle.Top };

        public PasswordRecoveryForm(string[] emails)
        {
            Text = "Ανάκτηση κωδικού";
            Size = new System.Drawing.Size(420, 140);
            cbEmail.Properties.Items.AddRange(emails);
            // The first address is preselected. With an empty array the box starts blank.
            if (emails.Length > 0) cbEmail.SelectedIndex = 0;
            var buttons = new PanelControl { Dock = DockStyle.Bottom, Height = 40 };
            var ok = new SimpleButton { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Right, Width = 100 };
            var cancel = new SimpleButton { Text = Resource1.Cancel, DialogResult = DialogResult.Cancel, Dock = DockStyle.Right, Width = 100 };
            buttons.Controls.Add(ok);
            buttons.Controls.Add(cancel);
            Controls.Add(buttons);
            Controls.Add(cbEmail);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>
        /// Returns the text shown in the box when read, not a selected index.
        /// </summary>
        public string Email => cbEmail.Text;
    }
}
