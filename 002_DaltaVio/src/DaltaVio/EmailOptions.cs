/*
 * Provides the email settings panel: a three-option radio group beside SMTP host, port, username
 * and password editors, laid out in a table. The constructor builds the controls, attaches
 * metadata for the parent form and sizes that form's client area to fit the panel. Choosing the
 * third option enables the four SMTP editors, and either of the first two disables them. The
 * editors' starting state comes from the designer resources until the selection first changes.
 */
using System.Windows.Forms;
using tornevo.Core;
using tornevo.Core.API;
using static DevExpress.Data.Helpers.QueryResultDefaultValues;
using DevExpress.XtraEditors;

namespace DaltaVio
{
    public class EmailOptions : MyUserControl, IUCExtension
    {
        System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Sizes the parent after InitializeComponent so the size applied from resources is used;
        /// any failure is logged and swallowed, which leaves the control only partly set up.
        /// </summary>
        public EmailOptions(Form parentform)
        {
            try
            {
                this.InitializeComponent();
                this.Metadata = new MetaData(this, parentform);
                parentform.ClientSize = this.Size;
                this.HasFixedSize = false;
            }
            catch (System.Exception e)
            {
                Log.Exc(e);
            }
        }

        private void EmailOptions_Load(object sender, System.EventArgs e)
        {
            Configuration.Out.RestoreCursor();
            base.Visible = true;
        }

