/*
 * Shows a preview of one file using a PDF viewer, a read-only rich-text editor, a picture box or a
 * message label, each held in its own layout item. UpdatePreview picks the viewer from the
 * lower-cased file extension, hides the other three items and loads the file. ShowMessage is the
 * fallback for no selection, a missing file or an unsupported type. Each call makes exactly one
 * item visible. The rich-text control recomputes its zoom on every resize.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraLayout;

using System.IO;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraRichEdit;
using DevExpress.XtraPdfViewer;
using DevExpress.XtraLayout.Utils;
using tornevo.Core.ORM.Model;

namespace DaltaVio.DX.Controls
{
    public class ucFilePreview : XtraUserControl
    {
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private PdfViewer pdfViewer1;
        /// <summary>
        /// Each lci_ item wraps one viewer control, and the viewers are switched only through these
        /// items' Visibility.
        /// </summary>
        private DevExpress.XtraLayout.LayoutControlItem lci_pdfviewer;
        private RichEditControl richEditControl1;
        private DevExpress.XtraLayout.LayoutControlItem lci_textviewer;
        private DevExpress.XtraEditors.PictureEdit pictureEdit1;
        private DevExpress.XtraLayout.LayoutControlItem lci_pictureviewer;
        private DevExpress.XtraEditors.LabelControl label_message;
        private DevExpress.XtraLayout.LayoutControlItem lci_messageonly;

        /// <summary>
        /// These are matched against the lower-cased extension including its dot, so entries must
        /// stay lower case with a leading dot. The .pdf extension is handled separately.
        /// </summary>
        private List<string> image_extensions = new List<string>() { ".jpg", ".jpe", ".jpeg", ".bmp", ".gif", ".png", ".tiff" };
        private List<string> document_extensions = new List<string>() { ".txt", ".csv", ".tsv", ".docx", ".doc", ".log" };

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;



        /// <summary>
        /// Constructor
        /// </summary>
        public ucFilePreview()
        {
            InitializeComponent();
        }






        /// <summary>
        /// A null entry and a path that does not exist both end in a message instead of a viewer.
        /// File.Exists returns false for a null path, so a null FullFilename is reported as not
        /// found rather than throwing.
        /// </summary>
        internal void UpdatePreview(FilesInfo e)
        {
            if (e == null)
            {
                ShowMessage(Resource1.FilePreview_SelectFileToPreview);
                return;
            }


            bool exists = File.Exists(e.FullFilename);
            if (exists == false)
            {
                ShowMessage(Resource1.FilePreview_FileNotFound);
                return;
            }



            // For example, Report.JPG gives .jpg and opens in the picture viewer. A name whose
            // extension is in none of the checks falls through to the no-preview message.
            string ext = Path.GetExtension(e.FullFilename).ToLower();

            if (ext == ".pdf")
            {
                // TOGGLE
                lci_pictureviewer.Visibility = lci_messageonly.Visibility = 
                    lci_textviewer.Visibility = LayoutVisibility.Never;
                lci_pdfviewer.Visibility = LayoutVisibility.Always;


                // LOAD IT
                pdfViewer1.LoadDocument(e.FullFilename);
                return;
            }


            if (image_extensions.Contains(ext) == true)
            {
                // TOGGLE
                lci_textviewer.Visibility = lci_messageonly.Visibility = lci_pdfviewer.Visibility = LayoutVisibility.Never;
                lci_pictureviewer.Visibility = LayoutVisibility.Always;


                // LOAD IT
                pictureEdit1.Image = Image.FromFile(e.FullFilename);
                return;
            }




            // Plain-text types such as .csv and .log share this viewer with Word files. The
            // control is set read-only, so the preview cannot edit them.
            if (document_extensions.Contains(ext) == true)
            {
                // TOGGLE
                lci_pdfviewer.Visibility = lci_messageonly.Visibility = lci_pictureviewer.Visibility = LayoutVisibility.Never;
                lci_textviewer.Visibility = LayoutVisibility.Always;


                // LOAD IT
                richEditControl1.LoadDocument(e.FullFilename);
                return;
            }




            ShowMessage(Resource1.FilePreview_NoPreviewAvailable);
        }







        /// <summary>
        /// Hides all three viewers and shows only the label. A previously loaded PDF, picture or
        /// document stays in its control but out of sight.
        /// </summary>
        private void ShowMessage(string text)
        {
            lci_pictureviewer.Visibility = lci_textviewer.Visibility = 
                lci_pdfviewer.Visibility = LayoutVisibility.Never;

            lci_messageonly.Visibility = LayoutVisibility.Always;


            label_message.Text = text;
        }



        private void richEditControl1_SizeChanged(object sender, EventArgs e)
        {
            // This will set the view to fill the client area.

            int tabPageWidth = ((RichEditControl)sender).Width -100;
            // Zoom is the control width less 100 pixels, divided by the first section's page width
            // in pixels at the control's horizontal DPI. For example, a 700-pixel control showing
            // an 800-pixel page gets 600 / 800 = 0.75. Dividing the int by a float keeps the
            // fraction.
            float documentWidth = DevExpress.Office.Utils.Units.DocumentsToPixelsF(
                    ((RichEditControl)sender).Document.Sections[0].Page.Width,
                    ((RichEditControl)sender).DpiX);

            ((RichEditControl)sender).Views.PrintLayoutView.ZoomFactor = tabPageWidth / documentWidth;

        }












        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
            components = new System.ComponentModel.Container();
            layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            label_message = new DevExpress.XtraEditors.LabelControl();
            pdfViewer1 = new PdfViewer();
            pictureEdit1 = new DevExpress.XtraEditors.PictureEdit();
            richEditControl1 = new RichEditControl();
            layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            lci_pdfviewer = new DevExpress.XtraLayout.LayoutControlItem();
            lci_textviewer = new DevExpress.XtraLayout.LayoutControlItem();
            lci_pictureviewer = new DevExpress.XtraLayout.LayoutControlItem();
            lci_messageonly = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)layoutControl1).BeginInit();
            layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)pictureEdit1.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)lci_pdfviewer).BeginInit();
            ((System.ComponentModel.ISupportInitialize)lci_textviewer).BeginInit();
            ((System.ComponentModel.ISupportInitialize)lci_pictureviewer).BeginInit();
            ((System.ComponentModel.ISupportInitialize)lci_messageonly).BeginInit();
            SuspendLayout();
            // 
            // layoutControl1
            // 
            layoutControl1.Controls.Add(label_message);
            layoutControl1.Controls.Add(pdfViewer1);
            layoutControl1.Controls.Add(pictureEdit1);
            layoutControl1.Controls.Add(richEditControl1);
            layoutControl1.Dock = DockStyle.Fill;
            layoutControl1.Location = new Point(0, 0);
            layoutControl1.Name = "layoutControl1";
            layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new Rectangle(419, 177, 650, 400);
            layoutControl1.Root = layoutControlGroup1;
            layoutControl1.Size = new Size(372, 456);
            layoutControl1.TabIndex = 0;
            layoutControl1.Text = "layoutControl1";
            // 
            // label_message
            // 
            label_message.Appearance.Options.UseTextOptions = true;
            label_message.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            label_message.AutoSizeMode = LabelAutoSizeMode.Vertical;
            label_message.Location = new Point(12, 329);
            label_message.Name = "label_message";
            label_message.Size = new Size(348, 115);
            label_message.StyleController = layoutControl1;
            label_message.TabIndex = 8;
            label_message.Text = "No preview message";
            // 
            // pdfViewer1
            // 
            pdfViewer1.Location = new Point(12, 12);
            pdfViewer1.Name = "pdfViewer1";
            pdfViewer1.Size = new Size(348, 119);
            pdfViewer1.TabIndex = 5;
            pdfViewer1.ZoomMode = PdfZoomMode.FitToVisible;
            // 
            // pictureEdit1
            // 
            pictureEdit1.Location = new Point(12, 279);
            pictureEdit1.Name = "pictureEdit1";
            pictureEdit1.Properties.ShowCameraMenuItem = DevExpress.XtraEditors.Controls.CameraMenuItemVisibility.Auto;
            pictureEdit1.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Squeeze;
            pictureEdit1.Size = new Size(348, 46);
            pictureEdit1.StyleController = layoutControl1;
            pictureEdit1.TabIndex = 7;
            // 
            // richEditControl1
            // 
            richEditControl1.AllowDrop = false;
            richEditControl1.Location = new Point(12, 135);
            richEditControl1.Name = "richEditControl1";
            richEditControl1.ReadOnly = true;
            richEditControl1.Size = new Size(348, 140);
            richEditControl1.TabIndex = 6;
            richEditControl1.Text = "richEditControl1";
            richEditControl1.SizeChanged += richEditControl1_SizeChanged;
            // 
            // layoutControlGroup1
            // 
            layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            layoutControlGroup1.GroupBordersVisible = false;
            layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { lci_pdfviewer, lci_textviewer, lci_pictureviewer, lci_messageonly });
            layoutControlGroup1.Name = "Root";
            layoutControlGroup1.Size = new Size(372, 456);
            layoutControlGroup1.TextVisible = false;
            // 
            // lci_pdfviewer
            // 
            lci_pdfviewer.Control = pdfViewer1;
            lci_pdfviewer.Location = new Point(0, 0);
            lci_pdfviewer.Name = "lci_pdfviewer";
            lci_pdfviewer.Size = new Size(352, 123);
            lci_pdfviewer.TextSize = new Size(0, 0);
            lci_pdfviewer.TextVisible = false;
            // 
            // lci_textviewer
            // 
            lci_textviewer.Control = richEditControl1;
            lci_textviewer.Location = new Point(0, 123);
            lci_textviewer.Name = "lci_textviewer";
            lci_textviewer.Size = new Size(352, 144);
            lci_textviewer.TextSize = new Size(0, 0);
            lci_textviewer.TextVisible = false;
            // 
            // lci_pictureviewer
            // 
            lci_pictureviewer.Control = pictureEdit1;
            lci_pictureviewer.Location = new Point(0, 267);
            lci_pictureviewer.Name = "lci_pictureviewer";
            lci_pictureviewer.Size = new Size(352, 50);
            lci_pictureviewer.TextSize = new Size(0, 0);
            lci_pictureviewer.TextVisible = false;
            // 
            // lci_messageonly
            // 
            lci_messageonly.Control = label_message;
            lci_messageonly.Location = new Point(0, 317);
            lci_messageonly.MinSize = new Size(14, 17);
            lci_messageonly.Name = "lci_messageonly";
            lci_messageonly.Size = new Size(352, 119);
            lci_messageonly.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            lci_messageonly.TextSize = new Size(0, 0);
            lci_messageonly.TextVisible = false;
            // 
            // ucFilePreview
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(layoutControl1);
            Name = "ucFilePreview";
            Size = new Size(372, 456);
            ((System.ComponentModel.ISupportInitialize)layoutControl1).EndInit();
            layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)pictureEdit1.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup1).EndInit();
            ((System.ComponentModel.ISupportInitialize)lci_pdfviewer).EndInit();
            ((System.ComponentModel.ISupportInitialize)lci_textviewer).EndInit();
            ((System.ComponentModel.ISupportInitialize)lci_pictureviewer).EndInit();
            ((System.ComponentModel.ISupportInitialize)lci_messageonly).EndInit();
            ResumeLayout(false);
        }

        #endregion
    }
}
