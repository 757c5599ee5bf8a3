// Stand-in for System.Data.SqlServerCe (SQL Server Compact 4.0): its connection string builder.
using System.Data.Common;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeConnectionStringBuilder : DbConnectionStringBuilder
    {
        public SqlCeConnectionStringBuilder() { }

        public SqlCeConnectionStringBuilder(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public string DataSource
        {
            get => Get("Data Source");
            set => this["Data Source"] = value;
        }

        public string Password
        {
            get => Get("Password") ?? Get("Pwd") ?? Get("ssce:Database Password") ?? "";
            set => this["Password"] = value;
        }

        string Get(string key) => TryGetValue(key, out object v) ? v?.ToString() : null;
    }
}
