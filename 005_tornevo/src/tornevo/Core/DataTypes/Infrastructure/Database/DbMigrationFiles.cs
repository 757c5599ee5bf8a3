/*
 * Names the kinds of file that a data migration reads or writes. Each member carries a Common
 * attribute with a readable label and a short lowercase key such as "script" or "log".
 */
using tornevo.Core.ORM.Model.Attributes;
namespace tornevo.Core.DataTypes.Infrastructure.Database;

public enum DbMigrationFiles
{
    /// <summary>
    /// The values run from 0 to 8 without gaps, so the exported-records member `restults` is 8.
    /// </summary>
    [Common("Source Datasource", "exportdb")] ExportDb = 0,
    [Common("SQL Scripts", "script")] SQLScripts = 1,
    [Common("Db table schemas", "dbschemas")] DbSchemas = 2,
    [Common("ALNERIA_DataMigration json serialized", "record")] Record = 3,
    [Common("Result Logs", "log")] ResultLogs = 4,
    [Common("Result Package Zip", "migration")] ResultPackageZip = 5,
    [Common("Post data migration report file", "report")] ReportFile = 6,
    // Files of the SQL CE export (ConnSqlCe.ExportToSQLFiles).
    [Common("Source database stage copy", "stage")] sourceStage = 7,
    [Common("Exported records report", "results")] restults = 8,
}
