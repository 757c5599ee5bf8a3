/*
 * Internal view of one row of a SQL EXPLAIN plan: select type, table, access type, key and extra
 * notes.
 */
namespace tornevo.Core.Connectivity.Analysis
{
    internal interface ISQLExplain
    {
        string SelectType { get; set; }
        string Table { get; set; }
        string Type { get; set; }
        string Key { get; set; }
        string Extra { get; set; }
    }
}
