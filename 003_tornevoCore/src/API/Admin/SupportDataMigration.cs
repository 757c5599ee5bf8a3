/*
 * Runs a two-step data migration flow for a local single-file installation, first exporting its
 * data and then notifying support. The export step passes the source path, password and user ids
 * on the TLK_DataMigration to MigrationDatabase.SqlCeToMySqlLocal. The notify step asks the user
 * to confirm, validates again, builds markdown notes holding the import and post-import command
 * lines, and uploads a notification with those settings as JSON. Validate is shared by the notify
 * step and by FlowDataMigration.CreateInitialObject, which builds the initial migration object.
 * The FlowSteps array fixes the order: export runs before notify.
 */
using System.Diagnostics;
using System.Threading.Tasks;
using DevExpress.Utils;
using tornevo.Core.API.DBTasks;
using static tornevo.Core.API.Utils.TextUtils;
using tornevo.Core.DataTypes.Infrastructure.Cli;
using tornevo.Core.DataTypes.Infrastructure.Database;
using tornevo.Core.ORM;
using tornevo.Core.ORM.Model;
using tornevo.Core.Registration;
using tornevo.Core.Utils.Markdown;

namespace tornevo.Core.API.Admin;

public class SupportDataMigration : APIFlow<TLK_DataMigration>
{
    // -------------------
    // Step 1
    // -------------------
    #region ExportSQLScript

    public static async Task<FlowResult<TLK_DataMigration>>
        Flow_DataMigration_ExportSQLScript(
            FlowStepProcess<TLK_DataMigration> step,
            TLK_DataMigration dbmi)
    {
        // 100 is only the progress scale for this step; SetTempMaxPercentDone and SetComplete both
        // use it so the step ends at its full share.
        var totalPercentage = 100; //arbitrary

        var res = new FlowResult<TLK_DataMigration>();

        var progressData = step.GetProgressArgs();
        progressData.SetTempMaxPercentDone(totalPercentage);


        // ►Process<◄------------
        var res_process = await MigrationDatabase.SqlCeToMySqlLocal(progressData, dbmi,
            dbmi.SourceDatasource, dbmi.SourceDatasourcePassword,
            (dbmi.FinalUserId, dbmi.StageUserId));

        // Check copies the export result's messages into res; if the export did not finish, res
        // returns with no Object, so the notify step never sees a half-exported migration.
        res.Check(res_process);
        if (!res.Finished)
            return res;

        res.Object = dbmi;
        progressData?.SetComplete(totalPercentage);


        return res;
    }

    #endregion

    #region FlowDataMigrationNotifyStep

