/*
 * Prepares and sends one email for one or more invoices of a single customer, building on
 * frmEditMail. After constructing the form, the caller must await InitializeAsync. It collects the
 * attachments (sign-box text files that match each invoice's signatures, plus the PDFs exported
 * for all invoices), then sets the subject and calls Init. UpdateMessageBody fills a one-record
 * mail-merge source from the customer, owner, invoice names and notes before the base merge runs.
 * After sending, SendingFinish stamps each invoice with the recipient and time, and may store the
 * typed address on the customer.
 */
using DevExpress.XtraRichEdit.API.Native;
using tornevo.Core.API;
using DaltaVio.DX.Forms;
using tornevo.Core.ORM.Model;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using DevExpress.MailClient.Win;
using System.ComponentModel;
using DevExpress.XtraRichEdit;
using tornevo.Core.API.Utils;
using tornevo.Core;
using System.Windows.Forms;
using tornevo.Core.SignBox;

namespace DaltaVio.DX.Forms
{
    public class frmEditMailInvoice : frmEditMail

    {
        /// <summary>
        /// Invoices covered by this message, read by InitializeAsync, UpdateMessageBody and
        /// SendingFinish.
        /// </summary>
        private Invoice[] invoices;

        /// <summary>
        /// Path of the RTF body template in the Mod.Invoices folder beside the executable; the
        /// English file is chosen only when Configuration2.Language is en, and every other language
        /// uses emailtemplate.rtf.
        /// </summary>
        private static string TemplateFileName
        {
            get => Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "Mod.Invoices",
                Configuration2.Language == CultureNamesEnum.en ? "emailtemplate-en.rtf" : "emailtemplate.rtf");
        }

        /// <summary>
        /// Folder searched for sign-box text files; it stays null when there is no active sign box
        /// or its BoxFiles is blank, and null skips the whole signature search.
        /// </summary>
        private string boxfilespath = null;

        private IContainer components = null;

        /// <summary>
        /// The base form is keyed on the first invoice's customer code, so the array must be
        /// non-empty and the message goes to that one customer.
        /// </summary>
        public frmEditMailInvoice(Invoice[] invoices, MyUserControl iform) : base(invoices[0].CustomerCode.Value, iform,
            TemplateFileName)
        {


            InitializeComponent();
            this.invoices = invoices;
            this.homeRibbonPage1.Text = Resource1.SendEmailRibbonText;
        }

        /// <summary>
        /// Απαιτεί αρχικοποίηση στο await αντί για το constructor.
        /// </summary>
        /// <returns></returns>
        public async Task InitializeAsync()
        {
            Dictionary<FileInfo, string> files = new Dictionary<FileInfo, string>();
            VoucherCopiesEnum vcopy = VoucherCopiesEnum.JustForInfo;
            // Removes every pdf file from the application temp directory before the export runs.
            FileSystem.DeleteAllWithExtension(Configuration.app_temp_dir, "pdf");
            if (tornevo.Core.SignBox.SignBox.ActiveSignBox != null)
            {
                var box = tornevo.Core.SignBox.SignBox.ActiveSignBox;
                // The $ placeholder in BoxFiles is replaced by the serial number, or dropped when
                // the serial is blank; for example, box$ with serial 42 gives box42.
                if(!string.IsNullOrWhiteSpace(box.BoxFiles))
                    boxfilespath = box.BoxFiles.Replace("$",
                        !string.IsNullOrWhiteSpace(box.SerialNo) ? box.SerialNo : "");
            }

            foreach (var invoice in invoices)
            {
                // Selects the visible signing rows of kind 0 for this invoice, with the invoice
                // code concatenated into the filter text.
                var copies = Configuration.conn.SelectLocalRecords("InvoiceSigning",
                    "insi_visible = 1 and insi_kind = " + 0.ToString() +
                    " and invi_code = " + invoice.Code.ToString());
                foreach (var copy in copies)
                {
                    // Only rows whose insi_sign holds a non-empty string lead to a file search.
                    if (copy["insi_sign"] is string && !string.IsNullOrEmpty((string)copy["insi_sign"]))
                    {
                        if (boxfilespath != null)
                        {
                            // Finds .txt files under boxfilespath whose text contains this
                            // signature.
                            var fileswithsign = FileSystem.FindAllTextInFiles(boxfilespath, copy["insi_sign"].ToString(),
                                true, ".txt");
                            foreach (var f in fileswithsign)
                            {
                                // A match counts only when its name ends in _b.txt, ignoring case;
                                // its _a partner is attached with it, its path formed by replacing
                                // every _b in the full path, so x_b.txt becomes x_a.txt.
                                if (f.Key?.Name.EndsWithNoCase("_b.txt") == true)
                                {
                                    files.Add(f.Key, Translations.S("signbox_b_file"));
                                    files.Add(new FileInfo(f.Key.FullName.Replace("_b", "_a")),
                                        Translations.S("signbox_a_file"));
                                }
                            }
                        }
                    }
                }
            }

            // The exported PDFs are attached only when the export reports Finished, each labelled
            // with the translated JustForInfo text held in vcopy.
            var rinvoices = await InvoiceForm.ExportAllInvoices(
                invoices,
                CombinationMethod.Pdf);
            if (!rinvoices.Finished)
            {
            }
            else
            {
                var filenames = rinvoices.Object;
                foreach (var f in filenames)
                    files.Add(
                        new System.IO.FileInfo(f.Item1),
                        Translations.S(vcopy.ToString()));
            }

            // The subject template is translated for the current language and formatted with the
            // owner's name.
            string email_subject = Translations.S("Common_Invoice_Email_Subject", Configuration2.Language.ToString());
            sourceMessage.Subject = string.Format(email_subject, owner.Name);
            SetAttachments(files);
            ucMessageInfo1.HideTaskForm();
            Init();
        }

       

