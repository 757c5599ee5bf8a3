/*
 * Edits a rich-text document that is kept in a single Default file under app_data_dir in the docx
 * format. The constructor loads that file and starts with empty text if the load fails. HideModule
 * saves the file back only while the module is visible. Both directions go through private
 * helpers, which add the extension with Utils.EnsureFilename and save in OpenXml format.
 * ShowModule switches the ribbon to the second home page.
 */
using System;
using System.Windows.Forms;
using DevExpress.MailClient.Win;
using DevExpress.XtraPrinting;
using DevExpress.XtraNavBar;

namespace DaltaVio.DX.Modules
{
	public partial class WordProcessing : BaseModule, IModuleDefaultDocument
	{
		#region Constants

		private const string DefaultFilename = "Default";

		#endregion

		#region Constructors
		public WordProcessing()
		{
			InitializeComponent();
			bool success = false;
			try
			{
				success = LoadDefaultDocument();
			}
			catch (Exception exc)
			{
				Utils.Exc(exc);
			}
			// The text is cleared whether the file was missing or loading threw, so the editor
			// always opens in a defined state.
			if (!success) this.richEditControl1.Text = "";
		}

#endregion

		#region Properties

		public DevExpress.XtraRichEdit.RichEditControl RichEditControl
		{
			get { return richEditControl1; }
		}
		public override IPrintable PrintableComponent
		{
			get { return this.richEditControl1; }
		}
		/// <summary>
		/// Override this property to return an object implementing the IPrintable interface,
		/// which is used to export this module to a specified format.
		/// </summary>
		public override IPrintable ExportComponent
		{
			get { return this.richEditControl1; }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Shows a module, preparing it for a first-time appearance, if needed.
		/// </summary>
		internal override void ShowModule(bool firstShow, NavBarGroup group)
		{
			base.ShowModule(firstShow, group);
			Program.mainFormNew.Ribbon.SelectedPage = Program.mainFormNew.Ribbon.MergedPages.GetPageByName(@"homeRibbonPage2");

			// Clears any wait cursor left from the switch once the module is on screen.
			this.UseWaitCursor = false;
		}

		/// <summary>
		/// Hides a module, running the saving procedure beforehand.
		/// </summary>
		internal override void HideModule()
		{
			// Saves only while visible, so hiding an already hidden module doesn't rewrite the
			// file.
			if (Visible == true)
				SaveDefaultDocument();
			base.HideModule();
		}

		public void SaveDefaultDocument()
		{
			SaveDocument(Program.app_data_dir + @"\" + DefaultFilename, "docx");
		}

		public bool LoadDefaultDocument()
		{
			string filename = Program.app_data_dir + @"\" + DefaultFilename;

			return LoadDocument(filename, "docx");
		}

		private void SaveDocument(string filename, string extension, bool ensureextension = true)
		{
			if (RichEditControl != null)
			{
				filename = Utils.EnsureFilename(filename, extension);
				RichEditControl.SaveDocument(filename, DevExpress.XtraRichEdit.DocumentFormat.OpenXml);
			}
		}

		/// <summary>
		/// Returns false when the control is null or the file is missing; otherwise it reports true
		/// once LoadDocument returns.
		/// </summary>
		private bool LoadDocument(string filename, string extension)
		{
			if (RichEditControl != null)
			{
				filename = Utils.EnsureFilename(filename, extension);
				System.IO.FileInfo f = new System.IO.FileInfo(filename);
				if (f.Exists)
				{
					RichEditControl.LoadDocument(filename);
					return true;
				}
			}
			return false;
		}
		#endregion
	}
}
