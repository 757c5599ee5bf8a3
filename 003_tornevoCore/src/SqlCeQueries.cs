/*
 * Holds a query template, filled in with string.Format, that lists the foreign keys pointing at
 * one table in a SQL Server CE schema.
 */
namespace tornevo.Core
{
    class SqlCeQueries
    {
        /// <summary>
        /// {0} is the referenced table name; FK_visible is a column of the referencing table
        /// matching '%_visible', or null when the LEFT JOIN finds none.
        /// </summary>
        public static string tables_fk_sqlcedb = @"SELECT 
CONSTRAINT_TABLE_NAME as FK_table, 
CU.COLUMN_NAME as FK_column,
FK_V.COLUMN_NAME as FK_visible,
RC.CONSTRAINT_NAME as FK_name, 
UNIQUE_CONSTRAINT_TABLE_NAME as PK_table,
PK_CU.COLUMN_NAME as PK_column
FROM INFORMATION_SCHEMA.REFERENTIAL_CONSTRAINTS as RC
INNER JOIN INFORMATION_SCHEMA.KEY_COLUMN_USAGE as CU on CU.CONSTRAINT_NAME = RC.CONSTRAINT_NAME
INNER JOIN INFORMATION_SCHEMA.TABLE_CONSTRAINTS as TC on TC.CONSTRAINT_TYPE = 'PRIMARY KEY' AND TC.TABLE_NAME = UNIQUE_CONSTRAINT_TABLE_NAME
INNER JOIN INFORMATION_SCHEMA.KEY_COLUMN_USAGE as PK_CU on PK_CU.CONSTRAINT_NAME = TC.CONSTRAINT_NAME
LEFT JOIN INFORMATION_SCHEMA.COLUMNS as FK_V on FK_V.TABLE_NAME = CU.TABLE_NAME AND FK_V.COLUMN_NAME like '%_visible'
WHERE UNIQUE_CONSTRAINT_TABLE_NAME = '{0}'
ORDER BY CONSTRAINT_TABLE_NAME, UNIQUE_CONSTRAINT_TABLE_NAME, CU.COLUMN_NAME";
    }
}
