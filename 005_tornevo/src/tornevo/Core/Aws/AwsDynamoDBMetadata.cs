/*
 * Keeps one process-wide array of DynamoDB table descriptors and looks them up by name, ignoring
 * case. Init must run before any lookup, because Tables stays null until it is set. The optional
 * stage filter, when given, keeps only descriptors with that StageKind. GetTableOrIndexByName also
 * searches the index descriptors hung off each table.
 */
using tornevo.Core.API;
using System.Collections.Generic;
using System.Linq;
using tornevo.Core.API.Utils;

namespace tornevo.Core.Aws
{
    public static class AwsDynamoDBMetadata
    {
        public static DynamoDBTable[] Tables { get; private set; }
        public static void Init(DynamoDBTable[] tables) => Tables = tables;
        /// <summary>
        /// Matches on Name_Quoted or DefaultName. The generic overload below matches on Name
        /// instead of DefaultName, so the two can give different results for the same text.
        /// </summary>
        public static DynamoDBTable GetTableByName(string tablename, StageEnum? stageKind = null) 
            => Tables.FirstOrDefault(x => (!stageKind.HasValue || x.StageKind == stageKind) && (x.Name_Quoted.EqNoCase(tablename) || x.DefaultName.EqNoCase(tablename)));

        public static T GetTable<T>() where T : DynamoDBTable => Tables.OfType<T>().FirstOrDefault();
        public static T GetTableByName<T>(string tablename) where T : DynamoDBTable => Tables.OfType<T>().FirstOrDefault(x => x.Name_Quoted.EqNoCase(tablename) || x.Name.EqNoCase(tablename));

        public static DynamoDBTable GetTableOrIndexByName(string fullpathname, StageEnum? stageKind = null) 
            => GetTablesAndIndeces().FirstOrDefault(x => (!stageKind.HasValue || x.StageKind == stageKind) && (x.Name_Quoted.EqNoCase(fullpathname) || x.Name.EqNoCase(fullpathname)));

        /// <summary>
        /// Tables with a null Indexes, and null index entries, are skipped. Union then drops
        /// repeats under the descriptor type's equality.
        /// </summary>
        private static IEnumerable<DynamoDBTable> GetTablesAndIndeces()
        {
            var tables = Tables.Select(x => x);
            var indexes = Tables.Where(x => x.Indexes != null).SelectMany(x => x.Indexes).Where(x => x != null);
            var alltables = tables.Union(indexes);
            return alltables;
        }

        /// <summary>
        /// Relies on a matching table being registered: the lookup here has no stage filter and
        /// returns the first match.
        /// </summary>
        public static string GetSortKey(string tablename) => GetTableByName(tablename).SortKey;
    }
}
