namespace DaltaVio.DX.Modules
{
	partial class WordProcessing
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

		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.richEditControl1 = new DevExpress.XtraRichEdit.RichEditControl();
			this.SuspendLayout();
			// 
			// richEditControl1
			// 
			this.richEditControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.richEditControl1.Location = new System.Drawing.Point(0, 0);
			this.richEditControl1.Name = "richEditControl1";
			this.richEditControl1.Options.Fields.UseCurrentCultureDateTimeFormat = false;
			this.richEditControl1.Options.MailMerge.KeepLastParagraph = false;
			this.richEditControl1.Size = new System.Drawing.Size(413, 292);
			this.richEditControl1.TabIndex = 0;
			this.richEditControl1.Text = "richEditControl1";
			// 
			// WordProcessing
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.richEditControl1);
			this.Name = "WordProcessing";
			this.Size = new System.Drawing.Size(413, 292);
			this.ResumeLayout(false);
		}

		#endregion

		private DevExpress.XtraRichEdit.RichEditControl richEditControl1;
	}
}
