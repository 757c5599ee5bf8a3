namespace tornevo.Core.DataTypes.Infrastructure.Database;
using tornevo.Core.API.Utils;

/// <summary>
/// A Flags enum, so a run can combine steps, e.g. ExportFromSqlCe | ImportToSqlite is 5.
/// </summary>
[Flags]
public enum MigrationStepType
{
    [Enum(@"Export from SQL CE", "exportsql", false)]
    ExportFromSqlCe = 1 << 0,
    [Enum(@"Import to SQL Server", "importsql", false)]
    ImportToSqlServer = 1 << 1,
    [Enum(@"Import to SQlite", "importsqlite", false)]
    ImportToSqlite = 1 << 2,
    [Enum(@"Update", "update", false)]
    Update = 1 << 3,
    /// <summary>The whole move of the local SQL CE data to the server: export, then import.</summary>
    [Enum(@"Migrate to server", "migratetoserver", false)]
    MigrateToServer = ExportFromSqlCe | ImportToSqlServer,
}
