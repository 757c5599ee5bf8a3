namespace DaltaVio.DX.Controls
{
    partial class ucDateRange
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ucDateRange));
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.deEnd = new DevExpress.XtraEditors.DateEdit();
            this.deStart = new DevExpress.XtraEditors.DateEdit();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lciStart = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciEnd = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.deEnd.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.deEnd.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.deStart.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.deStart.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciStart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciEnd)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutControl1
            // 
            this.layoutControl1.Controls.Add(this.deEnd);
            this.layoutControl1.Controls.Add(this.deStart);
            resources.ApplyResources(this.layoutControl1, "layoutControl1");
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(763, 172, 250, 350);
            this.layoutControl1.Root = this.layoutControlGroup1;
            // 
            // deEnd
            // 
            resources.ApplyResources(this.deEnd, "deEnd");
            this.deEnd.Name = "deEnd";
            this.deEnd.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            this.deEnd.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("deEnd.Properties.Buttons"))))});
            this.deEnd.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("deEnd.Properties.CalendarTimeProperties.Buttons"))))});
            this.deEnd.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("deEnd.Properties.Mask.MaskType")));
            this.deEnd.Properties.NullValuePrompt = resources.GetString("deEnd.Properties.NullValuePrompt");
            this.deEnd.StyleController = this.layoutControl1;
            this.deEnd.Tag = "nosave";
            // 
            // deStart
            // 
            resources.ApplyResources(this.deStart, "deStart");
            this.deStart.Name = "deStart";
            this.deStart.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            this.deStart.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("deStart.Properties.Buttons"))))});
            this.deStart.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("deStart.Properties.CalendarTimeProperties.Buttons"))))});
            this.deStart.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("deStart.Properties.Mask.MaskType")));
            this.deStart.Properties.NullText = resources.GetString("deStart.Properties.NullText");
            this.deStart.Properties.NullValuePrompt = resources.GetString("deStart.Properties.NullValuePrompt");
            this.deStart.StyleController = this.layoutControl1;
            this.deStart.Tag = "nosave";
            // 
            // layoutControlGroup1
            // 
            resources.ApplyResources(this.layoutControlGroup1, "layoutControlGroup1");
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciStart,
            this.lciEnd});
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.Size = new System.Drawing.Size(239, 49);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // lciStart
            // 
            this.lciStart.Control = this.deStart;
            resources.ApplyResources(this.lciStart, "lciStart");
            this.lciStart.ImageOptions.Alignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.lciStart.ImageOptions.ImageToTextDistance = 3;
            this.lciStart.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("lciStart.ImageOptions.SvgImage")));
            this.lciStart.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            this.lciStart.Location = new System.Drawing.Point(0, 0);
            this.lciStart.MaxSize = new System.Drawing.Size(0, 24);
            this.lciStart.MinSize = new System.Drawing.Size(106, 24);
            this.lciStart.Name = "lciStart";
            this.lciStart.Size = new System.Drawing.Size(239, 24);
            this.lciStart.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciStart.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
            this.lciStart.TextSize = new System.Drawing.Size(32, 16);
            this.lciStart.TextToControlDistance = 0;
            // 
            // lciEnd
            // 
            this.lciEnd.Control = this.deEnd;
            resources.ApplyResources(this.lciEnd, "lciEnd");
            this.lciEnd.ImageOptions.Alignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.lciEnd.ImageOptions.ImageToTextDistance = 3;
            this.lciEnd.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("lciEnd.ImageOptions.SvgImage")));
            this.lciEnd.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            this.lciEnd.Location = new System.Drawing.Point(0, 24);
            this.lciEnd.Name = "lciEnd";
            this.lciEnd.Size = new System.Drawing.Size(239, 25);
            this.lciEnd.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
            this.lciEnd.TextSize = new System.Drawing.Size(32, 16);
            this.lciEnd.TextToControlDistance = 0;
            // 
            // ucDateRange
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.layoutControl1);
            this.Name = "ucDateRange";
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.deEnd.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.deEnd.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.deStart.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.deStart.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciStart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciEnd)).EndInit();
            this.ResumeLayout(false);

        }

        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraEditors.DateEdit deEnd;
        private DevExpress.XtraEditors.DateEdit deStart;
        private DevExpress.XtraLayout.LayoutControlItem lciStart;
        private DevExpress.XtraLayout.LayoutControlItem lciEnd;
    }
}
