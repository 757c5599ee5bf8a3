/*
 * Holds the total and visible record counts for one table, taken either from a Table or from
 * explicit values.
 */
using tornevo.Core.ORM.Model;

namespace tornevo.Core.DataTypes.Infrastructure.Database.DataMigration
{
    public class DataTableStats
    {
        public string TableName { get; set; }
        public int AllRecords { get; set; }
        public int VisibleRecords { get; set; }
        /// <summary>
        /// Copies the Table's last counted figures, so they are only as current as its last count.
        /// </summary>
        public DataTableStats(Table t)
        {
            this.TableName = t.Name;
            AllRecords = t.LastCountedNoRecords;
            VisibleRecords = t.LastCountedNoVisibleRecords;
        }
        public DataTableStats(string tableName, int allRecords, int visibleRecords)
        {
            TableName = tableName;
            AllRecords = allRecords;
            VisibleRecords = visibleRecords;
        }
        public DataTableStats() { }
        /// <summary>
        /// A static label shared by all instances; no constructor assigns it to TableName.
        /// </summary>
        public readonly static string TotalsName = "Totals";
    }
}
