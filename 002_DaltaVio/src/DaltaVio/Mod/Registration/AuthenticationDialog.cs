using System;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using alneria.API.DBTasks.Encryption;
using tornevo.Core;
using tornevo.Core.API.Utils;

namespace DaltaVio.Mod.Registration
{
    /// <summary>
    /// Asks for the credentials of an outside service (a user name and a password or key), filled
    /// from where they are kept and, when the user chooses to, kept there again. The base dialog
    /// keeps them in fields of the company options (username_field, password_field; the password
    /// encrypted with the database password); the derived dialogs keep them in a file or in option
    /// items. Opened in a dialog through MetaData.OpenUserControlInModal; Cancelled tells whether
    /// the user gave up, Username and Password hold what was entered.
    /// </summary>
    public class AuthenticationDialog : MyUserControl
    {
        protected LayoutControl layoutControl1;
        protected HyperlinkLabelControl lDescription;
        protected TextEdit teUsername;
        protected TextEdit tePassword;
        protected CheckEdit ceSave;
        protected SimpleButton sbOK, sbCancel;

        protected string username_field;
        protected string password_field;
        protected string url_field;
        protected bool optiontosave;

        public string Username { get; set; }
        public string Password { get; set; }
        public string Url { get; set; }

        public AuthenticationDialog()
        {
            BuildLayout(null, null);
            this.Load += AuthenticationDialog_Load;
        }

        public AuthenticationDialog(Form parentform, string description, string username_field, string password_field, bool optiontosave, string group_title = null)
            : this(parentform, description, username_field, password_field, null, optiontosave, group_title)
        {
        }

        public AuthenticationDialog(Form parentform, string description, string username_field, string password_field, string url_field, bool optiontosave, string group_title = null)
        {
            this.username_field = username_field;
            this.password_field = password_field;
            this.url_field = url_field;
            this.optiontosave = optiontosave;
            BuildLayout(description, group_title);
            Metadata = new MetaData(this, parentform, false, false);
            // The window is titled with the group title, else with what is asked.
            Title = group_title ?? System.Text.RegularExpressions.Regex.Replace(description ?? "", "<[^>]+>", "");
            this.Load += AuthenticationDialog_Load;
        }

        void BuildLayout(string description, string group_title)
        {
            layoutControl1 = new LayoutControl { Dock = DockStyle.Fill };
            lDescription = new HyperlinkLabelControl { Text = description ?? "", AutoSizeMode = LabelAutoSizeMode.Vertical };
            lDescription.HyperlinkClick += lDescription_HyperlinkClick;
            teUsername = new TextEdit { Name = "teUsername" };
            tePassword = new TextEdit { Name = "tePassword" };
            tePassword.Properties.PasswordChar = '*';
            ceSave = new CheckEdit { Text = "Αποθήκευση στοιχείων", Checked = true };
            sbOK = new SimpleButton { Text = "OK" };
            sbCancel = new SimpleButton { Text = Resource1.Cancel };
            sbOK.Click += (o, e) => Close(false);
            sbCancel.Click += (o, e) => Close(true);

            var root = layoutControl1.Root;
            if (!string.IsNullOrEmpty(group_title)) root.Text = group_title;
            root.TextVisible = !string.IsNullOrEmpty(group_title);
            root.AddItem("", lDescription).TextVisible = false;
            root.AddItem(Resource1.MyData_Credentials_Username, teUsername);
            root.AddItem(Resource1.MyData_Credentials_Password, tePassword);
            root.AddItem("", ceSave).TextVisible = false;
            root.AddItem("", sbOK).TextVisible = false;
            root.AddItem("", sbCancel).TextVisible = false;
            Controls.Add(layoutControl1);
            Size = new System.Drawing.Size(420, 260);
        }

        protected virtual void AuthenticationDialog_Load(object sender, EventArgs e)
        {
            string username = null, pass = null, url = null;
            ReadCredentials(username_field, password_field, url_field, ref username, ref pass, ref url);
            teUsername.Text = username ?? "";
            tePassword.Text = pass ?? "";
            Url = url;
            // Only a password (or key) is asked when its field alone is named.
            if (username_field == null && password_field != null)
                layoutControl1.GetItemByControl(teUsername).Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            layoutControl1.GetItemByControl(ceSave).Visibility = optiontosave ? DevExpress.XtraLayout.Utils.LayoutVisibility.Always : DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
        }

