/*
 * Extends the existing DCLRecords table with an invi_code column and five dcls_corr_ columns, then
 * indexes invi_code. This runs as a once-per-database step that the master step also calls.
 * CreateDCLRecordsTable adds the columns one at a time through the shared Configuration.conn and
 * refreshes the table view when a server connection is set. It builds the index only if every
 * column was added. Failures come back as Result errors, which the per-database entry point throws
 * as a single exception.
 */
using tornevo.Core.API;
using alneria.API.DBTasks.Upgrade;
using alneria.Connectivity;

namespace tornevo.Core
{
    public class Upgrade_2_05_25 : Upgrade
    {
        static UpgradeTask GlobalData_2_05_25;

        [UpgradeMasterSingleDb("2.05.25")]
        public static void Upgrade_Master_2_05_25(string cs)
        {
            Upgrade_OncePerDb_2_05_25(cs);
        }

        [UpgradeOncePerDb("2.05.25")]
        public static void Upgrade_OncePerDb_2_05_25(string cstring)
        {
            var result = new Result();
            result.Check(CreateDCLRecordsTable(cstring));
            if (result.HasErrors)
                throw new System.Exception(result.ErrorsToString);
        }

        public static Result CreateDCLRecordsTable(string cs)
        {
            Result result = new Result();
            var conn = Configuration.conn;
            try
            {
                var columns = new[]
                {
                    ("invi_code", conn.TypeDecl_Int(true)),            // invoice code for use case #12 implementation

                    ("dcls_corr_invoicemark", conn.TypeDecl_Text(true,  40)),   // invoice mark for use case #12 implementation
                    ("dcls_corr_fimnumber", conn.TypeDecl_Text(true, 50)),      // fim number for use case #12 implementation
                    ("dcls_corr_fimaa", conn.TypeDecl_Text(true, 50)),          // fimaa number for use case #12 implementation
                    ("dcls_corr_fimissuedate", conn.TypeDecl_DateTime(true)),   // fim issue date for use case #12 implementation
                    ("dcls_corr_fimissuetime", conn.TypeDecl_Timespan(true)),   // fim issue time for use case #12 implementation
                };

                // Add columns
                foreach (var (name, definition) in columns)
                {
                    // Columns are added in array order, and the loop stops at the first failed
                    // addition. For example, if dcls_corr_fimnumber fails, dcls_corr_fimaa and the
                    // two date and time columns are never attempted.
                    var rb = conn.AddDbTableColumn("DCLRecords", name, definition, cs);
                    if (result.Check(rb).HasErrors)
                        break;
                }
                // The view refresh runs before the error check, so it also happens when a column
                // addition failed partway through.
                if (Upgrade.connserver != null)
                    Upgrade.connserver.UpdateTableView("DCLRecords", cs);

                // Then create indexes (only after table exists)
                if (result.HasErrors)
                    return result;

                // The invi_code index is created only when every column addition succeeded,
                // because it needs that column to exist.
                if (result.Check(CreateDCLRecordsIndexes(cs)).HasErrors)
                    return result;

                Log.WriteLine("DCLRecords table created successfully");
            }
            catch (System.Exception e)
            {
                result.AddException("Failed to create DCLRecords table", e);
            }

            return result;
        }

        static Result CreateDCLRecordsIndexes(string cs)
        {
            var conn = Configuration.conn;
            var result = new Result();
            try
            {
                conn.CreateIndex("DCLRecords", "IX_DCLRecords_Invoices", ["invi_code"], cs);
            }
            catch (System.Exception e)
            {
                result.AddException(e, "Failed to create some indexes for DCLRecords");
            }

            return result;
        }

        [UpgradeGlobalData("2.05.25")]
        public static void Upgrade_Source_2_05_25(string cs)
        {
            Result res = new Result();
            if (GlobalData_2_05_25 is UpgradeDataGlobalData step)
            {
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

    }
}
