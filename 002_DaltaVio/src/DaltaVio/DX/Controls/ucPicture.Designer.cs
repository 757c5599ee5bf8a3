namespace DaltaVio.DX.Controls
{
    partial class ucPicture
    {
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraEditors.PictureEdit pictureEdit;
        private DevExpress.XtraLayout.LayoutControlItem lci_picturebox;
        private DevExpress.XtraEditors.SimpleButton loadImage_Button;
        private DevExpress.XtraEditors.SimpleButton clearImage_button;
        private DevExpress.XtraLayout.LayoutControlItem lcLoadImage;
        private DevExpress.XtraLayout.LayoutControlItem lcClearImage;
        private DevExpress.XtraEditors.ImageEdit imageEdit1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.loadImage_Button = new DevExpress.XtraEditors.SimpleButton();
            this.clearImage_button = new DevExpress.XtraEditors.SimpleButton();
            this.pictureEdit = new DevExpress.XtraEditors.PictureEdit();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lci_picturebox = new DevExpress.XtraLayout.LayoutControlItem();
            this.lcLoadImage = new DevExpress.XtraLayout.LayoutControlItem();
            this.lcClearImage = new DevExpress.XtraLayout.LayoutControlItem();
            this.imageEdit1 = new DevExpress.XtraEditors.ImageEdit();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lci_picturebox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcLoadImage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcClearImage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutControl1
            // 
            this.layoutControl1.Controls.Add(this.imageEdit1);
            this.layoutControl1.Controls.Add(this.loadImage_Button);
            this.layoutControl1.Controls.Add(this.clearImage_button);
            this.layoutControl1.Controls.Add(this.pictureEdit);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Location = new System.Drawing.Point(0, 0);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(2517, 154, 650, 400);
            this.layoutControl1.Root = this.layoutControlGroup1;
            this.layoutControl1.Size = new System.Drawing.Size(261, 258);
            this.layoutControl1.TabIndex = 0;
            this.layoutControl1.Text = "layoutControl1";
            // 
            // loadImage_Button
            // 
            this.loadImage_Button.ImageOptions.ImageUri.Uri = "Open;Size16x16;Office2013";
            this.loadImage_Button.Location = new System.Drawing.Point(90, 232);
            this.loadImage_Button.Name = "loadImage_Button";
            this.loadImage_Button.Size = new System.Drawing.Size(81, 22);
            this.loadImage_Button.StyleController = this.layoutControl1;
            this.loadImage_Button.TabIndex = 7;
            this.loadImage_Button.Text = "Από αρχείο";
            this.loadImage_Button.Click += new System.EventHandler(this.loadImage_Button_Click);
            // 
            // clearImage_button
            // 
            this.clearImage_button.ImageOptions.ImageUri.Uri = "Clear;Size16x16;Office2013";
            this.clearImage_button.Location = new System.Drawing.Point(175, 232);
            this.clearImage_button.Name = "clearImage_button";
            this.clearImage_button.Size = new System.Drawing.Size(82, 22);
            this.clearImage_button.StyleController = this.layoutControl1;
            this.clearImage_button.TabIndex = 6;
            this.clearImage_button.Text = "Απαλοιφή";
            this.clearImage_button.Click += new System.EventHandler(this.clearImage_button_Click);
            // 
            // pictureEdit
            // 
            this.pictureEdit.Cursor = System.Windows.Forms.Cursors.Default;
            this.pictureEdit.Location = new System.Drawing.Point(4, 4);
            this.pictureEdit.Name = "pictureEdit";
            this.pictureEdit.Size = new System.Drawing.Size(253, 224);
            this.pictureEdit.StyleController = this.layoutControl1;
            this.pictureEdit.TabIndex = 4;
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.CustomizationFormText = "layoutControlGroup1";
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lci_picturebox,
            this.lcClearImage,
            this.layoutControlItem1,
            this.lcLoadImage});
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
            this.layoutControlGroup1.Size = new System.Drawing.Size(261, 258);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // lci_picturebox
            // 
            this.lci_picturebox.Control = this.pictureEdit;
            this.lci_picturebox.CustomizationFormText = "layoutControlItem1";
            this.lci_picturebox.Location = new System.Drawing.Point(0, 0);
            this.lci_picturebox.MinSize = new System.Drawing.Size(24, 24);
            this.lci_picturebox.Name = "lci_picturebox";
            this.lci_picturebox.Size = new System.Drawing.Size(257, 228);
            this.lci_picturebox.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lci_picturebox.TextSize = new System.Drawing.Size(0, 0);
            this.lci_picturebox.TextVisible = false;
            // 
            // lcLoadImage
            // 
            this.lcLoadImage.Control = this.loadImage_Button;
            this.lcLoadImage.CustomizationFormText = "layoutControlItem3";
            this.lcLoadImage.HighlightFocusedItem = DevExpress.Utils.DefaultBoolean.False;
            this.lcLoadImage.Location = new System.Drawing.Point(86, 228);
            this.lcLoadImage.MinSize = new System.Drawing.Size(85, 26);
            this.lcLoadImage.Name = "lcLoadImage";
            this.lcLoadImage.Size = new System.Drawing.Size(85, 26);
            this.lcLoadImage.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lcLoadImage.TextSize = new System.Drawing.Size(0, 0);
            this.lcLoadImage.TextVisible = false;
            // 
            // lcClearImage
            // 
            this.lcClearImage.Control = this.clearImage_button;
            this.lcClearImage.CustomizationFormText = "layoutControlItem2";
            this.lcClearImage.HighlightFocusedItem = DevExpress.Utils.DefaultBoolean.False;
            this.lcClearImage.Location = new System.Drawing.Point(171, 228);
            this.lcClearImage.MaxSize = new System.Drawing.Size(0, 26);
            this.lcClearImage.MinSize = new System.Drawing.Size(79, 26);
            this.lcClearImage.Name = "lcClearImage";
            this.lcClearImage.Size = new System.Drawing.Size(86, 26);
            this.lcClearImage.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lcClearImage.TextSize = new System.Drawing.Size(0, 0);
            this.lcClearImage.TextVisible = false;
            // 
            // imageEdit1
            // 
            this.imageEdit1.Location = new System.Drawing.Point(4, 232);
            this.imageEdit1.Name = "imageEdit1";
            this.imageEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.imageEdit1.Properties.PopupSizeable = false;
            this.imageEdit1.Properties.ShowMenu = false;
            this.imageEdit1.Size = new System.Drawing.Size(82, 20);
            this.imageEdit1.StyleController = this.layoutControl1;
            this.imageEdit1.TabIndex = 5;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.imageEdit1;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 228);
            this.layoutControlItem1.MaxSize = new System.Drawing.Size(0, 26);
            this.layoutControlItem1.MinSize = new System.Drawing.Size(54, 26);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(86, 26);
            this.layoutControlItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // ucPicture
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.layoutControl1);
            this.Name = "ucPicture";
            this.Size = new System.Drawing.Size(261, 258);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lci_picturebox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcLoadImage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcClearImage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
