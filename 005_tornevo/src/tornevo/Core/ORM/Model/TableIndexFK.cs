/*
 * Maps one foreign-key column row, read on MySQL from INFORMATION_SCHEMA.KEY_COLUMN_USAGE, to the
 * constrained table and column and the table and column it references. The Table objects on both
 * sides come from Conn.GetTable on first use and are cached in private fields. The referencing
 * TableField is resolved by LoadForeignKeyObjects from a table the caller passes in.
 */
using System.Linq;
using alneria.Connectivity;

namespace tornevo.Core.ORM.Model
{

    [ClassAttributes(TableName = "",
       TableNameMySql = "INFORMATION_SCHEMA.KEY_COLUMN_USAGE")]
    public class TableIndexFK : ORMObject, IDescription
    {
        public TableIndexFK()
        {
            this.Code = -1;
        }

        public TableIndexFK(Dict row) : base(row, null) { }

        public string Description
        {
            // For example orders.customer_id (fk_orders_customer), where the name in brackets is
            // the constraint name.
            get => $"{TABLE_NAME}.{COLUMN_NAME} ({INDEX_NAME})";
        }

        [ModelAttributes(Field = "TABLE_SCHEMA")]
        public string TABLE_SCHEMA { get; set; }

        [ModelAttributes(Field = "TABLE_NAME")]
        public string TABLE_NAME { get; set; }

        /// <summary>
        /// The constraint name is stored under INDEX_NAME.
        /// </summary>
        [ModelAttributes(Field = "CONSTRAINT_NAME")]
        public string INDEX_NAME { get; set; }

        [ModelAttributes(Field = "COLUMN_NAME")]
        public string COLUMN_NAME { get; set; }

        [ModelAttributes(Field = "REFERENCED_TABLE_SCHEMA")]
        public string REFERENCED_TABLE_SCHEMA { get; set; }

        [ModelAttributes(Field = "REFERENCED_TABLE_NAME")]
        public string REFERENCED_TABLE_NAME { get; set; }

        [ModelAttributes(Field = "REFERENCED_COLUMN_NAME")]
        public string REFERENCED_COLUMN_NAME { get; set; }

        [Newtonsoft.Json.JsonIgnore]
        public RelationshipType RelationshipType { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public string RelationshipKey { get; set; }

        public void SetRelationshipInfo(RelationshipInfo ri)
        {
            this.RelationshipType = ri.RelType;
            this.RelationshipKey = ri.Key;
        }

        [Newtonsoft.Json.JsonIgnore]
        public TableField TableField { get; set; }

        private Table _referenceTable = null;
        /// <summary>
        /// ??= fetches the table once and reuses it, but a null result is fetched again on the next
        /// read.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public Table ReferenceTable => _referenceTable ??= Conn.GetTable(REFERENCED_TABLE_NAME);

        private TableField _referenceTableField = null;
        [Newtonsoft.Json.JsonIgnore]
        public TableField ReferenceTableField => _referenceTableField ??= this.ReferenceTable.TableFields.FirstOrDefault(x => x.NAME == REFERENCED_COLUMN_NAME);

        private Table _table = null;
        [Newtonsoft.Json.JsonIgnore]
        public Table Table => _table ??= Conn.GetTable(TABLE_NAME);

        // Field d in a FK -> Field pk1 in the FK's TableField
        // Field d           = TableField          
        // Field pk1         = referenced TableField -- loaded via ReferenceTableField
        public void LoadForeignKeyObjects(bool ondemand, Table table, string cstring)
        {
            // ondemand forces a fresh lookup; otherwise a field that is already resolved is kept.
            if (ondemand)
            {
                this.TableField = null;
            }
            if (this.TableField == null)
                this.TableField = table.TableFields.FirstOrDefault(x => x.NAME == COLUMN_NAME);
        }
    }
}
