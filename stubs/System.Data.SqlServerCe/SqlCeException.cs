// Stand-in for System.Data.SqlServerCe (SQL Server Compact 4.0): the engine's exceptions.
// NativeError carries the SQL Server Compact error numbers the callers test for
// (25028 wrong password, 25046 file not found, 25114 file exists, 25017 not a database file).
using System.Data.Common;
using System.Data.SQLite;

namespace System.Data.SqlServerCe
{
    [Serializable]
    public class SqlCeException : DbException
    {
        public SqlCeException(string message, int nativeError = 0, Exception innerException = null) : base(message, innerException)
        {
            NativeError = nativeError;
        }

        public int NativeError { get; }

        internal const int WrongPassword = 25028;
        internal const int FileNotFound = 25046;
        internal const int FileExists = 25114;
        internal const int NotADatabase = 25017;

        /// <summary>Turns an error of the SQLite engine underneath into the matching SQL Server Compact error.</summary>
        internal static Exception From(Exception ex)
        {
            if (ex is SqlCeException || !(ex is SQLiteException sq)) return ex;
            switch (sq.ResultCode)
            {
                case SQLiteErrorCode.NotADb:
                    return new SqlCeInvalidDatabaseFormatException("The file is not a valid database file. " + sq.Message, NotADatabase, sq);
                case SQLiteErrorCode.CantOpen:
                    return new SqlCeException("The database file cannot be opened. " + sq.Message, FileNotFound, sq);
                default:
                    return new SqlCeException(sq.Message, (int)sq.ResultCode, sq);
            }
        }
    }

    [Serializable]
    public class SqlCeInvalidDatabaseFormatException : SqlCeException
    {
        public SqlCeInvalidDatabaseFormatException(string message, int nativeError = NotADatabase, Exception innerException = null) : base(message, nativeError, innerException) { }
    }
}
