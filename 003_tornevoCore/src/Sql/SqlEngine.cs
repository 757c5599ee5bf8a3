using System;
using System.Data.SqlServerCe;
using System.IO;
using Microsoft.SqlServer.Server;
using alneria.Connectivity;
using static alneria.Connectivity.Db;
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using static tornevo.Core.API.Utils.Enums;
using System.Threading.Tasks;
using tornevo.Core.API.Utils.Extensions;
using ErikEJ.SqlCeScripting;
using System.Text.Json;

namespace tornevo.Core.Sql
{
    /// <summary>
    /// Wraps SqlCeEngine and adds file checks that avoid relying on Verify for trial files or for
    /// files above the size threshold.
    /// </summary>
    public class SqlEngine
    {
        private SqlCeEngine sqlceengine;
                /// <summary>
                /// The threshold is in mebibytes. A file counts as big only when strictly larger,
                /// so 52,428,800 bytes (exactly 50.0) is not big.
                /// </summary>
                const long DefaultConsideredAsBigInMB = 50;

        public SqlEngine()
        {
            sqlceengine = new SqlCeEngine();
        }

        public SqlEngine(string connectionString)
        {
            sqlceengine = new SqlCeEngine(connectionString);
        }

        public string LocalConnectionString
        {
            get
            {
                return sqlceengine.LocalConnectionString;
            }
        }

        public void Compact(string connectionString)
        {
            var cmd = new LogCommandContext("Compact()", () => { sqlceengine.Compact(connectionString); });
        }

        public void CreateDatabase()
        {
            sqlceengine.CreateDatabase();
        }

        public  void Dispose()
        {
            sqlceengine.Dispose();
        }

        public void Repair(string connectionString, RepairOption options)
        {
            sqlceengine.Repair(connectionString, options);
        }

        public void Shrink()
        {
            sqlceengine.Shrink();
        }

        public void Upgrade()
        {
            sqlceengine.Upgrade();
        }

        public void Upgrade(string destConnectionString)
        {
            sqlceengine.Upgrade(destConnectionString);
        }

        /// <summary>
        /// Runs the engine check only when the flags gathered so far allow it. A failed check is
        /// logged unless the file is a trial file, whose Verify is expected to fail.
        /// </summary>
        VerifyResult Verify(VerifyResult result)
        {
            if (result.IsValidForReal())
            {
                var verify = Verify();
                if (verify)
                    result |= VerifyResult.VerifiedExStatus;
                else
                {
                    result |= VerifyResult.FailedVerificationExStatus;
                    if (!result.HasFlag(VerifyResult.TrialVersionExStatus))
                       Log.WriteLine("Cannot verify db file: " + result.ToString());

                }
            }
            return result;
        }

        public bool Verify(VerifyOption option = VerifyOption.Default)
        {
            if (sqlceengine.Verify(option))
                return true;
            else return false;
        }

        /// <summary>
        /// Determines the header data of .sdf. 
        /// The reason is current version of SQLCeEngine.Verify(option) return false if called against a trial (demo) version of the database file.
        /// This helper will be able to determine such files.
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="consideredAsBigInMB"></param>
        /// <returns></returns>
        static async Task<Result<SQLCEVersion>> IsSqlCeByHeader(string filePath, bool consideredAsBigInMB)
        {
            Result<SQLCEVersion> r = new Result<SQLCEVersion>();

            if (!File.Exists(filePath))
            {
                r.AddError("File does not exist.");
                return r;
            }

            FileInfo fileInfo = new FileInfo(filePath);

            // Check if file is locked
            var fileLockedAdvB = (await fileInfo.WaitIfFileIsLocked());

            // A locked big file is assumed to be version 4.0 without its header being read. A
            // locked smaller file is an error.
            if (fileLockedAdvB.Object)
            {
                if(consideredAsBigInMB)
                {
                    r.Object = SQLCEVersion.SQLCE40; // Assume SQLCE40 if locked and big enough
                    return r;
                }
                else
                {
                    r.AddError("File is locked by another process.");
                    return r;
                }
            }

            SqlCeHelper4 sqlcehelper = new SqlCeHelper4();
            try
            {
                var sqlceversion = sqlcehelper.DetermineVersion(filePath);
                r.Object = sqlceversion;
            }
            catch(Exception exc)
            {
                r.AddException("Error determining SQL CE version.", exc);
            }     
            
            return r;
        }

        static Result<long> GetSqlCeFileSize(string filePath)
        {
            Result<long> r = new Result<long>();

            FileInfo fileInfo = new FileInfo(filePath);

            if (!fileInfo.Exists)
            {
                r.AddError("File does not exist.");
                return r;
            }

            // The comparison is case-insensitive, so "DATA.SDF" is accepted. Any other extension
            // is an error, even for a valid database file.
            if (fileInfo.Extension.Equals(".sdf", StringComparison.OrdinalIgnoreCase))
            {
                r.Object = fileInfo.Length;
                return r;
            }
            else
            {
                r.AddError("File extension is not .sdf.");
                return r;
             }
        }

