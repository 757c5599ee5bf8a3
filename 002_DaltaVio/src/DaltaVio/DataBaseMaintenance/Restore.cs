/*
 * Replaces the live DB.sdf with a chosen backup, either directly through RestoreFrom or as a
 * five-step Flow shown in a TaskForm through RestoreFrom2. Both paths validate the backup, take a
 * restore-point backup of the live database, and bring the restored data up to the current
 * version. The flow upgrades a temporary copy and then copies it over the live file, while
 * RestoreFrom overwrites first and upgrades afterwards. Paths live in static properties set by the
 * constructor, so every instance and the static step methods share the last values given. Each
 * step casts its argument to the ReturnData type of the step before it.
 */
namespace DaltaVio.DataBaseMaintenance
{
    using DaltaVio.DBMaintenance;
    using DevExpress.Utils;
    using DevExpress.XtraEditors;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Windows.Forms;

    public class Restore
    {
        /// <summary>
        /// Static backing fields, so one set of paths is shared by all instances and by the static
        /// flow steps.
        /// </summary>
        private static string SourcePathValue;
        private static string ApplicationDataPathValue;
        private static string SDFValue;
        public Flow RestoreFlow = null;

        /// <summary>
        /// The order matters: validate, take a restore point before anything touches the live file,
        /// upgrade a temporary copy, then copy it over DB.sdf. The list is static and is shared by
        /// every flow created here.
        /// </summary>
        private static List<FlowStep> FlowSteps = new List<FlowStep>()
        {
            new FlowStep(new Function<object, object>(Restore.ValidateBackup)),
            new FlowStep(new Function<object, object>(Restore.TempBackupForRestorePoint)),
            new FlowStep(new Function<object, object>(Restore.ApplyVersionScriptsOnTempDB)),
            new FlowStep(new Function<object, object>(Restore.CopyUpdatedDB)),
            new FlowStep(new Function<object, object>(Restore.RestoreTempBackup))
        };

        /// <summary>
        /// Writes static properties, so constructing a second Restore changes the paths that any
        /// earlier instance uses.
        /// </summary>
        public Restore(string applicationdatapath, string sdf, string sourcepath)
        {
            SourcePath = sourcepath;
            ApplicationDataPath = applicationdatapath;
            SDF = sdf;
        }

