/*
 * Holds a SQL template that reads foreign-key rows from Tables_FK for the primary-key table named
 * in {0}.
 */
using System.Linq;
namespace tornevo.Core
{
  internal class MSSqlQueries
  {
    /// <summary>
    /// 建構式
    /// </summary>
    public MSSqlQueries()
    {

    }

    /// <summary>
    /// 資料表關聯
    /// </summary>
    public static string tables_fk_mssqldb = "select FK_table, FK_column, FK_visible, FK_name, PK_table, PK_column from Tables_FK where PK_Table = '{0}'";

  }
}
