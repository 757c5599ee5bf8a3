/*
 * Hands every SqliteVersion instance the same MSSqlServerVersion, kept in one public static field
 * that the instance property reads afresh on each call.
 */
using Microsoft.SqlServer.TransactSql.ScriptDom;
using tornevo.Core.API;
using Spectre.Console;
using MSSqlServerVersion = DevExpress.Data.Db.MsSqlFormatterHelper.MSSqlServerVersion;

namespace tornevo.Core.Connectivity.Sqlite
{
    public class SqliteVersion
    {
        public MSSqlServerVersion MSSqlServerVersion
        {
            get { return mssqlserver_default; }
        }

        public static MSSqlServerVersion mssqlserver_default = new MSSqlServerVersion(true, false, null);

    }


}
