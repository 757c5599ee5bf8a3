using System.Threading.Tasks;
using tornevo.Core.API;

namespace alneria.Connectivity
{
    /// <summary>
    /// A connection whose database is one local file (SQL CE, SQLite): file names, checking,
    /// compacting and upgrading the file, and the execution plan of a query.
    /// </summary>
    public interface IConnSingleFile
    {
        string DBFilename { get; }
        string DB_INITFilename { get; }
        string DBFile_Extension { get; }
        string GetFullDBFilename(string dbfilename = null);
        bool DBFileExists(string fulldbname);
        Task<(bool isDB, VerifyResult? result)> CheckIfSQLDB(string cstring, bool silent = false, bool askforpassifneeded = true, string dbfilename = null, bool iffails_validatetemp = false);
        void CompactDB(string cstring, bool throwexception = false, bool forceCompact = false);
        Task<bool> NeedUserLoginPassword();
        Task<Result<bool>> UpgradeToCurrentVersion(string version, string SDF, string fulldbname);
        Result<(decimal seconds, string planxml)> GetExecutionPlan(string query, bool rebuild = false, bool formatted = true);
    }
}
