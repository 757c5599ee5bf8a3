/*
 * Edits a workbook that is kept between sessions, and also serves as an editor for data imports.
 * PrepareImport loads an import template, or a saved working copy, into the control. It then sets
 * SpreadSheetMode, shows the import ribbon page and binds the next-error button. ButtonClick sends
 * import-prefixed tags to a check or insert run, a cycle through errors, or a reload of the
 * template. StartImport exports the workbook as tab-separated UTF-8 CSV and passes it to
 * APIClass.FromFile with a mapping delegate chosen by mode. Errors come back through
 * Import_OnError, which scrolls to the offending cell. HideModule saves the current workbook and
 * resets the mode to No.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.MailClient.Win;
using DevExpress.XtraPrinting;
using DevExpress.XtraNavBar;
using DevExpress.XtraSpreadsheet;
using System.Text;
using DevExpress.Spreadsheet;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DaltaVio.Model;
using DaltaVio.API;
using Resource1 = DaltaVio.Resource1;
using tornevo.Core;
using tornevo.Core.API;

namespace DaltaVio.DX.Modules
{
	public partial class Spreadsheet : BaseModule, IModuleDefaultDocument
	{
		/// <summary>
		/// No means the plain default workbook; each other value selects an import template and a
		/// mapping delegate.
		/// </summary>
		public enum SpreadSheetModeEnum
		{
			No,
			Persons,
			Items,
			Customers
		}

		/// <summary>
		/// Only Persons has a template here, so PrepareImport for another mode relies on a saved
		/// working copy; without one the dictionary lookup throws KeyNotFoundException.
		/// </summary>
		public Dictionary<SpreadSheetModeEnum, string> ImportFilenames = new Dictionary<SpreadSheetModeEnum, string>() {
			{ SpreadSheetModeEnum.Persons, Program.startup_dir + @"\API\Import\Import_Persons_01.xlsx" }
		};

		#region Constants

		/// <summary>
		/// This is a base name under app_data_dir; the extension is added later by
		/// Utils.EnsureFilename.
		/// </summary>
		private const string DefaultFilename = "Default";
		/// <summary>
		/// Every import button tag starts with this prefix, and ButtonClick ignores tags that
		/// don't.
		/// </summary>
		private const string ImportFilename = "import";

		#endregion

		#region Constructors
		public Spreadsheet()
		{
			InitializeComponent();
			// SpreadSheetMode is still No here, so the default workbook is loaded; a load failure
			// is reported instead of breaking construction.
			try
			{
				LoadDefaultDocument();
			}
			catch (Exception exc)
			{
				Utils.Exc(exc);
			}
		}

		#endregion

		#region Properties

		public SpreadsheetControl SpreadsheetControl
		{
			get { return spreadsheetControl1; }
		}
		public override IPrintable PrintableComponent
		{
			get { return this.spreadsheetControl1; }
		}
		/// <summary>
		/// Override this property to return an object implementing the IPrintable interface,
		/// which is used to export this module to a specified format.
		/// </summary>
		public override IPrintable ExportComponent
		{
			get { return this.spreadsheetControl1; }
		}
		/// <summary>
		/// This is null until PrepareImport binds it, so StartImport and Import_OnError need
		/// PrepareImport to have run first.
		/// </summary>
		private BarItem importnexterror { get; set; }
		public SpreadSheetModeEnum SpreadSheetMode { get; set; }

		#endregion

		#region Methods

		/// <summary>
		/// Shows a module, preparing it for a first-time appearance, if needed.
		/// </summary>
		internal override void ShowModule(bool firstShow, NavBarGroup group)
		{
			base.ShowModule(firstShow, group);
			Program.mainFormNew.Ribbon.SelectedPage = Program.mainFormNew.Ribbon.MergedPages.GetPageByName(@"homeRibbonPage1");

			if (firstShow == true)
			{
				// Metadata is built only on the first show; PrepareImport binds ribbon buttons
				// through it, so it must come after a first show.
				metadata = new MetaData(
					new MyUserControl(),
					new DataSet1(),
					(Form)OwnerForm,
					false
					);
			}
		}

		/// <summary>
		/// Call custom methods stored in modules to implement a UI logic.
		/// For this type of modules, we should do a quick check to see which
		/// button of the ribbon has been pressed, identified by the Tag property,
		/// in order to fire the correct method, depending on the block it belongs
		/// to.
		/// </summary>
		/// <param name="tag"></param>
		public override void ButtonClick(string tag)
		{
			// An index of 0 means the tag begins with "import".
			if (tag.IndexOf(ImportFilename) == 0)
			{
				try
				{
					switch (tag)
					{
						case "importcheckonly":
							StartImport(checkonly: true);
							break;

						case "importnexterror":
							// Steps forward through the errors and wraps from the last to the
							// first; with 3 items and the current one at index 2, the next is
							// index 0.
							if (ResultItems.Count() > 0 && currentresultitem != null)
							{
								int i = ResultItems.IndexOf(currentresultitem);
								if (i == ResultItems.Count() - 1)
									currentresultitem = ResultItems[0];
								else
									currentresultitem = ResultItems[++i];
								// Passing null keeps the item chosen above and moves the sheet
								// selection to it.
								Import_OnError(null);
							}
							break;
						
						case "importrestore":
							PrepareImport(SpreadSheetMode, restore: true);
							break;
						case "importinsert":
							// The database insert only runs after the user confirms with OK.
							if (Program.Out.ShowDialog(tornevo.Core.API.Resource1.Import_InsertConfirm, tornevo.Core.API.Resource1.Common_Warning, OutChoices.OKCancel, true) == OutResult.OK)
								StartImport(checkonly: false);
							break;
					}
				}
				catch (Exception exc) { Utils.Exc(exc); }
			}
		}

		List<ResultItem> ResultItems { get; set; }

		ResultItem currentresultitem { get; set; }

		public void Import_OnError(ResultItem ri)
		{
			// FromFile passes each error here; a null argument reuses the current item instead.
			if (ri != null)
				currentresultitem = ri;

			if (currentresultitem != null)
			{
				importnexterror.Enabled = true;

				IWorkbook workbook = this.spreadsheetControl1.Document;
				var worksheet = workbook.Worksheets[0];
				// A row or column that is out of range is swallowed, so a bad position doesn't
				// interrupt the user.
				try
				{
					worksheet.ScrollTo(currentresultitem.ImportFileDetails.Row, currentresultitem.ImportFileDetails.Cell);
					worksheet.SelectedCell = (Range)worksheet.Rows[currentresultitem.ImportFileDetails.Row][currentresultitem.ImportFileDetails.Cell];
				}
				catch { }
			}
		}

		private void StartImport(bool checkonly)
		{
			importnexterror.Enabled = false;

			// Obtain a worksheet.
			IWorkbook workbook = this.spreadsheetControl1.Document;
			var worksheet = workbook.Worksheets[0];

			// Save the document into a temporary CSV file.
			var tempFile = Program.app_temp_dir + @"\import.csv";
			// Tab separators and UTF-8 fix the CSV format that FromFile reads back from the temp
			// file.
			workbook.Options.Export.Csv.ValueSeparator = '\x9';
			workbook.Options.Export.Csv.Encoding = System.Text.Encoding.UTF8;
			workbook.SaveDocument(tempFile, DocumentFormat.Csv);

			// Cleared so that only errors reported by this run can be navigated.
			currentresultitem = null;

			//do checks and import to db
			System.Func<ArgumentsAsString, bool, long, Result> mapdele = null;
			// Mode No matches no case, so mapdele stays null and is passed on as null.
			switch (SpreadSheetMode)
			{
				case SpreadSheetModeEnum.Persons:
					mapdele = Associates.EditMap;
					break;
				case SpreadSheetModeEnum.Customers:
					mapdele = Customers.EditMap;
					break;
				case SpreadSheetModeEnum.Items:
					mapdele = Items.EditMap;
					break;
			}

			// Import_OnError is the per-error callback, so currentresultitem is set while this
			// call runs.
			Result r = APIClass.FromFile(tempFile, checkonly, 0, mapdele, Import_OnError, null);
			// An unfinished result counts as failure; its items are kept so the next-error button
			// can cycle through them.
			if (r.Finished == false)
			{
				ResultItems = r.Items.ToList();
				Program.Out.ShowDialog(
					string.Format(tornevo.Core.API.Resource1.Import_ErrorsFound, r.Items.Count)
					, Resource1.Error
					, OutChoices.OK, true);
			}
			else
			{
				importnexterror.Enabled = false;
				if (checkonly)
				{
					Program.Out.ShowDialog(
						string.Format(tornevo.Core.API.Resource1.Import_NoErrorsFound, r.Items.Count)
						, Resource1.Error
						, OutChoices.OK, true);
				}
				else
				{
					// r.Number is shown as the count of inserted records.
					Program.Out.ShowDialog(string.Format(Resource1.Import_RecordsInserted, r.Number), Resource1.Error, OutChoices.OK, true);
				}
			}	 
		}

		/// <summary>
		/// Hides a module, running the saving procedure beforehand.
		/// </summary>
		internal override void HideModule()
		{
			// Saving only while visible stops a repeated hide from overwriting the file with an
			// unchanged state.
			if (Visible == true)
			{
				if (SpreadSheetMode == SpreadSheetModeEnum.No)
				{
					SaveDefaultDocument();
				}
				else
				{
					SaveDocument(Program.app_data_dir + @"\import", "xlsx");
					// Resetting the mode makes the next LoadDefaultDocument open the default
					// workbook again.
					SpreadSheetMode = SpreadSheetModeEnum.No;
				}
			}
			base.HideModule();
		}

		public void SaveDefaultDocument()
		{
			SaveDocument(Program.app_data_dir + @"\" + DefaultFilename, "xlsx");
		}

		public bool LoadDefaultDocument()
		{
			string filename = "";
			// Mode No loads Default; any other mode loads "import" plus the mode name, for example
			// importPersons.
			if (SpreadSheetMode == SpreadSheetModeEnum.No)
				filename = Program.app_data_dir + @"\" + DefaultFilename;
			else
				filename = Program.app_data_dir + @"\import" + SpreadSheetMode.ToString();

			return LoadDocument(filename, "xlsx");
		}

		private void SaveDocument(string filename, string extension, bool ensureextension = true)
		{
			if (SpreadsheetControl != null)
			{
				filename = Utils.EnsureFilename(filename, extension);
				// The file is always written as OpenXml, whatever extension is passed in.
				SpreadsheetControl.SaveDocument(filename, DocumentFormat.OpenXml);
			}
		}

		public bool LoadImportDocument(string filename)
		{
			return LoadDocument(filename, "xlsx");
		}

		/// <summary>
		/// Returns false when the control is null or the file is missing; otherwise it returns the
		/// control's own load result.
		/// </summary>
		private bool LoadDocument(string filename, string extension)
		{
			if (SpreadsheetControl != null)
			{
				filename = Utils.EnsureFilename(filename, extension);
				FileInfo f = new FileInfo(filename);

				if (f.Exists)
					return SpreadsheetControl.LoadDocument(filename);
			}
			return false;
		}

		//showing of ribbon tab, start load (...impoort file..Persons()) ,
		// , stop load, unload ribbon tab
		internal bool PrepareImport(SpreadSheetModeEnum mode, bool restore = false)
		{
			RibbonPage rp = Program.mainFormNew.Ribbon.Pages.Cast<RibbonPage>()
				.FirstOrDefault(p => p.Name == "rpImportActions");
			string filename = "";

			// The working copy path comes from the mode name, for example import-Persons with the
			// xlsx extension; restore set to true skips it and forces the template.
			string tempfilename = Utils.EnsureFilename(Program.app_data_dir + @"\import-" + mode.ToString(), "xlsx");
			// open the temp version if there is one
			if (restore == false && new FileInfo(tempfilename).Exists)
				filename = tempfilename;
			else
				filename = ImportFilenames[mode];

			bool success = LoadImportDocument(filename);

			if (success)
			{
				this.SpreadSheetMode = mode;
				rp.Visible = true;

				// Each PrepareImport rebinds the next-error button so a click goes through
				// ButtonClick with the button's Tag.
				metadata.BindRibbonButton("importnexterror", (item) => {
					ButtonClick((string)item.Tag);
				}, metadata.AlwaysTrue, false, true);
				metadata.PrepareBarItems();
				// The button is cached so StartImport and Import_OnError can toggle it; it starts
				// disabled until errors arrive.
				importnexterror = metadata.GetFormButtonFromName("importnexterror").control;
				importnexterror.Enabled = false;

				rp.Ribbon.SelectedPage = rp;

				return true;
			}
			else
			{
				// On a failed load the import page is hidden and SpreadSheetMode keeps its
				// previous value.
				rp.Visible = false;
			}
			return false;
		}
		#endregion
	}
}
