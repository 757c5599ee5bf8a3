/*
 * Collects per-table data-migration statistics keyed by table name under an optional run name,
 * alongside counts of tables with and without visible records.
 */
using tornevo.Core;
using tornevo.Core.DataTypes.Infrastructure.Database.DataMigration;

namespace alneria.Connectivity.Maintenance
{
    internal class DataMigrationResult
    {
        public Dict<string, DataTableStats> TableStats { get; } // key = tablename
        public DataMigrationResult()
        {
            TableStats = new Dict<string, DataTableStats>();
        }
        public DataMigrationResult(string name):this() 
        {
            Name = name;
        }
        /// <summary>
        /// These counts are set by other internal code and are not derived from TableStats here.
        /// </summary>
        public int TablesWithVisibleRecords { get; internal set; }
        public int TablesWithNoVisibleRecords { get; internal set; }
        public string Name { get; }

        /// <summary>
        /// Each entry is keyed by the stats object's own TableName.
        /// </summary>
        public void AddTable(DataTableStats dataTableStats) => TableStats.Add(dataTableStats.TableName, dataTableStats);
    }
}
