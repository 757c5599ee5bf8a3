namespace DaltaVio.DX.Forms
{
    partial class SplashScreen1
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SplashScreen1));
            this.continueButton = new DevExpress.XtraEditors.SimpleButton();
            this.bTouchMode = new DevExpress.XtraEditors.SimpleButton();
            this.contactsupportL = new DevExpress.XtraEditors.LabelControl();
            this.loginPassword1 = new DaltaVio.Mod.Registration.LoginPassword();
            this.ucConnection1 = new ucConnection();
            this.registrationPanel1 = new RegistrationPanel();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.progressBarControl = new DevExpress.XtraEditors.ProgressBarControl();
            this.marqueeProgressBarControl1 = new DevExpress.XtraEditors.MarqueeProgressBarControl();
            this.sb_closeform = new DevExpress.XtraEditors.SimpleButton();
            this.separatorControl1 = new DevExpress.XtraEditors.SeparatorControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.pictureEdit3 = new DevExpress.XtraEditors.PictureEdit();
            this.pictureEdit2 = new DevExpress.XtraEditors.PictureEdit();
            this.svgImageCollection1 = new DevExpress.Utils.SvgImageCollection(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.progressBarControl.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.marqueeProgressBarControl1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.separatorControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit3.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.svgImageCollection1)).BeginInit();
            this.SuspendLayout();
            // 
            // continueButton
            // 
            resources.ApplyResources(this.continueButton, "continueButton");
            this.continueButton.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("continueButton.Appearance.Font")));
            this.continueButton.Appearance.Options.UseFont = true;
            this.continueButton.Name = "continueButton";
            // 
            // bTouchMode
            // 
            resources.ApplyResources(this.bTouchMode, "bTouchMode");
            this.bTouchMode.ImageOptions.ImageUri.Uri = "TouchMouseMode;Office2013";
            this.bTouchMode.Name = "bTouchMode";
            this.bTouchMode.Click += new System.EventHandler(this.simpleButton1_Click);
            // 
            // contactsupportL
            // 
            this.contactsupportL.AllowHtmlString = true;
            resources.ApplyResources(this.contactsupportL, "contactsupportL");
            this.contactsupportL.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("contactsupportL.Appearance.Font")));
            this.contactsupportL.Appearance.Options.UseFont = true;
            this.contactsupportL.Cursor = System.Windows.Forms.Cursors.Hand;
            this.contactsupportL.Name = "contactsupportL";
            this.contactsupportL.Click += new System.EventHandler(this.contactsupportL_Click);
            // 
            // loginPassword1
            // 
            this.loginPassword1.Activity = tornevo.Core.ActivityEnum.None;
            resources.ApplyResources(this.loginPassword1, "loginPassword1");
            this.loginPassword1.Args = null;
            this.loginPassword1.Cancelled = false;
            this.loginPassword1.Changed = null;
            this.loginPassword1.CurrentVersion = ((long)(0));
            this.loginPassword1.EmptyTile = null;
            this.loginPassword1.ErrorDialogOpened = false;
            this.loginPassword1.HasFixedSize = false;
            this.loginPassword1.Name = "loginPassword1";
            this.loginPassword1.OrigSize = new System.Drawing.Size(0, 0);
            this.loginPassword1.Title = "i-spirit";
            this.loginPassword1.TitlePrefix = null;
            this.loginPassword1.ToolTip = null;
            // 
            // ucConnection1
            // 
            resources.ApplyResources(this.ucConnection1, "ucConnection1");
            this.ucConnection1.HideConnected = true;
            this.ucConnection1.Name = "ucConnection1";
            // 
            // registrationPanel1
            // 
            resources.ApplyResources(this.registrationPanel1, "registrationPanel1");
            this.registrationPanel1.Metadata = null;
            this.registrationPanel1.Name = "registrationPanel1";
            // 
            // labelControl1
            // 
            this.labelControl1.AllowHtmlString = true;
            resources.ApplyResources(this.labelControl1, "labelControl1");
            this.labelControl1.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("labelControl1.Appearance.Font")));
            this.labelControl1.Appearance.Options.UseFont = true;
            this.labelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.labelControl1.ImageAlignToText = DevExpress.XtraEditors.ImageAlignToText.BottomLeft;
            this.labelControl1.Name = "labelControl1";
            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.progressBarControl);
            this.panelControl1.Controls.Add(this.registrationPanel1);
            this.panelControl1.Controls.Add(this.loginPassword1);
            this.panelControl1.Controls.Add(this.marqueeProgressBarControl1);
            this.panelControl1.Controls.Add(this.sb_closeform);
            this.panelControl1.Controls.Add(this.continueButton);
            this.panelControl1.Controls.Add(this.bTouchMode);
            this.panelControl1.Controls.Add(this.separatorControl1);
            this.panelControl1.Controls.Add(this.labelControl2);
            this.panelControl1.Controls.Add(this.ucConnection1);
            resources.ApplyResources(this.panelControl1, "panelControl1");
            this.panelControl1.Name = "panelControl1";
            // 
            // progressBarControl
            // 
            resources.ApplyResources(this.progressBarControl, "progressBarControl");
            this.progressBarControl.Name = "progressBarControl";
            // 
            // marqueeProgressBarControl1
            // 
            resources.ApplyResources(this.marqueeProgressBarControl1, "marqueeProgressBarControl1");
            this.marqueeProgressBarControl1.Name = "marqueeProgressBarControl1";
            // 
            // sb_closeform
            // 
            this.sb_closeform.AllowFocus = false;
            resources.ApplyResources(this.sb_closeform, "sb_closeform");
            this.sb_closeform.ImageOptions.ImageUri.Uri = "close;size16x16;office2013";
            this.sb_closeform.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.sb_closeform.Name = "sb_closeform";
            this.sb_closeform.Click += new System.EventHandler(this.sb_closeform_Click);
            // 
            // separatorControl1
            // 
            resources.ApplyResources(this.separatorControl1, "separatorControl1");
            this.separatorControl1.Name = "separatorControl1";
            // 
            // labelControl2
            // 
            this.labelControl2.AllowHtmlString = true;
            resources.ApplyResources(this.labelControl2, "labelControl2");
            this.labelControl2.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("labelControl2.Appearance.Font")));
            this.labelControl2.Appearance.Options.UseFont = true;
            this.labelControl2.Appearance.Options.UseTextOptions = true;
            this.labelControl2.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.labelControl2.LineStyle = System.Drawing.Drawing2D.DashStyle.Dash;
            this.labelControl2.Name = "labelControl2";
            // 
            // pictureEdit3
            // 
            resources.ApplyResources(this.pictureEdit3, "pictureEdit3");
            this.pictureEdit3.Name = "pictureEdit3";
            this.pictureEdit3.Properties.AllowFocused = false;
            this.pictureEdit3.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.pictureEdit3.Properties.Appearance.Options.UseBackColor = true;
            this.pictureEdit3.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pictureEdit3.Properties.PictureAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.pictureEdit3.Properties.ShowCameraMenuItem = DevExpress.XtraEditors.Controls.CameraMenuItemVisibility.Auto;
            this.pictureEdit3.Properties.ShowMenu = false;
            this.pictureEdit3.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Squeeze;
            this.pictureEdit3.Properties.SvgImageColorizationMode = DevExpress.Utils.SvgImageColorizationMode.None;
            // 
            // pictureEdit2
            // 
            resources.ApplyResources(this.pictureEdit2, "pictureEdit2");
            this.pictureEdit2.Name = "pictureEdit2";
            this.pictureEdit2.Properties.AllowFocused = false;
            this.pictureEdit2.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pictureEdit2.Properties.PictureAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.pictureEdit2.Properties.ShowCameraMenuItem = DevExpress.XtraEditors.Controls.CameraMenuItemVisibility.Auto;
            this.pictureEdit2.Properties.ShowMenu = false;
            this.pictureEdit2.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
            this.pictureEdit2.Properties.SvgImageColorizationMode = DevExpress.Utils.SvgImageColorizationMode.None;
            // 
            // svgImageCollection1
            // 
            this.svgImageCollection1.Add("20250821-torneVo-Signage-welneVex-76x13", ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("svgImageCollection1.20250821-torneVo-Signage-welneVex-76x13"))));
            this.svgImageCollection1.Add("20250821-torneVo-Signage-welneVex-76x13-dark", ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("svgImageCollection1.20250821-torneVo-Signage-welneVex-76x13-dark"))));
            this.svgImageCollection1.Add("20250821-torneVo-Signage-torneVo-76x13", ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("svgImageCollection1.20250821-torneVo-Signage-torneVo-76x13"))));
            this.svgImageCollection1.Add("20250821-torneVo-Signage-torneVo-76x13-dark", ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("svgImageCollection1.20250821-torneVo-Signage-torneVo-76x13-dark"))));
            // 
            // SplashScreen1
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ControlBox = true;
            this.Controls.Add(this.pictureEdit3);
            this.Controls.Add(this.pictureEdit2);
            this.Controls.Add(this.contactsupportL);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.panelControl1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SplashScreen1";
            this.Load += new System.EventHandler(this.SplashScreen1_Load);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.progressBarControl.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.marqueeProgressBarControl1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.separatorControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.svgImageCollection1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraEditors.LabelControl labelControl1;
        private RegistrationPanel registrationPanel1;
        private DevExpress.XtraEditors.SimpleButton continueButton;
        private DaltaVio.Mod.Registration.LoginPassword loginPassword1;
        private DevExpress.XtraEditors.SimpleButton bTouchMode;
        private DevExpress.XtraEditors.LabelControl contactsupportL;
        private ucConnection ucConnection1;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.SeparatorControl separatorControl1;
        private DevExpress.XtraEditors.SimpleButton sb_closeform;
        private DevExpress.XtraEditors.MarqueeProgressBarControl marqueeProgressBarControl1;
        private DevExpress.XtraEditors.ProgressBarControl progressBarControl;
        private DevExpress.XtraEditors.PictureEdit pictureEdit2;
        private DevExpress.XtraEditors.PictureEdit pictureEdit3;
        private DevExpress.Utils.SvgImageCollection svgImageCollection1;
    }
}
