/*
 * Exports sales customers into a protected spreadsheet template and imports customer files back
 * into the database. The export writes one row per customer below the header, choosing each column
 * by matching its field-name cell to an Individual property. It then locks the header rows and
 * every other sheet. The import takes a file from a dialog and routes on whether a single-file
 * database connection is configured. The remote route only imports; the single-file route first
 * copies and backs up the database, then imports, then prepares a "-ready.sdf" copy. Both routes
 * share CustomersImportFile_InternalAsync, which converts xlsx to tsv before calling
 * _APIClass.FromFile with Customers.EditMap.
 */
using tornevo.Core.API.Admin;
using tornevo.Core.API.DBTasks;
using tornevo.Core.API.Import;
using tornevo.Core.API.Utils;
using tornevo.Core;
using tornevo.Core.API;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM;
using DevExpress.Spreadsheet;
using DevExpress.XtraEditors;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.IO;
using DevExpress.Utils.Extensions;
using alneria.API;
using System.Windows.Forms;
using System.Threading.Tasks;
using alneria.ORM;
using alneria.ORM.Model;
using alneria.API.Admin;
using DevExpress.Utils;

namespace tornevo.Core.API.Admin
{
	public class SupportImport_Customers
	{


		/// <summary>
		/// Built with the "xlsx" extension, so the internal import converts the workbook to a
		/// tab-separated file first.
		/// </summary>
		public static Import.ImportFormatInfo ImportXlsXFileInfoForCustomers = ImportFileInfoForCustomers("xlsx");

		/// <summary>
		/// Row 0 holds captions, row 1 holds the field names that the export matches against
		/// properties, and the header ends at row 3. Reading stops at the first empty row, and
		/// LastName is the unique id. The ext argument selects the path: "xlsx" is converted to tsv
		/// first, while "tsv" is read as is.
		/// </summary>
		static private ImportFormatInfo ImportFileInfoForCustomers(string ext)
		{
			ImportFormatInfo info = new ImportFormatInfo(idx_captionsrow: 0, idx_fieldnamesrow: 1, idx_lastheaderrow: 3, file_basename: "import-Customers-inventory", file_extension: ext, stopatfirstempty: true, logchanges_high: true, culture: Configuration.culture,
				password: "SHEET_PROTECTION_PASSWORD"
				)
			{

				FieldnameUniqueId = "LastName",
				Fieldnames = new string[] { "IsSales", "CustomerType", "FirstName", "LastName", "Name", "VatNumber", "TaxAuthorityCode", "Occupation", "CommercialTitle",
													"TaxType", "Address", "Phone1", "Area", "PostalCode", "CountryCode", "SendMethod", "Email", "Notes", "ShippingAddress", "ShippingArea",
													"ShippingPostalCode", "ShippingCountry", "Activity", "Website", "Fax", "AMKA", "ATNumber",
				}.ToList(),
			};
			return info;
		}

		/// <summary>
		/// openinapp chooses between opening the exported file inside the application and starting
		/// it as a process. Because confirmopeninapp is false, the confirmation prompt is skipped.
		/// </summary>
		static bool openinapp = true;
		static bool confirmopeninapp = false;
		public static void ExportFileAllCustomers(Import.ImportFormatInfo info, string filename = null)
		{
			// Only records with IsSales true and IsUserRecord() true are exported.
			PersistentData.ObjectLists.ResetContacts();

			ExportFile(info, PersistentData.ObjectLists.Customers
			.Where(x => x.IsSales == true && x.IsUserRecord() == true),
				filename);
		}

		/// <summary>
		/// On the data sheet, cells stay selectable, columns and rows stay formattable, and rows
		/// can still be inserted or deleted under protection. The other sheets get only the two
		/// selection permissions.
		/// </summary>
		public static DevExpress.Spreadsheet.WorksheetProtectionPermissions AllowedForLocked = WorksheetProtectionPermissions.SelectLockedCells | WorksheetProtectionPermissions.SelectUnlockedCells | WorksheetProtectionPermissions.FormatColumns | WorksheetProtectionPermissions.FormatRows | WorksheetProtectionPermissions.InsertRows | WorksheetProtectionPermissions.DeleteRows;


		////////////////////Customer//////////////////////Customer//////////////////////Customer//////////////////////Customer////////////Customer////////////