        protected virtual void lDescription_HyperlinkClick(object sender, HyperlinkClickEventArgs e)
        {
            if (!string.IsNullOrEmpty(e.Link)) ProcessUtils.StartProcess(e.Link);
        }

        /// <summary>Reads the stored credentials from the company options.</summary>
        protected virtual void ReadCredentials(string username_field, string password_field, string url_field, ref string username, ref string pass, ref string url)
        {
            Configuration.options?.ReadCredentials(username_field, password_field, ref username, ref pass);
        }

        /// <summary>
        /// Takes the entered values; when the user chose to keep them, writes them to the company
        /// options (the password encrypted with the database password).
        /// </summary>
        public virtual void StoreCredentials()
        {
            Username = teUsername.Text.Trim();
            Password = tePassword.Text.Trim();
            if (!optiontosave || !ceSave.Checked || Configuration.options == null) return;
            var options = Configuration.options;
            bool changed = false;
            if (username_field != null) changed |= SetOption(options, username_field, Username);
            if (password_field != null)
            {
                var key = Configuration.conn?.Password;
                changed |= SetOption(options, password_field, string.IsNullOrEmpty(key) || string.IsNullOrEmpty(Password) ? Password : AESThenHMAC.SimpleEncryptWithPassword(Password, key));
            }
            if (changed) options.SaveChanges();
        }

        static bool SetOption(object options, string field, string value)
        {
            var p = options.GetType().GetProperty(field, BindingFlags.Public | BindingFlags.Instance);
            if (p == null) return false;
            p.SetValue(options, value);
            return true;
        }

        void Close(bool cancelled)
        {
            Cancelled = cancelled;
            if (!cancelled) StoreCredentials();
            // The dialog window, not the container the control sits in (a form itself, TopLevel = false).
            var form = TopLevelControl as Form;
            if (form != null)
            {
                form.DialogResult = cancelled ? DialogResult.Cancel : DialogResult.OK;
                form.Close();
            }
        }

        /// <summary>The credentials kept in the company options, without asking.</summary>
        public static Tuple<string, string, string> ReadHeadlessOptions(string username_field, string password_field, string url_field)
        {
            string username = null, pass = null;
            Configuration.options?.ReadCredentials(username_field, password_field, ref username, ref pass);
            return new Tuple<string, string, string>(username, pass, null);
        }
    }

    /// <summary>
    /// The same dialog for credentials kept as option items (per provider: user name, password,
    /// address).
    /// </summary>
    public class AuthenticationDialogOptionsItems : AuthenticationDialog
    {
        readonly alneria.ORM.Model.OptionsItem item_username, item_password, item_url;
        readonly string description_hyperlink;

        public AuthenticationDialogOptionsItems()
        {
        }

        public AuthenticationDialogOptionsItems(Form parentform, alneria.ORM.Model.OptionsItem item_username, alneria.ORM.Model.OptionsItem item_password, alneria.ORM.Model.OptionsItem item_url, string description, string description_hyperlink, bool optiontosave = true)
            : base(parentform, description, null, null, null, optiontosave)
        {
            this.item_username = item_username;
            this.item_password = item_password;
            this.item_url = item_url;
            this.description_hyperlink = description_hyperlink;
        }

        protected override void ReadCredentials(string username_field, string password_field, string url_field, ref string username, ref string pass, ref string url)
        {
            Configuration.options?.ReadCredentialsOptionsItems(item_username, item_password, item_url, ref username, ref pass, ref url);
        }

        protected override void lDescription_HyperlinkClick(object sender, HyperlinkClickEventArgs e)
        {
            var link = string.IsNullOrEmpty(e.Link) ? description_hyperlink : e.Link;
            if (!string.IsNullOrEmpty(link)) ProcessUtils.StartProcess(link);
        }

        public override void StoreCredentials()
        {
            Username = teUsername.Text.Trim();
            Password = tePassword.Text.Trim();
            if (!optiontosave || !ceSave.Checked || Configuration.options == null) return;
            Store(item_username, Username);
            Store(item_password, Password);
        }

        static void Store(alneria.ORM.Model.OptionsItem item, string value)
        {
            if (item == null) return;
            var v = Configuration.options.ReloadItemValue(item) ?? new tornevo.Core.ORM.Model.OptionsItemValue(Configuration.opt_code, item, value);
            v.SetValue(value);
            var r = v.SaveChanges();
            if (!r.Finished) Configuration.Out.ShowDialog(r.GetFirstError);
        }
    }
}
