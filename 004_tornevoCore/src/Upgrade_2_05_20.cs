/*
 * Creates the DCLRecords table and its indexes as a once-per-database upgrade step, and the
 * master-database step runs the same work. Both the master and per-database entry points end in
 * CreateDCLRecordsTable. That method builds the column list, asks the shared Configuration.conn to
 * create the table, and only then calls CreateDCLRecordsIndexes. Errors travel back as Result
 * values, and the per-database entry point turns any collected error into an exception. The
 * global-data entry point does work only when its static task field holds an
 * UpgradeDataGlobalData.
 */
using System;
using tornevo.Core.API;
using tornevo.Core.ORM.Model.External;
using alneria.API.DBTasks.Upgrade;
using alneria.Connectivity;

namespace tornevo.Core
{
    public class Upgrade_2_05_20 : Upgrade
    {
        /// <summary>
        /// Task for the global-data phase. Upgrade_Source_2_05_20 uses it only when it holds an
        /// UpgradeDataGlobalData, so while the field is null that method does nothing.
        /// </summary>
        static UpgradeTask GlobalData_2_05_20;

        [UpgradeMasterSingleDb("2.05.20")]
        public static void Upgrade_Master_2_05_20(string cs)
        {
            // The master database gets exactly the same schema work as every other database,
            // because this calls the per-database step directly instead of repeating its body.
            Upgrade_OncePerDb_2_05_20(cs);
        }

        [UpgradeOncePerDb("2.05.20")]
        public static void Upgrade_OncePerDb_2_05_20(string cstring)
        {
            var result = new Result();
            // Check merges the table-creation result into result. Table and index failures both
            // arrive here as errors, because CreateDCLRecordsTable catches its own exceptions and
            // returns them in its Result instead of throwing.
            result.Check(CreateDCLRecordsTable(cstring)); // CREATE TABLE FOR CLIENT REGISTRY DATA EVENTS
            // This void entry point cannot return a Result, so any collected error is raised as a
            // single exception carrying ErrorsToString.
            if (result.HasErrors)
                throw new System.Exception(result.ErrorsToString);
        }

        [UpgradeGlobalData("2.05.20")]
        public static void Upgrade_Source_2_05_20(string cs)
        {
            Result res = new Result();
            // The type pattern both tests the field and casts it, so a null field or a task of
            // another type skips the whole block silently.
            if (GlobalData_2_05_20 is UpgradeDataGlobalData step)
            {
                // StopOnCheckError is set before Start and ExecuteAll so it is already in effect
                // for the whole run. ValidateResultBase then records the outcome into res.
                step.StopOnCheckError = true;
                step.Start();
                step.ExecuteAll(cs);
                step.ValidateResultBase(res);
            }
        }

        static Result UpgradeStepCommon(ConnBase conn)
        {
            Result result = new Result();

            var cs = conn.GetCS();
            return result;
        }

