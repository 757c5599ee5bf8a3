/*
 * Keeps the data folder details of owners and installations, and imports and exports inventory
 * items and customers through spreadsheet or tab-separated files. The owner routines write the
 * current owner's folder info to a file in the application directory and publish it on
 * UserPermissions. They also list the data folders found under the common application data
 * directory and pass alternative-owner setup to SupportCore. Item export fills a copy of a
 * spreadsheet template and protects it. Item and customer imports first back up the single-file
 * database and can copy another database over it. After a successful run they write a "-ready.sdf"
 * copy. For xlsx item imports, LoadXLSFile must turn the workbook into a .tsv file before FromFile
 * reads it.
 */
using DevExpress.Spreadsheet;
using DevExpress.Utils;
using DevExpress.Utils.Extensions;
using tornevo.Core;
using tornevo.Core.API.Authentication;
using tornevo.Core.API.Import;
using tornevo.Core.API.Utils.Extensions;
using tornevo.Core.Connectivity;
using tornevo.Core.DataTypes.Entities.Interfaces;
using tornevo.Core.Licensing;
using tornevo.Core.ORM.Model;
using tornevo.Core.PersistentData;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows.Forms;
using SearchOptions = DevExpress.Spreadsheet.SearchOptions;
using alneria.API;
using alneria.API.Admin;
using alneria.Connectivity;
using alneria.ORM.Model;
using tornevo.Core.API.Utils;

namespace tornevo.Core.API.Admin;

