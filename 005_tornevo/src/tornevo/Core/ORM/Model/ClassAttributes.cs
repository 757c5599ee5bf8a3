using System;
using alneria.Connectivity;
using tornevo.Core.API;
using tornevo.Core.API.Utils;

namespace tornevo.Core.ORM.Model
{
    [AttributeUsage(AttributeTargets.Class)]
    public class ClassAttributes : ClassDatasourceAttribute
    {
        /// <summary>
        /// Has no table name and is not ready for the provider. The DataSourceKind is Database.
        /// </summary>
        public ClassAttributes()
            : this(null, false)
        {
        }
        public TableTypeEnum TableType { get; set; } = TableTypeEnum.Table;
        /// <summary>
        /// The table name is stored as Name. The datasource comes last so it can be left out.
        /// </summary>
        public ClassAttributes(string TableName, bool IsProviderReady, string datasource = null)
            : base(datasource, TableName, DataSourceKind.Database, IsProviderReady)
        {
        }

        public ClassAttributes(string dataSource, string name, DataSourceKind dataSourceKind, bool isready)
            : base(dataSource, name, dataSourceKind, isready)
        {
        }

        /// <summary>
        /// Another name for Name, so setting either one changes both.
        /// </summary>
        public string TableName
        {
            get => Name;
            set => Name = value;
        }

        /// <summary>
        /// Indicates the changes have been made to the database during the development of the system
        /// In other words, it is used by the system to know the history of its database
        /// </summary>
        public string TableVersions { get; set; }

        public string TableNameMySql { get; set; }

        /// <summary>
        /// If true, then it means that a table or view will be ignored by the structire migration during the initial deployment
        /// Example of use case, a backup of a table
        /// </summary>
        public bool ExcludeMigration { get; set; }
        public string IsVersionsTableOf { get; set; }

        /// <summary>
        /// Only MySqlServer with a non-empty TableNameMySql uses that override. Null and other
        /// kinds use TableName.
        /// </summary>
        public (string, TableTypeEnum) GetTableInfo(DatabaseKindEnum? databaseKind)
        {
            var table = TableName;
            if (databaseKind == DatabaseKindEnum.MySqlServer && !TableNameMySql.IsEmpty()) table = TableNameMySql;
            return (table, TableType);
        }
    }

    /// <summary>
    /// Marks a class as a data model of its own (kept outside the database tables, e.g. OwnerData).
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ModelAttribute : Attribute
    {
    }
}
