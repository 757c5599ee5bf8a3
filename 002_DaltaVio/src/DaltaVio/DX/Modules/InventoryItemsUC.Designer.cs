namespace DaltaVio.DX.Modules
{
  partial class InventoryItemsUC
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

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
      this.uc_invitem = new DaltaVio.DX.Modules.InventoryItemsColView_UI();
      this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
      this.ucDateRange1 = new DaltaVio.DX.Controls.ucDateRange();
      this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
      this.lci_view = new DevExpress.XtraLayout.LayoutControlItem();
      this.lci_daterange = new DevExpress.XtraLayout.LayoutControlItem();
      this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
      this.layoutControl1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.lci_view)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.lci_daterange)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
      this.SuspendLayout();
      // 
      // uc_invitem
      // 
      this.uc_invitem.Activity = tornevo.Core.ActivityEnum.None;
      this.uc_invitem.AllowDropFiles = false;
      this.uc_invitem.Appearance.Options.UseBackColor = true;
      this.uc_invitem.Args = null;
      this.uc_invitem.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
      this.uc_invitem.Cancelled = false;
      this.uc_invitem.Changed = null;
      this.uc_invitem.CurrentVersion = ((long)(0));
      this.uc_invitem.DateFrom = null;
      this.uc_invitem.DateTo = null;
      this.uc_invitem.EmptyTile = null;
      this.uc_invitem.ErrorDialogOpened = false;
      this.uc_invitem.FilterCriteriaManager = null;
      this.uc_invitem.HasFixedSize = false;
      this.uc_invitem.ListPresenter = null;
      this.uc_invitem.Location = new System.Drawing.Point(2, 67);
      this.uc_invitem.MaxRecords = 0;
      this.uc_invitem.Metadata = null;
      this.uc_invitem.Name = "uc_invitem";
      this.uc_invitem.OrigSize = new System.Drawing.Size(0, 0);
      this.uc_invitem.Size = new System.Drawing.Size(1020, 342);
      this.uc_invitem.TabIndex = 0;
      this.uc_invitem.Title = "";
      this.uc_invitem.TitlePrefix = null;
      this.uc_invitem.ToolTip = null;
      this.uc_invitem.WithoutAnimation = true;
      this.uc_invitem.ZoomFactor = 1F;
      // 
      // layoutControl1
      // 
      this.layoutControl1.Controls.Add(this.ucDateRange1);
      this.layoutControl1.Controls.Add(this.uc_invitem);
      this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.layoutControl1.Location = new System.Drawing.Point(0, 0);
      this.layoutControl1.Name = "layoutControl1";
      this.layoutControl1.Root = this.Root;
      this.layoutControl1.Size = new System.Drawing.Size(1024, 411);
      this.layoutControl1.TabIndex = 1;
      this.layoutControl1.Text = "layoutControl1";
      // 
      // ucDateRange1
      // 
      this.ucDateRange1.BarEnd = null;
      this.ucDateRange1.BarStart = null;
      this.ucDateRange1.DateEditEnd = new System.DateTime(9999, 12, 31, 23, 59, 59, 999);
      this.ucDateRange1.DateEditorsVisible = true;
      this.ucDateRange1.DateEditStart = new System.DateTime(((long)(0)));
      this.ucDateRange1.End = null;
      this.ucDateRange1.Location = new System.Drawing.Point(2, 2);
      this.ucDateRange1.Module = null;
      this.ucDateRange1.Name = "ucDateRange1";
      this.ucDateRange1.RangeControl = null;
      this.ucDateRange1.Size = new System.Drawing.Size(169, 61);
      this.ucDateRange1.Start = null;
      this.ucDateRange1.TabIndex = 4;
      this.ucDateRange1.TimeValues = null;
      // 
      // Root
      // 
      this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.False;
      this.Root.GroupBordersVisible = false;
      this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lci_view,
            this.lci_daterange,
            this.emptySpaceItem1});
      this.Root.Name = "Root";
      this.Root.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
      this.Root.Size = new System.Drawing.Size(1024, 411);
      this.Root.TextVisible = false;
      // 
      // lci_view
      // 
      this.lci_view.Control = this.uc_invitem;
      this.lci_view.Location = new System.Drawing.Point(0, 65);
      this.lci_view.Name = "lci_view";
      this.lci_view.Size = new System.Drawing.Size(1024, 346);
      this.lci_view.TextSize = new System.Drawing.Size(0, 0);
      this.lci_view.TextVisible = false;
      // 
      // lci_daterange
      // 
      this.lci_daterange.Control = this.ucDateRange1;
      this.lci_daterange.Location = new System.Drawing.Point(0, 0);
      this.lci_daterange.MaxSize = new System.Drawing.Size(173, 65);
      this.lci_daterange.MinSize = new System.Drawing.Size(173, 65);
      this.lci_daterange.Name = "lci_daterange";
      this.lci_daterange.Size = new System.Drawing.Size(173, 65);
      this.lci_daterange.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
      this.lci_daterange.TextSize = new System.Drawing.Size(0, 0);
      this.lci_daterange.TextVisible = false;
      // 
      // emptySpaceItem1
      // 
      this.emptySpaceItem1.AllowHotTrack = false;
      this.emptySpaceItem1.Location = new System.Drawing.Point(173, 0);
      this.emptySpaceItem1.Name = "emptySpaceItem1";
      this.emptySpaceItem1.Size = new System.Drawing.Size(851, 65);
      this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
      // 
      // InventoryItemsUC
      // 
      this.Appearance.Options.UseBackColor = true;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.layoutControl1);
      this.Name = "InventoryItemsUC";
      this.Size = new System.Drawing.Size(1024, 411);
      ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
      this.layoutControl1.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.lci_view)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.lci_daterange)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
      this.ResumeLayout(false);

    }

    #endregion

    private InventoryItemsColView_UI uc_invitem;
    private DevExpress.XtraLayout.LayoutControl layoutControl1;
    private DevExpress.XtraLayout.LayoutControlGroup Root;
    private DevExpress.XtraLayout.LayoutControlItem lci_view;
    private DaltaVio.DX.Controls.ucDateRange ucDateRange1;
    private DevExpress.XtraLayout.LayoutControlItem lci_daterange;
    private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
  }
}
