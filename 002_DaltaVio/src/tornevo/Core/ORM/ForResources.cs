/*
 * Designer-built DevExpress user control that holds a single button showing a gallery image, with
 * no behaviour beyond its layout.
 */
using DaltaVio.DX;
using DaltaVio.DX.Forms;
using tornevo.Core.API;
using tornevo.Core.ORM;
using System.Drawing.Design;
using System.Windows.Forms;

namespace tornevo.Core.ORM
{
    public class ForResources : DevExpress.XtraEditors.XtraUserControl
    {
        private DevExpress.XtraEditors.SimpleButton simpleButton1;
        private System.ComponentModel.IContainer components = null;
        public ForResources()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Disposes the designer's component container only on explicit disposal and only when it
        /// exists, then lets the base release the control.
        /// </summary>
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
            this.simpleButton1 = new DevExpress.XtraEditors.SimpleButton();
            this.SuspendLayout();
            // 
            // simpleButton1
            // 
            this.simpleButton1.ImageUri.Uri = "fillbackground;Office2013";
            this.simpleButton1.Location = new System.Drawing.Point(50, 92);
            this.simpleButton1.Name = "simpleButton1";
            this.simpleButton1.Size = new System.Drawing.Size(75, 23);
            this.simpleButton1.TabIndex = 1;
            this.simpleButton1.Text = "simpleButton1";
            // 
            // ForResources
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.simpleButton1);
            this.Name = "ForResources";
            this.ResumeLayout(false);

        }

        #endregion
    }
}