internal class Support : APIClass
    {
        #region Members
        /// <summary>
        /// Does nothing unless the options, the owner options and a non-blank owner AFM are all
        /// present, so UserPermissions.ownerfolderinfo keeps its earlier value in that case.
        /// </summary>
        internal static void WriteOwnerFolderInfo()
        {
            string filename_remote = null;
            if (Configuration.options != null && _Configuration.options_Owner != null && !string.IsNullOrWhiteSpace(_Configuration.options_Owner.AFM))
            {
                // Example: AFM "123", installation name "ABC" and full name "Foo" give "123 (ABC)
                // - Foo". When the installation name equals the AFM, the bracket is left out,
                // giving "123 - Foo".
                string full_name = _Configuration.options_Owner.AFM + (_Configuration.options_Owner.AFM != Registration.UserRegInfo.InstallationName ? " (" + Registration.UserRegInfo.InstallationName + ")" : "") + " - " + _Configuration.options_Owner.FullName;
                // The installation id from the app credentials is used only when a server
                // connection is configured; otherwise it stays null.
                int? installation_id = Configuration.conn_server == null ? null : Configuration._AppCredentials?.InstallationId;
                // An id of 7 gives folder name "7". A null, zero or negative id falls back to
                // app_dir.
                string foldername_short = installation_id.HasValue && installation_id.Value > 0 ? installation_id.Value.ToString() : Configuration.app_dir;
                Tlk.API.Licensing.InstallationInfo ownerfolderinfo = new Tlk.API.Licensing.InstallationInfo(Registration.UserRegInfo.IsPrimaryOwner,
                    foldername_short, full_name, true, Configuration.installation?.inst_version, (IUserAccount)null);
                string filename = Path.Combine(Configuration.app_dir, ownerfolderinfo.OwnerDataFilename);
                // Overwrites the owner data file in the application directory on every call.
                File.WriteAllText(filename, ownerfolderinfo.OwnerDatInfo());

                // For a local owner, any remote data file left in the application directory is
                // deleted.
                if (!ownerfolderinfo.IsRemote)
                {
                    filename_remote = Path.Combine(Configuration.app_dir, ownerfolderinfo.OwnerDataFilename_Remote);
                    if (filename_remote != null && File.Exists(filename_remote))
                        File.Delete(filename_remote);
                }

                // Assigned only after the file has been written.
                UserPermissions.ownerfolderinfo = ownerfolderinfo;
            }
        }

        /// <summary>
        /// Returns an entry for the default-named folder, when it exists, with its first flag set
        /// to true. It then adds one entry, flagged false, for each sibling directory. The result
        /// never carries an error and holds an empty array when nothing is found.
        /// </summary>
        internal static Result<Tlk.API.Licensing.InstallationInfo[]> DiscoverAvailableDataFolders()
        {
            Result<Tlk.API.Licensing.InstallationInfo[]> res = new Result<Tlk.API.Licensing.InstallationInfo[]>();
            List<Tlk.API.Licensing.InstallationInfo> available_owners = new List<Tlk.API.Licensing.InstallationInfo>();

            string foldername_short_default = Configuration.app_name_default;
            // The default folder path ends with a directory separator; sibling entries below use
            // DirectoryInfo.FullName, which has none.
            string owners_folder = Path.Combine(Configuration.commonappdata, foldername_short_default) + Path.DirectorySeparatorChar;

            if (Directory.Exists(owners_folder))
            {
                available_owners.Add(new Tlk.API.Licensing.InstallationInfo(true, foldername_short_default, owners_folder, true));
            }
            // With a default name "X", the pattern matches "X-2" or "X-old" but not "X" itself, so
            // the default folder is never added twice.
            foreach (DirectoryInfo owner in Directory.GetDirectories(Configuration.commonappdata, foldername_short_default + "-*").Select(x => new DirectoryInfo(x)))
            {
                available_owners.Add(new Tlk.API.Licensing.InstallationInfo(false, owner.Name, owner.FullName, true));
            }
            res.Object = available_owners.ToArray();
            return res;
        }

        /// <summary>
        /// Passes the owner and database filename straight to SupportCore.
        /// </summary>
        internal static Result SetAlternativeOwner(string owner, string db_filename, bool overwrite = false)
        {
            return alneria.API.Admin.SupportCore.SetAlternativeOwner(owner, db_filename, overwrite);
        }

        /// <summary>
        /// Reads the product key from the registration info and hands it to SupportCore together
        /// with the caller's arguments.
        /// </summary>
        public static Result SetAlternativeOwner(string owner, bool setreadonly = true, string regkey = null)
        {
            string pkey = Registration.UserRegInfo.GetPKey();
            return alneria.API.Admin.SupportCore.SetAlternativeOwner(owner, setreadonly, regkey, pkey);
        }

        /// <summary>
        /// Creates folders for every allowed owner except the first entry in AllowedOwners; blank
        /// names are skipped. A result that is not Finished shows an error. A Finished result with
        /// true saves a pending local notification. A Finished result with false does nothing.
        /// </summary>
        internal static void CheckNewAlternativeOwners()
        {
            var allowed_owners = Registration.UserRegInfo.AllowedOwners;
            if (allowed_owners != null)
            {
                foreach (string owner in allowed_owners.Select(p => p.owner).Skip(1))
                {
                    if (!string.IsNullOrWhiteSpace(owner))
                    {
                        Result<bool> res_newowner = SupportCore.CreateFolderForAlternativeOwner(owner);
                        if (!res_newowner.Finished)
                        {
                            Configuration.Out.SafeInvoke((_) =>
                            {
                                Configuration.Out.ShowError(string.Format(Resource1.Admin_ProblemWithNewInstallation, owner));
                            }, null);
                        }
                        else if (res_newowner.Finished && res_newowner.Object == true)
                        {
                            Notification n = new Notification
                            {
                                Visible = true,
                                DateCreated = Configuration.Now,
                                Type = NotificationTypesEnum.Local,
                                Kind = NotificationKindEnum.Local_AlterOwnerAvailable,
                                Level = NotificationLevel.Info,
                                ReferenceOwners = new string[] { owner },
                                Status = NotificationStatusEnum.Pending
                            };
                            // The hash is computed after the initializer has filled the other
                            // properties and before Save persists the notification.
                            n.Hash = n.CreateHash();
                            n.Save();
                        }
                    }
                }
            }
        }
        #endregion Members

        #region Import ,  Export
        /// <summary>
        /// Built once at type initialization, so it keeps the value Configuration.culture had at
        /// that moment.
        /// </summary>
        public static ImportFormatInfo ImportXlsXFileInfoForItems = ImportFileInfoForItems("xlsx");

        /// <summary>
        /// Converts a workbook into tab-separated text beside the source file, with the extension
        /// changed to ".tsv". Line breaks inside cell values become spaces so that each spreadsheet
        /// row stays on one text line. On success, Object holds the .tsv path.
        /// </summary>
        public static Result<string> LoadXLSFile(string filename, ImportFormatInfo info)
        {
            Result<string> res = new Result<string> ();
            string tmp_filename = "";
            FileInfo fi = new FileInfo(filename);
            string ext = fi.Extension??"";
            // The match is a case-insensitive substring test without the dot. ".xls" passes for
            // "xlsx", and an empty extension passes for anything. When the test fails,
            // tmp_filename stays empty and the save below ends in error 02.
            if (info.FileExtension.ToLower().Contains(ext.ToLower().Trim('.')))
            {
                tmp_filename = Path.ChangeExtension(filename, ".tsv");
            }

            var spreadsheet = new Workbook();
            // The same culture drives both loading and text export, so numbers and dates keep one
            // format through the conversion.
            spreadsheet.Options.Culture = info.Culture;
            spreadsheet.Options.Export.Txt.Culture = info.Culture;
            if (spreadsheet.LoadDocument(filename))
            {
                var sheet = spreadsheet.Worksheets.FirstOrDefault();
                
                // MatchEntireCellContents is false, so a cell matches when the pattern appears
                // anywhere in it, and every occurrence in that cell is replaced.
                SearchOptions so = new SearchOptions();
                so.SearchBy = SearchBy.Rows;
                so.SearchIn = SearchIn.Values;
                so.MatchEntireCellContents = false;
                // CommonAPI.NEWLINE is replaced first, then any lone "\n" still left.
                var patterns = new string[] { CommonAPI.NEWLINE, "\n" };
                foreach (string replace in patterns)
                {
                    var cells = sheet.Search(replace, so);
                    foreach (var cell in cells)
                    {
                        string val = cell.Value.TextValue;
                        cell.Value = val.Replace(replace, " ");
                    }
                }

                try
                {
                    // FileMode.Create overwrites an existing .tsv of the same name.
                    using (var fileStream = new FileStream(tmp_filename, FileMode.Create, FileAccess.ReadWrite))
                    {
                        spreadsheet.SaveDocument(fileStream, DocumentFormat.Text);
                    }
                    res.Object = tmp_filename;
                }
                catch (Exception)
                {
                    // Error 02 means the workbook loaded but the text file could not be written;
                    // error 01 below means LoadDocument returned false.
                    res.AddError("Cannot load excel file: " + filename + ". (Error: 02)");
                    return res;
                }
            }
            else
            {
                res.AddError("Cannot load excel file: " + filename + ". (Error: 01)");
            }
            return res;
        }

        /// <summary>
        /// Reads the display texts of the existing cells in the field-names row. It passes when
        /// every expected field name appears among them, whatever their order and even with extra
        /// columns. Names must match exactly.
        /// </summary>
        public static Result CheckExpectedHeader(ImportFormatInfo info, Worksheet sheet)
        {
            Result res = new Result();
            int idx_firsrow = info.Idx_FieldNamesRow;
            var fields = sheet.Rows[idx_firsrow].ExistingCells.ToArray();
            var fieldnames = fields.Select(x => x.DisplayText).ToArray();
            bool ok = info.Fieldnames.All(x => fieldnames.Contains(x));
            if (!ok) res.AddError(Resource1.Import_WrongFileFormat);
            return res;
        }

        private static ImportFormatInfo ImportFileInfoForItems(string ext)
        {
            // The field list names the columns the import expects, with CodeName as the unique
            // key.
            var result = new ImportFormatInfo(0, 1, 3, "import-items-inventory", ext, true, true, Configuration.culture, "123456") 
            {
                FieldnameUniqueId = "CodeName",
                Fieldnames = new string[] {
                    "IsSales", "CodeName", "Description", "CategoryBooks", "UnitMeasurementCode", "FPA", "Unitvalue", "IncludeinInvoices", "Tags", 
                    "Inventory_Date", "Inventory_Quantity", "Inventory_UnitValueCost", "Inventory_Amount",
                }.ToList(),
            };
            return result;
        }

        /// <summary>
        /// Exports file with all itmes in inventory
        /// </summary>
        /// <param name="info"><see cref="ImportFormatInfo"/></param>
        /// <param name="filename">The name of the file to export to</param>
        public static void ExportFileAllItems(ImportFormatInfo info, string filename = null)
        {
            // Items are reset first so the export reads a fresh list; only sales items that are
            // user records are written.
            ObjectLists.ResetItems();
            ExportFile(info, ObjectLists.Items.Where(x => x.IsSales && x.IsUserRecord()), filename);
        }

        /// <summary>
        /// With no filename, a save dialog opens, and cancelling it returns without exporting. A
        /// given name is combined with the temp directory; an absolute name replaces that
        /// directory, as Path.Combine does.
        /// </summary>
        public static void ExportFile(ImportFormatInfo info, IEnumerable<Item> items, string filename = null)
        {
            string folder = Configuration.app_temp_dir;

            if (string.IsNullOrEmpty(filename))
            {
                var saveFileDialog1 = new SaveFileDialog();
                saveFileDialog1.InitialDirectory = folder;
                saveFileDialog1.Filter = info.FileDialogFilter;
                saveFileDialog1.FileName = info.DefaultExportFilename;
                if (saveFileDialog1.ShowDialog() == DialogResult.OK) filename = saveFileDialog1.FileName;
            }
            else filename = Path.Combine(folder, filename ?? "") ;
            if (string.IsNullOrEmpty(filename)) return;

            Configuration.Out.LoadingApp();
            
            // excel

            var spreadsheet = new Workbook();
            // The export always starts from the template under the startup directory, not from an
            // empty workbook.
            string file_template = Path.Combine(Configuration.startup_dir, info.TemplateFilePath);
            spreadsheet.Options.Culture = info.Culture;

            string range_wholesheet = ImportFormatInfo.Range_WholeWorksheet;
            // Rows are added in blocks of this size when the template runs out. Example: used rows
            // 3 and first data row 3 insert 5 rows at index 3, making row_count 8. Items for rows
            // 4 to 7 need no insert, and the next block is added at index 8.
            int step = 5;
            
            spreadsheet.LoadDocument(file_template);
            var sheet = spreadsheet.Worksheets[0];
            // The header cells fix the column layout. Column k receives the Item property whose
            // name equals that header's text; headers with no matching property leave the cell
            // blank.
            Cell[] headercells = sheet.Rows[info.Idx_FieldNamesRow].ExistingCells.ToArray();
            var propinfos = ORMObject.GetOrderedProps(typeof(Item), true);
            var used_range = sheet.GetUsedRange();
            int row_count = used_range.RowCount; // max rows in the template
            int idx_first_row_with_data = info.Idx_FirstDataRow;
            var headercell_first_fontname = headercells[0].Font.Name; // get the main font of the sheet

            items = items ?? new List<Item>();
            spreadsheet.BeginUpdate();
            foreach (var item in items)
            {
                // These calls change the Item objects themselves before their values are read: the
                // invoice flag is set to 0, the current inventory is loaded and the inventory date
                // is cleared.
                item.SetIncludeinInvoices(0);
                item.LoadCurrentInventory(false);
                item.Inventory_Date = null;

                if (!(row_count > idx_first_row_with_data))
                {
                    sheet.Rows.Insert(idx_first_row_with_data, step);  
                    row_count += step;
                }
                var row = sheet.Rows[idx_first_row_with_data]; // get the next blank row
                row.Style.Font.Name = headercell_first_fontname;
                for (int k = 0; k < headercells.Length; k++)
                {
                    string fieldname = headercells[k].DisplayText;
                    var prop = propinfos.FirstOrDefault(x => x.Name == fieldname);
                    if (prop != null)
                    {
                        var val = prop.GetValue(item);
                        if (val is bool) val = (bool)val ? "1" : "0"; // to avoid issue when exporter translate it into English (True)
                        var cell = row[k];
                        cell.SetValue(val);
                    }
                }
                idx_first_row_with_data++;
            }

            // lock cells so no data can be changed in the result-file
            sheet[range_wholesheet].Protection.Locked = false;
            // Because the whole sheet was unlocked just before, only the header rows stay locked
            // once Protect is applied.
            sheet[info.Range_HeaderRows].Protection.Locked = true;
            sheet.Protect(info.Password, SupportImport_Customers.AllowedForLocked);
            //hide field-names row
            sheet.Rows.Hide(info.Idx_FieldNamesRow, 1);

            // lock other worksheet for operations both in templet and in file to be imported
            spreadsheet.Worksheets.Where(x => x != sheet).ForEach(x =>
            {
                // Every other worksheet is locked completely under the same password.
                x[range_wholesheet].Protection.Locked = true;
                x.Protect(info.Password, WorksheetProtectionPermissions.Default);
            });

            // Updates are closed before saving so the batched row inserts and protection settings
            // reach the file.
            spreadsheet.EndUpdate();
            spreadsheet.SaveDocument(filename, DocumentFormat.Xlsx);

            Configuration.Out.RestoreApp();
            // With confirmopeninapp false the question is skipped. With openinapp true the file
            // opens in the application's own spreadsheet view; otherwise it is started through the
            // shell.
            if (!confirmopeninapp || Configuration.Out.ShowInfo(Resource1.OpenExportItems_Confirm, OutChoices.OKCancel) == OutResult.OK)
            {
                if (!string.IsNullOrWhiteSpace(filename) && File.Exists(filename))
                {
                    if (openinapp)
                    {
                        Configuration2.OpenSpreadsheetInApp(filename, EntityForImport.Items.ToString());
                    }
                    else
                    {
                        Process.Start(filename);
                    }
                }
            }
        }

        static bool openinapp = true;
        static bool confirmopeninapp = false;

        /// <summary>
        /// True when a row change targets the named sheet and starts at or above the last header
        /// row. Example: with header index 2, StartIndex 2 gives true and 3 gives false.
        /// </summary>
        static bool IsLockedRows(RowsChangingEventArgs e, string sheetname, int idx_lastheaderrow) => e.SheetName == sheetname && e.StartIndex <= idx_lastheaderrow;

        /// <summary>
        /// Imports an xlsx file inside a transaction.
        /// </summary>
        public static async Task ImportItemsXlsxFile() {
            await ImportItemsFile(ImportXlsXFileInfoForItems, true);
        }

        public static async Task ImportItemsTextFile()
        {
            // Builds a fresh tsv layout on each call and imports it inside a transaction.
            await ImportItemsFile(ImportFileInfoForItems("tsv"), true);
        }

        /// <summary>
        /// Returns without importing if the open dialog is cancelled or the user answers No. The
        /// DataChanges result is not passed back.
        /// </summary>
        public static async Task ImportItemsFile(ImportFormatInfo info, bool usetransaction)
        {
            OpenFileDialog openialog = new OpenFileDialog();
            openialog.InitialDirectory = Configuration.app_data_dir;
            openialog.Filter = info.FileDialogFilter;
            if (openialog.ShowDialog() == DialogResult.OK)
            {
                string filePath = openialog.FileName;

                if (Configuration.Out.ShowWarning(string.Format(Resource1.ImportItems_Confirm, filePath), OutChoices.YesNo) == OutResult.No) return;
                await ItemsImportFile(info, filePath, null, null, usetransaction);
            } 
        }

        /// <summary>
        /// Does nothing and returns an empty DataChanges when Items.EditMap is null. Otherwise it
        /// backs up the database, may replace it, imports, and writes a ready copy.
        /// </summary>
        public static async Task<DataChanges> ItemsImportFile(ImportFormatInfo info, string xlsx_filename, string origfile, string password, bool usetransaction)
        {
            DataChanges res = new DataChanges();

            bool checkonly = false;
            Func<ArgumentsAsString, bool, long, ResultFileImport> edit_map = Items.EditMap;
            if (edit_map != null)
            {
                string dbfilename = Path.Combine(Configuration.app_data_dir, Configuration.conn_singlefile.DBFilename);
                // With no original file, origfile becomes the absolute database path. Path.Combine
                // then returns that same path, so updatedbinplace is false.
                password = password?.Trim();
                origfile = origfile ?? "";
                if (string.IsNullOrWhiteSpace(origfile)) origfile = dbfilename;
                // The backup name adds a timestamp in yyyyMMdd-HHmmss form, so each second gives a
                // separate backup.
                if (File.Exists(dbfilename)) File.Copy(dbfilename, dbfilename + "-" + Configuration.Now.ToString("yyyyMMdd-HHmmss") + ".bak");
                string origfullfilename = Path.Combine(Configuration.app_data_dir, origfile);
                // True when a different original database is named; that file is then copied over
                // the working database before import.
                bool updatedbinplace = origfullfilename != dbfilename;

                if (updatedbinplace) {
                    File.Copy(origfullfilename, dbfilename, true);
                    // The copied database is moved to the current owner with the given password.
                    // On failure the error is shown and merged, and the import is skipped.
                    var r_db = alneria.API.Admin.SupportCore.ChangeDBOwner(dbfilename, password);
                    if (!r_db.Finished)
                    {
                        Configuration.Out.ShowDialog(r_db.GetFirstError, "", OutChoices.OK, true, default(TimeSpan), System.Array.Empty<string>());
                        res.MergeItems(r_db);
                        return res;
                    }
                }
                string tsv_filename = "";
                // Only an xlsx layout is converted; any other file is passed on as-is.
                if (info.FileExtension.ToLower() == "xlsx")
                {
                    var result_convertToTsv = LoadXLSFile(xlsx_filename, info);
                    if (!result_convertToTsv.Finished)
                    {
                        Configuration.Out.ShowDialog(result_convertToTsv.GetFirstError, "", OutChoices.OK, true, default(TimeSpan), System.Array.Empty<string>());
                        res.MergeItems(result_convertToTsv);
                        return res;
                    }
                    tsv_filename = result_convertToTsv.Object;
                }
                else tsv_filename = xlsx_filename;
                // checkonly is false, so the check-only argument is false and the argument after
                // it is true. Each processed ResultItem is written to the log.
                var result_import = await _APIClass.FromFile(info, tsv_filename, checkonly, !checkonly, usetransaction, 0, edit_map
                    , null
                    , (ResultItem ri) =>
                    {
                        Log.WriteLine(ri.ToString());
                    }
                );
                res.Merge(result_import);
                // A ready copy is made only when at least one record was processed and the user
                // did not cancel. Example: original "a.sdf" yields "a.sdf-ready.sdf", overwriting
                // an older copy.
                if (result_import.Total > 0 && !result_import.UserCancelled)
                {
                    string readyfilename = origfullfilename + "-ready.sdf";
                    File.Copy(dbfilename, readyfilename, true);
                    var r_db_ready = alneria.API.Admin.SupportCore.ChangeDBOwnerOnOtherFile(readyfilename, null, password, false);
                    // An in-place run reports the owner change's success text; otherwise the
                    // generic finished message is shown.
                    if (!r_db_ready.Finished) Configuration.Out.ShowDialog(r_db_ready.GetFirstError, "", OutChoices.OK, true, default(TimeSpan), System.Array.Empty<string>());
                    else if (updatedbinplace) Configuration.Out.ShowInfo(r_db_ready.Success);
                    else
                    {
                        Configuration.Out.ShowInfo(Resource1.Import_Finished);
                    }
                }
                else
                {
                    Configuration.Out.ShowWarning(Resource1.Import_NoRecordInserted);
                }
            }
            return res;
        }
        /// <summary>
        /// Variant for console use. A No answer returns with UserCancelled set. Otherwise it sets
        /// the connection password from the product key and reloads the options row with a non-null
        /// cust_code before handing off to ItemsImportFile.
        /// </summary>
        internal static async Task<DataChanges> ItemsImportFileFormConsole(ImportFormatInfo info, string xlsx_filename, string userpassword, string origfile, bool usetransaction)
        {
            DataChanges res = new DataChanges();
            if (Configuration.Out.ShowWarning(string.Format(Resource1.ImportItems_Confirm, xlsx_filename), OutChoices.YesNo) == OutResult.No)
            {
                res.UserCancelled = true;
                return res;
            }
            string dbfilename = Path.Combine(Configuration.app_data_dir, Configuration.conn_singlefile.DBFilename);
            Configuration.conn.Password = Registration.UserRegInfo.GetPKey();
            Configuration.options = Configuration.conn.ORMObject<ORM.Model.Options>("cust_code is not null");
            // An empty original file falls back to the working database path, which leaves
            // updatedbinplace false downstream.
            if (string.IsNullOrWhiteSpace(origfile)) origfile = dbfilename;
            var res_import = await ItemsImportFile(info, xlsx_filename, origfile, userpassword, usetransaction);
            res.Merge(res_import);
            return res;
        }

        // customers
        private static ImportFormatInfo ImportFileInfoForCustomers(string file_basename, string ext, string fieldUniqueId, string[] fieldnames) 
        {
            // Uses the same layout numbers as the item import, but the file base name, unique
            // field and field list come from the caller.
            var result = new ImportFormatInfo(0, 1, 3, file_basename, ext, true, true, Configuration.culture, "123456") 
            {
                FieldnameUniqueId = fieldUniqueId,
                Fieldnames = fieldnames.ToList()
            }; 
            return result;
        }
        /// <summary>
        /// Follows the same backup, optional copy, import and ready-copy steps as ItemsImportFile.
        /// It skips the xlsx conversion and transaction flag, and it passes the caller's correction
        /// functions to FromFileForCustomer.
        /// </summary>
        public static async Task<DataChanges> CustomersImportFile(string tsv_filename, string fieldUniqueId, string[] fieldNames, Func<ArgumentsAsString, Result<ArgumentsAsString>>[] corrections, string origfile, string password)
        {
            FileInfo fileInfo = new FileInfo(tsv_filename);
            // Example: "data.tsv" gives base name "data" and extension "tsv", so the format info
            // matches the file given.
            string base_filename = fileInfo.GetNameWithoutExtension();
            string ext = fileInfo.Extension.TrimStart('.');
            ImportFormatInfo info = ImportFileInfoForCustomers(base_filename, ext, fieldUniqueId, fieldNames);

            DataChanges res = new DataChanges();
            bool checkonly = false;
            // When Customers.EditMap is null, nothing is touched and an empty DataChanges is
            // returned.
            Func<ArgumentsAsString, bool, long, ResultFileImport> edit_map = Customers.EditMap;
            if (edit_map != null)
            {
                string dbfilename = Path.Combine(Configuration.app_data_dir, Configuration.conn_singlefile.DBFilename);
                password = password?.Trim();
                origfile = origfile ?? "";
                if (string.IsNullOrWhiteSpace(origfile)) origfile = dbfilename;
                // Creates the same timestamped backup as the item import before anything can
                // overwrite the working database.
                if (File.Exists(dbfilename)) File.Copy(dbfilename, dbfilename + "-" + Configuration.Now.ToString("yyyyMMdd-HHmmss") + ".bak");
                string origfullfilename = Path.Combine(Configuration.app_data_dir, origfile);
                bool updatedbinplace = origfullfilename != dbfilename;

                if (updatedbinplace)
                {
                    // Overwrites the working database with the named original; the owner change
                    // below must succeed before the import runs.
                    File.Copy(origfullfilename, dbfilename, true);
                    var r_db = alneria.API.Admin.SupportCore.ChangeDBOwner(dbfilename, password);
                    if (!r_db.Finished)
                    {
                        Configuration.Out.ShowDialog(r_db.GetFirstError, "", OutChoices.OK, true, default(TimeSpan), System.Array.Empty<string>());
                        res.MergeItems(r_db);
                        return res;
                    }
                }
                // The integer argument 0 and edit_map go to the customer reader unchanged, and
                // each ResultItem is logged.
                var result_import = await _APIClass.FromFileForCustomer(info, tsv_filename, checkonly, !checkonly, 0, edit_map, corrections
                    , (ResultItem ri) =>
                    {
                        Log.WriteLine(ri.ToString());
                    }
                );
                res.Merge(result_import);
                if (result_import.Total > 0 && !result_import.UserCancelled)
                {
                    // The ready copy is written beside the original with "-ready.sdf" appended,
                    // then its owner is changed without a new owner name.
                    string readyfilename = origfullfilename + "-ready.sdf";
                    File.Copy(dbfilename, readyfilename, true);
                    var r_db_ready = alneria.API.Admin.SupportCore.ChangeDBOwnerOnOtherFile(readyfilename, null, password, false);


                    if (!r_db_ready.Finished) Configuration.Out.ShowDialog(r_db_ready.GetFirstError, "", OutChoices.OK, true, default(TimeSpan), System.Array.Empty<string>());
                    else if (updatedbinplace) Configuration.Out.ShowInfo(r_db_ready.Success);
                    else Configuration.Out.ShowInfo(Resource1.Import_Finished);
                }
                else
                {
                    // Shown when no record was processed or the user cancelled.
                    Configuration.Out.ShowWarning(Resource1.Import_NoRecordInserted);
                }
            }
            return res;
        }
        #endregion Import, Export

    }
