/*
 * Lays out an attachment tile list and a file preview side by side, split by a draggable splitter,
 * and keeps the preview in step with the selected attachment. The constructor builds the controls,
 * then configures the list, then subscribes to row selection so each selected FilesInfo is passed
 * to the preview.
 */
using DaltaVio.DX.Modules;
using DaltaVio.DX.Modules.Reports;
using tornevo.Core;
using tornevo.Core.ORM.ListViews;
using tornevo.Core.ORM.Model;

namespace DaltaVio.DX.Modules {
    public class Attachments : BaseModuleAttachments {
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private AttachmentsView_UI attachmentsView_UI1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraLayout.SplitterItem splitterItem1;
        private DaltaVio.DX.Controls.ucFilePreview ucFilePreview1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        
        public Attachments() {
            InitializeComponent();
            // Must follow InitializeComponent, because it configures attachmentsView_UI1, which
            // that method creates.
            InitAttachments();
            this.attachmentsView_UI1.RowSelected += AttachmentsView_UI1_RowSelected;
            // Starts the preview empty until a row is selected.
            this.ucFilePreview1.UpdatePreview(null);
        }

        private void InitializeComponent() {
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.attachmentsView_UI1 = new AttachmentsView_UI();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.splitterItem1 = new DevExpress.XtraLayout.SplitterItem();
            this.ucFilePreview1 = new DaltaVio.DX.Controls.ucFilePreview();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutControl1
            // 
            this.layoutControl1.Controls.Add(this.ucFilePreview1);
            this.layoutControl1.Controls.Add(this.attachmentsView_UI1);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Location = new System.Drawing.Point(0, 0);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.Root = this.layoutControlGroup1;
            this.layoutControl1.Size = new System.Drawing.Size(770, 520);
            this.layoutControl1.TabIndex = 0;
            this.layoutControl1.Text = "layoutControl1";
            // 
            // attachmentsView_UI1
            // 
            this.attachmentsView_UI1.Activity = ActivityEnum.None;
            this.attachmentsView_UI1.AllowDropFiles = false;
            this.attachmentsView_UI1.Appearance.Options.UseBackColor = true;
            this.attachmentsView_UI1.Args = null;
            this.attachmentsView_UI1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.attachmentsView_UI1.Cancelled = false;
            this.attachmentsView_UI1.Changed = null;
            this.attachmentsView_UI1.CurrentVersion = 0L;
            this.attachmentsView_UI1.EmptyTile = null;
            this.attachmentsView_UI1.ErrorDialogOpened = false;
            this.attachmentsView_UI1.FilterCriteriaManager = null;
            this.attachmentsView_UI1.HasFixedSize = false;
            this.attachmentsView_UI1.ListPresenter = null;
            this.attachmentsView_UI1.Location = new System.Drawing.Point(12, 12);
            this.attachmentsView_UI1.MaxRecords = 0;
            this.attachmentsView_UI1.Metadata = null;
            this.attachmentsView_UI1.Name = "attachmentsView_UI1";
            this.attachmentsView_UI1.OrigSize = new System.Drawing.Size(0, 0);
            this.attachmentsView_UI1.Size = new System.Drawing.Size(430, 496);
            this.attachmentsView_UI1.TabIndex = 4;
            this.attachmentsView_UI1.Title = "";
            this.attachmentsView_UI1.TitlePrefix = null;
            this.attachmentsView_UI1.ToolTip = null;
            this.attachmentsView_UI1.WithoutAnimation = true;
            this.attachmentsView_UI1.ZoomFactor = 1F;
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1,
            this.splitterItem1,
            this.layoutControlItem2});
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Size = new System.Drawing.Size(770, 520);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.attachmentsView_UI1;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(434, 500);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // splitterItem1
            // 
            this.splitterItem1.AllowHotTrack = true;
            this.splitterItem1.Location = new System.Drawing.Point(434, 0);
            this.splitterItem1.Name = "splitterItem1";
            this.splitterItem1.Size = new System.Drawing.Size(5, 500);
            // 
            // ucFilePreview1
            // 
            this.ucFilePreview1.Location = new System.Drawing.Point(451, 12);
            this.ucFilePreview1.Name = "ucFilePreview1";
            this.ucFilePreview1.Size = new System.Drawing.Size(307, 496);
            this.ucFilePreview1.TabIndex = 5;
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.ucFilePreview1;
            this.layoutControlItem2.Location = new System.Drawing.Point(439, 0);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new System.Drawing.Size(311, 500);
            this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem2.TextVisible = false;
            // 
            // Attachments
            // 
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this.layoutControl1);
            this.Name = "Attachments";
            this.Size = new System.Drawing.Size(770, 520);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            this.ResumeLayout(false);
        }

        public void InitAttachments() {
            this.attachmentsView_UI1.AllowDropFiles=true;
            var Attachmentsview = new DaltaVio.DX.Modules.Reports.AllAttachmentsView();
            // Assigns whatever hyperlink editor the list control holds at this moment to the
            // Filename field, before the view is passed to Init.
            Attachmentsview.Fields["Filename"].RepositoryItem=this.attachmentsView_UI1.repositoryItemHyperLinkEdit1;
            this.attachmentsView_UI1.Init(Attachmentsview, ActivityEnum.None, metadata:this.attachmentsView_UI1.metadata);
            // Hides the grid's new-item row.
            this.attachmentsView_UI1.GridView.OptionsView.NewItemRowPosition=DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.None;
            //Necessario per view piastrelle .
            this.attachmentsView_UI1.GridControl.MainView=this.attachmentsView_UI1.TileView;
        }

        /// <summary>
        /// Ignores isDoubleClick, so single and double selections both just refresh the preview.
        /// </summary>
        void AttachmentsView_UI1_RowSelected(FilesInfo e, bool? isDoubleClick = null) {
            this.ucFilePreview1.UpdatePreview(e);
        }
    }
}