		public static void ExportFile(Import.ImportFormatInfo info, IEnumerable<Individual> Customers, string filename = null)
		{

			string defaultdir = Configuration.app_temp_dir;
			// With no name, a save dialog opens and cancelling ends the export. A given name is
			// combined with the temp directory, although Path.Combine returns an absolute name
			// unchanged.
			if (string.IsNullOrEmpty(filename))
			{
				SaveFileDialog sd = new SaveFileDialog();
				sd.InitialDirectory = defaultdir;
				sd.Filter = info.FileDialogFilter;
				sd.FileName = info.DefaultExportFilename;
				if (sd.ShowDialog() == DialogResult.OK) filename = sd.FileName;
				else return;
			}
			else
			{
				filename = Path.Combine(defaultdir, filename ?? "");
			}

			Configuration.Out.LoadingApp();

			Workbook wb = new Workbook();
			string xlstemplate = Path.Combine(Configuration.startup_dir, info.TemplateFilePath);
			wb.Options.Culture = info.Culture;

			string range_wholesheet = Import.ImportFormatInfo.Range_WholeWorksheet;
			// Number of rows inserted at once whenever the write index reaches the end of the used
			// range.
			int newchangesrows = 5;

			wb.LoadDocument(xlstemplate);
			Worksheet sheet = wb.Worksheets[0];
			var headerCells = sheet.Rows[info.Idx_FieldNamesRow].ExistingCells.ToArray();

			var props = ORMObject.GetOrderedProps(typeof(tornevo.Core.ORM.Model.Individual), admin_showallpropinorm: true);
			CellRange totalrow = sheet.GetUsedRange();
			// For example, if the template uses 6 rows and the write index is 6, rows 6 to 10 are
			// inserted and lastrow becomes 11, so the next insert happens at index 11.
			int lastrow = totalrow.RowCount;
			int start_filldesign_idx = info.Idx_FirstDataRow;
			// The first header cell's font is applied to every data row, so inserted rows match
			// the template.
			string fonname_spreadsheet = headerCells[0].Font.Name;
			Customers = Customers ?? new Individual[] { };

			wb.BeginUpdate();
			foreach (var t in Customers)
			{
				if (lastrow <= start_filldesign_idx)
				{
					sheet.Rows.Insert(start_filldesign_idx, newchangesrows);
					lastrow += newchangesrows;
				}
				Row datarow = sheet.Rows[start_filldesign_idx];
				datarow.Style.Font.Name = fonname_spreadsheet;

				// Headers that match no property leave their cell untouched, and booleans are
				// written as "1" or "0".
				for (int i = 0; i < headerCells.Length; i++)
				{
					string fieldname = headerCells[i].DisplayText;

					var prop = props.FirstOrDefault(x => x.Name == fieldname);
					if (prop != null)
					{
						var val = prop.GetValue(t);
						if (val is bool) val = (bool)val ? "1" : "0";
						Cell cell = datarow[i];
						cell.SetValue(val);
					}
				}

				start_filldesign_idx++;
			}

			// The whole sheet is unlocked first and the header range relocked after it, so only
			// the header rows end up protected; reversing the order would leave the header
			// unlocked.
			sheet[range_wholesheet].Protection.Locked = false;
			sheet[info.Range_HeaderRows].Protection.Locked = true;
			sheet.Protect(info.Password, AllowedForLocked);

			// The field-name row is only hidden, so it stays in the saved file.
			sheet.Rows.Hide(info.Idx_FieldNamesRow, 1);

			wb.Worksheets.Where(x => x != sheet).ForEach(x =>
			{
				x[range_wholesheet].Protection.Locked = true;
				x.Protect(info.Password, WorksheetProtectionPermissions.SelectLockedCells | WorksheetProtectionPermissions.SelectUnlockedCells);
			});

			wb.EndUpdate();

			// The file is always saved as xlsx, whatever extension was chosen in the dialog.
			wb.SaveDocument(filename, DocumentFormat.Xlsx);

			Configuration.Out.RestoreApp();

			if (confirmopeninapp == false || OutResult.Yes == Configuration.Out.ShowInfo("Resource1.OpenExportCustomers_Confirm", OutChoices.YesNo))
			{

				if (!string.IsNullOrWhiteSpace(filename) && File.Exists(filename))
				{
					// The file opens only if the save produced it at the resolved path.
					if (openinapp) Configuration2.OpenSpreadsheetInApp(filename, EntityForImport.Customers.ToString());
					else ProcessUtils.StartProcess(filename);
				}
			}


		}

		/// <summary>
		/// True for a row change on the named sheet that starts at or before the last header row;
		/// with idx_lastheaderrow 3, StartIndex 3 counts as locked and StartIndex 4 does not.
		/// </summary>
		private static bool IsLockedRows(RowsChangingEventArgs e, string sheetname, int idx_lastheaderrow)
		{
			return e.SheetName == sheetname && !(e.StartIndex > idx_lastheaderrow);
		}

		public static async Task ImportCustomersXlsxFile()
		{
			await ImportCustomersFile(ImportXlsXFileInfoForCustomers, true);
		}

		public static async Task ImportCustomersTextFile()
		{
			await ImportCustomersFile(ImportFileInfoForCustomers("tsv"), true);
		}

