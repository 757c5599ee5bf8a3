namespace DaltaVio.Mod.Registration
{
    partial class LoginPassword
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LoginPassword));
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.linkResetPassword = new DevExpress.XtraEditors.HyperlinkLabelControl();
            this.cb_datafolders = new DevExpress.XtraEditors.ComboBoxEdit();
            this.ucInputSpecial1 = new DaltaVio.DX.Controls.ucInputSpecial();
            this.dbpassword = new DevExpress.XtraEditors.TextEdit();
            this.loginbutton = new DevExpress.XtraEditors.SimpleButton();
            this.password = new DevExpress.UITemplates.Collection.Editors.PasswordBox();
            this.connectionServerCbe = new DevExpress.XtraEditors.LookUpEdit();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.passwordlabel = new DevExpress.XtraLayout.LayoutControlItem();
            this.db_password = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem8 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.InstallationItem = new DevExpress.Utils.Html.HtmlTemplate();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cb_datafolders.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dbpassword.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.password)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.connectionServerCbe.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.passwordlabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.db_password)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutControl1
            // 
            this.layoutControl1.Controls.Add(this.linkResetPassword);
            this.layoutControl1.Controls.Add(this.cb_datafolders);
            this.layoutControl1.Controls.Add(this.ucInputSpecial1);
            this.layoutControl1.Controls.Add(this.dbpassword);
            this.layoutControl1.Controls.Add(this.loginbutton);
            this.layoutControl1.Controls.Add(this.password);
            this.layoutControl1.Controls.Add(this.connectionServerCbe);
            resources.ApplyResources(this.layoutControl1, "layoutControl1");
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(680, 19, 501, 616);
            this.layoutControl1.Root = this.layoutControlGroup1;
            // 
            // linkResetPassword
            // 
            resources.ApplyResources(this.linkResetPassword, "linkResetPassword");
            this.linkResetPassword.Name = "linkResetPassword";
            this.linkResetPassword.StyleController = this.layoutControl1;
            // 
            // cb_datafolders
            // 
            resources.ApplyResources(this.cb_datafolders, "cb_datafolders");
            this.cb_datafolders.Name = "cb_datafolders";
            this.cb_datafolders.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cb_datafolders.Properties.Buttons"))))});
            this.cb_datafolders.Properties.HtmlTemplates.AddRange(new DevExpress.Utils.Html.HtmlTemplate[] {
            this.InstallationItem});
            this.cb_datafolders.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cb_datafolders.StyleController = this.layoutControl1;
            // 
            // ucInputSpecial1
            // 
            resources.ApplyResources(this.ucInputSpecial1, "ucInputSpecial1");
            this.ucInputSpecial1.Name = "ucInputSpecial1";
            this.ucInputSpecial1.TabStop = false;
            // 
            // dbpassword
            // 
            resources.ApplyResources(this.dbpassword, "dbpassword");
            this.dbpassword.Name = "dbpassword";
            this.dbpassword.StyleController = this.layoutControl1;
            // 
            // loginbutton
            // 
            this.loginbutton.Appearance.BackColor = DevExpress.LookAndFeel.DXSkinColors.FillColors.Primary;
            this.loginbutton.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("loginbutton.Appearance.Font")));
            this.loginbutton.Appearance.Options.UseBackColor = true;
            this.loginbutton.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.loginbutton, "loginbutton");
            this.loginbutton.Name = "loginbutton";
            this.loginbutton.StyleController = this.layoutControl1;
            // 
            // password
            // 
            resources.ApplyResources(this.password, "password");
            this.password.Name = "password";
            this.password.StyleController = this.layoutControl1;
            // 
            // connectionServerCbe
            // 
            resources.ApplyResources(this.connectionServerCbe, "connectionServerCbe");
            this.connectionServerCbe.Name = "connectionServerCbe";
            this.connectionServerCbe.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("connectionServerCbe.Properties.Buttons"))))});
            this.connectionServerCbe.Properties.NullText = resources.GetString("connectionServerCbe.Properties.NullText");
            this.connectionServerCbe.Properties.PopupSizeable = false;
            this.connectionServerCbe.StyleController = this.layoutControl1;
            // 
            // layoutControlGroup1
            // 
            resources.ApplyResources(this.layoutControlGroup1, "layoutControlGroup1");
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.emptySpaceItem3,
            this.layoutControlItem2,
            this.passwordlabel,
            this.db_password,
            this.emptySpaceItem8,
            this.layoutControlItem3,
            this.layoutControlItem4,
            this.layoutControlItem1,
            this.layoutControlItem5,
            this.emptySpaceItem1,
            this.emptySpaceItem2});
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(10, 10, 10, 2);
            this.layoutControlGroup1.Size = new System.Drawing.Size(409, 293);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // emptySpaceItem3
            // 
            resources.ApplyResources(this.emptySpaceItem3, "emptySpaceItem3");
            this.emptySpaceItem3.Location = new System.Drawing.Point(0, 233);
            this.emptySpaceItem3.MinSize = new System.Drawing.Size(104, 24);
            this.emptySpaceItem3.Name = "emptySpaceItem3";
            this.emptySpaceItem3.Size = new System.Drawing.Size(132, 32);
            this.emptySpaceItem3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.loginbutton;
            resources.ApplyResources(this.layoutControlItem2, "layoutControlItem2");
            this.layoutControlItem2.Location = new System.Drawing.Point(132, 233);
            this.layoutControlItem2.MaxSize = new System.Drawing.Size(124, 32);
            this.layoutControlItem2.MinSize = new System.Drawing.Size(124, 32);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new System.Drawing.Size(124, 32);
            this.layoutControlItem2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem2.TextVisible = false;
            // 
            // passwordlabel
            // 
            this.passwordlabel.Control = this.password;
            resources.ApplyResources(this.passwordlabel, "passwordlabel");
            this.passwordlabel.Location = new System.Drawing.Point(0, 96);
            this.passwordlabel.MinSize = new System.Drawing.Size(88, 60);
            this.passwordlabel.Name = "passwordlabel";
            this.passwordlabel.Size = new System.Drawing.Size(337, 70);
            this.passwordlabel.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.passwordlabel.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 5, 5);
            this.passwordlabel.TextLocation = DevExpress.Utils.Locations.Top;
            this.passwordlabel.TextSize = new System.Drawing.Size(84, 13);
            // 
            // db_password
            // 
            this.db_password.Control = this.dbpassword;
            resources.ApplyResources(this.db_password, "db_password");
            this.db_password.Location = new System.Drawing.Point(0, 183);
            this.db_password.MinSize = new System.Drawing.Size(88, 50);
            this.db_password.Name = "db_password";
            this.db_password.Size = new System.Drawing.Size(319, 50);
            this.db_password.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.db_password.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 5, 5);
            this.db_password.TextLocation = DevExpress.Utils.Locations.Top;
            this.db_password.TextSize = new System.Drawing.Size(84, 13);
            // 
            // emptySpaceItem8
            // 
            resources.ApplyResources(this.emptySpaceItem8, "emptySpaceItem8");
            this.emptySpaceItem8.Location = new System.Drawing.Point(319, 183);
            this.emptySpaceItem8.MinSize = new System.Drawing.Size(25, 24);
            this.emptySpaceItem8.Name = "emptySpaceItem8";
            this.emptySpaceItem8.Size = new System.Drawing.Size(70, 50);
            this.emptySpaceItem8.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.BestFitWeight = 20;
            this.layoutControlItem3.ContentVertAlignment = DevExpress.Utils.VertAlignment.Top;
            this.layoutControlItem3.Control = this.ucInputSpecial1;
            resources.ApplyResources(this.layoutControlItem3, "layoutControlItem3");
            this.layoutControlItem3.Location = new System.Drawing.Point(337, 96);
            this.layoutControlItem3.MinSize = new System.Drawing.Size(25, 44);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 22, 2);
            this.layoutControlItem3.Size = new System.Drawing.Size(52, 70);
            this.layoutControlItem3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem3.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutControlItem3.TextVisible = false;
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.Control = this.connectionServerCbe;
            this.layoutControlItem4.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 5, 5);
            this.layoutControlItem4.Size = new System.Drawing.Size(389, 46);
            resources.ApplyResources(this.layoutControlItem4, "layoutControlItem4");
            this.layoutControlItem4.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutControlItem4.TextSize = new System.Drawing.Size(84, 13);
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.cb_datafolders;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 46);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(389, 50);
            this.layoutControlItem1.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 5, 5);
            resources.ApplyResources(this.layoutControlItem1, "layoutControlItem1");
            this.layoutControlItem1.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutControlItem1.TextSize = new System.Drawing.Size(84, 13);
            // 
            // layoutControlItem5
            // 
            this.layoutControlItem5.Control = this.linkResetPassword;
            this.layoutControlItem5.Location = new System.Drawing.Point(0, 166);
            this.layoutControlItem5.MinSize = new System.Drawing.Size(91, 17);
            this.layoutControlItem5.Name = "layoutControlItem5";
            this.layoutControlItem5.Size = new System.Drawing.Size(389, 17);
            this.layoutControlItem5.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem5.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            resources.ApplyResources(this.emptySpaceItem1, "emptySpaceItem1");
            this.emptySpaceItem1.Location = new System.Drawing.Point(0, 265);
            this.emptySpaceItem1.MinSize = new System.Drawing.Size(104, 16);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(389, 16);
            this.emptySpaceItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            // 
            // emptySpaceItem2
            // 
            this.emptySpaceItem2.Location = new System.Drawing.Point(256, 233);
            this.emptySpaceItem2.MinSize = new System.Drawing.Size(104, 2);
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.emptySpaceItem2.Size = new System.Drawing.Size(133, 32);
            this.emptySpaceItem2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            // 
            // InstallationItem
            // 
            this.InstallationItem.Name = "InstallationItem";
            resources.ApplyResources(this.InstallationItem, "InstallationItem");
            // 
            // LoginPassword
            // 
            this.Appearance.Options.UseBackColor = true;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.layoutControl1);
            this.Name = "LoginPassword";
            this.Load += new System.EventHandler(this.LoginPassword_Load);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cb_datafolders.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dbpassword.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.password)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.connectionServerCbe.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.passwordlabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.db_password)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraEditors.SimpleButton loginbutton;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.LayoutControlItem passwordlabel;
        private DevExpress.XtraEditors.TextEdit dbpassword;
        private DevExpress.XtraLayout.LayoutControlItem db_password;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem8;
        private DaltaVio.DX.Controls.ucInputSpecial ucInputSpecial1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraEditors.ComboBoxEdit cb_datafolders;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.UITemplates.Collection.Editors.PasswordBox password;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private DevExpress.XtraEditors.LookUpEdit connectionServerCbe;
        private DevExpress.XtraEditors.HyperlinkLabelControl linkResetPassword;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        private DevExpress.Utils.Html.HtmlTemplate InstallationItem;
    }
}
