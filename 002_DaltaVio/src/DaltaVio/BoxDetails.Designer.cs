namespace DaltaVio {
    partial class BoxDetails {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BoxDetails));
            this.newDetailsMemoEdit = new DevExpress.XtraEditors.MemoEdit();
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.textEdit1 = new DevExpress.XtraEditors.TextEdit();
            this.serialnoTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.localTimeTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.BoxDetailsMemoEdit = new DevExpress.XtraEditors.MemoEdit();
            this.loaddetailsButton = new DevExpress.XtraEditors.SimpleButton();
            this.BoxTimeTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.revertButton = new DevExpress.XtraEditors.SimpleButton();
            this.saveDetailsButton = new DevExpress.XtraEditors.SimpleButton();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lcgChangeDetails = new DevExpress.XtraLayout.LayoutControlGroup();
            this.newDetailsMemo = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.changtesleftitem = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            this.serialno = new DevExpress.XtraLayout.LayoutControlItem();
            this.BoxTime = new DevExpress.XtraLayout.LayoutControlItem();
            this.localTime = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.BoxDetailsMemo = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
            ((System.ComponentModel.ISupportInitialize)(this.newDetailsMemoEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.serialnoTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.localTimeTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BoxDetailsMemoEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BoxTimeTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgChangeDetails)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.newDetailsMemo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.changtesleftitem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.serialno)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BoxTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.localTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BoxDetailsMemo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).BeginInit();
            this.SuspendLayout();
            // 
            // newDetailsMemoEdit
            // 
            resources.ApplyResources(this.newDetailsMemoEdit, "newDetailsMemoEdit");
            this.newDetailsMemoEdit.Name = "newDetailsMemoEdit";
            this.newDetailsMemoEdit.Properties.LinesCount = 6;
            this.newDetailsMemoEdit.Properties.WordWrap = false;
            this.newDetailsMemoEdit.StyleController = this.layoutControl1;
            this.newDetailsMemoEdit.UseOptimizedRendering = true;
            // 
            // layoutControl1
            // 
            this.layoutControl1.Controls.Add(this.textEdit1);
            this.layoutControl1.Controls.Add(this.serialnoTextEdit);
            this.layoutControl1.Controls.Add(this.newDetailsMemoEdit);
            this.layoutControl1.Controls.Add(this.localTimeTextEdit);
            this.layoutControl1.Controls.Add(this.BoxDetailsMemoEdit);
            this.layoutControl1.Controls.Add(this.loaddetailsButton);
            this.layoutControl1.Controls.Add(this.BoxTimeTextEdit);
            this.layoutControl1.Controls.Add(this.revertButton);
            this.layoutControl1.Controls.Add(this.saveDetailsButton);
            resources.ApplyResources(this.layoutControl1, "layoutControl1");
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(838, 215, 482, 620);
            this.layoutControl1.Root = this.layoutControlGroup1;
            this.layoutControl1.GroupExpandChanging += new DevExpress.XtraLayout.Utils.LayoutGroupCancelEventHandler(this.layoutControl1_GroupExpandChanging_1);
            // 
            // textEdit1
            // 
            resources.ApplyResources(this.textEdit1, "textEdit1");
            this.textEdit1.Name = "textEdit1";
            this.textEdit1.StyleController = this.layoutControl1;
            this.textEdit1.Tag = "readonly";
            // 
            // serialnoTextEdit
            // 
            resources.ApplyResources(this.serialnoTextEdit, "serialnoTextEdit");
            this.serialnoTextEdit.Name = "serialnoTextEdit";
            this.serialnoTextEdit.StyleController = this.layoutControl1;
            this.serialnoTextEdit.Tag = "readonly";
            // 
            // localTimeTextEdit
            // 
            resources.ApplyResources(this.localTimeTextEdit, "localTimeTextEdit");
            this.localTimeTextEdit.Name = "localTimeTextEdit";
            this.localTimeTextEdit.Properties.Mask.EditMask = resources.GetString("localTimeTextEdit.Properties.Mask.EditMask");
            this.localTimeTextEdit.Properties.ReadOnly = true;
            this.localTimeTextEdit.StyleController = this.layoutControl1;
            this.localTimeTextEdit.Tag = "readonly";
            // 
            // BoxDetailsMemoEdit
            // 
            resources.ApplyResources(this.BoxDetailsMemoEdit, "BoxDetailsMemoEdit");
            this.BoxDetailsMemoEdit.Name = "BoxDetailsMemoEdit";
            this.BoxDetailsMemoEdit.Properties.LinesCount = 6;
            this.BoxDetailsMemoEdit.Properties.ReadOnly = true;
            this.BoxDetailsMemoEdit.Properties.WordWrap = false;
            this.BoxDetailsMemoEdit.StyleController = this.layoutControl1;
            this.BoxDetailsMemoEdit.Tag = "readonly";
            this.BoxDetailsMemoEdit.UseOptimizedRendering = true;
            // 
            // loaddetailsButton
            // 
            resources.ApplyResources(this.loaddetailsButton, "loaddetailsButton");
            this.loaddetailsButton.Name = "loaddetailsButton";
            this.loaddetailsButton.StyleController = this.layoutControl1;
            this.loaddetailsButton.Click += new System.EventHandler(this.loaddetailsButton_Click);
            // 
            // BoxTimeTextEdit
            // 
            resources.ApplyResources(this.BoxTimeTextEdit, "BoxTimeTextEdit");
            this.BoxTimeTextEdit.Name = "BoxTimeTextEdit";
            this.BoxTimeTextEdit.Properties.Mask.EditMask = resources.GetString("BoxTimeTextEdit.Properties.Mask.EditMask");
            this.BoxTimeTextEdit.Properties.ReadOnly = true;
            this.BoxTimeTextEdit.StyleController = this.layoutControl1;
            this.BoxTimeTextEdit.Tag = "readonly";
            // 
            // revertButton
            // 
            resources.ApplyResources(this.revertButton, "revertButton");
            this.revertButton.Name = "revertButton";
            this.revertButton.StyleController = this.layoutControl1;
            this.revertButton.Click += new System.EventHandler(this.revertButton_Click);
            // 
            // saveDetailsButton
            // 
            resources.ApplyResources(this.saveDetailsButton, "saveDetailsButton");
            this.saveDetailsButton.Name = "saveDetailsButton";
            this.saveDetailsButton.StyleController = this.layoutControl1;
            this.saveDetailsButton.Click += new System.EventHandler(this.saveDetailsButton_Click);
            // 
            // layoutControlGroup1
            // 
            resources.ApplyResources(this.layoutControlGroup1, "layoutControlGroup1");
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lcgChangeDetails,
            this.serialno,
            this.BoxTime,
            this.localTime,
            this.emptySpaceItem1,
            this.BoxDetailsMemo,
            this.emptySpaceItem3});
            this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Size = new System.Drawing.Size(463, 425);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // lcgChangeDetails
            // 
            resources.ApplyResources(this.lcgChangeDetails, "lcgChangeDetails");
            this.lcgChangeDetails.ExpandButtonMode = DevExpress.Utils.Controls.ExpandButtonMode.Inverted;
            this.lcgChangeDetails.ExpandButtonVisible = true;
            this.lcgChangeDetails.Expanded = false;
            this.lcgChangeDetails.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.newDetailsMemo,
            this.layoutControlItem1,
            this.layoutControlItem3,
            this.changtesleftitem,
            this.layoutControlItem4});
            this.lcgChangeDetails.Location = new System.Drawing.Point(0, 172);
            this.lcgChangeDetails.Name = "lcgChangeDetails";
            this.lcgChangeDetails.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
            this.lcgChangeDetails.Size = new System.Drawing.Size(443, 28);
            // 
            // newDetailsMemo
            // 
            this.newDetailsMemo.Control = this.newDetailsMemoEdit;
            resources.ApplyResources(this.newDetailsMemo, "newDetailsMemo");
            this.newDetailsMemo.Location = new System.Drawing.Point(0, 35);
            this.newDetailsMemo.Name = "newDetailsMemo";
            this.newDetailsMemo.Size = new System.Drawing.Size(433, 100);
            this.newDetailsMemo.TextLocation = DevExpress.Utils.Locations.Top;
            this.newDetailsMemo.TextSize = new System.Drawing.Size(184, 13);
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.loaddetailsButton;
            resources.ApplyResources(this.layoutControlItem1, "layoutControlItem1");
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.MaxSize = new System.Drawing.Size(0, 35);
            this.layoutControlItem1.MinSize = new System.Drawing.Size(20, 35);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(433, 35);
            this.layoutControlItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextToControlDistance = 0;
            this.layoutControlItem1.TextVisible = false;
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.revertButton;
            resources.ApplyResources(this.layoutControlItem3, "layoutControlItem3");
            this.layoutControlItem3.Location = new System.Drawing.Point(241, 135);
            this.layoutControlItem3.MinSize = new System.Drawing.Size(20, 24);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Size = new System.Drawing.Size(192, 24);
            this.layoutControlItem3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem3.TextToControlDistance = 0;
            this.layoutControlItem3.TextVisible = false;
            // 
            // changtesleftitem
            // 
            this.changtesleftitem.Control = this.textEdit1;
            resources.ApplyResources(this.changtesleftitem, "changtesleftitem");
            this.changtesleftitem.ImageAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.changtesleftitem.Location = new System.Drawing.Point(0, 135);
            this.changtesleftitem.Name = "changtesleftitem";
            this.changtesleftitem.Size = new System.Drawing.Size(241, 24);
            this.changtesleftitem.Tag = "tooltip_boxnumberofchanges";
            this.changtesleftitem.TextSize = new System.Drawing.Size(184, 13);
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.Control = this.saveDetailsButton;
            resources.ApplyResources(this.layoutControlItem4, "layoutControlItem4");
            this.layoutControlItem4.Location = new System.Drawing.Point(0, 159);
            this.layoutControlItem4.MaxSize = new System.Drawing.Size(0, 35);
            this.layoutControlItem4.MinSize = new System.Drawing.Size(20, 35);
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.Size = new System.Drawing.Size(433, 35);
            this.layoutControlItem4.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem4.TextToControlDistance = 0;
            this.layoutControlItem4.TextVisible = false;
            // 
            // serialno
            // 
            this.serialno.Control = this.serialnoTextEdit;
            resources.ApplyResources(this.serialno, "serialno");
            this.serialno.Location = new System.Drawing.Point(0, 0);
            this.serialno.Name = "serialno";
            this.serialno.Size = new System.Drawing.Size(330, 24);
            this.serialno.TextSize = new System.Drawing.Size(184, 13);
            // 
            // BoxTime
            // 
            this.BoxTime.Control = this.BoxTimeTextEdit;
            resources.ApplyResources(this.BoxTime, "BoxTime");
            this.BoxTime.Location = new System.Drawing.Point(0, 24);
            this.BoxTime.Name = "BoxTime";
            this.BoxTime.Size = new System.Drawing.Size(330, 24);
            this.BoxTime.TextSize = new System.Drawing.Size(184, 13);
            // 
            // localTime
            // 
            this.localTime.Control = this.localTimeTextEdit;
            resources.ApplyResources(this.localTime, "localTime");
            this.localTime.Location = new System.Drawing.Point(0, 48);
            this.localTime.Name = "localTime";
            this.localTime.Size = new System.Drawing.Size(330, 24);
            this.localTime.TextSize = new System.Drawing.Size(184, 13);
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            resources.ApplyResources(this.emptySpaceItem1, "emptySpaceItem1");
            this.emptySpaceItem1.Location = new System.Drawing.Point(330, 0);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(113, 72);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // BoxDetailsMemo
            // 
            this.BoxDetailsMemo.Control = this.BoxDetailsMemoEdit;
            resources.ApplyResources(this.BoxDetailsMemo, "BoxDetailsMemo");
            this.BoxDetailsMemo.Location = new System.Drawing.Point(0, 72);
            this.BoxDetailsMemo.Name = "BoxDetailsMemo";
            this.BoxDetailsMemo.Size = new System.Drawing.Size(443, 100);
            this.BoxDetailsMemo.TextLocation = DevExpress.Utils.Locations.Top;
            this.BoxDetailsMemo.TextSize = new System.Drawing.Size(184, 13);
            // 
            // emptySpaceItem3
            // 
            this.emptySpaceItem3.AllowHotTrack = false;
            resources.ApplyResources(this.emptySpaceItem3, "emptySpaceItem3");
            this.emptySpaceItem3.Location = new System.Drawing.Point(0, 200);
            this.emptySpaceItem3.Name = "emptySpaceItem3";
            this.emptySpaceItem3.Size = new System.Drawing.Size(443, 205);
            this.emptySpaceItem3.TextSize = new System.Drawing.Size(0, 0);
            // 
            // BoxDetails
            // 
            this.Appearance.Options.UseBackColor = true;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.layoutControl1);
            this.Name = "BoxDetails";
            this.Load += new System.EventHandler(this.BoxDetails_Load);
            ((System.ComponentModel.ISupportInitialize)(this.newDetailsMemoEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.textEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.serialnoTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.localTimeTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BoxDetailsMemoEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BoxTimeTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgChangeDetails)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.newDetailsMemo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.changtesleftitem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.serialno)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BoxTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.localTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BoxDetailsMemo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