        /// <summary>
        /// Always returns null; the outcome is shown through the TaskForm running the flow, which
        /// starts from the full path SourcePath plus a backslash plus filename.
        /// </summary>
        public Result RestoreFrom2(string filename)
        {
            TaskForm form = new TaskForm(null);
            form.AllowStopButton = true;
            form.AddHeaderText(Resource1.Restore_Panel_Header1);
            this.RestoreFlow = new Flow();
            this.RestoreFlow.FlowSteps = FlowSteps;
            this.RestoreFlow.TaskForm = form;
            this.RestoreFlow.StepBegin += new Flow.StepBeginHandler(this.RestoreFlow_StepBegin);
            this.RestoreFlow.StepFinish += new Flow.StepFinishHandler(this.RestoreFlow_StepFinish);
            form.OpenFlow(this.RestoreFlow, SourcePath + @"\" + filename);
            Program.mainFormNew.UpdateOpenModules();
            return null;
        }

        private void RestoreFlow_StepFinish(object sender, StepArgs args)
        {
        }

        private void RestoreFlow_StepBegin(object sender, StepArgs args)
        {
        }

        /// <summary>
        /// Receives that full path and returns the BackupInstance as ReturnData for the next step.
        /// </summary>
        private static object ValidateBackup(object o)
        {
            Result result;
            try
            {
                if (File.Exists((string) o))
                {
                    BackupInstance backupInstance = Common.ValidateBackup((string) o);
                    if (backupInstance != null)
                    {
                        result = new Result
                        {
                            OK = true,
                            ReturnData = backupInstance
                        };
                    }
                    else
                    {
                        result = new Result
                        {
                            OK = false,
                            ErrorDesc = "Selected_Backup_is_not_a_valid_DB"
                        };
                    }
                }
                else
                {
                    result = new Result
                    {
                        OK = false,
                        ErrorDesc = "File_not_found"
                    };
                }
            }
            catch (Exception exception)
            {
                Utils.Exc(exception);
                result = new Result
                {
                    OK = false,
                    ErrorDesc = "Selected_Backup_is_not_a_valid_DB"
                };
            }
            return result;
        }

        private static object TempBackupForRestorePoint(object o)
        {
            try
            {
                // Backs up the live DB.sdf into SourcePath before it is replaced. It then resets
                // BackupInProgress and the app state set during the backup, and passes o on
                // unchanged so the next step still gets the BackupInstance.
                Result result = Backup.CreateUserBackup(SourcePath + @"\", Backup.BackupReason.TempBackupRestorePoint, null);
                Common.BackupInProgress = BackupProgressEnum.None;
                MetaData.RestoreApp();
                if (result.OK)
                {
                    return new Result
                    {
                        OK = true,
                        ReturnData = o
                    };
                }
            }
            catch (Exception exception)
            {
                Utils.Exc(exception);
            }
            return new Result { OK = false, ErrorDesc = "Cannot_create_restore_point_for_the_backup" };
        }

        private static object ApplyVersionScriptsOnTempDB(object o)
        {
            try
            {
                // Copies the chosen backup file, not the live database, into SourcePath as a
                // TempBackupForUpdate file, and runs the upgrade on that copy. If that backup
                // fails, ReturnData is null, reading returnData.SDF throws, and the catch returns
                // the error result.
                Result result = Backup.CreateUserBackup(SourcePath + @"\", Backup.BackupReason.TempBackupForUpdate, ((BackupInstance) o).DBFilename);
                Common.BackupInProgress = BackupProgressEnum.None;
                MetaData.RestoreApp();
                BackupInstance returnData = (BackupInstance) result.ReturnData;
                if (Common.UpgradeToCurrentVersion(((BackupInstance) o).Version, returnData.SDF, returnData.DBFilename))
                {
                    return new Result
                    {
                        OK = true,
                        ReturnData = returnData
                    };
                }
            }
            catch (Exception exception)
            {
                Utils.Exc(exception);
            }
            return new Result
            {
                OK = false,
                ErrorDesc = "Error_while_restoring_the_selected_database",
                ErrorCode = 1
            };
        }

        private static object CopyUpdatedDB(object o)
        {
            Result result;
            try
            {
                BackupInstance instance = (BackupInstance) o;
                // Overwrites the live DB.sdf with the upgraded temporary copy and then deletes the
                // copy. The app is re-initialised afterwards so it reads the replaced file.
                File.Copy(instance.DBFilename, ApplicationDataPath + @"\" + DBFilename, true);
                File.Delete(instance.DBFilename);
                Deployment.PostDBUpgrade(false);
                Program.Init();
                Program.mainForm.UseDBData();
                result = new Result
                {
                    OK = true,
                    ReturnData = instance
                };
            }
            catch (Exception exception)
            {
                Utils.Exc(exception);
                result = new Result
                {
                    OK = false,
                    ErrorDesc = "Cannot_copy_deploy_selected_DB"
                };
            }
            return result;
        }

        private static object RestoreTempBackup(object o)
        {
            try
            {
                // Passes the instance on as success; only a failing cast of o reaches the catch.
                return new Result
                {
                    OK = true,
                    ReturnData = (BackupInstance) o
                };
            }
            catch (Exception exception)
            {
                Utils.Exc(exception);
            }
            return new Result { OK = false, ErrorDesc = "Unable_to_restore_temp_backup" };
        }

        /// <summary>
        /// Synchronous variant. It copies the backup straight over DB.sdf and only then upgrades,
        /// passing the live SDF with the backup's own file path. Invalid backups give OK false with
        /// no ErrorDesc.
        /// </summary>
        public Result RestoreFrom(string filename)
        {
            if (File.Exists(SourcePath + @"\" + filename))
            {
                BackupInstance instance = Common.ValidateBackup(SourcePath + @"\" + filename);
                if (instance != null)
                {
                    // The restore point is taken before the overwrite below, so the live data is
                    // kept in SourcePath if the restore goes wrong.
                    Result result = Backup.CreateUserBackup(SourcePath + @"\", Backup.BackupReason.TempBackupRestorePoint, null);
                    Common.BackupInProgress = BackupProgressEnum.None;
                    MetaData.RestoreApp();
                    if (!result.OK)
                    {
                        return new Result
                        {
                            OK = false,
                            ErrorDesc = "Cannot_create_restore_point_for_the_backup"
                        };
                    }
                    File.Copy(SourcePath + @"\" + filename, ApplicationDataPath + @"\" + DBFilename, true);
                    if (Common.UpgradeToCurrentVersion(instance.Version, SDF, instance.DBFilename))
                    {
                        return new Result { OK = true };
                    }
                    return new Result
                    {
                        OK = false,
                        ErrorDesc = "Error_while_restoring_the_selected_database",
                        ErrorCode = 1
                    };
                }
                return new Result { OK = false };
            }
            return new Result
            {
                OK = false,
                ErrorDesc = "File_not_found"
            };
        }

        /// <summary>
        /// File name of the live database under ApplicationDataPath, used by both restore paths as
        /// the overwrite target.
        /// </summary>
        public static string DBFilename =>
            "DB.sdf";

        public static string SourcePath
        {
            get => 
                SourcePathValue;
            set => 
                SourcePathValue = value;
        }

        public static string ApplicationDataPath
        {
            get => 
                ApplicationDataPathValue;
            set => 
                ApplicationDataPathValue = value;
        }

        public static string SDF
        {
            get => 
                SDFValue;
            set => 
                SDFValue = value;
        }
    }
}
