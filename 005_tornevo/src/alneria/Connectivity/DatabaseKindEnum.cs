using DescriptionAttribute = System.ComponentModel.DescriptionAttribute;

namespace alneria.Connectivity
{
    /// <summary>
    /// The kind of database a connection talks to. The description names the ConnBase class that
    /// serves it (Configuration.ConnCreate).
    /// </summary>
    public enum DatabaseKindEnum
    {
        [Description("ConnSqlCe")]
        SqlCe,
        [Description("ConnSqlite")]
        Sqlite,
        [Description("ConnSqlServer")]
        SqlServer,
        [Description("ConnMySqlServer")]
        MySqlServer,
    }
}