    internal static FlowResult<TLK_DataMigration> Flow_SupportDataMigration_Notify(
        FlowStepProcess<TLK_DataMigration> step,
        TLK_DataMigration args)
    {
        var totalPercentage = 100; //arbitrary

        var progressData = step.GetProgressArgs();
        progressData.SetTempMaxPercentDone(totalPercentage);

        // The prompt goes to the terminal output when the console is a terminal, otherwise to the
        // general output, so that the user can see it.
        IOut outFlow = null;
        if (Configuration.ConsoleOut.IsTerminal)
            outFlow = Configuration.ConsoleOut;
        else
            outFlow = Configuration.Out;

        var res = new FlowDataMigrationResult();
        // A Cancel answer sets UserCancelled and returns before any validation, note building or
        // sending.
        res.UserCancelled = outFlow.ShowWarning(
                                "Είστε σίγουροι ότι θέλετε να στείλετε την ειδοποίηση για την μεταφορά δεδομένων;") ==
                            OutResult.Cancel;
        if (res.UserCancelled) return res;
        //-----------


        // validate...
        var checRes = Validate();
        res.Check(checRes);
        if (res.HasErrors) return res;


        var recipientsOwners = new List<string>();
        // Only the fixed support list receives the notification; the installation owner appears
        // only as the referenced owner.
        recipientsOwners.AddRange(SendData.SUPPORT_RECIPIENTS);

        var remote = checRes.Object;

        // ---------------
        // SEND the notification to the support
        // ---------------
        var notesLines = new List<string>();

        // -- INFO about commands
        var notesInfo = new List<CommandSettingsBase>();


        notesLines.Add(MdFormat.MdHeading("Αίτηση χρήστη για μεταφορά δεδομένων της εγκατάστασης " + remote.OwnerAFM, 2));

        // The issue link line is added only when ReferenceIssue is not empty.
        if (!args.ReferenceIssue.IsEmpty())
            notesLines.Add(
                $"Github issue: {args.GetGithubIssueLink().MdLink(LinkToValuePosition.Same)}");
        // If building either settings object throws, the error is logged and the notification is
        // still sent with whatever was added before the throw; for example, a failure in
        // PostImportCloudSettings leaves the import command line in notesLines and its settings in
        // notesInfo.
        try
        {
            var importSettings = new ImportCloudSettings(remote, args);
            importSettings.Environment = args.Environment;
            notesInfo.Add(importSettings);

            var cmialineInfo = importSettings.GetFullCommandLineString();
            notesLines.Add(Markdown.Code(cmialineInfo));


            // -- INFO for after import in Web service
            var postImportSettings = new PostImportCloudSettings(remote,
                args.FirstName ?? "FirstName",
                args.LastName ?? "LastName");
            postImportSettings.Environment = args.Environment;

            notesInfo.Add(postImportSettings);

            var postCmialineInfo = postImportSettings.GetFullCommandLineString();
            notesLines.Add(Markdown.Code(postCmialineInfo));
        }
        catch (Exception exc)
        {
            Log.Exc("Σφάλμα κατά τη δημιουργία των εντολών εισαγωγής", exc);
        }


        if (notesLines.Count == 0)
            notesLines.Add(args.ResultPackageZip);

        // Half of the step's progress is reported once the notes are assembled.
        progressData?.Increase(50);


        string notesInfoSerialized = null;
        // The JSON is built only when at least one settings object was added; otherwise null is
        // sent in its place.
        if (notesInfo?.Any() == true)
        {
            notesInfoSerialized = Newtonsoft.Json.JsonConvert.SerializeObject(notesInfo,
                Newtonsoft.Json.Formatting.Indented);
        }

        // The notification is stamped with the current UTC time and carries the migrate flow and
        // notify step ids, the support recipients, the owner AFM as the referenced owner, the
        // notes as text, no attachments, the settings JSON and the issue reference.
        res.MergeItems(Notifications.UploadNotification(Configuration.UtcNow,
            NotificationKindEnum.SyncPrivate_Support_NotifyForDataMigration,
            NotificationLevel.Info, FlowsEnum.FLOW_FLOWMICRO_DATAMIGRATE,
            FlowStepsEnum.STEP_FLOWMICRO_DATAMIGRATE_NOTIFY,
            recipientsOwners.ToArray(),
            new[] { remote.OwnerAFM },
            notesLines.ToTextLines(),
            null,
            notesInfoSerialized, args.ReferenceIssue));

        progressData?.SetComplete(totalPercentage);
        return res;
    }

    #endregion

    /// <summary>
    /// Checks run in order and stop at the first failing stage: the installation must still use a
    /// single-file connection, then the common flow checks, then the remote registration lookup;
    /// Object is set only when all three pass.
    /// </summary>
    internal static Result<UserRegInfoRemote> Validate(
        bool checkRegKey = true,
        bool checkIfOwner = false,
        string remoteName = null)
    {
        // With no server name given, the flow's configured server name is used.
        if (remoteName == null)
            remoteName = FlowDataMigration.dbserver_name;

        var res = new Result<UserRegInfoRemote>();

        // A null single-file connection means the installation already runs on the server, so
        // there is nothing to migrate.
        if (Configuration.conn_singlefile == null)
        {
            res.AddError("Η εγκατάσταση βρίσκεται ήδη στο περιβάλλον του SQL Server.");
            return res;
        }


        if (res.Check(FlowStepCommonValidate(checkRegKey, checkIfOwner)).HasErrors)
            return res;


        var getUserInfo = UserRegInfo.GetUserRegInfoForRemote(remoteName);
        if (res.Check(getUserInfo).HasErrors)
            return res;

        res.Object = getUserInfo.Object;
        return res;
    }

