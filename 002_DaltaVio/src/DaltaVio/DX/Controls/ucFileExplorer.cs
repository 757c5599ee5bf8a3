/*
 * Shows a deduplicated list of file entries as tiles in a DevExpress WinExplorer grid. The entries
 * come either from a caller passing a list or from files dropped onto the grid. Both paths go
 * through the private UpdateFiles, which removes repeated FullFilename entries and rebinds the
 * grid to the result inside a BeginUpdate/EndUpdate pair. Double-clicking a tile hands that
 * entry's FullFilename to ProcessUtils.StartProcess.
 */
using tornevo.Core.API.Utils;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using tornevo.Core.ORM.Model;
using tornevo.Core;

namespace DaltaVio.DX.Controls
{
    public class ucFileExplorer : UserControl
    {
        // Declare controls.
        private DevExpress.XtraGrid.GridControl gridControl2;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        /// <summary>
        /// The view shows each FilesInfo as a tile, taking its text from Filename, its description
        /// from Description and its small image from Image, as set in InitializeComponent.
        /// </summary>
        private DevExpress.XtraGrid.Views.WinExplorer.WinExplorerView winExplorerView1;
        private DevExpress.XtraGrid.Columns.GridColumn gcFilename;
        private DevExpress.XtraGrid.Columns.GridColumn gcDescription;
        private DevExpress.XtraGrid.Columns.GridColumn gcFullFilename;
        private DevExpress.XtraGrid.Columns.GridColumn gcImage;
        /// <summary>
        /// This is the list bound to the grid. Every refresh replaces it with a new deduplicated
        /// list, so references to it held elsewhere go stale.
        /// </summary>
        private List<FilesInfo> Files { get; set; }

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;



        /// <summary>
        /// Constructor
        /// </summary>
        public ucFileExplorer()
        {
            InitializeComponent();

            // Starting with an empty list lets the first refresh bind an empty grid, and lets
            // drops append without a null check.
            Files = new List<FilesInfo>();


            UpdateFiles();
        }



        /// <summary>
        /// Replaces the shown entries with the given list. The refresh builds a new list from it,
        /// so later drops do not change the caller's list. Passing null makes the GroupBy in the
        /// refresh throw ArgumentNullException.
        /// </summary>
        internal void UpdateFiles(List<FilesInfo> files)
        {
            Files = files;

            UpdateFiles();
        }
        /// <summary>
        /// Update the view with the copies files
        /// </summary>
        private void UpdateFiles()
        {

            // DISTINCT
            Files = Files.GroupBy(p => p.FullFilename).Select(p => p.First()).ToList();

            // image
            System.Drawing.Image img_blank = null;
            if (System.IO.File.Exists(System.IO.Path.Combine(Configuration.startup_dir, "Images", "extension_other.jpg")))
                img_blank = new Bitmap(Path.Combine(Configuration.startup_dir, "Images", "extension_other.jpg"));


            (gridControl2).BeginUpdate();
            // The finally keeps EndUpdate paired with BeginUpdate even if binding throws, so the
            // grid is not left in update mode.
            try
            {
                (gridControl2).DataSource = null;
                (gridControl2).DataSource = Files;
            }
            finally
            {
                (gridControl2).EndUpdate();
            }
        }






        /// <summary>
        /// Only data offering FileDrop gets a drop effect. Anything else gets None, and WinForms
        /// then does not raise DragDrop for it.
        /// </summary>
        private void lDropFiles_DragEnter(object sender, DragEventArgs e)
        {
            // allow if properties are good. 
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
                e.Effect = DragDropEffects.Copy | DragDropEffects.Move | DragDropEffects.Scroll;
            else
            {
                string[] strFormats = e.Data.GetFormats();
                e.Effect = DragDropEffects.None;
            }
        }