        /// <summary>
        /// Builds the DCLRecords schema. dcls_code is passed apart from the column array, and each
        /// column in the array is a name and type-declaration pair. Most types come from the
        /// connection's TypeDecl helpers, while a few are literal SQL: BIGINT NULL for the id
        /// columns and DECIMAL(18,2) NULL for dcls_amount. The method returns a Result instead of
        /// throwing: a failed CreateDbTable check returns at once without touching indexes, and any
        /// thrown exception is recorded under the message 'Failed to create DCLRecords table'.
        /// </summary>
        public static Result CreateDCLRecordsTable(string cs)
        {
            Result result = new Result();
            // Uses the shared connection object from Configuration, with the cs string passed into
            // every call made on it.
            var conn = Configuration.conn;
            try
            {
                // First create the table
                result.Check(
                    conn.CreateDbTable
                    (
                        "DCLRecords"
                        ,
                        "dcls_code"
                        ,
                        new ColumnDefinition[]
                        {
                        new ValueTuple<string, string>("dcls_visible", conn.TypeDecl_Visible),
                        // ID - Unique identifier from AADE
                        new ValueTuple<string, string>("dcls_id", "BIGINT NULL"),
                        
                        // Update unique ID - Must be unique for each report
                        new ValueTuple<string, string>("dcls_updateuniqueid", "BIGINT NULL"),
                        
                        // Service type
                        new ValueTuple<string, string>("dcls_clientservicetype", conn.TypeDecl_Enum(ORM.Model.External.AADE.DCL.ClientServiceType.Rental)),

                        // UseCaseType
                        new ValueTuple<string, string>("dcls_usecasetype", conn.TypeDecl_Enum(ORM.Model.External.AADE.DCL.ServiceTypeEnum.Rental)),

                        // Entity VAT Number
                        new ValueTuple<string, string>("dcls_entityvatnumber", conn.TypeDecl_Text(true, 50)),
                        
                        // Entity Branch Number
                        new ValueTuple<string, string>("dcls_branch", conn.TypeDecl_Int(false)),
                        
                        // Recurring service flag
                        new ValueTuple<string, string>("dcls_recurringservice", conn.TypeDecl_Bool(true, false)),

                        // Continuous service flag
                        new ValueTuple<string, string>("dcls_continuousservice", conn.TypeDecl_Bool(true, false)),

                        // Continuous lease service flag
                        new ValueTuple<string, string>("dcls_continuousleaseservice", conn.TypeDecl_Bool(true, false)),

                        // Mixed service flag
                        new ValueTuple<string, string>("dcls_mixedservice", conn.TypeDecl_Bool(true, false)),

                        // From Agreed Period Date
                        new ValueTuple<string, string>("dcls_fromagreedperioddate", conn.TypeDecl_DateTime(true)),
                        
                        // To Agreed Period Date
                        new ValueTuple<string, string>("dcls_toagreedperioddate", conn.TypeDecl_DateTime(true)),
                        
                        // Periodicity type
                        new ValueTuple<string, string>("dcls_periodicity", conn.TypeDecl_Int(true)),
                        new ValueTuple<string, string>("dcls_periodicityother", conn.TypeDecl_Text(true, 200)),

                        // Customer VAT Number
                        new ValueTuple<string, string>("dcls_customervatnumber", conn.TypeDecl_Text(true, 50)),
                        new ValueTuple<string, string>("dcls_customercountry", conn.TypeDecl_Enum(true)),

                        // Vehicle registration number (use case #4, #5, #6, #7)
                        new ValueTuple<string, string>("dcls_vehicle_reg_number", conn.TypeDecl_Text(true, 50)),
                        new ValueTuple<string, string>("dcls_foreign_vehicle_reg", conn.TypeDecl_Text(true, 50)), // foreign registration # (use case #4)
                        
                        // Vehicle category (use case #4)
                        new ValueTuple<string, string>("dcls_vehicle_category", conn.TypeDecl_Text(true, 100)),

                        // Vehicle factory (use case #4)
                        new ValueTuple<string, string>("dcls_vehicle_factory", conn.TypeDecl_Text(true, 100)),

                        // Vehicle movement purpose (use case #10, #11, #15)
                        new ValueTuple<string, string>("dcls_vehicle_movement_purpose", conn.TypeDecl_Enum(true)),
                        new ValueTuple<string, string>("dcls_is_diff_pickup_location", conn.TypeDecl_Bool(true, false)),
                        new ValueTuple<string, string>("dcls_vehicle_pickup_location", conn.TypeDecl_Text(true, 500)),
                        new ValueTuple<string, string>("dcls_is_diff_return_location", conn.TypeDecl_Bool(true, false)),
                        new ValueTuple<string, string>("dcls_vehicle_return_location", conn.TypeDecl_Text(true, 500)),

                        // Entry completion
                        new ValueTuple<string, string>("dcls_entrycompletion", conn.TypeDecl_Bool(true, false)),

                        // Amount (use case #7)
                        new ValueTuple<string, string>("dcls_amount", "DECIMAL(18,2) NULL"),

                        // Provided service category (use case #8)
                        new ValueTuple<string, string>("dcls_providedservicecategory", conn.TypeDecl_Enum(true)),
                        new ValueTuple<string, string>("dcls_providedservicecategoryother", conn.TypeDecl_Text(true, 200)),
                        
                        // Invoice kind (use case #8)
                        new ValueTuple<string, string>("dcls_invoicekind", conn.TypeDecl_Enum(true)),

                        // Off-site provided service (use case #9)
                        new ValueTuple<string, string>("dcls_offsiteprovidedservice", conn.TypeDecl_Enum(true)),

                        // Non-issue invoice flag
                        new ValueTuple<string, string>("dcls_nonissueinvoice", conn.TypeDecl_Bool(true, false)),
                        
                        // Reason for non-issue
                        new ValueTuple<string, string>("dcls_reasonnonissuetype", conn.TypeDecl_Enum(true)),

                        // Invoice data (use case #9)
                        new ValueTuple<string, string>("dcls_invoicecounterparty", conn.TypeDecl_Text(true, 50)),
                        new ValueTuple<string, string>("dcls_invoicecounterpartycountry", conn.TypeDecl_Enum(true)),

                        // Cooperating company data (use case #9)
                        new ValueTuple<string, string>("dcls_cooperatingvatnumber", conn.TypeDecl_Text(true, 50)),
                        new ValueTuple<string, string>("dcls_otherbranch", conn.TypeDecl_Int(true)),

                        // Correlated DCL report code
                        new ValueTuple<string, string>("dcls_correlateddclid", "BIGINT NULL"),

                        // Transmission failure flag
                        new ValueTuple<string, string>("dcls_transmissionfailure", conn.TypeDecl_Enum(true)),
                        
                        // Comments
                        new ValueTuple<string, string>("dcls_comments", conn.TypeDecl_Text(true, 150)),

                        new ValueTuple<string, string>("dcls_creationdatetime", conn.TypeDecl_DateTime(true)), // creation date
                        new ValueTuple<string, string>("dcls_completiondatetime", conn.TypeDecl_DateTime(true)), // completion date
                        new ValueTuple<string, string>("dcls_exitdatetime", conn.TypeDecl_DateTime(true)), // exit date

                        // Workflow phase
                        new ValueTuple<string, string>("dcls_current_phase", conn.TypeDecl_Enum(ORM.Model.External.AADE.DCL.WorkflowPhase.Phase1)),
                        
                        // Synchronization status
                        new ValueTuple<string, string>("dcls_is_synced", conn.TypeDecl_Bool(false, false)),

                        new ValueTuple<string, string>("dcls_updated", conn.TypeDecl_DateTime(true)), // update date
                        new ValueTuple<string, string>("dcls_created", conn.TypeDecl_DateTime(true)), // creation date

                        // Validation error messages (from Phase 2)
                        new ValueTuple<string, string>("dcls_validation_errors", conn.TypeDecl_Text(true, 150))
                        },
                        null,
                        1000,
                        cs
                    )
                );

                // Then create indexes (only after table exists)
                if (result.HasErrors) return result;
                // Index creation is attempted only after the table step reported no errors, since
                // every index names DCLRecords columns. Its result is merged into result so that
                // index failures also reach the caller.
                if (result.Check(CreateDCLRecordsIndexes(cs)).HasErrors)return result;

                // Reached only when both the table step and the index step report no errors.
                Log.WriteLine("DCLRecords table created successfully");
            }
            catch (System.Exception e)
            {
                result.AddException("Failed to create DCLRecords table", e);
            }

            return result;
        }

