/*
 * Builds a support contact email on top of frmEditMail, using an RTF template from the Data folder
 * next to the executable. The constructor fixes the recipient and subject, hides the address and
 * subject inputs, and adjusts the form to the flow. For the tax-accountant request it shows extra
 * AFM recipients. For that flow and for cached bug reports it sets a translated title and
 * confirmation text, and bug reports can also edit attachments. Attachments are always zipped and
 * sent as a link. Sending passes the flow to Send_Emails_Aws, and UpdateMessageBody feeds one
 * MailContactObject into the mail merge before the base merges the body.
 */
using DevExpress.MailClient.Win;
using DevExpress.XtraRichEdit.API.Native;
using tornevo.Core;
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.API.Utils.SimplifiedHTML;
using static tornevo.Core.Configuration;
using tornevo.Core.ORM.Model;
using tornevo.Core.Registration;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraRichEdit;

namespace DaltaVio.DX.Forms
{
    public class frmEditMailContact : frmEditMail
    {
        /// <summary>
        /// Static, so the path is resolved once from the running executable's folder and shared by
        /// all instances.
        /// </summary>
        private static string templatefilename = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "Data", "emailtemplate_contact.rtf");
        /// <summary>
        /// Read later by the confirmation handlers and SendAws.
        /// </summary>
        private FlowsEnum flow;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// One instance becomes the mail-merge data source in UpdateMessageBody; the template's
        /// merge fields bind to these properties by name.
        /// </summary>
        public class MailContactObject
        {
            public string Name { get; set; }
            public string Owner { get; set; }
            public string OwnerAFM { get; set; }
            public string Notes { get; set; }
            public string Footer { get; set; }
            public System.DateTime Date { get; set; }
            public string RegistrationStatus { get; set; }
            public string ProductVersion { get; set; }
            public string AttachmentLink { get; set; }
        }

        internal frmEditMailContact(Options opt, MyUserControl iform, FlowsEnum flow) : base(opt.cust_code, iform, templatefilename)
        {
            this.flow = flow;
            // The contact group is hidden before InitializeComponent runs.
            ucMessageInfo1.lcgContact.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            InitializeComponent();
            sourceMessage.To = "contact@vendor.example";
            HideToAddress();
            HideSubject();
            ShowSendButton();

            if (flow == FlowsEnum.MyTaxAccountant_Email_Request)
            {
                // Only this flow adds the user's authorised AFM recipients and shows the choice of
                // another AFM.
                PopulateAFMRecipients(UserRegInfo.AuthRecipients);
                ShowToOtherAFM();
            }

            if (flow == FlowsEnum.CachedBugReport || flow == FlowsEnum.MyTaxAccountant_Email_Request)
            {
                // The translation key is built from the enum name, e.g.
                // "Support_Flow_CachedBugReport".
                this.Text = Translations.S($@"Support_Flow_{flow}");
                SetConfirmDetails(flow);
            }
            ucMessageInfo1.EnableUserDataAttachmentOption();
            if (flow == FlowsEnum.CachedBugReport)
                ucMessageInfo1.EnableEditingAttachments();

            (ucMessageInfo1.AttachmentsGrid.MainView as DevExpress.XtraGrid.Views.Grid.GridView).OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.None;

            ceConfirmFlowDetails.Properties.HyperlinkClick += Properties_HyperlinkClick;
            ceConfirmFlowDetails.EditValueChanging += CeConfirmFlowDetails_EditValueChanging;
            sourceMessage.Subject = Resource1.ContactEmailSubject;

            Init();
            // The link, zip and attachment-selection settings are applied after Init().
            this.ForceAttachmentAsLink = true;
            AlwaysZipAttachment = true;
            ucMessageInfo1.ShowZipSelection = false;
            HideAttachmentSelection();

            MetaData.Visible(layoutControl1, richEditControl);
            MoveAttachmentPanel();
            ucMessageInfo1.SetAttachOwnerData(flow);

            // Hides the first ribbon page of the form.
            var btn = Ribbon.Pages[0];
            btn.Visible = false;
        }

        private void CeConfirmFlowDetails_EditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
        {
            // Only ticking the box (new value true) asks for confirmation; any answer other than
            // Yes cancels, so the box stays unticked. Unticking goes through without a prompt.
            if (e.NewValue is bool && (bool)e.NewValue)
            {
                // confirmation required
                var msg = GetConfirmDetails(flow);
                var ret = Out.ShowWarning(msg, OutChoices.YesNo);
                if (ret != OutResult.Yes)
                    e.Cancel = true;
            }
        }

        private void Properties_HyperlinkClick(object sender, DevExpress.Utils.HyperlinkClickEventArgs e)
        {
            // Shows the same per-flow text as the checkbox prompt, but with OK only; the result is
            // ignored.
            var msg = GetConfirmDetails(flow);
            var ret = Out.ShowWarning(msg, OutChoices.OK);
        }