        /// <summary>
        /// Opens and immediately disposes a connection. Error 25028 yields false. Other SQL CE
        /// errors and non-SQL CE exceptions propagate.
        /// </summary>
        public static bool IsPasswordValid(string connectionString)
        {
            try
            {
                using (SqlCeConnection conn = new SqlCeConnection(connectionString))
                {
                    conn.Open();  // Try opening the database
                }
                return true;  // No exception → Password is valid
            }
            catch (SqlCeException ex)
            {
                // SQL Error 25138: "You must recreate your database." occurs when SQL Server CE attempts to open a database created in a previous version, but the version of the assemblies being used no longer supports that format.
                if (ex.NativeError == 25138) // Database upgrade required
                {
                    // Upgrade the database to version 4 and re-check
                    try
                    {
                        // The open is retried only after UpgradeDBToVersion4 returns. An exception
                        // from it propagates to the caller.
                        ConnSqlCe.UpgradeDBToVersion4(connectionString);
                        return IsPasswordValid(connectionString);  // Retry with updated password check
                    }
                    catch (Exception)
                    {
                        throw;
                    }
                }
                else if (ex.NativeError == 25028)
                {
                    // SQL Error 25028:  Invalid password: The database password might be wrong, not specified, or not needed.
                    return false;  // Invalid password
                }
                throw;
            }
        }

        public static async Task<Result<(long size, SQLCEVersion sqlce)>> IsSqlCeDatabase(string filePath)
        {
            Result<(long size, SQLCEVersion sqlce)> r = new Result<(long size, SQLCEVersion sqlce)>();

            // Check whether the db file exists and get its size.
            Result<long> res_size = GetSqlCeFileSize(filePath);
            // Each step stops at the first failed result. The size check also rejects non-.sdf
            // files before the header is read.
            if (!r.Check(res_size).Finished)
                return r;
            long fileSize = res_size.Object;
            bool consideredAsBigInMB = BytesToMegabytes(fileSize) > DefaultConsideredAsBigInMB;


            // Check if it is SQL CE DB file.
            Result<SQLCEVersion> res_sqlceVersion = await IsSqlCeByHeader(filePath, consideredAsBigInMB);
            if (!r.Check(res_sqlceVersion).Finished)
                return r;

            r.Object = (fileSize, res_sqlceVersion.Object);

            return r;
        }


        private static double BytesToMegabytes(long bytes)
        {
            // 1048576 is 1024 × 1024. Floating division keeps fractions, e.g. 78,643,200 bytes
            // gives 75.0.
            return bytes /  1048576.0;
        }

        // this method is able to protect againt cases of bad working Verify() method in case of trial database larger than the size limit
        internal async Task<VerifyResult> SafeVerify(string dBFilename, long consideredAsBigInMB = DefaultConsideredAsBigInMB)
        {
            // Order matters: trial detection needs only the connection string, the password check
            // opens the database, and the file checks follow. Each early return keeps the flags
            // gathered so far.
            VerifyResult result = new VerifyResult();

            var res_isTrialVersion = IsTrialVersion();
            if (!res_isTrialVersion.Finished)
            {
                result |= VerifyResult.TrialVersionDetectionErrorExStatus;
                return result;
            }

            bool isTrialVersion = res_isTrialVersion.Object;

            if (isTrialVersion)
                result |= VerifyResult.TrialVersionExStatus;

            // Checked against this engine's LocalConnectionString, not against dBFilename.
            if(!IsPasswordValid(LocalConnectionString))
            {
                result |= VerifyResult.MissingPasswordExStatus;
                return result;
            }

            var res_sqlceInfo = await IsSqlCeDatabase(dBFilename);
            if (!res_sqlceInfo.Finished)
            {
                result |= VerifyResult.ErrorIsSqlCEExStatus;
                Log.WriteLine("Database is not SQL CE: " + result.ToString());
                return result;
            }
            var (fileSize, sqlceVersion) = res_sqlceInfo.Object;

            // Big trial files return without header or engine verification. Big full files are
            // marked as verified by header data only, and Verify is skipped.
            if (BytesToMegabytes(fileSize) > consideredAsBigInMB)
            {
                result |= VerifyResult.BigEnoughForExStatus;

                if (result.HasFlag(VerifyResult.TrialVersionExStatus))
                   return result;


                Log.WriteLine("SafeVerify: Database is big enough, proper Verify() verification skipped but header data is checked.");

                result |= VerifyResult.VerifedByHeaderDataExStatus;
                return result;
            }

            // Only files at or below the threshold reach the engine Verify.
            result |= VerifyResult.VerifiedForRealExStatus;
            return Verify(result);
        }

        private Result<bool> IsTrialVersion()
        {
            Result<bool> r = IsPasswordOrNull("TRIAL_DB_PASSWORD");
            return r;
        }

        // This is a method via which you can decide whether the database is full or trial version, bemused by the fact that verify() does not work well with trial (demo) versions of the database.
        private Result<bool> IsPasswordOrNull(string checkpassword)
        {
            Result<bool> r = new Result<bool>();

            string password = GetPasswordOrNull();
            if (password != null)
            {
                // Exact, case-sensitive comparison. A connection string without a password gives
                // an error result rather than false.
                r.Object=  password == checkpassword;
                return r;
            }

            r.AddError("Cannot retrieve password from connection string.");
            return r;
        }

        private string GetPasswordOrNull()
        {
            var pwd = ConnBase.GetPasswordFromConnectionString(LocalConnectionString);
            if (pwd != null)
            {
                return pwd;
            }
            return null;
        }

        internal async Task<VerifyResult> SafeVerify(ConnSqlCe conn, string dbfilename = null)
        {
            // Only the file name comes from conn. The password and trial checks still use this
            // engine's LocalConnectionString.
            return await SafeVerify(dbfilename ?? conn.GetFullDBFilename(), DefaultConsideredAsBigInMB);
        }
    }

}