        /// <summary>
        /// Creates the eight DCLRecords indexes in a fixed order. CreateIndex return values are not
        /// inspected, so only an exception marks a failure. The first call that throws skips every
        /// index after it, and the exception is recorded under 'Failed to create some indexes for
        /// DCLRecords'. For example, if the Phase index throws, the CreatedAt, Visible, VehicleReg
        /// and SyncStatus indexes are not attempted.
        /// </summary>
        static Result CreateDCLRecordsIndexes(string cs)
        {
            var conn = Configuration.conn;
            var result = new Result();
            try
            {
                conn.CreateIndex("DCLRecords", "IX_DCLRecords_DclId", ["dcls_id"], cs);
                // Composite index with dcls_entityvatnumber as its leading column, so it also
                // serves lookups by VAT number alone. A lookup by dcls_branch alone cannot seek on
                // it.
                conn.CreateIndex("DCLRecords", "IX_DCLRecords_EntityVat_Branch", ["dcls_entityvatnumber", "dcls_branch"], cs);
                conn.CreateIndex("DCLRecords", "IX_DCLRecords_ServiceType", ["dcls_clientservicetype"], cs);
                conn.CreateIndex("DCLRecords", "IX_DCLRecords_Phase", ["dcls_current_phase"], cs);
                conn.CreateIndex("DCLRecords", "IX_DCLRecords_CreatedAt", ["dcls_created"], cs);
                conn.CreateIndex("DCLRecords", "IX_DCLRecords_Visible_Deleted", ["dcls_visible"], cs);
                conn.CreateIndex("DCLRecords", "IX_DCLRecords_VehicleReg", ["dcls_vehicle_reg_number"], cs);
                // Pairs sync status with phase, so a filter on both, such as unsynced records in a
                // given phase, can be answered from one index.
                conn.CreateIndex("DCLRecords", "IX_DCLRecords_SyncStatus", ["dcls_is_synced", "dcls_current_phase"], cs);
            }
            catch (System.Exception e)
            {
                result.AddException(e, "Failed to create some indexes for DCLRecords");
            }

            return result;
        }

    }
}
