/*
 * Shows a panel of support buttons whose Tag strings decide what a click does: the "newpc" and
 * "accountant" tags run an upload validation and then open a support flow dialog, and any other
 * tag is treated as a web address and opened. The static helpers map tag strings to FlowsEnum
 * values and check each flow's preconditions before showing anything: the owner check, the
 * accountant recipients, and the data-migration validation with a yes/no confirmation. Passing
 * flows end in a modal contact form or a migration panel. Trial registrations, or a null
 * Configuration.conn_singlefile, disable the accountant and new-PC buttons.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DaltaVio.DX.Forms;
using DevExpress.XtraEditors;
using tornevo.Core.API.Admin;
using tornevo.Core.ORM.Model;
using tornevo.Core;
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.Registration;
using tornevo.Core.DataTypes.Infrastructure.Database;

namespace DaltaVio.DX.Modules.Desktop.Controls
{
    public class OnLineHelpSimple : UserControl
    {
        private DevExpress.XtraEditors.SimpleButton sbLiveContanct;
        private DevExpress.XtraEditors.SimpleButton sbDocumentation;
        private SimpleButton sbSendAccountant;
        private SimpleButton sbNewPcBackup;
        private IContainer components = null;

        public OnLineHelpSimple()
        {
            this.InitializeComponent();

            // This replaces the designer's "support" tag with the contact address resource, so
            // this button's clicks take the web-address branch of sb_Click.
            this.sbLiveContanct.Tag = Resource1.ContactSupportURL;
            if (UserRegInfo.IsTrial() || Configuration.conn_singlefile == null)
            {
                sbSendAccountant.Enabled = sbNewPcBackup.Enabled = false;
            }
        }

        /// <summary>
        /// This is the shared Click handler for all four buttons, and it dispatches purely on the
        /// clicked button's Tag string.
        /// </summary>
        private void sb_Click(object sender, EventArgs e)
        {
            var sbutton = sender as SimpleButton;

            if ((sbutton.Tag as string) == "newpc" || (sbutton.Tag as string) == "accountant")
            {
                // The dialog opens only when validation reports Finished; otherwise only the first
                // error is shown to the user.
                var validateres = UploadFiles.Flow_UploadFiles_Upload_Validate(null, null);
                if (validateres.Finished == true)
                    SupportFlowDialog(sbutton.Tag as string);
                else
                    Configuration.Out.ShowDialog(validateres.GetFirstError);
            }
            else
            {
                InvoiceDefaultEmailClientForSupport(sbutton.Tag as string);
            }
        }

        /// <summary>
        /// A tag starting with "mailto:" is not handed to a mail client; a fixed support web page
        /// opens instead. Any other string is passed to ShowWebSite unchanged.
        /// </summary>
        internal static void InvoiceDefaultEmailClientForSupport(string mailto_url, bool showstatus = false)
        {
            if (mailto_url.StartsWith("mailto:"))
            {
                ProcessUtils.ShowWebSite("https://www.vendor.example/epikoinonia");
            }
            else
                ProcessUtils.ShowWebSite(mailto_url);
        }

        /// <summary>
        /// Only the "datamigration" tag maps to a flow; any other tag returns without doing
        /// anything.
        /// </summary>
        public static void OpenFlowDataMigrate(string tag)
        {
            FlowsEnum flowsEnum;
            if (tag == "datamigration")
                flowsEnum = FlowsEnum.FLOW_FLOWMICRO_DATAMIGRATE;
            else
                return;

            OpenFlowDataMigrate(flowsEnum);
        }
        private static void OpenFlowDataMigrate(FlowsEnum flow)
        {
            // The Object of a passing validation supplies the installation owner's name for the
            // confirmation prompt, and answering No stops before any UI opens.
            UserRegInfoRemote userRegInfoRemote = null;

            if (flow == FlowsEnum.FLOW_FLOWMICRO_DATAMIGRATE)
            {
                var validateres = SupportDataMigration.Validate();
                if (validateres.CheckAndShow() == false)
                    return;

                userRegInfoRemote = validateres.Object;

                var ownername = userRegInfoRemote.FullOwnerName;

                if (Configuration.Out.ShowWarning($"Είστε σίγουροι ότι θέλετε να προχωρήσετε στην μεταφορά της εγκατάστασης {ownername} στο cloud;", OutChoices.NoYes) == OutResult.No)
                    return;
            }

            if (flow == FlowsEnum.FLOW_FLOWMICRO_DATAMIGRATE)
            {
                OpenFlowDataMigrateUI(flow);
            }
        }
        private static void OpenFlowDataMigrateUI(FlowsEnum flow)
        {
            TLK_DataMigration tlk_DataMigration = null;
            // ShowPanelFlow fills tlk_DataMigration through the ref parameter; a result with
            // errors is reported through its first error.
            var openresult = SupportDataMigrationUI.ShowPanelFlow(ref tlk_DataMigration);
            if (openresult == null || openresult.HasErrors)
            {
                Configuration.Out.ShowDialog(openresult.GetFirstError);
            }
        }



        /// <summary>
        /// Three tags are recognised ("newpc", "accountant", "supportissue"); an unknown tag
        /// returns silently.
        /// </summary>
        public static void SupportFlowDialog(string tag)
        {
            FlowsEnum flowsEnum;
            if (tag == "newpc")
                flowsEnum = FlowsEnum.BackupOnLineNewPC;
            else if (tag == "accountant")
                flowsEnum = FlowsEnum.BackupOnLineAccountant;
            else if (tag == "supportissue")
                flowsEnum = FlowsEnum.FLOW_SUPPORT_ISSUE;
            else
                return;

            SupportFlowDialog(flowsEnum);
        }


        public static void SupportFlowDialog(FlowsEnum flow)
        {
            // A new-PC flow goes ahead only when CheckIfOwner returns null, and any non-null value
            // is the message shown to the user.
            if (flow == FlowsEnum.BackupOnLineNewPC)
            {
                var res = alneria.API.Admin.SupportCore.CheckIfOwner();
                if (res != null)
                {
                    Configuration.Out.ShowDialog(res);
                    return;
                }
            }
            else if (flow == FlowsEnum.BackupOnLineAccountant)
            {
                // An accountant flow needs at least one authorised recipient; a null or empty
                // array shows a warning and stops. Support issues have no precondition.
                if (tornevo.Core.Registration.UserRegInfo.AuthRecipients == null || tornevo.Core.Registration.UserRegInfo.AuthRecipients.Length == 0)
                {
                    tornevo.Core.Configuration.Out.ShowWarning(tornevo.Core.API.Resource1.Support_ACCOUNTANT_SENDDATA_AuthRecipients_NA, OutChoices.OK);
                    return;
                }
            }

            // LoadingApp and RestoreApp bracket the modal form. ShowDialog blocks until the form
            // closes, so the restore runs only afterwards.
            Configuration.Out.LoadingApp();

            var frmtouse = new frmEditMailContact(_Configuration.options, new MyUserControl(), flow);
            FormUtils.PlaceFormCenter(frmtouse, new System.Drawing.Size(474, 700), _Program.mainFormNew);
            frmtouse.ShowDialog(_Program.mainFormNew);
            Configuration.Out.RestoreApp();
        }



        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
                this.components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: sbDocumentation and sbNewPcBackup start with Visible set to false, so
        /// only the contact and accountant buttons show by default.
        /// </summary>
        private void InitializeComponent()
        {
            this.sbLiveContanct = new DevExpress.XtraEditors.SimpleButton();
            this.sbDocumentation = new DevExpress.XtraEditors.SimpleButton();
            this.sbSendAccountant = new DevExpress.XtraEditors.SimpleButton();
            this.sbNewPcBackup = new DevExpress.XtraEditors.SimpleButton();
            this.SuspendLayout();

            this.sbLiveContanct.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
            this.sbLiveContanct.ImageOptions.ImageUri.Uri = "publicfix;Office2013";
            this.sbLiveContanct.Location = new System.Drawing.Point(13, 13);
            this.sbLiveContanct.Name = "sbLiveContanct";
            this.sbLiveContanct.Size = new System.Drawing.Size(332, 37);
            this.sbLiveContanct.TabIndex = 0;
            this.sbLiveContanct.Tag = "support";
            this.sbLiveContanct.Text = "Επικοινωνήστε με συνεργάτη του i-spirit";
            this.sbLiveContanct.Click += new System.EventHandler(this.sb_Click);
            // 
            // sbDocumentation
            // 
            this.sbDocumentation.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
            this.sbDocumentation.ImageOptions.ImageUri.Uri = "knowledgebasearticle;Office2013";
            this.sbDocumentation.Location = new System.Drawing.Point(13, 177);
            this.sbDocumentation.Name = "sbDocumentation";
            this.sbDocumentation.Size = new System.Drawing.Size(332, 37);
            this.sbDocumentation.TabIndex = 1;
            this.sbDocumentation.Tag = "http://files.vendor.example/docs/userdoc/vendor_userdocumentation.pdf";
            this.sbDocumentation.Text = "Εγχειρίδιο χρήσης";
            this.sbDocumentation.Visible = false;
            this.sbDocumentation.Click += new System.EventHandler(this.sb_Click);
            // 
            // sbSendAccountant
            // 
            this.sbSendAccountant.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
            this.sbSendAccountant.ImageOptions.ImageUri.Uri = "assignto;Office2013";
            this.sbSendAccountant.Location = new System.Drawing.Point(13, 72);
            this.sbSendAccountant.Name = "sbSendAccountant";
            this.sbSendAccountant.Size = new System.Drawing.Size(332, 37);
            this.sbSendAccountant.TabIndex = 2;
            this.sbSendAccountant.Tag = "accountant";
            this.sbSendAccountant.Text = "Αποστολή σε λογιστή";
            this.sbSendAccountant.Click += new System.EventHandler(this.sb_Click);
            // 
            // sbNewPcBackup
            // 
            this.sbNewPcBackup.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
            this.sbNewPcBackup.ImageOptions.ImageUri.Uri = "servermode;size32x32;Colored";
            this.sbNewPcBackup.Location = new System.Drawing.Point(13, 128);
            this.sbNewPcBackup.Name = "sbNewPcBackup";
            this.sbNewPcBackup.Size = new System.Drawing.Size(332, 43);
            this.sbNewPcBackup.TabIndex = 3;
            this.sbNewPcBackup.Tag = "newpc";
            this.sbNewPcBackup.Text = "Μεταφορά Υπολογιστή";
            this.sbNewPcBackup.Visible = false;
            this.sbNewPcBackup.Click += new System.EventHandler(this.sb_Click);
            // 
            // OnLineHelpSimple
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.sbNewPcBackup);
            this.Controls.Add(this.sbSendAccountant);
            this.Controls.Add(this.sbDocumentation);
            this.Controls.Add(this.sbLiveContanct);
            this.Name = "OnLineHelpSimple";
            this.Size = new System.Drawing.Size(359, 225);
            this.ResumeLayout(false);
                
        }
    }
}
