/*
 * Models database schema metadata read from INFORMATION_SCHEMA views. A Table holds its fields,
 * indices and foreign keys, loads each lazily through the shared connection in Configuration.conn,
 * and keeps it in a property until a forced reload clears it. LoadTableIndices needs the fields
 * loaded so that each index row can be linked to its TableField by case-insensitive column name,
 * and PK_TableField builds on both. Record counting joins WHERE fragments (the table-wide
 * WhereClause, a caller filter and a visibility parameter) into one count query. CaclStats
 * combines those counts with the per-column size estimates from TableField to get estimated and
 * measured storage sizes.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;

using alneria.Connectivity;
using tornevo.Core.API;
using Newtonsoft.Json;
using System.Data;
using tornevo.Core.API.Utils;

namespace tornevo.Core.ORM.Model
{
  [ClassAttributes(TableName = "INFORMATION_SCHEMA.TABLES")]
  public class Table : ORMObject, IDescription
  {
    #region GetTableIndicesByName

    /// <summary>
    /// Filled on the first call and kept afterwards. If TableIndices is still null at that point,
    /// the cache stays null and the next call tries again.
    /// </summary>
    private List<(string key, TableIndex[] indices)> _tableFieldsByName = null;
    /// <summary>
    /// Groups index rows by INDEX_NAME, so a composite index over two columns gives one entry
    /// holding both TableIndex rows, in their order in TableIndices.
    /// </summary>
    public List<(string key, TableIndex[] indices)> GetTableIndicesByName()
    {
      if (_tableFieldsByName == null)
        _tableFieldsByName = TableIndices?
           .GroupBy(x => x.INDEX_NAME)
          .Select(x => (x.Key, x.ToArray()))
          .ToList();
      return _tableFieldsByName;
    }
    #endregion
    #region constructors
    public Table()
    {
      // A table built without a row starts with Code -1, as the other model types here do.
      Code = -1;
    }

    /// <summary>
    /// Every query below goes through this single shared connection object; the cstring arguments
    /// are passed along to it with each call.
    /// </summary>
    private ConnBase conn => Configuration.conn;

    public Table(Dict row)
      : base(row)
    {
      object tableName;
      // Logs only when the row carries a TABLE_NAME value that is a string.
      if (row.TryGetValue("TABLE_NAME", out tableName) && tableName as string != null)
      {
        Log.WriteLine("new Table: " + tableName, false, Log.DefaultLogFile);
      }
    }
    #endregion    

    public string Description => Name ?? "";

    /// <summary>
    /// Looked up by BaseTableName, so a view that maps back to a table uses that table's metadata.
    /// </summary>
    [JsonIgnore]    
    public DBMetadata DBMetaData => ORMObject.GetDBMetadata(BaseTableName);

    [ModelAttributes(Field = "TABLE_NAME")]
    public string Name { get; set; }

    [ModelAttributes(Field = "TABLE_SCHEMA")]
    public string Schema { get; set; }


    public TableTypeEnum? TableType { get; set; }

    [JsonIgnore]
    public Dict<string, long> TableFieldsCharacterMaxLength { get; set; }
    public TableField[] TableFields { get; set; }

    public TableIndex[] TableIndices { get; set; }
    public TableIndexFK[] TableIndicesFK { get; set; }
    public TableIndexFK[] TableReferencedFK { get; set; }
    public TableIndexFK[] TableForeignKeys { get; set; }

    /// <summary>
    /// Does nothing for a blank cstring. A forced reload clears both the field list and the length
    /// map. The length map is rebuilt only when fields were found and no map exists yet.
    /// </summary>
    public void LoadTableFields(string cstring, bool forcereload)
    {
      if (string.IsNullOrWhiteSpace(cstring))
        return;

      if (forcereload)
      {
        TableFields = null;
        TableFieldsCharacterMaxLength = null;
      }

      if (TableFields == null)
      {
        Log.WriteLine("Loading fields for table " + Name, false, Log.DefaultLogFile);
        // A forced reload also skips the query cache (whose entries do not tell databases apart).
        // SQLite has no INFORMATION_SCHEMA: its connection reads the fields from the table itself.
        TableFields = conn is alneria.Connectivity.ConnSqlite ? conn.GetTable(Name, cstring, true)?.TableFields
          : conn.ORMListObject<TableField>(conn.GetTableWhereClause(cstring, Schema, table_type: null, tablename: Name), cstring: cstring, nocache: forcereload).ToArray();
      }

      // Only positive lengths are stored. For example, an nvarchar(50) column gives NAME → 50,
      // while an int column or a negative length is left out, so GetTableFieldMaxCharLength
      // returns -1 for it.
      if (TableFields != null && TableFieldsCharacterMaxLength == null)
      {
        TableFieldsCharacterMaxLength = new Dict<string, long>();

        foreach (var fld in TableFields)
        {
          if (fld.CHARACTER_MAXIMUM_LENGTH > 0)
            TableFieldsCharacterMaxLength[fld.NAME] = fld.CHARACTER_MAXIMUM_LENGTH;
        }
      }
    }

    public string BaseTableName => GetBaseTableName();

    (string baseName, TableTypeEnum type)? RestoreTableFromView()
    {
      // The name is translated only for a remote database whose server maps tables to views;
      // otherwise there is nothing to restore.
      if (ConnBase.RemoteDB && DbServer.TablesToViews)
      {
        return DbServer.RestoreTableFromView(Name);
      }
      else
        return null;
    }

    private string GetBaseTableName()
    {
      var restoredValues = RestoreTableFromView();
      // The restored name is used only when it is non-null and its type is Table; a name that
      // restores as a view keeps Name.
      if (restoredValues != null && restoredValues.Value.type == TableTypeEnum.Table && restoredValues.Value.baseName != null)
        return restoredValues.Value.baseName;
      
      return Name;
    }

    /// <summary>
    /// The steps run in a fixed order: index rows, then fields (needed for linking), then this
    /// table's own foreign keys, then TableIndicesFK. Each list is kept unless forcereload clears
    /// it first.
    /// </summary>
    public void LoadTableIndices(string cstring, bool forcereload)
    {
      if (string.IsNullOrWhiteSpace(cstring))
        return;

      if (forcereload)
        TableIndices = null;

      TableIndices = TableIndices ?? conn.ORMListObject<TableIndex>(conn.GetTableWhereClause(cstring, Schema, table_type: null, tablename: Name), cstring: cstring, nocache: forcereload).ToArray();
      // Fields are loaded here because the linking loop below searches TableFields.
      if (TableFields == null || !TableFields.Any())
        LoadTableFields(cstring, forcereload);
      // Only index rows that are not yet linked are matched. A column name with no matching field
      // leaves TableField null, which CaclStats later reads.
      foreach (var idx in TableIndices.Where(x => x.TableField == null))
      {
        idx.TableField = TableFields.FirstOrDefault(x => x.NAME.EqNoCase(idx.COLUMN_NAME));
      }


      if (forcereload)
      {
        TableForeignKeys = null;
      }

      // Keeps only rows whose owning table is this base table and that name a referenced table.
      TableForeignKeys = TableForeignKeys ?? conn.LoadTableFk(this, null, cstring, forcereload).WhereToArray(x => x.TABLE_NAME.EqNoCase(BaseTableName) && !x.REFERENCED_TABLE_NAME.IsEmpty());
      TableForeignKeys.ToList().ForEach(x => x.LoadForeignKeyObjects(forcereload, this, cstring));

      if (forcereload)
        TableIndicesFK = null;

      if (TableIndicesFK == null)
      {
        // For a view, rows are filtered by the base table name. For a table, every row with a
        // referenced table is kept, whatever its owning table.
        if (TableType == TableTypeEnum.View)
        {
          TableIndicesFK = conn.LoadTableFk(this, null, cstring, forcereload).WhereToArray(x => x.TABLE_NAME.EqNoCase(BaseTableName));
        }
        else
        {
          TableIndicesFK = conn.LoadTableFk(this, null, cstring, forcereload).Where(x => x.REFERENCED_TABLE_NAME != null).ToArray();
        }
      }
      // Unlike the call for TableForeignKeys, this always passes false for forcereload.
      TableIndicesFK.ToList().ForEach(x => x.LoadForeignKeyObjects(false, this, cstring));
    }

    /// <summary>
    /// Does nothing when there is no metadata for the base table. It keeps rows from other tables
    /// that point at this base table. It then attaches each metadata relationship to the row
    /// matching its referencing table, FK column and referenced table, all case-insensitively; a
    /// relationship with no matching row is skipped.
    /// </summary>
    public void LoadTableReferencedFK(TableTypeEnum? tableType = null, string cstring = null, bool forcereload = false)
    {
      var dbmetadata = this.DBMetaData;
      if (dbmetadata != null)
      {
        TableReferencedFK = conn.LoadTableFk(null, this, cstring, forcereload).WhereToArray(x => !x.TABLE_NAME.IsEmpty() && x.REFERENCED_TABLE_NAME.EqNoCase(BaseTableName));

        var relsList = dbmetadata.GetRelsAsReferenced();
        if (relsList != null)
        {
          foreach (var rel in relsList)
          {
            var fk1 = TableReferencedFK.FirstOrDefault(x => x.TABLE_NAME.EqNoCase(rel.ReferencingSchema.BaseTableName) && 
              x.COLUMN_NAME.EqNoCase(rel.FKFieldName) &&
              x.REFERENCED_TABLE_NAME.EqNoCase(rel.ReferencedSchema.BaseTableName));
            fk1?.SetRelationshipInfo(rel);
          }
        }
      }
    }

    public string WhereClause { get; set; }

    public int LastCountedNoRecords { get; private set; }
    public int LastCountedNoNonVisibleRecords { get; private set; }
    public int LastCountedNoVisibleRecords { get; private set; }

    private int CountRecordsBase(string cstring, DbParameter[] dbparams, params string[] whereClauses)
    {
      if (WhereClause != null)
        whereClauses = new string[] { WhereClause }.Concat(whereClauses ?? new string[] { }).ToArray();

      string where = null;
      if (whereClauses != null && whereClauses.Length > 0)
        where = whereClauses.ToText(" AND ", removeempty: true);
      if (where != null)
        where = " WHERE " + where;

      var ret = conn.Result_QueryScriptList(new string[]
        {
          "SELECT count(*) AS _count",
          $"FROM  [{Name}]",
          where
        }.ToTextLines(), dbparams, cstring);

      if (ret.HasErrors)
        return -1;

      var first = ret.Object.FirstOrDefault();
      // The count value is converted to int through the connection, whatever numeric type the
      // driver returned.
      return conn.EnsureCast<int>(first["_count"]);
    }
    /// <summary>
    /// Runs two filtered counts; the overall total is their sum rather than a third query.
    /// </summary>
    public void SetAllCountedNoRecords(string cstring, string where = null)
    {
      LastCountedNoVisibleRecords = CountRecords(cstring, where, true);
      LastCountedNoNonVisibleRecords = CountRecords(cstring, where, false);
      LastCountedNoRecords = LastCountedNoVisibleRecords + LastCountedNoNonVisibleRecords;
    }
    /// <summary>
    /// Adds the visibility filter only when visibleValue is given and the metadata defines a
    /// visible key field. The result is stored in the matching LastCounted property: null sets the
    /// total, true the visible count, and false the non-visible count.
    /// </summary>
    public int CountRecords(string cstring, string where = null, bool? visibleValue = null, DBParameters dbparams = null)
    {
      string visibleWhere = null;
      if (visibleValue != null && DBMetaData?.VisibleKeyField != null)
      {
        // A caller-supplied parameter list is added to in place, so it also holds the visibility
        // parameter after the call.
        dbparams = dbparams ?? new DBParameters(Db);
        var visibleParam = Db.SetDbParameter<bool>(DBMetaData.VisibleKey, visibleValue.Value);
        dbparams.Add(visibleParam);
        visibleWhere = Db.ToSqlWhereClause(new DbParameter[] { visibleParam });
      }

      var ret = CountRecordsBase(cstring, dbparams?.ToArray(), where, visibleWhere);

      if (visibleValue == null)
        LastCountedNoRecords = ret;
      else if (visibleValue == true)
        LastCountedNoVisibleRecords = ret;
      else
        LastCountedNoNonVisibleRecords = ret;
      return ret;
    }

    // table stats

    public long RowMaxSize { get; set; }
    public int RowMaxSizeFixed { get; set; }
    public int UnknownColumnSize { get; set; }
    public long TotalTableMaxSize { get; set; }
    public int TotalTableMaxSizeFixed { get; set; }
    public long TotalIndicesMaxSize { get; set; }
    public int TotalIndicesMaxSizeFixed { get; set; }

    public int TotalTableCurrentSizeAll { get; set; }
    public int TotalTableCurrentSizeFixed { get; set; }

    /// <summary>
    /// Requires TableFields and TableIndices to be loaded and every index linked to a field.
    /// Example: an int column (5) and an nvarchar(50) column (101) give RowMaxSize 106, so 10
    /// records give TotalTableMaxSize 1060. Only the int counts toward RowMaxSizeFixed (5, so 50 in
    /// total). Each index row adds its column size with overhead times its CARDINALITY.
    /// </summary>
    public void CaclStats(string cstring)
    {
      SetAllCountedNoRecords(cstring);

      UnknownColumnSize = TableFields.Sum(x => x.UnknownColumnSize);
      RowMaxSize = TableFields.Sum(x => x.ColumnSizeWithOverhead);
      RowMaxSizeFixed = TableFields.Sum(x => x.FixedColumnSizeWithOverhead);
      TotalIndicesMaxSize = TableIndices.Sum(x => x.TableField.ColumnSizeWithOverhead * x.CARDINALITY);
      TotalTableMaxSize = RowMaxSize * LastCountedNoRecords;
      TotalTableMaxSizeFixed = RowMaxSizeFixed * LastCountedNoRecords;

      // Measured sizes are taken only when there are records. Each column's data length is summed
      // over all rows in one query, and the first result row is then totalled.
      if (LastCountedNoRecords > 0)
      {
        var countColumns = TableFields
           .Select(x => $"{x.DataLength_SQLExpr()} as [len_{x.NAME}]");

        var columnsFixed = TableFields
                    .Where(x => x.FixedColumnSize > 0);

        var countColumnsFixed = columnsFixed
            .Select(x => $"{x.DataLength_SQLExpr()} as [len_{x.NAME}]");

        var resultSizeAll = Configuration.conn.QueryScriptList("SELECT " + string.Join(", ", countColumns) + " FROM " + Name, null, cstring).FirstOrDefault();
        // Only int values are added; a value of any other type, or null, counts as 0.
        TotalTableCurrentSizeAll = resultSizeAll.Sum(x => x.Value is int val ? val : 0);

        var resultSizeFixed = Configuration.conn.QueryScriptList("SELECT " + string.Join(", ", countColumnsFixed) + " FROM " + Name, null, cstring).FirstOrDefault();
        TotalTableCurrentSizeFixed = resultSizeFixed.Sum(x => x.Value is int val ? val : 0);
      }
    }

    /// <summary>
    /// Computed once and cached. Missing fields or indices are force-loaded using the connection's
    /// default cs. The first index row flagged as primary is preferred; otherwise the field named
    /// by the metadata's PrimaryKeyField is used.
    /// </summary>
    [JsonIgnore]
    public TableField PK_TableField
    {
      get
      {
        if (pk_tablefield == null)
        {
          string cs = conn.GetCS(false, null);

          if (TableFields == null)
            LoadTableFields(cs, forcereload: true);

          if (TableIndices == null)
            LoadTableIndices(cs, forcereload: true);

          // For a composite primary key, the first matching row in TableIndices decides the field.
          var pkTableIndex = TableIndices.FirstOrDefault(x => x.IsPrimaryKey);
          pk_tablefield = pkTableIndex?.TableField;

          if (pkTableIndex == null || pk_tablefield == null)
          {
            // compatibility bellow
            var pkname = TableFields?.Any() != true ? null : DBMetaData?.PrimaryKeyField;

            if (pkname != null)
              pk_tablefield = TableFields.FirstOrDefault(x => x.NAME != null && x.NAME.EqNoCase(pkname));
          }
          else if (pk_tablefield == null)
            pk_tablefield = pkTableIndex.TableField;
        }

        return pk_tablefield;
      }
    }
    private TableField pk_tablefield = null;

    public DbServerDetails DbServer => Configuration.conn.DbServer;
    /// <summary>
    /// Returns the current largest primary key value below the boundary from
    /// ConnBase.GetMaxInternalCode, not an incremented one. For example, with boundary 1000 and
    /// keys 5, 12 and 2000, Object is 12. An empty range gives NULL, and a value that is neither
    /// int nor long leaves Object unset.
    /// </summary>
    public Result<long> GetNextInternalCode(string cstring)
    {
      Result<long> ret = new Result<long>();

      int boundaryCode = ConnBase.GetMaxInternalCode(Name);

      var maxRecord = conn.QueryScriptList($@"
    SELECT    MAX({PK_TableField.NAME}) as maxcode
    FROM      [{Name}]
    WHERE     [{PK_TableField.NAME}] < {boundaryCode}", null, cstring, true);

      if (maxRecord != null)
      {
        var first = maxRecord.FirstOrDefault();
        if (first.ContainsKey("maxcode"))
        {
          object val = first["maxcode"];
          if (val is int intVal)
            ret.Object = intVal;
          else if (val is long longVal)
            ret.Object = longVal;
        }
      }
      return ret;
    }

    internal bool HasTableField(string columnname)
    {
      return GetTableField(columnname) != null;
    }
    internal TableField GetTableField(string columnname)
    {
      // Needs TableFields loaded; TableFieldExists is the variant that returns null when they are
      // not.
      return TableFields.FirstOrDefault(x => x.NAME.EqNoCase(columnname));
    }
    public bool IsUserEntity()
    {
      return ConnBase.IsUserEntity(Name);
    }

    /// <summary>
    /// Returns -1 both when the length map was never built and when the column has no positive
    /// maximum length.
    /// </summary>
    internal long GetTableFieldMaxCharLength(TableField fieldinfo)
    {
      if (TableFieldsCharacterMaxLength == null)
        return -1;

      if (TableFieldsCharacterMaxLength.ContainsKey(fieldinfo.NAME))
        return TableFieldsCharacterMaxLength[fieldinfo.NAME];

      return -1;
    }

    public TableField TableFieldExists(string fieldName)
    {
      if (TableFields == null)
        return null;

      return TableFields.FirstOrDefault(x => x.NAME.EqNoCase(fieldName));
    }

    #region user records where clause
    /// <summary>
    /// Replaces any existing WhereClause, which then applies to every later count on this table.
    /// </summary>
    public void SetUserRecordsWhereClause()
    {
      this.WhereClause = this.conn.GetUserRecordsWhereClause(this.DBMetaData);
    }
    #endregion
  }

  [ClassAttributes(TableName = "INFORMATION_SCHEMA.COLUMNS")]
  public class TableField : ORMObject, IDescription
  {
    public TableField()
    {
      Code = -1;
    }
    public TableField(Dict row) : base(row)
    {

    }
    public string Description => $"{TABLE_NAME}.{NAME} ({DATA_TYPE})";

    [ModelAttributes(Field = "TABLE_SCHEMA")]
    public string TABLE_SCHEMA { get; set; }

    [ModelAttributes(Field = "TABLE_NAME")]
    public string TABLE_NAME { get; set; }

    [ModelAttributes(Field = "COLUMN_NAME")]
    public string NAME { get; set; }

    [ModelAttributes(Field = "ORDINAL_POSITION")]
    public int ORDINAL_POSITION { get; set; }

    private string _column_default = null;
    [ModelAttributes(Field = "COLUMN_DEFAULT")]
    public string _COLUMN_DEFAULT { get; set; }
    /// <summary>
    /// Normalized once against SqlDBType and cached. A null raw default stays null, and later
    /// changes to _COLUMN_DEFAULT after the first read are not picked up.
    /// </summary>
    public string COLUMN_DEFAULT
    {
      get
      {
        if (_column_default == null && _COLUMN_DEFAULT != null)
        {
          _column_default = Db.NormalizeDefaultValue(_COLUMN_DEFAULT, this.SqlDBType);
        }
        return _column_default;
      }
    }

    [ModelAttributes(Field = "IS_NULLABLE")]
    public string IsNullableText { get; set; }
    /// <summary>
    /// Matches "YES" in any letter case; every other text means not nullable.
    /// </summary>
    public bool IS_NULLABLE => IsNullableText.ToLower() == "yes";

    [ModelAttributes(Field = "DATA_TYPE")]
    public string DATA_TYPE { get; set; }
    public object DbType  => Db.GetDefaultDbType(DATA_TYPE);

    private SqlDbType? _sqlDbType = null;
    /// <summary>
    /// Computed once; a DATA_TYPE that Db cannot map falls back to NVarChar.
    /// </summary>
    public SqlDbType SqlDBType
    {
      get
      {
        if (_sqlDbType == null)
        {
          var _mappedvalue = Db.GetDbType<SqlDbType>(DATA_TYPE);
          if (_mappedvalue != null)
            _sqlDbType = _mappedvalue;
          else
            _sqlDbType = SqlDbType.NVarChar;
        }

        return _sqlDbType.Value;
      }
    }

    [ModelAttributes(Field = "CHARACTER_MAXIMUM_LENGTH")]
    public long CHARACTER_MAXIMUM_LENGTH { get; set; }

    [ModelAttributes(Field = "CHARACTER_OCTET_LENGTH")]
    public long CHARACTER_OCTET_LENGTH { get; set; }

    public bool IsNText => DATA_TYPE.ToLower() == "ntext" || DATA_TYPE.ToLower() == "text";

    /// <summary>
    /// 1 for a type that the ColumnSize switch does not know, so summing it over a table counts
    /// such columns.
    /// </summary>
    public int UnknownColumnSize => ColumnSize == 0 ? 1 : 0;
    /// <summary>
    /// Adds one byte of overhead to each sized column: int 4 → 5 and nvarchar(50) 100 → 101. An
    /// nvarchar whose maximum length is -1 gives -2 and so 0.
    /// </summary>
    public long ColumnSizeWithOverhead => ColumnSize <= 0 ? 0 : ColumnSize + 1;
    public int FixedColumnSizeWithOverhead => FixedColumnSize <= 0 ? 0 : FixedColumnSize + 1;

    ConnBase conn=> Configuration.conn;

    /// <summary>
    /// An aggregate over all rows that treats a null length as 0; CaclStats aliases it per column.
    /// </summary>
    public string DataLength_SQLExpr()
    {
      return $"SUM(COALESCE({conn.DataLengthSQLText(NAME)}, 0))";
    }

    /// <summary>
    /// Byte estimates per type; the n-types count two bytes per character, and any unlisted type
    /// gives 0.
    /// </summary>
    public long ColumnSize
    {
      get
      {
        switch (DATA_TYPE.ToLower())
        {
          case "tinyint": return 1;
          case "bit": return 1;
          case "smallint": return 2;
          case "int": return 4;
          case "bigint": return 8;
          case "datetime": return 8;
          case "money": return 8;
          case "float": return 8;
          case "nvarchar": return CHARACTER_MAXIMUM_LENGTH * 2;
          case "nchar": return CHARACTER_MAXIMUM_LENGTH * 2;
          case "varchar": return CHARACTER_MAXIMUM_LENGTH;
          case "char": return CHARACTER_MAXIMUM_LENGTH;

          default: return 0;
        }
      }
    }
    /// <summary>
    /// Only the fixed-width types; character types give 0 here, unlike in ColumnSize.
    /// </summary>
    public int FixedColumnSize
    {
      get
      {
        switch (DATA_TYPE.ToLower())
        {
          case "tinyint": return 1;
          case "bit": return 1;
          case "smallint": return 2;
          case "int": return 4;
          case "bigint": return 8;
          case "datetime": return 8;
          case "money": return 8;
          case "float": return 8;

          default: return 0;
        }
      }
    }
  }

  /// <summary>
  /// MySQL has no INDEXES view, so its index rows come from STATISTICS.
  /// </summary>
  [ClassAttributes(TableName = "INFORMATION_SCHEMA.INDEXES", TableNameMySql = "INFORMATION_SCHEMA.STATISTICS")]
  public class TableIndex : ORMObject, IDescription
  {
    public TableIndex()
    {
      Code = -1;
    }
    public TableIndex(Dict row) : base(row)
    {

    }

    public string Description => $"{INDEX_NAME} ({(IsPrimaryKey ? "PRIMARY" : "INDEX")})";

    [ModelAttributes(Field = "TABLE_SCHEMA")]
    public string TABLE_SCHEMA { get; set; }

    [ModelAttributes(Field = "TABLE_NAME")]
    public string TABLE_NAME { get; set; }

    [ModelAttributes(Field = "INDEX_NAME")]
    public string INDEX_NAME { get; set; }

    [ModelAttributes(Field = "PRIMARY_KEY")]
    public bool PRIMARY_KEY { get; set; }

    /// <summary>
    /// Also matches the index name "PRIMARY" (exact case), which MySQL uses for primary keys.
    /// </summary>
    public bool IsPrimaryKey => PRIMARY_KEY || INDEX_NAME == "PRIMARY";

    [ModelAttributes(Field = "UNIQUE")]
    public bool UNIQUE { get; set; }

    [ModelAttributes(Field = "ORDINAL_POSITION")]
    public int ORDINAL_POSITION { get; set; }

    [ModelAttributes(Field = "COLUMN_NAME")]
    public string COLUMN_NAME { get; set; }

    [ModelAttributes(Field = "CARDINALITY")]
    public int CARDINALITY { get; set; }

    /// <summary>
    /// Not read from the query; Table.LoadTableIndices sets it by matching COLUMN_NAME.
    /// </summary>
    public TableField TableField { get; set; }
  }
}
