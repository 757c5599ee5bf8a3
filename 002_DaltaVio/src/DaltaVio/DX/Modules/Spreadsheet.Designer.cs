namespace DaltaVio.DX.Modules
{
	partial class Spreadsheet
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Spreadsheet));
			this.spreadsheetControl1 = new DevExpress.XtraSpreadsheet.SpreadsheetControl();
			this.spreadsheetFormulaBarControl1 = new DevExpress.XtraSpreadsheet.SpreadsheetFormulaBarControl();
			this.spreadsheetNameBoxControl1 = new DevExpress.XtraSpreadsheet.SpreadsheetNameBoxControl();
			this.splitContainerControl1 = new DevExpress.XtraEditors.SplitContainerControl();
			this.splitterControl1 = new DevExpress.XtraEditors.SplitterControl();
			((System.ComponentModel.ISupportInitialize)(this.spreadsheetNameBoxControl1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).BeginInit();
			this.splitContainerControl1.SuspendLayout();
			this.SuspendLayout();
			// 
			// spreadsheetControl1
			// 
			this.spreadsheetControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.spreadsheetControl1.Location = new System.Drawing.Point(0, 26);
			this.spreadsheetControl1.Name = "spreadsheetControl1";
			this.spreadsheetControl1.Options.Export.Csv.Encoding = ((System.Text.Encoding)(resources.GetObject("spreadsheetControl1.Options.Export.Csv.Encoding")));
			this.spreadsheetControl1.Options.Export.Txt.Encoding = ((System.Text.Encoding)(resources.GetObject("spreadsheetControl1.Options.Export.Txt.Encoding")));
			this.spreadsheetControl1.Size = new System.Drawing.Size(609, 344);
			this.spreadsheetControl1.TabIndex = 0;
			this.spreadsheetControl1.Text = "spreadsheetControl1";
			// 
			// spreadsheetFormulaBarControl1
			// 
			this.spreadsheetFormulaBarControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.spreadsheetFormulaBarControl1.Location = new System.Drawing.Point(0, 0);
			this.spreadsheetFormulaBarControl1.MinimumSize = new System.Drawing.Size(0, 20);
			this.spreadsheetFormulaBarControl1.Name = "spreadsheetFormulaBarControl1";
			this.spreadsheetFormulaBarControl1.Size = new System.Drawing.Size(458, 20);
			this.spreadsheetFormulaBarControl1.SpreadsheetControl = this.spreadsheetControl1;
			this.spreadsheetFormulaBarControl1.TabIndex = 0;
			// 
			// spreadsheetNameBoxControl1
			// 
			this.spreadsheetNameBoxControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.spreadsheetNameBoxControl1.EditValue = "A1";
			this.spreadsheetNameBoxControl1.Location = new System.Drawing.Point(0, 0);
			this.spreadsheetNameBoxControl1.Name = "spreadsheetNameBoxControl1";
			this.spreadsheetNameBoxControl1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.spreadsheetNameBoxControl1.Size = new System.Drawing.Size(145, 20);
			this.spreadsheetNameBoxControl1.SpreadsheetControl = this.spreadsheetControl1;
			this.spreadsheetNameBoxControl1.TabIndex = 0;
			// 
			// splitContainerControl1
			// 
			this.splitContainerControl1.Dock = System.Windows.Forms.DockStyle.Top;
			this.splitContainerControl1.Location = new System.Drawing.Point(0, 0);
			this.splitContainerControl1.Name = "splitContainerControl1";
			this.splitContainerControl1.Panel1.Controls.Add(this.spreadsheetNameBoxControl1);
			this.splitContainerControl1.Panel2.Controls.Add(this.spreadsheetFormulaBarControl1);
			this.splitContainerControl1.Size = new System.Drawing.Size(609, 20);
			this.splitContainerControl1.SplitterPosition = 145;
			this.splitContainerControl1.TabIndex = 2;
			// 
			// splitterControl1
			// 
			this.splitterControl1.Dock = System.Windows.Forms.DockStyle.Top;
			this.splitterControl1.Location = new System.Drawing.Point(0, 20);
			this.splitterControl1.MinSize = 20;
			this.splitterControl1.Name = "splitterControl1";
			this.splitterControl1.Size = new System.Drawing.Size(609, 6);
			this.splitterControl1.TabIndex = 1;
			this.splitterControl1.TabStop = false;
			// 
			// Spreadsheet
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.spreadsheetControl1);
			this.Controls.Add(this.splitterControl1);
			this.Controls.Add(this.splitContainerControl1);
			this.Name = "Spreadsheet";
			this.Size = new System.Drawing.Size(609, 370);
			((System.ComponentModel.ISupportInitialize)(this.spreadsheetNameBoxControl1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).EndInit();
			this.splitContainerControl1.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion

		private DevExpress.XtraSpreadsheet.SpreadsheetControl spreadsheetControl1;
		private DevExpress.XtraSpreadsheet.SpreadsheetFormulaBarControl spreadsheetFormulaBarControl1;
		private DevExpress.XtraSpreadsheet.SpreadsheetNameBoxControl spreadsheetNameBoxControl1;
		private DevExpress.XtraEditors.SplitContainerControl splitContainerControl1;
		private DevExpress.XtraEditors.SplitterControl splitterControl1;
	}
}
