/*
 * Hosts a rich-text editor module that keeps one persistent document, named "Default" with a docx
 * extension, in the application data directory. The constructor tries to load that file, and on
 * any failure (missing file, a false load result, or an exception) it clears the editor.
 * HideModule writes the editor back to the same file while the module is visible, so edits survive
 * switching modules. The editor itself is exposed as the printable and export component.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Net.Mime;
using System.Windows.Forms;
using DevExpress.MailClient.Win;
using DevExpress.XtraEditors;
using DevExpress.XtraRichEdit;
using tornevo.Core;
using tornevo.Core.API;
using DevExpress.XtraPrinting;

namespace DaltaVio.DX.Modules.Office
{
    public class OfficeWordProcessing : BaseModule, IModuleDefaultDocument
    {
        #region Defines
        /// <summary>
        /// This base name has no extension; EnsureFilenameExtension adds "docx" on both load and
        /// save, so both resolve to the same file.
        /// </summary>
        private const string DefaultFilename = "Default";
        #endregion

        #region Members
        private DevExpress.XtraRichEdit.RichEditControl richEditControl1;
        private System.ComponentModel.IContainer components = null;
        #endregion

        public OfficeWordProcessing()
        {
            InitializeComponent();

            // The Result collects errors from the load and from any exception, and a Finished
            // value of false triggers clearing the editor.
            Result result = new Result();

            try
            {
                result.MergeItems(this.LoadDefaultDocument());

            }
            catch (Exception exc)
            {
                Log.Exc(exc);
                result.AddError(exc.Message);
            }

            if (result.Finished == false)
            {
                // Clearing removes the designer's placeholder text "richEditControl1", so a failed
                // load leaves an empty document instead.
                this.richEditControl1.Text = "";
            }
        }

        #region Properties
        public RichEditControl RichEditControl
        {
            get
            {
                return this.richEditControl1;
            }
        }

        public override IPrintable PrintableComponent
        {
            get
            {
                return this.richEditControl1;
            }
        }
        public override IPrintable ExportComponent
        {
            get
            {
                return this.richEditControl1;
            }
        }
        #endregion

        #region Override
        internal override void ShowModule(bool firstShow, DevExpress.XtraNavBar.NavBarGroup group)
        {
            base.ShowModule(firstShow, group);

            // This selects the ribbon page named "homeRibbonPage2" from the pages merged into the
            // main form's ribbon.
            _Program.mainFormNew.Ribbon.SelectedPage = _Program.mainFormNew.Ribbon.MergedPages.GetPageByName("homeRibbonPage2");

            this.UseWaitCursor = false;
        }

        internal override void HideModule()
        {
            // Saving happens only while the module is visible, so hiding a module that is not
            // shown writes nothing.
            if (Visible)
                SaveDefaultDocument();

            base.HideModule();
        }
        #endregion

        #region Default Document
        public void SaveDefaultDocument()
        {
            SaveDocument(Path.Combine(Configuration.app_data_dir, DefaultFilename), "docx");
        }

        public Result LoadDefaultDocument()
        {
            string filename = Path.Combine(Configuration.app_data_dir, DefaultFilename);

            return LoadDocument(filename, "docx");
        }
        #endregion

        #region Helpers
        private void SaveDocument(string filename, string extension, bool ensureextension = true)
        {
            if (this.RichEditControl != null)
            {
                filename = tornevo.Core.API.Utils.FileSystem.EnsureFilenameExtension(filename, extension);

                // The document is always written as OpenXml, which matches the docx extension that
                // LoadDocument looks for.
                this.RichEditControl.SaveDocument(filename, DevExpress.XtraRichEdit.DocumentFormat.OpenXml);
            }
        }

        private Result LoadDocument(string filename, string extension, string tag = null)
        {
            Result result = new Result();
            if (this.RichEditControl != null)
            {
                filename = tornevo.Core.API.Utils.FileSystem.EnsureFilenameExtension(filename, extension);

                FileInfo fi = new FileInfo(filename);

                // A missing file is recorded as an error that names the path, rather than letting
                // LoadDocument throw.
                if (fi.Exists)
                {
                    try
                    {
                        // A load that returns false instead of throwing is still recorded as an
                        // error, so the constructor treats it as a failure.
                        bool loadsuccess = this.RichEditControl.LoadDocument(filename);
                        if (loadsuccess == false)
                        {
                            result.AddError("");
                        }
                    }
                    catch (Exception exc)
                    {
                        Log.Exc(exc);
                        result.AddError(exc.Message);
                    }
                }
                else
                {
                    result.AddError("File doesn't exist: " + filename);
                }
            }
            // When RichEditControl is null, the Result comes back with no errors added.
            return result;
        }
        #endregion

        #region Component Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.richEditControl1 = new DevExpress.XtraRichEdit.RichEditControl();
            this.SuspendLayout();
            // 
            // richEditControl1
            // 
            this.richEditControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.richEditControl1.Location = new System.Drawing.Point(0, 0);
            this.richEditControl1.Name = "richEditControl1";
            this.richEditControl1.Options.Fields.UseCurrentCultureDateTimeFormat = false;
            this.richEditControl1.Options.MailMerge.KeepLastParagraph = false;
            this.richEditControl1.Size = new System.Drawing.Size(413, 292);
            this.richEditControl1.TabIndex = 0;
            this.richEditControl1.Text = "richEditControl1";
            // 
            // WordProcessing
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.richEditControl1);
            this.Name = "WordProcessing";
            this.Size = new System.Drawing.Size(413, 292);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