    // define steps
    public static FlowDataMigrationStep[] FlowSteps =
    {
        new FlowDataMigrationStep(FlowStepsEnum.STEP_FLOWMICRO_DATAMIGRATE_EXPORTSQL,
            (step, args) => Flow_DataMigration_ExportSQLScript(step, args).GetAsyncResult()),
        new FlowDataMigrationStep(FlowStepsEnum.STEP_FLOWMICRO_DATAMIGRATE_NOTIFY,
            Flow_SupportDataMigration_Notify)
    };


    #region nested

    /// <summary>
    /// Flow process for the migration; its constructor sets the flow id, and its static server name
    /// is the default target used by Validate.
    /// </summary>
    public class FlowDataMigration : FlowProcess<TLK_DataMigration>
    {
        public FlowDataMigration()
        {
            this.FlowEnum = FlowsEnum.FLOW_FLOWMICRO_DATAMIGRATE;
        }

        /// <summary>
        /// Chosen once, when the type is initialised: the demo server when the client targets the
        /// testing endpoint, otherwise the production server.
        /// </summary>
        public static string dbserver_name = Configuration.APIClientTestingEndpoint
            ? alneria.Connectivity.DbServerDetails.DemoAWS.Name
            : alneria.Connectivity.DbServerDetails.ProdAWS.Name;

        /// <summary>
        /// Builds the starting TLK_DataMigration from the validated remote registration info; on a
        /// validation error the result is returned with a null Object.
        /// </summary>
        public override Result<TLK_DataMigration> CreateInitialObject(object? useValue = null)
        {
            var initial_result = new Result<TLK_DataMigration>();
            var useServer = dbserver_name;
            var getUserRegInfo = Validate(true, false, useServer);

            if (initial_result.Check(getUserRegInfo).HasErrors)
                return initial_result;


            var userInfoRemote = getUserRegInfo.Object;

            string ownerAFM = userInfoRemote.OwnerAFM;
            var userId = userInfoRemote.RemoteUserId.Value;
            var useIds = (finalUserId: userId, stageUserId: -99);
            // Validate has already rejected a null single-file connection, so reading the database
            // file name here follows a passed check.
            var sourceDatasource = Configuration.conn_singlefile.GetFullDBFilename();
            var sourceDsPassword = userInfoRemote.PKey;


            initial_result.Object = DataMigrationUtils
                .StartForSqlServer(MigrationStepType.MigrateToServer,
                    ownerAFM,
                    useIds, sourceDatasource, sourceDsPassword,
                    useServer);
            // The registration info is kept on the migration object so later steps can reach it.
            initial_result.Object.UserRegInfo = userInfoRemote;


            return initial_result;
        }
    }

    /// <summary>
    /// Result type returned by the notify step, so a cancellation is reported through
    /// UserCancelled.
    /// </summary>
    public class FlowDataMigrationResult : FlowResult<TLK_DataMigration>;

    /// <summary>
    /// Binds a step id to its action; the primary constructor passes both straight to the base
    /// step.
    /// </summary>
    public class FlowDataMigrationStep(
        FlowStepsEnum flowstepenum, Function2<FlowResult<TLK_DataMigration>, FlowStepProcess<TLK_DataMigration>,
            TLK_DataMigration> action)
        : FlowStepProcess<TLK_DataMigration>(flowstepenum, action);

    #endregion
}
