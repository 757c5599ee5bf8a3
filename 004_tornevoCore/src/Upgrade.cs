/*
 * Holds the shared helpers and the individual steps that a database upgrade runs against the
 * application's data and local files. The steps cover refreshing master tables, filling NULL
 * columns after an upgrade, choosing default reports, and deleting or copying settings and schema
 * files. Every database step goes through the single connection from Configuration, and the reset
 * steps clear the in-memory cached lists so later reads reload them. ProcessTasks drives the
 * application's task manager until its scheduler has nothing left to run. Progress is passed to
 * listeners through the static OnProgressStatus event.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.IO;
using System.Threading.Tasks;
using alneria.API;
using alneria.Connectivity;
using tornevo.Core.API;
using tornevo.Core.Model.Executor;
using tornevo.Core.Model.Executor.Monitor;
using tornevo.Core.ORM.Model;
using tornevo.Core.PersistentData;
using alneria.API.DBTasks.Upgrade;
using tornevo.Core.API.Utils;
using VoucherTypeExtras = tornevo.Core.API.VoucherTypeExtras;

namespace tornevo.Core
{
    public class Upgrade
    {
        #region local
        /// <summary>
        /// c and conn both return the same Configuration.conn, so subclasses can use either name.
        /// </summary>
        protected static ConnBase c
        {
            get { return Configuration.conn; }
        }
        protected static ConnBase conn
        {
            get { return Configuration.conn; }
        }
        protected static ConnSqlServer connserver
        {
            get { return Configuration.conn_server; }
        }
        protected static alneria.Connectivity.Db db
        {
            get { return Configuration.conn.Db; }
        }
        /// <summary>
        /// Builds the parameter through the connection's Db. This is the same path as the
        /// two-argument DbParameter overload below.
        /// </summary>
        protected static DbParameter Add(string name, object value)
        {
            return db.DbParameter(name, value);
        }
        #endregion

        protected static List<ORM.Model.Capabilities> caps
        {
            get { return tornevo.Core.PersistentData.CommonLists.Capabilities; }
        }
        protected static List<ORM.Model.Role> roles
        {
            get { return tornevo.Core.PersistentData.CommonLists.Roles; }
        }

        protected static tornevo.Core.Model.Executor.TaskManager taskManager
        {
            get { return Configuration.GetTaskManager(); }
        }

        /// <summary>
        /// Processa os tasks e abre o monitor de tasks da própria aplicação (task implementada em Configuration.GetTaskManager()) 
        /// </summary>
        /// <param name="taskManager"></param>
        /// <param name="openMonitor"></param>
        protected static async Task<tornevo.Core.API.Result> ProcessTasks(TaskManager taskManager, bool openMonitor)
        {
            tornevo.Core.API.Result r = new tornevo.Core.API.Result();

            try
            {
                // The handler is attached before Start so that the signal "nothing more to run"
                // cannot arrive unseen. When it arrives, it stops the scheduler, which ends the
                // wait loop below.
                SchedulerEngine scheduler = taskManager.SchedulerEngine;

                scheduler.TasksExpectedToRunChanged += (sender, moreToRun) =>
                {
                    LogWriteLine($"Tasks expected to run: {moreToRun}");

                    if (!moreToRun)
                    {
                        scheduler.Stop();
                    }
                };

                // inicia o gestor e respetivas jobs
                await taskManager.Start();

                // Polls every 2 seconds with a blocking sleep, so the calling thread is held until
                // the scheduler stops.
                while (scheduler.IsRunning)
                {
                    System.Threading.Thread.Sleep(2000);
                }

                // The monitor is only opened after the scheduler has stopped. Its Start is
                // awaited, and then it is stopped and disposed.
                if (openMonitor)
                {
                    using (ConsoleTaskMonitor monitor = new ConsoleTaskMonitor(taskManager, false))
                    {
                        monitor.Attach(taskManager, false);

                        await monitor.Start();

                        monitor.Stop();
                    }
                }

                taskManager.Stop();
            }
            catch (Exception ex)
            {
                // Exceptions are collected into the Result rather than thrown, so the caller must
                // inspect r to learn of a failure.
                r.AddException(nameof(Upgrade), ex);
            }

            return r;
        }
        protected static DbParameter DbParameter(string name, object value)
        {
            return conn.Db.DbParameter(name, value);
        }
        protected static DbParameter DbParameter(string name, object value, System.Data.SqlDbType sqldbtype)
        {
            return conn.Db.DbParameter(name, value, sqldbtype);
        }

        #region Resets Methods

        /// <summary>
        /// Refreshes the master tables keyed by their code columns in the order given, then clears
        /// the cached lists so the new rows are read again.
        /// </summary>
        public static void Upgrade_Master_Common_VoucherTypesItems(string cstring)
        {
            conn.UpdateMasterTable("Messages", "mess_code", cstring);
            conn.UpdateMasterTable("ListOfValues", "lval_code", cstring);
            conn.UpdateMasterTable("ItemCategories", "icat_code", cstring);
            conn.UpdateMasterTable("Items", "item_code", cstring);
            conn.UpdateMasterTable("VoucherTypes", "vtyp_code", cstring);
            conn.UpdateMasterTable("VoucherCopies", "vcop_code", cstring);
            conn.UpdateMasterTable("InvoiceTypeItems", "itit_code", cstring);
            ResetVoucherTypesItems();
        }
        public static void Upgrade_VoucherTypeExtra(string cstring)
        {
            VoucherTypeExtras.InsertVoucherTypeExtraRecords(cstring);
        }

        /// <summary>
        /// The menus list the voucher types from the cached lists, so a new type shows in them once
        /// those lists are read again.
        /// </summary>
        public static void AddMenus(string cstring, bool issales, bool reloadnow)
        {
            ResetVoucherTypesItems();
        }

        /// <summary>
        /// Messages are reset and then populated again at once. The other lists are only reset here
        /// and are left to be reloaded when next read.
        /// </summary>
        public static void ResetVoucherTypesItems()
        {
            ObjectLists.ResetListOfValues();
            CommonLists.ResetMessages();
            CommonLists.PopulateMessages();
            ObjectLists.ResetVoucherTypes();
            ObjectLists.ResetVoucherTypeRelated();
            ObjectLists.ResetItems();
            ObjectLists.ResetInvoiceTypeItems();
        }

        public delegate void ProgressStatusHandler(VersionProgressEventArgs args);
        /// <summary>
        /// Evento a disparar quando há uma alteração no progresso da atualização
        /// </summary>
        public static event ProgressStatusHandler OnProgressStatus;

        /// <summary>
        /// Atualiza o progresso da atualização
        /// </summary>
        public static void UpdateProgressStatus(VersionProgressEventArgs args)
        {
            // Nothing is raised when there are no subscribers or when args is null.
            if (OnProgressStatus == null || args == null) return;

            OnProgressStatus(args);
        }
        public static void ForceCopyDefaultSchemaFiles(string cstring)
        {
            CopyDefaultSchemaFiles(true);
        }
        /// <summary>
        /// Copia os ficheiros glschema_01.csv e glschema_02.csv do ficheiro de instalação para o AppData
        /// </summary>
        public static void CopyDefaultSchemaFilesIfAbsent()
        {
            CopyDefaultSchemaFiles(false);
        }

        /// <summary>
        /// Each file is handled on its own. A missing file is only logged, and an exception on one
        /// file is added to the Result against that file name while the loop goes on to the next.
        /// </summary>
        public static tornevo.Core.API.Result DeleteUserFiles(params string[] filename)
        {
            tornevo.Core.API.Result r = new tornevo.Core.API.Result();

            foreach (var file in filename)
            {
                try
                {
                    if (File.Exists(file))
                    {
                        LogWriteLine("Deleting file " + file);
                        File.Delete(file);
                    }
                    else
                    {
                        LogWriteLine("File not found: " + file);
                    }
                }
                catch (Exception ex)
                {
                    r.AddException(ex, file);
                }
            }
            return r;
        }

        /// <summary>
        /// The two files are checked separately. Without forcecopy, only a missing destination is
        /// copied. With forcecopy, both are copied over any existing file. Exceptions from
        /// File.Copy are not caught here and reach the caller.
        /// </summary>
        public static void CopyDefaultSchemaFiles(bool forcecopy)
        {
            //File paths
            string source = Path.Combine(Configuration.startup_dir, "Data", "glschema_01.csv");
            string source2 = Path.Combine(Configuration.startup_dir, "Data", "glschema_02.csv");
            string dest = Path.Combine(Configuration.app_data_dir, "glschema_01.csv");
            string dest2 = Path.Combine(Configuration.app_data_dir, "glschema_02.csv");

            //Copy files
            if (forcecopy || !File.Exists(dest))
            {
                LogWrite("Copying " + source + " to " + dest + " ...", null);
                File.Copy(source, dest, true);
                Upgrade.LogWrite("OK\n", null);
            }

            if (forcecopy || !File.Exists(dest2))
            {
                LogWrite("Copying " + source2 + " to " + dest2 + " ...", null);
                File.Copy(source2, dest2, true);
                Upgrade.LogWrite("OK\n", null);
            }
        }
        public static void LogWriteLineDebug(string text)
        {
            Log.WriteLineDebug(text);
        }
        public static void LogWriteLine(string text, string filename = null)
        {
            Log.WriteLine(text, filename);
        }

        /// <summary>
        /// Passes fixed extra arguments 2 and 100 to Log.Write.
        /// </summary>
        public static void LogWrite(string text, string filename)
        {
            Log.Write(text, filename, 2, 100);
        }

        /// <summary>
        /// Escolhe o Report default para SERIE que esta Visible e tem a cobertura da opcao Selected maior correspondente (PaperKind).
        /// Para HEADER escolhe a serie que esta Visible e tem a cobertura da opcao Selected maior correspondente (Name).
        /// </summary>
        public static void SetSelectedInvoiceReportIfNone(string cstring)
        {
            Configuration.SetLogQueries(true);

            // All reports are loaded once, and both checks below work on this same in-memory list.
            var reports = conn.ORMListObject<Report>();

            // Nothing happens when a visible selected invoice report already exists. Otherwise a
            // selected one that is not visible gives its PaperKind and is unselected. Example: a
            // hidden selected A5 report is unselected, and the first visible A5 invoice report
            // becomes selected. With no selected report at all, the search uses A4.
            if (!reports.Any(x => x.Selected && x.Visible && x.Type == ReportTypeEnum.Invoice))
            {
                // get default paperkind
                ReportPaperKindEnum paperkind = ReportPaperKindEnum.A4;

                var selected_old = reports.FirstOrDefault(x => x.Selected && x.Type == ReportTypeEnum.Invoice);
                if (selected_old != null)
                {
                    paperkind = selected_old.PaperKind;
                    selected_old.Selected = false;
                    selected_old.SaveChanges();
                }

                var selected_new = reports
                    .FirstOrDefault(x => x.Type == ReportTypeEnum.Invoice 
                                        && x.Visible 
                                        && x.PaperKind == paperkind);
                if (selected_new != null)
                {
                    selected_new.Selected = true;
                    selected_new.SaveChanges();
                }
            }

            // Same rule for header reports, except that the match is on the Name of the previously
            // selected header instead of PaperKind.
            if (!reports.Any(x => x.Selected && x.Visible && x.Type == ReportTypeEnum.Header))
            {
                string name = "";
                var selected_old = reports.FirstOrDefault(x => x.Selected && x.Type == ReportTypeEnum.Header);
                if (selected_old != null)
                {
                    name = selected_old.Name;
                    selected_old.Selected = false;
                    selected_old.SaveChanges();
                }

                var selected_new = reports
                    .FirstOrDefault(x => x.Type == ReportTypeEnum.Header 
                                        && x.Visible
                                        && x.Name == name);
                if (selected_new != null)
                {
                    selected_new.Selected = true;
                    selected_new.SaveChanges();
                }
            }
        }

        /// <summary>
        /// Delete xml file with widget view settings to sent it to its defaults
        /// </summary>
        public static void ResetWidgetViewSettings(string cstring)
        {
            string filename = Path.Combine(Configuration.app_data_settings_dir, @"widgetview_DashboardWidgets.xml");
            if (File.Exists(filename)) File.Delete(filename);
        }

        /// <summary>
        /// Delete xml file with Calendar settings to sent it to its defaults  (capa "Calendário" nos settings)
        /// </summary>
        public static void ResetCalendarSettings(string cstring)
        {
            string filename = Path.Combine(Configuration.app_data_settings_dir, @"calendar_.xml");
            if (File.Exists(filename)) File.Delete(filename);
        }

        /// <summary>
        ///  Elimina todos os Layout dos utilizadores exceto o do Calendar, para que na próxima vez que abram a grelha fiquem com o Layout default............. 
        /// </summary>
        public static void ResetAllLayoutSettings(string cstring)
        {
            var dirSettings = new DirectoryInfo(Configuration.app_data_settings_dir);
            // The match on "calendar" ignores case because the name is lowered first, so every XML
            // file whose name contains it is kept.
            FileInfo[] layouts = dirSettings.GetFiles("*.xml").Where(p => !p.Name.ToLower().Contains("calendar")).ToArray();
            foreach (FileInfo layout in layouts)
            {
                try
                {
                    Upgrade.LogWriteLine("Deleting file " + layout.FullName);
                    // Attributes are set to Normal first because File.Delete fails on a read-only
                    // file. A failure on one file is ignored, and the loop moves on.
                    layout.Attributes = FileAttributes.Normal;
                    File.Delete(layout.FullName);
                }
                catch (Exception e)
                {
                }
            }
        }

        /// <summary>
        /// Reset field captions and visible in Items and Associates tables
        /// </summary>
        public static void ResetCustomFields(string cstring)
        {
            Deployment.ResetCustomFields();
        }
        #endregion

        [UpgradeDb("9.00.00", UpgradeKind.AfterUpgrade)]
        /// <summary>
        /// Comuns a qualquer deployment
        /// </summary>
        public static void CommonAfterUpgrade(string cstring)
        {
            Configuration.SetLogQueries(true);

            // Fills vtyp_machine_sign_user only where it is NULL. It becomes 0 when
            // vtyp_machine_sign is 0 or 2, and 1 when it is 1. Other values stay NULL.
            conn.ExecuteScript($@"UPDATE VoucherTypes SET
   vtyp_machine_sign_user = 0
WHERE  vtyp_machine_sign_user is NULL
and    vtyp_machine_sign in (0, 2)", cstring);

            conn.ExecuteScript($@"UPDATE VoucherTypes SET
      vtyp_machine_sign_user = 1
      WHERE vtyp_machine_sign_user is NULL
      and vtyp_machine_sign in (1)", cstring);

            Configuration.SetLogQueries(false);

            ResetCustomFields(cstring); //Reset field captions and visible in Items and Associates tables

            Dict dic_option = conn.SelectLocalRecord("Options", "opt_visible = 1", null, null, cstring);
            // newFPA stays 6 unless the visible Options record has opt_fpa stored as a short.
            // Example: a short 4 gives 4, while a value of another type leaves 6.
            int newFPA = 6;
            if (dic_option != null && dic_option.ContainsKey("opt_fpa") && dic_option["opt_fpa"] is short)
            {
                newFPA = (short)dic_option["opt_fpa"];
            }

            // The filter takes only visible items that use the default and have no item_fpa. The
            // value goes in as the parameter named after the item_fpa column.
            conn.UpdateLocalRecords("Items", $"item_visible = 1 and item_usedefaultfpa = 1 and item_fpa IS NULL"
                                           ,new List<DbParameter>() { conn.Db.DbParameter("@item_fpa", newFPA) }.ToArray(), true, cstring);

            CopyDefaultSchemaFilesIfAbsent();

            // Removes the local files of the AAHTHelper and CPVHelper lists. A missing file is
            // only logged by DeleteUserFiles.
            DeleteUserFiles(ObjectLists.AAHTHelper.GetLocalFilePath(), ObjectLists.CPVHelper.GetLocalFilePath());
        }

        /// <summary>
        /// Returns the associate with the lowest Code that is not the ParentCode of any associate.
        /// Example: with A having no parent and B having parent A, all_parent is {A}, so B is
        /// returned. It returns null when no associate qualifies.
        /// </summary>
        public static Associate GetFirstAssociate()
        {
            // Serve para seleccionar um associate não parent (que não tem filhos)
            var associates = conn.ORMListObject<Associate>("", null, null, null, false, false, true);
            var all_parent = associates.Where(x => x.ParentCode != null).Select(x => x.ParentCode);
            var associate = associates.Where(x => !all_parent.Contains(x.Code)).OrderBy(x => x.Code).FirstOrDefault();
            return associate;
        }

        /// <summary>
        /// Comuns a qualquer deployment
        /// </summary>
        public static void SetResourceForAppointments(string cstring)
        {
            ConnBase c = Configuration.conn;
            var totalAppointments = c.ORMObject<CustomerAppointment>(@$"", null, null, null, false, true, true, -1);
            
            // Visible appointments with no resource id get the code of GetFirstAssociate as their
            // resource. This only happens when the appointment query returns something and such an
            // associate exists.
            if(totalAppointments != null)
            {
                var associate = GetFirstAssociate();

                if (associate != null)
                {
                    c.UpdateLocalRecords("Appointments",
                                        "appo_visible = 1 and appo_resourceid is NULL",
                                        new DbParameter[] { c.Db.DbParameter("@appo_resourceid", associate.Code) }
                                     , true);
                }
            }
        }

        /// <summary>
        /// Comuns a qualquer deployment
        /// </summary>
        public static void RemoveSpecialCharactersInDb(string cstring)
        {
            var tables = conn.GetTables(null, null, null, cstring, true);

            // Only the nvarchar and ntext fields of each table are handled. Each character in
            // Db.CharactersToRemove takes a separate update pass over the table.
            foreach (tornevo.Core.ORM.Model.Table table in tables)
            {
                table.LoadTableFields(cstring, false);

                var DataTypes = table.TableFields.Select(x => x.DATA_TYPE).Distinct().ToList();
                var NameFieldsString = table.TableFields.Where(x => new string[] { "nvarchar", "ntext" }.Contains(x.DATA_TYPE));
                string[] CharactersToRemove = alneria.Connectivity.Db.CharactersToRemove;
                foreach (string chr in CharactersToRemove)
                {
                    // Each text field gets a parameter named after itself, and its value is the
                    // text of a replace expression that removes chr from that column.
                    DbParameter[] parameters = NameFieldsString.Select(x =>
                        {
                            var Param = conn.Db.DbParameter();
                            Param.ParameterName = "@" + x.NAME;
                            Param.Value = $" replace({x.NAME}, '{chr}', '')";
                            return Param;
                        }
                    ).ToArray();

                    // The filter ORs a LIKE test per text field, so a row is matched when any of
                    // its text fields contains chr.
                    string where = string.Join(" OR ", NameFieldsString.Select(x => x.NAME + " like '%" + chr + "%'"));
                    int n = conn.UpdateLocalRecords(table.Name, where, parameters, true, cstring);
                    LogWriteLineDebug($"Replaced {n} records.");
                }
            }
        }
    }
}
