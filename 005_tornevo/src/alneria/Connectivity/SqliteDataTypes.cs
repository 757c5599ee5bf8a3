
namespace alneria.Connectivity;
/// <summary>
/// SQLITE type codes for use in SqliteDb.
/// </summary>
public class SqliteDataTypes
{
    /// <summary>
    /// These codes are fixed by SQLite; keep them in step with the engine, where null is 5.
    /// </summary>
    public const int SQLITE_INTEGER = 1;
    public const int SQLITE_FLOAT = 2;
    public const int SQLITE_TEXT = 3;
    public const int SQLITE_BLOB = 4;
    public const int SQLITE_NULL = 5;

}