        private static string GetConfirmDetails(FlowsEnum flow)
        {
            // A bold common header, then a left-aligned paragraph from the key
            // "Support_ConfirmDetails_{flow}", joined with two lines between them.
            List<string> texts = new()
            {
                SimplifiedHTML.Bold(tornevo.Core.API.Resource1.Support_ConfirmDetails_CommonHeader),
                SimplifiedHTML.Paragraph(Translations.S($@"Support_ConfirmDetails_{flow}"), HAlign.Left),
            };

            var msg = texts.ToTextLines(num_of_lines_between: 2);
            return msg;
        }

        public override async System.Threading.Tasks.Task SendAws(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // The last argument is always true here; the flow and the current AttachmentAsLink
            // value are passed on.
            await Send_Emails_Aws(flow, AttachmentAsLink, true);
        }
        protected override void UpdateMessageBody(DevExpress.XtraRichEdit.RichEditDocumentServer richServer, string nameurl, string footer)
        {
            MailMergeOptions options = richServer.CreateMailMergeOptions();
            options.MergeMode = DevExpress.XtraRichEdit.API.Native.MergeMode.NewSection;

            // The list holds exactly one object, so the merge yields a single record. Owner and
            // AFM are blank for trial users, a blank link becomes "", and non-blank notes get a
            // header line in front of them.
            richServer.Options.MailMerge.DataSource = new List<MailContactObject>
            {
                new MailContactObject
                {
                    Name = "support@vendor.example",
                    Date = Configuration.Now,
                    Owner = !UserRegInfo.IsTrial() ? owner.FullName : "",
                    OwnerAFM = !UserRegInfo.IsTrial() ? owner.AFM : "",
                    RegistrationStatus = Translations.S($@"{UserRegInfo.Status}_CaptionShort"),
                    ProductVersion = $"{Configuration.PublishVersion} - {ModulesAccess.GetProductDescription()}",
                    AttachmentLink = string.IsNullOrWhiteSpace(nameurl) ? "" : nameurl,
                    Notes = !(ucMessageInfo1.Notes.Trim() == "") ? tornevo.Core.API.Resource1.Notifications_EmailMergeNotes + "\n" + ucMessageInfo1.Notes : "",
                    Footer = footer,
                }
            };
            // Called after DataSource is set, so the base merge uses this record.
            base.UpdateMessageBody(richServer, nameurl, footer);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets up the editor to save HTML with embedded images, with bookmarks, headers/footers
        /// and sections turned off.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edtTo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceConfirmFlowDetails.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // richEditControl
            // 
            this.richEditControl.Location = new System.Drawing.Point(12, 197);
            this.richEditControl.Options.DocumentCapabilities.Bookmarks = DevExpress.XtraRichEdit.DocumentCapability.Disabled;
            this.richEditControl.Options.DocumentCapabilities.HeadersFooters = DevExpress.XtraRichEdit.DocumentCapability.Disabled;
            this.richEditControl.Options.DocumentCapabilities.Sections = DevExpress.XtraRichEdit.DocumentCapability.Disabled;
            this.richEditControl.Options.DocumentSaveOptions.DefaultFormat = DevExpress.XtraRichEdit.DocumentFormat.Html;
            this.richEditControl.Options.Export.Html.EmbedImages = true;
            this.richEditControl.Options.Export.Html.HtmlNumberingListExportFormat = DevExpress.XtraRichEdit.Export.Html.HtmlNumberingListExportFormat.HtmlFormat;
            this.richEditControl.Options.Export.Mht.HtmlNumberingListExportFormat = DevExpress.XtraRichEdit.Export.Html.HtmlNumberingListExportFormat.HtmlFormat;
            this.richEditControl.Options.HorizontalRuler.Visibility = DevExpress.XtraRichEdit.RichEditRulerVisibility.Hidden;
            this.richEditControl.Options.VerticalRuler.Visibility = DevExpress.XtraRichEdit.RichEditRulerVisibility.Hidden;
            this.richEditControl.Size = new System.Drawing.Size(489, 299);
            // 
            // ucMessageInfo1
            // 
            this.ucMessageInfo1.Location = new System.Drawing.Point(505, 35);
            this.ucMessageInfo1.Size = new System.Drawing.Size(394, 461);
            // 
            // layoutControl1
            // 
            this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(1143, 302, 555, 619);
            this.layoutControl1.Controls.SetChildIndex(this.ceConfirmFlowDetails, 0);
            this.layoutControl1.Controls.SetChildIndex(this.edtTo, 0);
            this.layoutControl1.Controls.SetChildIndex(this.richEditControl, 0);
            this.layoutControl1.Controls.SetChildIndex(this.ucMessageInfo1, 0);
            // 
            // edtTo
            // 
            this.edtTo.Location = new System.Drawing.Point(126, 131);
            // 
            // ceConfirmFlowDetails
            // 
            this.ceConfirmFlowDetails.Properties.Appearance.Options.UseTextOptions = true;
            this.ceConfirmFlowDetails.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.ceConfirmFlowDetails.Properties.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            // 
            // frmEditMailContact
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(911, 710);
            this.Name = "frmEditMailContact";
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.edtTo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceConfirmFlowDetails.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