		public static async Task ImportCustomersFile(ImportFormatInfo info, bool usetransaction)
		{
			OpenFileDialog openialog = new OpenFileDialog();
			openialog.InitialDirectory = Configuration.app_data_dir;
			openialog.Filter = info.FileDialogFilter;
			if (openialog.ShowDialog() == DialogResult.OK)
			{
				string filePath = openialog.FileName;
				if (OutResult.Cancel == Configuration.Out.ShowWarning(("string.Format(Resource1.ImportCustomers_Confirm, filePath)"), OutChoices.YesNo)) return;
				// The resulting changes are not used further here; messages are shown inside the
				// import.
				DataChanges res_in = await CustomersImportFile(info, filePath, origfile: null, password: null, usetransaction: usetransaction);
			}
		}



		public static async Task<DataChanges> CustomersImportFile(ImportFormatInfo info, string xlsx_filename, string origfile, string password, bool usetransaction)
		{
			// The presence of a single-file connection selects the route that copies and backs up
			// the local database around the import.
			if (Configuration.conn_singlefile != null)
			{
				return await CustomersImportFileToSingleFile(info, xlsx_filename, origfile, password, usetransaction);
			}
			else
			{
				return await CustomersImportFileToRemoteAsync(info, xlsx_filename, usetransaction);
			}

		}
		public static async Task<DataChanges> CustomersImportFileToRemoteAsync(Import.ImportFormatInfo info, string xlsx_filename, bool usetransaction)
		{
			DataChanges res = new DataChanges();

			// Without an EditMap nothing is imported and an empty DataChanges is returned.
			Func<ArgumentsAsString, bool, long, ResultFileImport> editmap = Customers.EditMap;
			if (editmap != null)
			{
				ResultFileImport result_import = await CustomersImportFile_InternalAsync(info, xlsx_filename, usetransaction, editmap);

				// Success requires at least one processed record and no user cancel. The returned
				// DataChanges stays empty either way.
				if (result_import.Total > 0 && result_import.UserCancelled == false)
				{
					Configuration.Out.ShowInfo(Resource1.Import_Finished);
				}
				else
				{
					Configuration.Out.ShowWarning(Resource1.Import_NoRecordInserted);
				}
			}
			return res;
		}

		public static async Task<DataChanges> CustomersImportFileToSingleFile(Import.ImportFormatInfo info, string xlsx_filename, string origfile, string password, bool usetransaction)
		{
			// checkonly is fixed to false, so the user backup is always taken before importing.
			bool checkonly = false;
			DataChanges res = new DataChanges();
			Func<ArgumentsAsString, bool, long, ResultFileImport> editmap = Customers.EditMap;
			if (editmap != null)
			{
				// res_backup stays an empty result unless a single-file connection exists, in
				// which case it holds the database copy details.
				Result<(string dbfilename, string origfullfilename, bool doimport)> res_backup = new Result<(string, string, bool)>();

				if (Configuration.conn_singlefile != null)
					res_backup = CustomersImportFile_BackupDb(origfile, password);

				if (!checkonly)
				{
					string backup_path = Configuration.app_temp_dir + Path.DirectorySeparatorChar;
					if (!Directory.Exists(backup_path)) Directory.CreateDirectory(backup_path);

					Log.WriteLine($"Creating db backup in temp folder ({backup_path}).", true);

					FlowDBResult backup_result = await Backup.CreateUserBackup(backup_path, alneria.API.DBTasks.BackupReason.ChangesAlllfilesImported);
					// If the backup does not finish, the import stops and the backup's messages go
					// into the returned changes.
					if (!backup_result.Finished)
					{
						res.MergeItems(backup_result);
						return res;
					}

					Log.WriteLine("DB backup created.", true);
				}

				ResultFileImport result_import = await CustomersImportFile_InternalAsync(info, xlsx_filename, usetransaction, editmap);

				if (result_import.Total > 0 && result_import.UserCancelled == false)
				{
					// After a successful import, a copy of the database is prepared. When doimport
					// is true, that copy's success text is shown; otherwise the generic finish
					// message is shown.
					if (res_backup != null)
					{
						Result r_db_ready = CustomersImportFile_Post(res_backup.Object.dbfilename, res_backup.Object.origfullfilename, password);
						if (!r_db_ready.Finished) Configuration.Out.ShowDialog(r_db_ready.GetFirstError);
						else
						{
							if (res_backup.Object.doimport) Configuration.Out.ShowInfo(r_db_ready.Success);
							else Configuration.Out.ShowInfo(Resource1.Import_Finished);
						}
					}
				}
				else
				{
					Configuration.Out.ShowWarning(Resource1.Import_NoRecordInserted);
				}
			}
			return res;

		}

