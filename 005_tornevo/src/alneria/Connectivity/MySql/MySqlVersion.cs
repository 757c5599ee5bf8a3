/*
 * Exposes one shared SQL Server formatter version object, created with flags true and false,
 * through an instance property.
 */
using DevExpress.Data.Db;

namespace alneria.Connectivity.MySql;

public class MySqlVersion
{
	public static MsSqlFormatterHelper.MSSqlServerVersion mssqlserver_default = new MsSqlFormatterHelper.MSSqlServerVersion(true,false);

	public MsSqlFormatterHelper.MSSqlServerVersion MSSqlServerVersion =>  mssqlserver_default;
}
