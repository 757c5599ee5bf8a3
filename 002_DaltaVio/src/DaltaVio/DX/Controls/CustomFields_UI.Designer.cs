using DevExpress.XtraLayout;
namespace DaltaVio.DX.Controls
{
    public partial class CustomFields_UI : MyUserControl
    {
        private System.ComponentModel.IContainer components = null;
        protected LayoutControlGroup lcg_customfields;
        private LayoutControlGroup lcg1;
        private EmptySpaceItem emptySpaceItem1;
        protected LayoutControl lc_inner;
        protected LayoutControl lc_outer;
        private LayoutControlGroup layoutControlGroup1;
        private LayoutControlItem layoutControlItem2;

        public CustomFields_UI()
        {
            InitializeComponent();
            lcg_customfields.LayoutMode = DevExpress.XtraLayout.Utils.LayoutMode.Flow;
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
            DevExpress.XtraLayout.ColumnDefinition columnDefinition10 = new DevExpress.XtraLayout.ColumnDefinition();
            DevExpress.XtraLayout.ColumnDefinition columnDefinition11 = new DevExpress.XtraLayout.ColumnDefinition();
            DevExpress.XtraLayout.ColumnDefinition columnDefinition12 = new DevExpress.XtraLayout.ColumnDefinition();
            DevExpress.XtraLayout.RowDefinition rowDefinition7 = new DevExpress.XtraLayout.RowDefinition();
            DevExpress.XtraLayout.RowDefinition rowDefinition8 = new DevExpress.XtraLayout.RowDefinition();
            lcg1 = new DevExpress.XtraLayout.LayoutControlGroup();
            lcg_customfields = new DevExpress.XtraLayout.LayoutControlGroup();
            emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            lc_inner = new DevExpress.XtraLayout.LayoutControl();
            lc_outer = new DevExpress.XtraLayout.LayoutControl();
            layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)lcg1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)lcg_customfields).BeginInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)lc_inner).BeginInit();
            ((System.ComponentModel.ISupportInitialize)lc_outer).BeginInit();
            lc_outer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem2).BeginInit();
            SuspendLayout();
            // 
            // lcg1
            // 
            lcg1.AppearanceGroup.BackColor = System.Drawing.Color.Transparent;
            lcg1.AppearanceGroup.Options.UseBackColor = true;
            lcg1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            lcg1.GroupBordersVisible = false;
            lcg1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { lcg_customfields });
            lcg1.LayoutMode = DevExpress.XtraLayout.Utils.LayoutMode.Table;
            lcg1.Name = "Root";
            columnDefinition10.SizeType = System.Windows.Forms.SizeType.Absolute;
            columnDefinition10.Width = 120D;
            columnDefinition11.SizeType = System.Windows.Forms.SizeType.Absolute;
            columnDefinition11.Width = 120D;
            columnDefinition12.SizeType = System.Windows.Forms.SizeType.AutoSize;
            columnDefinition12.Width = 89D;
            lcg1.OptionsTableLayoutGroup.ColumnDefinitions.AddRange(new DevExpress.XtraLayout.ColumnDefinition[] { columnDefinition10, columnDefinition11, columnDefinition12 });
            rowDefinition7.Height = 100D;
            rowDefinition7.SizeType = System.Windows.Forms.SizeType.Percent;
            rowDefinition8.Height = 45D;
            rowDefinition8.SizeType = System.Windows.Forms.SizeType.AutoSize;
            lcg1.OptionsTableLayoutGroup.RowDefinitions.AddRange(new DevExpress.XtraLayout.RowDefinition[] { rowDefinition7, rowDefinition8 });
            lcg1.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
            lcg1.Size = new System.Drawing.Size(333, 93);
            lcg1.TextVisible = false;
            // 
            // lcg_customfields
            // 
            lcg_customfields.GroupBordersVisible = false;
            lcg_customfields.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { emptySpaceItem1 });
            lcg_customfields.Location = new System.Drawing.Point(0, 0);
            lcg_customfields.Name = "lcg_customfields";
            lcg_customfields.OptionsTableLayoutItem.ColumnSpan = 3;
            lcg_customfields.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
            lcg_customfields.Size = new System.Drawing.Size(329, 44);
            lcg_customfields.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            emptySpaceItem1.AllowHotTrack = false;
            emptySpaceItem1.Location = new System.Drawing.Point(0, 0);
            emptySpaceItem1.MinSize = new System.Drawing.Size(104, 24);
            emptySpaceItem1.Name = "emptySpaceItem1";
            emptySpaceItem1.Size = new System.Drawing.Size(329, 44);
            emptySpaceItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // lc_inner
            // 
            lc_inner.AllowCustomization = false;
            lc_inner.Location = new System.Drawing.Point(4, 4);
            lc_inner.Name = "lc_inner";
            lc_inner.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(67, 576, 796, 351);
            lc_inner.Root = lcg1;
            lc_inner.Size = new System.Drawing.Size(333, 93);
            lc_inner.TabIndex = 2;
            lc_inner.Text = "layoutControl1";
            // 
            // lc_outer
            // 
            lc_outer.AllowCustomization = false;
            lc_outer.Controls.Add(lc_inner);
            lc_outer.Dock = System.Windows.Forms.DockStyle.Fill;
            lc_outer.Location = new System.Drawing.Point(0, 0);
            lc_outer.Name = "lc_outer";
            lc_outer.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(526, 102, 450, 400);
            lc_outer.Root = layoutControlGroup1;
            lc_outer.Size = new System.Drawing.Size(341, 101);
            lc_outer.TabIndex = 4;
            lc_outer.Text = "layoutControl2";
            // 
            // layoutControlGroup1
            // 
            layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            layoutControlGroup1.GroupBordersVisible = false;
            layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutControlItem2 });
            layoutControlGroup1.Name = "Root";
            layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
            layoutControlGroup1.Size = new System.Drawing.Size(341, 101);
            layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            layoutControlItem2.Control = lc_inner;
            layoutControlItem2.HighlightFocusedItem = DevExpress.Utils.DefaultBoolean.False;
            layoutControlItem2.Location = new System.Drawing.Point(0, 0);
            layoutControlItem2.Name = "layoutControlItem2";
            layoutControlItem2.Size = new System.Drawing.Size(337, 97);
            layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem2.TextVisible = false;
            // 
            // CustomFields_UI
            // 
            Appearance.BackColor = System.Drawing.Color.Transparent;
            Appearance.Options.UseBackColor = true;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(lc_outer);
            Name = "CustomFields_UI";
            Size = new System.Drawing.Size(341, 101);
            ((System.ComponentModel.ISupportInitialize)lcg1).EndInit();
            ((System.ComponentModel.ISupportInitialize)lcg_customfields).EndInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem1).EndInit();
            ((System.ComponentModel.ISupportInitialize)lc_inner).EndInit();
            ((System.ComponentModel.ISupportInitialize)lc_outer).EndInit();
            lc_outer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup1).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem2).EndInit();
            ResumeLayout(false);
        }
    }
}