        /// <summary>
        /// Index 2 enables all four SMTP editors and indices 0 and 1 disable them; any other index,
        /// such as -1 for no selection, leaves them as they are.
        /// </summary>
        private void radioGroup1_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (radioGroup1.SelectedIndex == 0 || radioGroup1.SelectedIndex == 1)
            {
                this.smtpUsernameTextEdit.Enabled = false;
                this.smtpPasswordTextEdit.Enabled = false;
                this.smtpHostTextEdit.Enabled = false;
                this.smtpPortTextEdit.Enabled = false;
            }
            else if (radioGroup1.SelectedIndex == 2)
            {
                this.smtpUsernameTextEdit.Enabled = true;
                this.smtpPasswordTextEdit.Enabled = true;
                this.smtpHostTextEdit.Enabled = true;
                this.smtpPortTextEdit.Enabled = true;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EmailOptions));
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.radioGroup1 = new RadioGroup();
            this.UsernameLabelControl = new Helpers.LabelIconControl();
            this.PasswordLabelControl = new Helpers.LabelIconControl();
            this.smtpUsernameTextEdit = new TextEdit();
            this.smtpPasswordTextEdit = new TextEdit();
            this.smtpHostTextEdit = new TextEdit();
            this.smptHostLabel = new Helpers.LabelIconControl();
            this.smtpPortTextEdit = new TextEdit();
            this.smtpPortLabel = new Helpers.LabelIconControl();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this.smtpPortTextEdit.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.radioGroup1.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.smtpUsernameTextEdit.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.smtpPasswordTextEdit.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.smtpHostTextEdit.Properties).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.smtpPortTextEdit, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.radioGroup1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.UsernameLabelControl, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.PasswordLabelControl, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.smtpUsernameTextEdit, 2, 2);
            this.tableLayoutPanel1.Controls.Add(this.smtpPasswordTextEdit, 2, 3);
            this.tableLayoutPanel1.Controls.Add(this.smtpHostTextEdit, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.smptHostLabel, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.smtpPortLabel, 1, 1);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // smtpPortTextEdit
            // 
            resources.ApplyResources(this.smtpPortTextEdit, "smtpPortTextEdit");
            this.smtpPortTextEdit.Name = "smtpPortTextEdit";
            this.smtpPortTextEdit.Properties.Mask.EditMask = resources.GetString("smtpPortTextEdit.Properties.Mask.EditMask");
            this.smtpPortTextEdit.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("smtpPortTextEdit.Properties.Mask.MaskType")));
            // 
            // radioGroup1
            // 
            resources.ApplyResources(this.radioGroup1, "radioGroup1");
            this.radioGroup1.Name = "radioGroup1";
            this.radioGroup1.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("radioGroup1.Properties.Items"), resources.GetString("radioGroup1.Properties.Items1")),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("radioGroup1.Properties.Items2"), resources.GetString("radioGroup1.Properties.Items3")),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("radioGroup1.Properties.Items4"), resources.GetString("radioGroup1.Properties.Items5"))});
            this.tableLayoutPanel1.SetRowSpan(this.radioGroup1, 4);
            this.radioGroup1.SelectedIndexChanged += new System.EventHandler(this.radioGroup1_SelectedIndexChanged);
            // 
            // UsernameLabelControl
            // 
            resources.ApplyResources(this.UsernameLabelControl, "UsernameLabelControl");
            this.UsernameLabelControl.IconState = Helpers.LabelIconControl.IconStateEnum.Enabled;
            this.UsernameLabelControl.ImageAlignToText = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
            this.UsernameLabelControl.Name = "UsernameLabelControl";
            // 
            // PasswordLabelControl
            // 
            resources.ApplyResources(this.PasswordLabelControl, "PasswordLabelControl");
            this.PasswordLabelControl.IconState = Helpers.LabelIconControl.IconStateEnum.Enabled;
            this.PasswordLabelControl.ImageAlignToText = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
            this.PasswordLabelControl.Name = "PasswordLabelControl";
            // 
            // smtpUsernameTextEdit
            // 
            resources.ApplyResources(this.smtpUsernameTextEdit, "smtpUsernameTextEdit");
            this.smtpUsernameTextEdit.Name = "smtpUsernameTextEdit";
            // 
            // smtpPasswordTextEdit
            // 
            resources.ApplyResources(this.smtpPasswordTextEdit, "smtpPasswordTextEdit");
            this.smtpPasswordTextEdit.Name = "smtpPasswordTextEdit";
            this.smtpPasswordTextEdit.Properties.PasswordChar = '*';
            // 
            // smtpHostTextEdit
            // 
            resources.ApplyResources(this.smtpHostTextEdit, "smtpHostTextEdit");
            this.smtpHostTextEdit.Name = "smtpHostTextEdit";
            // 
            // smptHostLabel
            // 
            resources.ApplyResources(this.smptHostLabel, "smptHostLabel");
            this.smptHostLabel.IconState = Helpers.LabelIconControl.IconStateEnum.Enabled;
            this.smptHostLabel.ImageAlignToText = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
            this.smptHostLabel.Name = "smptHostLabel";
            // 
            // smtpPortLabel
            // 
            resources.ApplyResources(this.smtpPortLabel, "smtpPortLabel");
            this.smtpPortLabel.IconState = Helpers.LabelIconControl.IconStateEnum.Enabled;
            this.smtpPortLabel.ImageAlignToText = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
            this.smtpPortLabel.Name = "smtpPortLabel";
            // 
            // EmailOptions
            // 
            this.Appearance.Options.UseBackColor = true;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "EmailOptions";
            this.Load += new System.EventHandler(this.EmailOptions_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)this.smtpPortTextEdit.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.radioGroup1.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.smtpUsernameTextEdit.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.smtpPasswordTextEdit.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.smtpHostTextEdit.Properties).EndInit();
            this.ResumeLayout(false);

        }
        private TableLayoutPanel tableLayoutPanel1;
        private RadioGroup radioGroup1;
        private Helpers.LabelIconControl UsernameLabelControl;
        private Helpers.LabelIconControl PasswordLabelControl;
        private TextEdit smtpUsernameTextEdit;
        private TextEdit smtpPasswordTextEdit;
        private TextEdit smtpHostTextEdit;
        private Helpers.LabelIconControl smptHostLabel;
        private TextEdit smtpPortTextEdit;
        private Helpers.LabelIconControl smtpPortLabel;
        #endregion
    }
}
