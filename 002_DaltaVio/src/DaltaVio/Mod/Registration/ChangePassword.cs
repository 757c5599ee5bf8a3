/*
 * Lets the user set a new login password. The current password (only when askcurrent is set), the
 * new password and its confirmation are typed into masked editors laid out in one column. OK
 * checks them and stores the new password encrypted with the connection's password. On success the
 * host form closes with DialogResult.OK; after any failed check an error is shown and the form
 * stays open.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using tornevo.Core;

namespace DaltaVio.Mod.Registration
{
    /// <summary>
    /// Sets the login password of the installation (Options.opt_password, kept encrypted with the
    /// database password). Shown in the modal form it gets; OK closes that form with OK.
    /// askcurrent asks for the current password first.
    /// </summary>
    public class ChangePassword : MyUserControl
    {
        private readonly Form form;
        private readonly bool askcurrent;
        private readonly TextEdit teCurrent = new TextEdit();
        private readonly TextEdit teNew = new TextEdit();
        private readonly TextEdit teConfirm = new TextEdit();
        private readonly SimpleButton sbOK = new SimpleButton { Text = "OK" };

        public ChangePassword(Form form, bool askcurrent)
        {
            this.form = form;
            this.askcurrent = askcurrent;
            foreach (var te in new[] { teCurrent, teNew, teConfirm })
                te.Properties.UseSystemPasswordChar = true;
            var lc = new LayoutControl { Dock = DockStyle.Fill };
            lc.Controls.AddRange(new Control[] { teCurrent, teNew, teConfirm, sbOK });
            var current = lc.Root.AddItem("Τρέχων κωδικός", teCurrent);
            // Without askcurrent the current-password row is hidden, and the OK handler does not
            // read its editor.
            current.Visibility = askcurrent ? DevExpress.XtraLayout.Utils.LayoutVisibility.Always : DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            lc.Root.AddItem("Νέος κωδικός", teNew);
            lc.Root.AddItem("Επιβεβαίωση κωδικού", teConfirm);
            lc.Root.AddItem(string.Empty, sbOK).TextVisible = false;
            Controls.Add(lc);
            Size = new System.Drawing.Size(420, 200);
            sbOK.Click += sbOK_Click;
            Metadata = new MetaData(this, form);
        }

        private void sbOK_Click(object sender, EventArgs e)
        {
            // The expected current password is empty when none is stored. It is the decrypted
            // value when the stored one decrypts with the connection's password, and otherwise the
            // stored text as it is.
            string current = "";
            if (askcurrent && Configuration.options.opt_password != null
                && !alneria.API.DBTasks.Encryption.AESThenHMAC.TryDecryptWithPassword(Configuration.options.opt_password, Configuration.conn.Password, out current))
                current = Configuration.options.opt_password;
            // The comparison is exact, case included. With no stored password, the
            // current-password editor must be left empty to match "".
            if (askcurrent && teCurrent.Text != current)
            {
                Configuration.Out.ShowError(Resource1.Wrong_password);
                return;
            }
            // An empty new password, or a confirmation that differs, gets the same message as a
            // wrong current password.
            if (string.IsNullOrEmpty(teNew.Text) || teNew.Text != teConfirm.Text)
            {
                Configuration.Out.ShowError(Resource1.Wrong_password);
                return;
            }
            // Only the encrypted text is written. It goes to the Options table as the
            // @opt_password parameter, with the condition opt_visible = 1.
            var encrypted = alneria.API.DBTasks.Encryption.AESThenHMAC.SimpleEncryptWithPassword(teNew.Text, Configuration.conn.Password);
            Configuration.conn.UpdateLocalRecords("Options", "opt_visible = 1",
                new[] { Configuration.conn.Db.DbParameter("@opt_password", encrypted) });
            form.DialogResult = DialogResult.OK;
            form.Close();
        }
    }
}