        /// <summary>
        /// Builds a single merge record: InvoiceName joins the short names with a comma and line
        /// break (A1 and A2 give A1,\nA2), and AsAttachmentOrLink uses the attachment text unless
        /// AttachmentAsLink is set, in which case the link text is formatted with nameurl, or with
        /// the EmailMergeTestLink text when nameurl is null.
        /// </summary>
        protected override void UpdateMessageBody(RichEditDocumentServer richServer, string nameurl, string footer)
        {
            List<string> invoicesShortNames = new List<string>();
            foreach (Invoice invoice in invoices)
            {
                invoicesShortNames.Add(invoice.GetInvoiceShortName());
            }

            MailMergeOptions options = richServer.CreateMailMergeOptions();
            options.MergeMode = MergeMode.NewSection;

            string assattachment = Translations.S("EmailMergeAsAttachment", Configuration2.Language.ToString());
            string aslink = Translations.S("EmailMergeAsLink", Configuration2.Language.ToString());
            string notexisting = Translations.S("EmailMergeTestLink", Configuration2.Language.ToString());
            string notes = Translations.S("Notifications_EmailMergeNotes", Configuration2.Language.ToString());

            // Notes stays empty when the user's notes are blank after trimming; otherwise it is
            // the translated heading, a newline, then the untrimmed notes.
            richServer.Options.MailMerge.DataSource = new List<MailDetailsObject>
            {
                new MailDetailsObject
                {
                    Name = Configuration2.data.GetCustomerCompanyOrName(customerCurrent),
                    AFM = customerCurrent["cust_afm"].ToString(),
                    Owner = owner.Name,
                    OwnerAFM = owner.AFM,
                    InvoiceName = string.Join(",\n", invoicesShortNames.ToArray()),
                    AsAttachmentOrLink = !AttachmentAsLink ? assattachment : string.Format(aslink, nameurl ?? notexisting),
                    Notes = ucMessageInfo1.Notes.Trim() == "" ? "" : notes + "\n" + ucMessageInfo1.Notes,
                    Footer = footer
                }
            };
            
            // The data source is assigned before the base call, so it is already in place when the
            // base method runs.
            base.UpdateMessageBody(richServer, nameurl, footer);
        }

        /// <summary>
        /// The base completion runs first; then each invoice records the To address and the current
        /// time and is saved on its own.
        /// </summary>
        protected override void SendingFinish()
        {
            base.SendingFinish();
            // Αποθήκευση email στο παραστατικό

            for (var i = 0; i < this.invoices.Length; i++)
            {
                Invoice invoice = this.invoices[i];
                invoice.invi_email_address = this.sourceMessage.To;
                invoice.invi_email_date = Configuration.Now;
                invoice.SaveChanges();
                invoice = Configuration.conn.ORMObject<Invoice>("invi_code = " + invoice.Code.ToString());
            }

            this.Metadata.Touched = true;

            Configuration.Out.ShowSuccess(Resource1.EmailSentOK);
            // The question is asked when the customer's stored email is not a string, or when the
            // typed To value differs from it after trimming both; an equal address asks nothing.
            if (customerCurrent["cust_email"] is string == false ||
                this.edtTo.EditValue is string &&
                ((string)customerCurrent["cust_email"]).Trim() != ((string)this.edtTo.EditValue).Trim())
            {
                if (Configuration.Out.ShowQuestion(Resource1.SaveCustomerEmail) == OutResult.Yes)
                {
                    Customer customer = Customer.DecideCustomer(customerCurrent);
                    customer.Email = (string)this.edtTo.EditValue;
                    customer.SaveChanges();
                    // Keeps the cached customer row in step with the saved address, so a later
                    // send compares against the new value.
                    customerCurrent["cust_email"] = customer.Email;
                }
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
            this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(755, 124, 555, 619);
            this.layoutControl1.Controls.SetChildIndex(this.edtTo, 0);
            this.layoutControl1.Controls.SetChildIndex(this.richEditControl, 0);
            this.layoutControl1.Controls.SetChildIndex(this.ucMessageInfo1, 0);
            this.layoutControl1.Controls.SetChildIndex(this.ceConfirmFlowDetails, 0);
            // 
            // edtTo
            // 
            this.edtTo.Location = new System.Drawing.Point(126, 131);
            // 
            // ceConfirmFlowDetails
            // 
            this.ceConfirmFlowDetails.Properties.Appearance.Options.UseTextOptions = true;
            this.ceConfirmFlowDetails.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.ceConfirmFlowDetails.Properties.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            // 
            // frmEditMailInvoice
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(911, 710);
            this.Name = "frmEditMailInvoice";
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.edtTo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceConfirmFlowDetails.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Carrier for the mail-merge values; UpdateMessageBody fills one instance on each body
        /// update.
        /// </summary>
        public class MailDetailsObject
        {
            public string Name { get; set; }
            public string AFM { get; set; }
            public string Owner { get; set; }
            public string OwnerAFM { get; set; }
            public string AsAttachmentOrLink { get; set; }
            public string Notes { get; set; }
            public string InvoiceName { get; set; }
            public string Footer { get; set; }
        }
    }
}