		private static async Task<ResultFileImport> CustomersImportFile_InternalAsync(Import.ImportFormatInfo info, string xlsx_filename, bool usetransaction, Func<ArgumentsAsString, bool, long, ResultFileImport> editmap)
		{
			ResultFileImport res = new ResultFileImport();

			string tsv_filename = "";

			// Only the "xlsx" format is converted; for any other format the given path is read
			// directly as tsv. A conversion error is shown, merged into the result, and ends the
			// import.
			if (info.FileExtension.ToLower() == "xlsx")
			{
				Result<string> result_convertToTsv = SupportImport_Common.LoadXLSFile(xlsx_filename, info);
				if (!result_convertToTsv.Finished)
				{
					Configuration.Out.ShowDialog(result_convertToTsv.GetFirstError);
					res.MergeItems(result_convertToTsv);
					return res;
				}

				tsv_filename = result_convertToTsv.Object;
			}
			else tsv_filename = xlsx_filename;

			// Backup creation is turned off because the callers handle it, and each error item is
			// written to the log.
			ResultFileImport result_import = await _APIClass.FromFile(info
				, tsv_filename
				, checkonly: false
				, createbackup: false
				, usetransaction: usetransaction
				, currentversion: 0
				, editmap: editmap
				, corrections: null
				, OnError: ri => { Log.WriteLine(ri.ToString(), true); }
				, OnSingleStep: null
				);
			res.Merge(result_import);

			return res;
		}

		/// <summary>
		/// Keeps a copy of the working database with a "-yyyyMMdd-HHmmss.bak" suffix. An empty
		/// origfile means the working database itself. Any other file in the data directory is
		/// copied over the working database, and its owner is changed using the password.
		/// </summary>
		private static Result<(string dbfilename, string origfullfilename, bool doimport)> CustomersImportFile_BackupDb(string origfile, string password)
		{
			Result<(string dbfilename, string origfullfilename, bool doimport)> res = new Result<(string, string, bool)>();
			string dbfilename = Path.Combine(Configuration.app_data_dir, Configuration.conn_singlefile.DBFilename);
			string fullfilename = null;
			password = password?.Trim();
			origfile = origfile ?? "";


			if (string.IsNullOrWhiteSpace(origfile)) origfile = dbfilename;

			if (File.Exists(dbfilename))
				File.Copy(dbfilename, dbfilename + "-" + Configuration.Now.ToString("yyyyMMdd-HHmmss") + ".bak");

			fullfilename = Path.Combine(Configuration.app_data_dir, origfile);
			// The comparison is on path text, so a differently written path to the same file
			// counts as a separate file to import.
			bool needImportDB = fullfilename != dbfilename;
			if (needImportDB)
			{
				File.Copy(fullfilename, dbfilename, true);

				Result r = alneria.API.Admin.SupportCore.ChangeDBOwner(dbfilename, password, null);
				if (!r.Finished)
				{
					Configuration.Out.ShowDialog(r.GetFirstError);
					res.MergeItems(r);
				}
			}

			res.Object = (dbfilename, fullfilename, needImportDB);

			return res;
		}

		private static Result CustomersImportFile_Post(string dbfilename, string origfullfilename, string password)
		{
			// The imported database is copied to origfullfilename plus "-ready.sdf", and ownership
			// is changed on that copy, leaving the working database in place.
			string toreopenfile = origfullfilename + "-ready.sdf";

			File.Copy(dbfilename, toreopenfile, true);

			return alneria.API.Admin.SupportCore.ChangeDBOwnerOnOtherFile(toreopenfile, null, password, false);
		}

		internal static async Task<DataChanges> CustomersImportFileFormConsole(ImportFormatInfo info, string xlsx_filename, string userpassword, string origfile, bool usetransaction)
		{
			DataChanges res = new DataChanges();
			// Cancelling marks the result as user-cancelled and skips all database work.
			if (OutResult.Cancel == Configuration.Out.ShowWarning("Import Customers file " + xlsx_filename + "?", OutChoices.YesNo))
			{
				res.UserCancelled = true;
				return res;
			}

			string dbfilename = Path.Combine(Configuration.app_data_dir, Configuration.conn_singlefile.DBFilename);

			// The connection password and Options row (where cust_code is not null) are set before
			// importing. An empty origfile is replaced by the working database path, so the backup
			// step sees no separate file to import.
			Configuration.conn.Password = tornevo.Core.Registration.UserRegInfo.GetPKey();

			Configuration.options = Configuration.conn.ORMObject<Options>("cust_code is not null");

			if (string.IsNullOrWhiteSpace(origfile)) origfile = dbfilename;
			DataChanges res_import = await CustomersImportFile(info, xlsx_filename, origfile, userpassword, usetransaction: usetransaction);

			res.Merge(res_import);

			return res;
		}
	}
}
