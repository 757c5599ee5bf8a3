/*
 * Represents one row of the mysql.slow_log table as an ORM object and adds two checks on its SQL
 * text, each cached after its first call.
 */
using tornevo.Core.API.Utils;
using tornevo.Core.ORM.Model;
using System.Data;
using alneria.Connectivity;

namespace tornevo.Core.Connectivity.Analysis
{
    [ClassAttributes(TableName = "mysql.slow_log")]
    public class SlowQuery : ORMObject
    {
        public SlowQuery() { Code = -1; }
        public SlowQuery(Dict row) : base(row) { }
        public SlowQuery(DataRow row) : base(row) { }
        [ModelProperty("code")]
        public override int Code { get; set; }
        [ModelProperty("start_time")]
        public DateTime StartTime { get; set; }
        [ModelProperty("user_host")]
        public string UserHost { get; set; }
        [ModelProperty("query_time")]
        public TimeSpan QueryTime { get; set; }
        [ModelProperty("lock_time")]
        public TimeSpan LockTime { get; set; }
        [ModelProperty("rows_sent")]
        public long RowsSent { get; set; }
        [ModelProperty("rows_examined")]
        public long RowsExamined { get; set; }

        private string _sqlPreview = null;
        /// <summary>
        /// Keeps the first 200 characters plus "...", so a 250-character query yields 203. It is
        /// computed once, so later changes to SqlQuery are not reflected.
        /// </summary>
        public string SqlPreview => _sqlPreview ??= SqlQuery?.Length > 200 ? SqlQuery.Substring(0, 200) + "..." : SqlQuery;
        [ModelProperty("sql_query")]
        public string SqlQuery { get; set; }
        /// <summary>
        /// Searches only SqlPreview for proxy procedure names. The first result is cached, even if
        /// a later call passes a different connection.
        /// </summary>
        private bool? _usesProxy = null;
        //Ustədə zapros PROXY mi uses edir
        public bool UsesProxy(alneria.Connectivity.ConnBase conn) => (_usesProxy ??= conn.PROXYPROC_Names.Any(x => SqlPreview.ContainsNoCase(x)));
        /// <summary>
        /// Unlike UsesProxy, this searches the full query for the view prefix. It is also cached
        /// from the first call.
        /// </summary>
        private bool? _usesViews = null;
        //Zap mi rospyadan istifade edir
        public bool UsesViews(alneria.Connectivity.ConnBase conn) => (_usesViews ??= SqlQuery.ContainsNoCase(conn.DbServer.ViewPrefix));
    }
}
