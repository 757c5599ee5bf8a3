namespace DaltaVio
{
    partial class RegistrationPanel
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RegistrationPanel));
            this.enterkey_button = new DevExpress.XtraEditors.SimpleButton();
            this.registration_label2 = new DevExpress.XtraEditors.LabelControl();
            this.registration_label1 = new DevExpress.XtraEditors.LabelControl();
            this.SuspendLayout();
            // 
            // enterkey_button
            // 
            resources.ApplyResources(this.enterkey_button, "enterkey_button");
            this.enterkey_button.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("enterkey_button.Appearance.BackColor")));
            this.enterkey_button.Appearance.Options.UseBackColor = true;
            this.enterkey_button.Name = "enterkey_button";
            this.enterkey_button.Click += new System.EventHandler(this.enterkey_button_Click);
            // 
            // registration_label2
            // 
            this.registration_label2.AllowHtmlString = true;
            resources.ApplyResources(this.registration_label2, "registration_label2");
            this.registration_label2.Appearance.Options.UseTextOptions = true;
            this.registration_label2.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.registration_label2.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.registration_label2.Name = "registration_label2";
            this.registration_label2.HyperlinkClick += new DevExpress.Utils.HyperlinkClickEventHandler(this.registration_label2_HyperlinkClick);
            // 
            // registration_label1
            // 
            this.registration_label1.AllowHtmlString = true;
            resources.ApplyResources(this.registration_label1, "registration_label1");
            this.registration_label1.Appearance.Options.UseTextOptions = true;
            this.registration_label1.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.registration_label1.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.registration_label1.Name = "registration_label1";
            // 
            // RegistrationPanel
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.enterkey_button);
            this.Controls.Add(this.registration_label2);
            this.Controls.Add(this.registration_label1);
            this.Name = "RegistrationPanel";
            this.Load += new System.EventHandler(this.RegistrationPanel_Load);
            this.ResumeLayout(false);
        }

        private DevExpress.XtraEditors.LabelControl registration_label1;
        private DevExpress.XtraEditors.LabelControl registration_label2;
        private DevExpress.XtraEditors.SimpleButton enterkey_button;
    }
}