        private void lDropFiles_DragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                // Gets the data as object and try to find out whether it contains file drop or not.
                object Data = e.Data.GetData(DataFormats.FileDrop);
                // An empty array or a payload that is not a string array is ignored, and the grid
                // is not refreshed.
                if (Data is string[] s && s.Length > 0)
                {
                    string[] arrFiles = (string[])Data;
                    // Loop through the array to find out all files that have been dragged over.
                    foreach (string strFilePath in arrFiles)
                    {
                        string directory_path = Path.GetDirectoryName(strFilePath);
                        string filename = Path.GetFileName(strFilePath);
                        // Adds the dropped file to the list of files.
                        Files.Add(new FilesInfo(strFilePath, null, filename, true, null, null));
                    }

                    // The refresh keeps only the first entry for each FullFilename, so duplicates
                    // appended above are removed again before binding.
                    UpdateFiles();
                }
            }
        }

        private void lDropFiles_DragLeave(object sender, EventArgs e)
        {

        }

        private void winExplorerView1_ItemDoubleClick(object sender, DevExpress.XtraGrid.Views.WinExplorer.WinExplorerViewItemDoubleClickEventArgs e)
        {
            // RowKey holds the bound row object. Anything that is not a FilesInfo yields null, and
            // the double-click then does nothing.
            FilesInfo fi = e.ItemInfo.Row.RowKey as FilesInfo;

            if (fi != null)
                ProcessUtils.StartProcess(fi.FullFilename);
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
            this.gridControl2 = new DevExpress.XtraGrid.GridControl();
            this.winExplorerView1 = new DevExpress.XtraGrid.Views.WinExplorer.WinExplorerView();
            this.gcFilename = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcDescription = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcFullFilename = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcImage = new DevExpress.XtraGrid.Columns.GridColumn();
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.winExplorerView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            this.SuspendLayout();
            // 
            // gridControl2
            // 
            this.gridControl2.AllowDrop = true;
            this.gridControl2.Location = new System.Drawing.Point(12, 12);
            this.gridControl2.MainView = this.winExplorerView1;
            this.gridControl2.Name = "gridControl2";
            this.gridControl2.Size = new System.Drawing.Size(277, 138);
            this.gridControl2.TabIndex = 4;
            this.gridControl2.Tag = "hideadd";
            this.gridControl2.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.winExplorerView1});
            this.gridControl2.DragDrop += new System.Windows.Forms.DragEventHandler(this.lDropFiles_DragDrop);
            this.gridControl2.DragEnter += new System.Windows.Forms.DragEventHandler(this.lDropFiles_DragEnter);
            this.gridControl2.DragLeave += new System.EventHandler(this.lDropFiles_DragLeave);
            // 
            // winExplorerView1
            // 
            this.winExplorerView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcFilename,
            this.gcDescription,
            this.gcFullFilename,
            this.gcImage});
            this.winExplorerView1.ColumnSet.DescriptionColumn = this.gcDescription;
            this.winExplorerView1.ColumnSet.SmallImageColumn = this.gcImage;
            this.winExplorerView1.ColumnSet.TextColumn = this.gcFilename;
            this.winExplorerView1.GridControl = this.gridControl2;
            this.winExplorerView1.Name = "winExplorerView1";
            this.winExplorerView1.OptionsView.ShowViewCaption = true;
            this.winExplorerView1.OptionsView.Style = DevExpress.XtraGrid.Views.WinExplorer.WinExplorerViewStyle.Tiles;
            this.winExplorerView1.ItemDoubleClick += new DevExpress.XtraGrid.Views.WinExplorer.WinExplorerViewItemDoubleClickEventHandler(this.winExplorerView1_ItemDoubleClick);
            // 
            // gcFilename
            // 
            this.gcFilename.FieldName = "Filename";
            this.gcFilename.Name = "gcFilename";
            this.gcFilename.OptionsColumn.AllowEdit = false;
            this.gcFilename.Visible = true;
            this.gcFilename.VisibleIndex = 0;
            // 
            // gcDescription
            // 
            this.gcDescription.FieldName = "Description";
            this.gcDescription.Name = "gcDescription";
            this.gcDescription.OptionsColumn.AllowEdit = false;
            this.gcDescription.Visible = true;
            this.gcDescription.VisibleIndex = 0;
            // 
            // gcFullFilename
            // 
            this.gcFullFilename.FieldName = "FullFilename";
            this.gcFullFilename.Name = "gcFullFilename";
            this.gcFullFilename.OptionsColumn.AllowEdit = false;
            this.gcFullFilename.Visible = true;
            this.gcFullFilename.VisibleIndex = 0;
            // 
            // gcImage
            // 
            this.gcImage.Caption = "Image";
            this.gcImage.FieldName = "Image";
            this.gcImage.Name = "gcImage";
            this.gcImage.OptionsColumn.AllowEdit = false;
            this.gcImage.Visible = true;
            this.gcImage.VisibleIndex = 0;
            // 
            // layoutControl1
            // 
            this.layoutControl1.Controls.Add(this.gridControl2);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Location = new System.Drawing.Point(0, 0);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.Root = this.layoutControlGroup1;
            this.layoutControl1.Size = new System.Drawing.Size(301, 162);
            this.layoutControl1.TabIndex = 1;
            this.layoutControl1.Text = "layoutControl1";
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1});
            this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.Size = new System.Drawing.Size(301, 162);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.gridControl2;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(281, 142);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // ucFileExplorer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.layoutControl1);
            this.Name = "ucFileExplorer";
            this.Size = new System.Drawing.Size(301, 162);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.winExplorerView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
