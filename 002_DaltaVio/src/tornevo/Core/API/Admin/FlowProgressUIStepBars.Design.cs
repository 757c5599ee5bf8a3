/*
 * Concrete migration step-bar control whose InitializeComponent recolors the status label and
 * start button, moves inherited controls, reorders them and adds a hyperlink label, all between
 * begin/end layout calls.
 */
using System.ComponentModel;
using System.Drawing;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Drawing;
using tornevo.Core.API.Utils;
using tornevo.Core.DataTypes.Infrastructure.Database;

namespace tornevo.Core.API.Admin
{
    public class FlowProgressUIStepBars : FlowProgressUIStepBarsDesigner
    {
        private HyperlinkLabelControl hyperlinkLabelControl1;
        public FlowProgressUIStepBars() : base()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.hyperlinkLabelControl1 = new DevExpress.XtraEditors.HyperlinkLabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.progressBar.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mainPanel)).BeginInit();
            this.mainPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.buttonPanel)).BeginInit();
            this.buttonPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.settingsPanel)).BeginInit();
            this.SuspendLayout();
            this.statusLabel.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(229)))), ((int)(((byte)(212)))));
            this.statusLabel.Appearance.Options.UseBackColor = true;
            this.statusLabel.Location = new System.Drawing.Point(17, 237);
            this.progressBar.Location = new System.Drawing.Point(17, 291);
            this.startButton.Appearance.BackColor = DevExpress.LookAndFeel.DXSkinColors.FillColors.Primary;
            this.startButton.Appearance.Options.UseBackColor = true;
            this.mainPanel.Controls.Add(this.hyperlinkLabelControl1);
            this.mainPanel.Controls.SetChildIndex(this.settingsPanel, 0);
            this.mainPanel.Controls.SetChildIndex(this.statusLabel, 0);
            this.mainPanel.Controls.SetChildIndex(this.progressBar, 0);
            this.mainPanel.Controls.SetChildIndex(this.buttonPanel, 0);
            this.mainPanel.Controls.SetChildIndex(this.hyperlinkLabelControl1, 0);
            this.settingsPanel.Location = new System.Drawing.Point(17, 137);
            // 
            // hyperlinkLabelControl1
            // 
            this.hyperlinkLabelControl1.Location = new System.Drawing.Point(31, 218);
            this.hyperlinkLabelControl1.Name = "hyperlinkLabelControl1";
            this.hyperlinkLabelControl1.Size = new System.Drawing.Size(109, 13);
            this.hyperlinkLabelControl1.TabIndex = 4;
            this.hyperlinkLabelControl1.Text = "hyperlinkLabelControl1";
            // 
            // FlowProgressUIStepBars
            // 
            this.Name = "FlowProgressUIStepBars";
            ((System.ComponentModel.ISupportInitialize)(this.progressBar.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mainPanel)).EndInit();
            this.mainPanel.ResumeLayout(false);
            this.mainPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.buttonPanel)).EndInit();
            this.buttonPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.settingsPanel)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
