/*
 * Loads and saves dialog credentials in a JSON settings file named by the static Filename. Reads
 * go through CommonAPI_core.ReadCredentials using the dialog's key names, and writes go through
 * CommonAPI.WriteJsonSettings. ReadHeadlessFile does the same read without showing a dialog.
 * AuthenticationDialog_myDATA fixes the keys to "userid", "secretkey" and "mydataurl", uses the
 * myDATA credentials filename and passes false for optiontosave. It also relabels the username and
 * password items. Because Filename is static, constructing either dialog changes the file for
 * every instance and for the static reader.
 */
using tornevo.Core.ServiceReference;
namespace DaltaVio.Mod.Registration
{
    using DevExpress.XtraEditors;
    using tornevo.Core;
    using tornevo.Core.API;
    using tornevo.Core.API.Utils;
    using tornevo.Core.WebRequests.MyData;
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using Tlk.API.Licensing;

    public class AuthenticationDialogToFile : AuthenticationDialog
    {
        /// <summary>
        /// Shared by all instances and by ReadHeadlessFile, and overwritten by each full
        /// constructor, so the most recently constructed dialog decides which file is used.
        /// </summary>
        public static string Filename { get; set; }
        private IContainer components = null;



        /// <summary>
        /// Leaves the static Filename untouched.
        /// </summary>
        public AuthenticationDialogToFile()
        {
            InitializeComponent();

        }

        public AuthenticationDialogToFile(
            Form parentform,
            string description,
            string username_field,
            string password_field,
            string url_field,
            string filename,
            bool optiontosave,
            string group_title = null
            ) : base(
                parentform,
                description,
                username_field,
                password_field,
                url_field,
                optiontosave,
                group_title
                )
        {
            Filename = filename;
        }

        protected override void ReadCredentials(
            string username_field,
            string password_field,
            string url_field,
            ref string username,
            ref string pass,
            ref string url
            )
        {
            // Fills the ref arguments only when the read finished. Otherwise they keep the values
            // the caller passed in.
            Result<AppCredentials> Read = CommonAPI_core.ReadCredentials(
                username_field, password_field,
                url_field, Filename
                );
            if(Read.Finished)
            {
                username = Read.Object.UserId;
                pass = Read.Object.SecretKey;
                url = Read.Object.BaseUrl;
            }

        }




        /// <summary>
        /// Reads whatever Filename currently holds, so Filename must be set first, either directly
        /// or by constructing a dialog. Returns (user id, secret key, base URL), or null when the
        /// read did not finish.
        /// </summary>
        public static Tuple<string, string, string> ReadHeadlessFile(
            string username_field,
            string password_field,
            string url_field
            )
        {
            Result<AppCredentials> Read = CommonAPI_core.ReadCredentials(
                username_field, password_field,
                url_field, Filename
                );
            if (Read.Finished)
            {
                return new Tuple<string, string, string> (Read.Object.UserId, Read.Object.SecretKey, Read.Object.BaseUrl);
            }

            return null;
        }

        public override void StoreCredentials()
        {
            Dict ToStore = new Dict();

            // Writes only when both key names exist and both trimmed texts are non-blank, and the
            // URL is never written. Example: username "abc " with password " " writes nothing, yet
            // Username still becomes "abc" and Password becomes "".
            if (username_field != null && password_field != null
                && !string.IsNullOrWhiteSpace(teUsername.Text.Trim()) && !string.IsNullOrWhiteSpace(tePassword.Text.Trim())
                )
            {
                ToStore[username_field] = teUsername.Text.Trim();
                ToStore[password_field] = tePassword.Text.Trim();
                CommonAPI.WriteJsonSettings(ToStore, Filename);
            }

            // These run whether or not the file was written, so callers always get the trimmed
            // entered values.
            Password = tePassword.Text.Trim();
            Username = teUsername.Text.Trim();

        }

        /// <summary>
        /// Disposes this class's own components container, then passes control to the base Dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }

        #endregion
    }

    public class AuthenticationDialog_myDATA : AuthenticationDialogToFile
    {
        private IContainer components = null;




        public AuthenticationDialog_myDATA()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The three key names become the JSON property names that are read and written.
        /// </summary>
        public AuthenticationDialog_myDATA(
            Form parentform)
             : base(
                parentform,
                DaltaVio.Resource1.myDATA_CredentialsDescription,
                "userid",
                "secretkey",
                "mydataurl",
                MyDataRequest.myDATACredentialsFilename,
                false
                )
        {
            // Replaces the username and password item labels with resource strings.
            layoutControl1.GetItemByControl(teUsername).Text = DaltaVio.Resource1.MyData_Credentials_Username;
            layoutControl1.GetItemByControl(tePassword).Text = DaltaVio.Resource1.MyData_Credentials_Password;
        }

        /// <summary>
        /// Opens a fixed video address. Any exception from starting the process is swallowed, so
        /// the click never throws.
        /// </summary>
        protected override void lDescription_HyperlinkClick(object sender, DevExpress.Utils.HyperlinkClickEventArgs e)
        {
            try
            {
                ProcessUtils.StartProcess("https://player.vimeo.com/video/487858242");
            }
            catch (System.Exception)
            {
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }

        #endregion
    }
}
