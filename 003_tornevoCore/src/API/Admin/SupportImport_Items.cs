/*
 * Exports sales items to an xlsx workbook built from a template, and imports item sheets or
 * tab-separated files back through the items edit map. Export loads the template and matches each
 * header cell in the field-names row to an Item property of the same name. It writes one row per
 * item, locks the header rows and the other worksheets, then saves the file and opens it. Import
 * converts xlsx to tsv when needed and passes it to API._APIClass.FromFile with API.Items.EditMap.
 * When a single-file database connection is configured, import first copies the database aside,
 * may swap in another file, and takes a user backup; after a successful import it writes a
 * "-ready.sdf" copy.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

using DevExpress.Spreadsheet;
using DevExpress.Utils.Extensions;

using tornevo.Core.API.DBTasks;
using tornevo.Core.API.Import;
using tornevo.Core.API.Utils;
using tornevo.Core.ORM.Model;
using tornevo.Core.PersistentData;
using tornevo.Core.Registration;

using alneria.API.Admin;
using alneria.API.DBTasks;


namespace tornevo.Core.API.Admin
{
    public class SupportImport_Items
    {




        // === [ Import Methods For Entity Types ] ===========================

        public static ImportFormatInfo ImportXlsXFileInfoForItems = ImportFileInfoForItems("xlsx");

        /// <summary>
        /// Builds the item format for a given extension. CodeName is the field that identifies a
        /// row, and Fieldnames lists the Item properties that take part, in this order. The
        /// constructor arguments pass through to ImportFormatInfo as they stand.
        /// </summary>
        private static ImportFormatInfo ImportFileInfoForItems(string ext)
        {
            ImportFormatInfo res = new(0, 1, 3, "import-items-inventory", ext, true, true,
                Configuration.culture, "123456")
            {

                FieldnameUniqueId = nameof(Item.CodeName),

                Fieldnames = new string[]
                    {
                            nameof(Item.IsSales),
                            nameof(Item.CodeName),
                            nameof(Item.Description),
                            nameof(Item.CategoryBooks),
                            nameof(Item.UnitMeasurementCode),

                            nameof(Item.FPA),
                            nameof(Item.Unitvalue),

                            nameof(Item.IncludeinInvoices),

                            nameof(Item.Tags),

                            nameof(Item.Inventory_Date),
                            nameof(Item.Inventory_Quantity),
                            nameof(Item.Inventory_UnitValueCost),
                            nameof(Item.Inventory_Amount),
                    }.ToList()

            };

            return res;
        }




        /// <summary>
        /// After export, openinapp picks between the in-app spreadsheet viewer and the system's
        /// default program. confirmopeninapp decides whether the user is asked before the file
        /// opens.
        /// </summary>
        private static bool openinapp = true;
        private static bool confirmopeninapp = false;

        /// <summary>
        /// Permission set used when protecting the exported data sheet; the cast value is used as
        /// given.
        /// </summary>
        public static WorksheetProtectionPermissions AllowedForLocked = (WorksheetProtectionPermissions)603;


        // === [ Export/Import Methods ] ================================

        public static void ExportFileAllItems(ImportFormatInfo info, string filename = null)
        {
            // The cached item list is reloaded before filtering, so the export reflects current
            // data. Only items that are sales items and user records are exported.
            ObjectLists.ResetItems();
            ExportFile(info, ObjectLists.Items.Where(x => x.IsSales && x.IsUserRecord()), filename);
        }


        /// <summary>
        /// Fills the template with one row per item and saves it as xlsx. The header cells, not
        /// info.Fieldnames, decide which properties are written and into which column.
        /// </summary>
        public static void ExportFile(ImportFormatInfo info, IEnumerable<Item> items, string filename = null)
        {
            string path = Configuration.app_temp_dir;

            // With no filename, the user picks a path in a save dialog, and cancelling ends the
            // export before anything is written. A given filename is combined with the temp dir,
            // and Path.Combine keeps a rooted filename unchanged.
            if (string.IsNullOrEmpty(filename))
            {
                SaveFileDialog SaveFileDialog1 = new SaveFileDialog()
                {
                    InitialDirectory = path,
                    Filter = info.FileDialogFilter,
                    FileName = info.DefaultExportFilename,
                };

                if (SaveFileDialog1.ShowDialog() == DialogResult.OK)
                    filename = SaveFileDialog1.FileName;
                else
                    return;
            }
            else
                filename = Path.Combine(path, filename ?? "");



            // LoadingApp and the RestoreApp call further down wrap all the workbook work.
            Configuration.Out.LoadingApp();

            Workbook workbook = new Workbook();
            var templatefilename = Path.Combine(Configuration.startup_dir, info.TemplateFilePath);

            workbook.Options.Culture = info.Culture;
            string range_wholesheet = ImportFormatInfo.Range_WholeWorksheet;
            // Number of rows inserted each time the writer reaches the bound held in
            // ordered_pi_count.
            int relatividx_newrowfordetail = 5;

            workbook.LoadDocument(templatefilename);
            Worksheet sheet = workbook.Worksheets[0];

            // Only existing cells of the field-names row become columns. A header whose display
            // text matches no Item property name leaves that column empty in every row.
            Cell[] columns = sheet.Rows[info.Idx_FieldNamesRow].ExistingCells.ToArray();
            var ordered_pi = ORMObject.GetOrderedProps(typeof(Item), true);
            var InUseRange = sheet.GetUsedRange();
            
            // Despite its name, this holds the template's used-range row count. It serves as the
            // row index at or beyond which new rows must be inserted.
            int ordered_pi_count = InUseRange.RowCount;

            int curRow = info.Idx_FirstDataRow;


            // The font of the first header cell is applied to every data row.
            int idx_formatstyle_font = 0;
            var name_formatstyle_font = columns[idx_formatstyle_font].Font.Name;

            items ??= new List<Item>();


            workbook.BeginUpdate();

            foreach (var item in items)
            {
                // Each item has SetIncludeinInvoices(0) applied and its current inventory loaded
                // before any value is read.
                item.SetIncludeinInvoices(0);
                item.LoadCurrentInventory(false);
                item.Inventory_Date = null; // per non fargli prendere valori di override

                // Example: with 10 used rows and curRow at 10, five rows are inserted at index 10
                // and the bound becomes 15. Rows 10 to 14 are then written before the next
                // insertion.
                if (!(ordered_pi_count > curRow))
                {
                    sheet.Rows.Insert(curRow, relatividx_newrowfordetail);
                    ordered_pi_count += relatividx_newrowfordetail;
                }

                var row = sheet.Rows[curRow];
                row.Style.Font.Name = name_formatstyle_font; // row hdanno altri attributi modificati (probabili validazioni copiate)

                for (int idx_col = 0; idx_col < columns.Length; idx_col++)
                {
                    var fieldname = columns[idx_col].DisplayText;

                    // Each header cell is matched against the ordered properties by exact name, so
                    // a different casing finds no match.
                    var pi = ordered_pi.FirstOrDefault( x => x.Name == fieldname);
                    if (pi != null)
                    {
                        object value1 = pi.GetValue(item);
                        // Booleans go into the sheet as the text "1" or "0"; all other values are
                        // set as returned by the property.
                        if (value1 is bool) value1 = ((bool)value1) ? "1" : "0";
                   
                        var newcell = row[idx_col];
                        newcell.SetValue(value1);
                    }
                }

                curRow++;
            }


            // sistemo le celle del form
            sheet[range_wholesheet].Protection.Locked = false; // sblocco tutto il worksheet
            // The whole sheet is unlocked first and only the header rows are relocked. Once
            // protected, data cells stay editable and header cells do not.
            sheet[info.Range_HeaderRows].Protection.Locked = true;
            sheet.Protect(info.Password, AllowedForLocked);

            // The field-names row has already been read and stays in the file, hidden from view.
            sheet.Rows.Hide(info.Idx_FieldNamesRow, 1);

            // Every other worksheet is locked completely, with only sorting and autofilter
            // allowed.
            workbook.Worksheets.Where(x => x != sheet).ForEach(x =>
            {
                x[range_wholesheet].Protection.Locked = true;
                x.Protect(info.Password, WorksheetProtectionPermissions.AllowSort | WorksheetProtectionPermissions.AllowUseAutoFilter);
            });

            // EndUpdate is called before SaveDocument, so all the batched changes are in the saved
            // file.
            workbook.EndUpdate();

            workbook.SaveDocument(filename, DocumentFormat.Xlsx);

            Configuration.Out.RestoreApp();




            // While confirmopeninapp is false, the short-circuit skips the confirmation prompt.
            // The file is opened only if it exists on disk.
            if (!confirmopeninapp || (OutResult.OK == Configuration.Out.ShowInfo(Resource1.OpenExportItems_Confirm, OutChoices.OKCancel)))
                if (!string.IsNullOrWhiteSpace(filename) && File.Exists(filename))
                {
                    if (openinapp)
                        Configuration2.OpenSpreadsheetInApp.Invoke(filename, EntityForImport.Items.ToString());
                    else
                        ProcessUtils.StartProcess(filename);
                }
        }







        // === [ Import Methods ] ================================

        static bool IsLockedRows(RowsChangingEventArgs e, string sheetname, int idx_lastheaderrow)
        {
            // True when the change hits the named sheet at or above the last header row. For
            // example, with idx_lastheaderrow 3, a StartIndex of 3 gives true and 4 gives false.
            return e.SheetName == sheetname && !(e.StartIndex > idx_lastheaderrow);
        }
        public static async Task ImportItemsXlsxFile()
        {
            await ImportItemsFile(ImportXlsXFileInfoForItems, true);
        }

        public static async Task ImportItemsTextFile()
        {
            // Uses the same field list with the "tsv" extension, so the internal import skips the
            // xlsx conversion.
            await ImportItemsFile(ImportFileInfoForItems("tsv"), true);
        }


        /// <summary>
        /// The file dialog opens in the app data dir. Cancelling either the dialog or the warning
        /// returns without importing. No origfile or password is passed on.
        /// </summary>
        public static async Task ImportItemsFile(ImportFormatInfo info, bool usetransaction)
        {
            OpenFileDialog openialog = new OpenFileDialog()
            {
                InitialDirectory = Configuration.app_data_dir,
                Filter = info.FileDialogFilter,
            };

            if (openialog.ShowDialog() == DialogResult.OK)
            {
                string filePath = openialog.FileName;
                if (OutResult.Cancel == Configuration.Out.ShowWarning(string.Format(
                    Resource1.ImportItems_Confirm, filePath), OutChoices.OKCancel))
                    return;

                await ItemsImportFile(info, filePath, null, null, usetransaction);
            }
        }















        /// <summary>
        /// A non-null single-file connection selects the local path with database backups;
        /// otherwise the remote path is used.
        /// </summary>
        public static async Task<DataChanges> ItemsImportFile(ImportFormatInfo info, string xlsx_filename, string origfile, string password, bool usetransaction)
        {
            if( Configuration.conn_singlefile != null)
                return await ItemsImportFileToSingleFile(info, xlsx_filename, origfile, password, usetransaction);

            return await ItemsImportFileToRemoteAsync(info, xlsx_filename, usetransaction);
        }


        // === [ PER SERVIZIO REMOTO ] ================================
        public static async Task<DataChanges> ItemsImportFileToRemoteAsync(ImportFormatInfo info, string xlsx_filename, bool usetransaction)
        {
            // In this path the import outcome is shown only as a message; nothing from it is
            // merged into the returned DataChanges.
            DataChanges res = new DataChanges();

            Func<ArgumentsAsString, bool, long, ResultFileImport> editmap = API.Items.EditMap;
            // When EditMap is null, nothing is imported and no message is shown.
            if (editmap != null)
            {
                ResultFileImport result_import = await ItemsImportFile_InternalAsync(info, xlsx_filename, usetransaction, editmap);
                

                // The finished message needs at least one processed record and no user cancel; any
                // other outcome shows the no-records warning.
                if (result_import.Total > 0 && !result_import.UserCancelled)
                    Configuration.Out.ShowInfo(API.Resource1.Import_Finished, OutChoices.OK);
                else
                    Configuration.Out.ShowWarning(API.Resource1.Import_NoRecordInserted, OutChoices.OK);

            }

            return res;

        }



        // === [ PER SINGLE FILE ] ================================
        public static async Task<DataChanges> ItemsImportFileToSingleFile(ImportFormatInfo info, string xlsx_filename, string origfile, string password, bool usetransaction)
        {
            bool checkonly = false;

            DataChanges res = new DataChanges();

            Func<ArgumentsAsString, bool, long, ResultFileImport> editmap = API.Items.EditMap;
            if (editmap != null)
            {

                Result<(string, string, bool)> res_backup = new Result<(string, string, bool)>();
                if (Configuration.conn_singlefile != null)
                   res_backup =  ItemsImportFile_BackupDb(origfile, password);

               
                if (!checkonly)
                {
                    string backup_path = Configuration.app_temp_dir + Path.DirectorySeparatorChar;
                    if (!Directory.Exists(backup_path)) Directory.CreateDirectory(backup_path);

                    Log.WriteLine($"Creating db backup in temp folder ({backup_path}).", true);
                    FlowDBResult backup_result = await Backup.CreateUserBackup(backup_path, BackupReason.ImportExport);
                    // A failed backup stops the method before any record is imported, and its
                    // messages are returned.
                    if (!backup_result.Finished)
                    {
                        res.MergeItems(backup_result);
                        return res;
                    }
                    {
                        Log.WriteLine("DB backup created.", true);
                    }
                }

                // The import runs only after the backup step has finished or been skipped.
                ResultFileImport result_import = await ItemsImportFile_InternalAsync(info, xlsx_filename, usetransaction, editmap);

                if (result_import.Total > 0 && !result_import.UserCancelled)
                {
                    
                    if (res_backup != null)
                    {
                        // operazioni di post
                        Result r_db_ready = ItemsImportFile_Post(res_backup.Object.Item1, res_backup.Object.Item2, password);
                        // A failed ready copy shows its first error. When a different file was
                        // swapped in, the owner-change success text is shown in place of the
                        // generic message.
                        if (!r_db_ready.Finished)
                            Configuration.Out.ShowDialog(r_db_ready.GetFirstError);
                        else if (res_backup.Object.Item3)
                            Configuration.Out.ShowInfo(r_db_ready.Success, OutChoices.OK);  // mostro solo perchè c'è stato rinominato, il db che avrà gestione della chiave 
                        else
                            Configuration.Out.ShowInfo(Resource1.Import_Finished, OutChoices.OK);
                    }
                }
                else
                    Configuration.Out.ShowWarning(Resource1.Import_NoRecordInserted, OutChoices.OK);

            }

            return res;
        }

        static async Task<ResultFileImport> ItemsImportFile_InternalAsync(ImportFormatInfo info, string xlsx_filename, bool usetransaction, Func<ArgumentsAsString, bool, long, ResultFileImport> editmap)
        {
            ResultFileImport res = new ResultFileImport();


            string tsv_filename = "";
            // The extension is compared case-insensitively. Only xlsx is converted; any other
            // extension is read as an already tab-separated file.
            if (info.FileExtension.ToLower() == "xlsx")
            {
                var result_convertToTsv = SupportImport_Common.LoadXLSFile(xlsx_filename, info);

                // A conversion failure shows its first error and returns with the conversion
                // messages merged.
                if (!result_convertToTsv.Finished)
                {
                    Configuration.Out.ShowDialog(result_convertToTsv.GetFirstError);
                    res.MergeItems(result_convertToTsv);
                    return res;
                }

                tsv_filename = result_convertToTsv.Object;
            }
            else
                tsv_filename = xlsx_filename;

            // Each row result reported by FromFile is written to the log through the callback.
            ResultFileImport result_import = await API._APIClass.FromFile(info, tsv_filename, false, false, usetransaction,
                0, editmap, null, ri => { Log.WriteLine(ri.ToString(), true); });
            res.Merge(result_import);

            return res;
        }



        /// <summary>
        /// Returns the live database path, the source file path, and whether the source differs
        /// from the live file and was copied over it.
        /// </summary>
        static Result<(string, string, bool)> ItemsImportFile_BackupDb(string origfile, string password)
        {
            Result<(string, string, bool)> res = new Result<(string, string, bool)>();

            // intanto faccio un backup del database dentro file
            string fullfilename_database = Path.Combine(Configuration.app_data_dir, Configuration.conn_singlefile.DBFilename);

            string dbfilecopied = null;

            // A null password stays null. An empty origfile falls back to the live database path,
            // which makes rename false.
            password = password?.Trim();

            origfile = origfile ?? "";
            if (string.IsNullOrWhiteSpace(origfile))
                origfile = fullfilename_database;

            // The timestamped copy is named after the live file plus "-", the current time as
            // yyyyMMdd-HHmmss, and ".bak". File.Copy without overwrite throws if a copy with that
            // name already exists from the same second.
            if (File.Exists(fullfilename_database))
                File.Copy(fullfilename_database, fullfilename_database + "-" + Configuration.Now.ToString("yyyyMMdd-HHmmss") + ".bak");

            // A relative origfile is resolved against the app data dir, while a rooted path is
            // kept as is.
            dbfilecopied = Path.Combine(Configuration.app_data_dir, origfile);
            bool rename = dbfilecopied != fullfilename_database;
            if (rename)
            {
                // The chosen file overwrites the live database, then its owner is changed using
                // the password. A failure is shown and merged, but the path tuple is still
                // returned.
                File.Copy(dbfilecopied, fullfilename_database, true);

                // se c'è la chiave sul db, apro per cambiare chiave
                var r_chg_key = SupportCore.ChangeDBOwner(fullfilename_database, password);
                if (!r_chg_key.Finished)
                {
                    Configuration.Out.ShowDialog(r_chg_key.GetFirstError);
                    res.MergeItems(r_chg_key);
                }

            }

            res.Object = (fullfilename_database, dbfilecopied, rename);
            return res;
        }

        static Result ItemsImportFile_Post(string dbfilename, string origfullfilename, string password)
        {


            // The ready file takes the source path plus "-ready.sdf" and is overwritten if it
            // already exists. The owner-change result goes back to the caller, which decides which
            // message to show.
            string readyfile = origfullfilename + "-ready.sdf";
            File.Copy(dbfilename, readyfile, true);

            var r_chg_key = SupportCore.ChangeDBOwnerOnOtherFile(readyfile, null, password, false);
            return r_chg_key;
        }





        /// <summary>
        /// Needs a single-file connection, because conn_singlefile is dereferenced directly.
        /// Cancelling the warning returns with UserCancelled set and no other work done.
        /// </summary>
        internal static async Task<DataChanges> ItemsImportFileFormConsole(ImportFormatInfo info, string xlsx_filename, string userpassword, string origfile, bool usetransaction)
        {
            DataChanges res = new DataChanges();

            if (OutResult.Cancel == Configuration.Out.ShowWarning(string.Format(
                Resource1.ImportItems_Confirm,xlsx_filename), OutChoices.OKCancel))
            {
                res.UserCancelled = true;
                return res;
            }

            string dbfilename = Path.Combine(Configuration.app_data_dir, Configuration.conn_singlefile.DBFilename);

            // The connection password is set from the registration key before the Options row is
            // loaded through that connection.
            Configuration.conn.Password = UserRegInfo.GetPKey();
            Configuration.options = Configuration.conn.ORMObject<Options>("cust_code is not null");

            if (string.IsNullOrWhiteSpace(origfile))
                origfile = dbfilename;

             DataChanges res_import = await ItemsImportFile(info, xlsx_filename, origfile, userpassword, usetransaction);
            res.Merge(res_import);

            return res;

        }


    }




}
