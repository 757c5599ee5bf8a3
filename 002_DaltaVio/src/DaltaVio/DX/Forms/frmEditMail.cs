/*
 * Builds a ribbon form in code with recipient, subject, an RTF body and an attachments panel, and
 * sends its content by e-mail. The customer constructor loads the customer row and owner before a
 * derived form calls Init. Init renders the body by loading the template into a document server
 * and passing it to UpdateMessageBody. On send, attachments may be zipped into one file; in link
 * mode that zip is uploaded and the body rendered again with the returned link. A successful send
 * calls SendingFinish, which marks Metadata as touched, and then closes the form.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using DaltaVio.API;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using DevExpress.XtraRichEdit;
using ICSharpCode.SharpZipLib.Zip;
using tornevo.Core;
using tornevo.Core.ORM.Model;

namespace DaltaVio.DX.Forms
{
    /// <summary>
    /// The e-mail form: a message to a customer (or to support) written from an RTF template by
    /// mail merge (UpdateMessageBody of the derived forms fills the merge data), with files sent
    /// as attachments or zipped behind a download link, and sent through EmailClient.
    /// </summary>
    public class frmEditMail : MyRibbonForm
    {
        /// <summary>Who the message goes to and what it is about.</summary>
        public class MailMessageInfo
        {
            public string To { get; set; }
            public string Cc { get; set; }
            public string Subject { get; set; }
        }

        protected RibbonPage homeRibbonPage1;
        protected LayoutControl layoutControl1;
        protected RichEditControl richEditControl;
        protected TextEdit edtTo;
        protected TextEdit edtSubject;
        protected ComboBoxEdit cbOtherAFM;
        protected CheckEdit ceConfirmFlowDetails;
        protected ucMessageInfo ucMessageInfo1;
        protected BarButtonItem bbiSend;
        /// <summary>
        /// Holds To and Subject between rendering and sending; a send copies the edited fields back
        /// into it before use.
        /// </summary>
        protected MailMessageInfo sourceMessage = new MailMessageInfo();
        /// <summary>
        /// The customer row as a dictionary keyed by column name; after the customer constructor it
        /// is an empty dictionary when no customer was found, never null.
        /// </summary>
        protected Dict customerCurrent;
        protected Customer owner;
        protected MyUserControl iform;
        readonly string templatefilename;
        LayoutControlItem lciTo, lciSubject, lciOtherAFM, lciConfirm, lciMessageInfo;

        public MetaData Metadata { get; }

        /// <summary>Attachments are zipped and sent as a download link (the user may change it unless forced).</summary>
        public bool AttachmentAsLink { get; set; }
        /// <summary>
        /// Reads and writes the same value as AttachmentAsLink and holds no state of its own.
        /// </summary>
        public bool ForceAttachmentAsLink { get => AttachmentAsLink; set { AttachmentAsLink = value; } }
        public bool AlwaysZipAttachment { get; set; }

        /// <summary>Set once a message was sent from the form.</summary>
        public bool Touched => Metadata.Touched;

        public frmEditMail()
        {
            // Build must run first, because every layout item and the send button used elsewhere
            // are created there.
            Build();
            Metadata = new MetaData(null, this, false, false);
        }

        public frmEditMail(int cust_code, MyUserControl iform, string templatefilename)
        {
            this.iform = iform;
            this.templatefilename = templatefilename;
            Build();
            Metadata = new MetaData(null, this, false, false);
            owner = Configuration2.options?.Owner;
            // onlyone asks for a single row; a missing customer falls back to an empty Dict so the
            // lookups below never meet null.
            customerCurrent = Configuration.conn.SelectLocalRecords("Customers", "cust_code = @cust_code", new Dict { { "@cust_code", cust_code } }, onlyone: true).FirstOrDefault() ?? new Dict();
            // cust_email is read with as, so a non-string value leaves To null.
            sourceMessage.To = customerCurrent.ContainsKey("cust_email") ? customerCurrent["cust_email"] as string : null;
            ucMessageInfo1.ContactText = customerCurrent.Count > 0 ? Configuration2.data.GetCustomerCompanyOrName(customerCurrent) : "";
        }

        void Build()
        {
            Ribbon = new RibbonControl();
            homeRibbonPage1 = new RibbonPage(Resource1.SendEmailRibbonText) { Name = "homeRibbonPage1" };
            Ribbon.Pages.Add(homeRibbonPage1);
            var group = new RibbonPageGroup("E-mail");
            homeRibbonPage1.Groups.Add(group);
            bbiSend = new BarButtonItem(Ribbon.Manager, Resource1.SendEmailRibbonText) { Name = "bbiSend" };
            // Each click goes through the virtual SendAws, so derived forms can send with their
            // own flow and options.
            bbiSend.ItemClick += async (o, e) => await SendAws(o, e);
            group.ItemLinks.Add(bbiSend);

            layoutControl1 = new LayoutControl { Dock = DockStyle.Fill };
            richEditControl = new RichEditControl();
            edtTo = new TextEdit { Name = "edtTo" };
            edtSubject = new TextEdit { Name = "edtSubject" };
            cbOtherAFM = new ComboBoxEdit { Name = "cbOtherAFM" };
            ceConfirmFlowDetails = new CheckEdit { Name = "ceConfirmFlowDetails" };
            ucMessageInfo1 = new ucMessageInfo();

            var root = layoutControl1.Root;
            root.TextVisible = false;
            lciTo = root.AddItem("Προς", edtTo);
            lciSubject = root.AddItem("Θέμα", edtSubject);
            lciOtherAFM = root.AddItem("ΑΦΜ παραλήπτη", cbOtherAFM);
            // Hidden until ShowToOtherAFM makes it visible.
            lciOtherAFM.Visibility = LayoutVisibility.Never;
            lciConfirm = root.AddItem("", ceConfirmFlowDetails);
            lciConfirm.TextVisible = false;
            // Hidden until SetConfirmDetails makes it visible, which also turns on the consent
            // check in Send_Emails_Aws.
            lciConfirm.Visibility = LayoutVisibility.Never;
            root.AddItem("", richEditControl).TextVisible = false;
            lciMessageInfo = root.AddItem("", ucMessageInfo1);
            lciMessageInfo.TextVisible = false;

            Controls.Add(layoutControl1);
            Controls.Add(Ribbon);
        }

        /// <summary>Fills the form from the message and writes the body from the template.</summary>
        protected void Init()
        {
            edtTo.EditValue = sourceMessage.To;
            edtSubject.EditValue = sourceMessage.Subject;
            // A null link renders the body without a download link; link mode renders it again
            // after uploading.
            RenderBody(null);
        }

        void RenderBody(string nameurl)
        {
            using (var server = new RichEditDocumentServer())
            {
                // A missing or empty template path leaves the server with an empty document, which
                // is still passed on for merging.
                if (!string.IsNullOrEmpty(templatefilename) && File.Exists(templatefilename))
                    server.LoadDocument(templatefilename, DocumentFormat.Rtf);
                UpdateMessageBody(server, nameurl, Footer);
            }
        }

        /// <summary>
        /// The owner's full name and tax number joined by a dash, or empty when no owner is
        /// configured.
        /// </summary>
        protected virtual string Footer => owner == null ? "" : $"{owner.FullName} - {owner.AFM}";

        /// <summary>
        /// Merges the template with the data the derived form put in
        /// richServer.Options.MailMerge.DataSource and shows the result as the message body.
        /// </summary>
        protected virtual void UpdateMessageBody(RichEditDocumentServer richServer, string nameurl, string footer)
        {
            using (var merged = new RichEditDocumentServer())
            {
                // The merge output goes into a separate server, and only its RTF is copied to the
                // editor; both servers are disposed on return.
                richServer.MailMerge(richServer.Options.MailMerge, merged);
                richEditControl.RtfText = merged.RtfText;
            }
        }

        protected void HideToAddress() => lciTo.Visibility = LayoutVisibility.Never;
        protected void HideSubject() => lciSubject.Visibility = LayoutVisibility.Never;
        protected void ShowSendButton() => bbiSend.Visibility = BarItemVisibility.Always;
        protected void ShowToOtherAFM() => lciOtherAFM.Visibility = LayoutVisibility.Always;
        protected void HideAttachmentSelection() => ucMessageInfo1.ShowZipSelection = false;

        /// <summary>The attachments panel goes under the message instead of beside it.</summary>
        protected void MoveAttachmentPanel() => lciMessageInfo.Move(layoutControl1.GetItemByControl(richEditControl), InsertType.Bottom);

        protected void PopulateAFMRecipients(IEnumerable<string> recipients)
        {
            // Cleared first so repeated calls replace the list rather than add to it; a null
            // sequence leaves it empty.
            cbOtherAFM.Properties.Items.Clear();
            foreach (var r in recipients ?? Enumerable.Empty<string>()) cbOtherAFM.Properties.Items.Add(r);
        }

        /// <summary>The consent the user must give before the support flow sends its data.</summary>
        protected void SetConfirmDetails(FlowsEnum flow)
        {
            // The key is built from the flow name; when that lookup gives null, the common header
            // text is used instead.
            ceConfirmFlowDetails.Text = Translations.S($"Support_ConfirmDetails_{flow}_Short") ?? Translations.S("Support_ConfirmDetails_CommonHeader");
            lciConfirm.Visibility = LayoutVisibility.Always;
        }

        protected void SetAttachments(Dictionary<FileInfo, string> files) => ucMessageInfo1.SetAttachments(files);

        public virtual async Task SendAws(object sender, ItemClickEventArgs e)
        {
            await Send_Emails_Aws(null, AttachmentAsLink, AlwaysZipAttachment);
        }

        /// <summary>
        /// Sends the message: the files zipped (when asked or sent as a link), the zip uploaded and
        /// its link merged into the body (link), else attached.
        /// </summary>
        protected async Task Send_Emails_Aws(FlowsEnum? flow, bool aslink, bool zip)
        {
            // The consent box is enforced only while visible; if it is unchecked, sending stops
            // with a warning before anything is zipped or uploaded.
            if (lciConfirm.Visibility == LayoutVisibility.Always && !ceConfirmFlowDetails.Checked)
            {
                Configuration.Out.ShowWarning(Translations.S("Support_ConfirmDetails_CommonHeader") ?? ceConfirmFlowDetails.Text);
                return;
            }
            // Edited fields win; an editor value that is not a string keeps the earlier message
            // value.
            sourceMessage.To = edtTo.EditValue as string ?? sourceMessage.To;
            sourceMessage.Subject = edtSubject.EditValue as string ?? sourceMessage.Subject;
            // Only the MyTaxAccountant request flow may send to the entry chosen from the AFM
            // list; an empty choice or any other flow uses the To address.
            var to = flow == FlowsEnum.MyTaxAccountant_Email_Request && cbOtherAFM.EditValue is string afm && !string.IsNullOrEmpty(afm) ? afm : sourceMessage.To;

            // LoadingApp pairs with RestoreApp in the finally block, so every return below,
            // failures included, restores the app.
            Configuration.Out.LoadingApp();
            try
            {
                var files = ucMessageInfo1.GetAttachmentFiles();
                // Link mode always zips because only files[0] is uploaded: for example, three
                // selected files become a one-entry list holding the zip path.
                if ((zip || aslink || ucMessageInfo1.ZipAttachments) && files.Count > 0)
                    files = new List<string> { Zip(files) };

                string[] attachments = files.ToArray();
                if (aslink && files.Count > 0)
                {
                    // The upload runs off the UI thread; a null Object means there is no link, and
                    // sending stops with the first error.
                    var upload = await Task.Run(() => EmailClient.UploadObject("attachments", files[0]));
                    if (upload.Object == null)
                    {
                        Configuration.Out.ShowDialog(upload.GetFirstError);
                        return;
                    }
                    // The body is rendered again from the template with the link, replacing what
                    // the editor showed; attachments are then dropped so only the link travels.
                    RenderBody(upload.Object);
                    attachments = null;
                }

                var from = owner?.Email;
                var html = richEditControl.HtmlText;
                var text = richEditControl.Text;
                // The HTML and plain text are read on the UI thread before Task.Run, so the worker
                // never touches the editor control.
                var result = await Task.Run(() => EmailClient.Send(owner?.FullName, null, from, to, sourceMessage.Subject, text, html, sourceMessage.Cc, attachments));
                if (!result.Finished)
                {
                    // A failed result with no error of its own shows a generic cannot-send
                    // message; the form stays open.
                    Configuration.Out.ShowDialog(result.GetFirstError ?? new tornevo.Core.API.ResultItem(Resource1.EmailClient_CannotSendEmail));
                    return;
                }
                SendingFinish();
                Close();
            }
            finally
            {
                Configuration.Out.RestoreApp();
            }
        }

        static string Zip(List<string> files)
        {
            // Written to the app's temp folder under a timestamped name, with each file stored at
            // the archive root under its bare file name.
            var zipname = Path.Combine(Configuration.app_temp_dir, $"attachments_{DateTime.Now:yyyyMMddHHmmss}.zip");
            using (var zip = ZipFile.Create(zipname))
            {
                // BeginUpdate and CommitUpdate batch all additions into one write of the archive.
                zip.BeginUpdate();
                foreach (var f in files) zip.Add(f, Path.GetFileName(f));
                zip.CommitUpdate();
            }
            return zipname;
        }

        /// <summary>Called once the message was sent.</summary>
        protected virtual void SendingFinish()
        {
            // Touched then reports true; an override that skips this base call leaves it false.
            Metadata.Touched = true;
        }
    }
}
