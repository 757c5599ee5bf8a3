/*
 * Describes a foreign-key relation from a referencing model type to a referenced one. Each side's
 * DB metadata and table schema are resolved lazily and cached on first success. Two string keys
 * are built: Key from base table names and the FK field, and KeyUsingClass from type names and the
 * FK property. LoadAllRelationships fills the shared ORMObject.Relationships dictionary under Key.
 * The static lookups match that key by a "table." prefix or a "->table" suffix.
 */
using tornevo.Core.API.Utils;
using System;
using System.Collections.Generic;
using System.Linq;

namespace tornevo.Core.ORM.Model
{
    public class RelationshipInfo
    {
        /// <summary>
        /// The connection is read from Configuration on each access and is not held by the
        /// instance.
        /// </summary>
        private alneria.Connectivity.ConnBase conn => Configuration.conn;
        private Table _referencedSchema = null;
        /// <summary>
        /// The table is fetched once metadata with a table name exists. Until then the getter
        /// returns null and tries again on the next call.
        /// </summary>
        public Table ReferencedSchema
        {
            get
            {
                string tablename;
                if (_referencedSchema == null && (ReferencedDBMetadata != null) && (tablename = ReferencedDBMetadata.Table) != null)
                    _referencedSchema = conn.GetTable(tablename, null, false, null, alneria.Connectivity.TableTypeEnum.Table);
                return _referencedSchema;
            }
        }
        private DBMetadata _referencedDbMetadata = null;
        /// <summary>
        /// Metadata is cached only once it is non-null, so a null result from GetDBMetadata is
        /// retried on later calls.
        /// </summary>
        public DBMetadata ReferencedDBMetadata
        {
            get
            {
                if (_referencedDbMetadata == null && ReferencedType != null)
                    _referencedDbMetadata = ORMObject.GetDBMetadata(ReferencedType);
                return _referencedDbMetadata;
            }
        }
        public Type ReferencedType { get; set; }

        private Table _referencingSchema = null;
        public Table ReferencingSchema
        {
            get
            {
                string tablename;
                if (_referencingSchema == null && (ReferencingDBMetadata != null) && (tablename = ReferencingDBMetadata.Table) != null)
                    _referencingSchema = conn.GetTable(tablename, null, false, null, alneria.Connectivity.TableTypeEnum.Table);
                return _referencingSchema;
            }
        }
        private DBMetadata _referencingDBMetadata = null;
        public DBMetadata ReferencingDBMetadata
        {
            get
            {
                if (_referencingDBMetadata == null && ReferencingType != null)
                    _referencingDBMetadata = ORMObject.GetDBMetadata(ReferencingType);
                return _referencingDBMetadata;
            }
        }
        public Type ReferencingType { get; set; }

        public RelationshipType RelType { get; set; }

        /// <summary>
        /// The constructor sets KeyUsingClass before Key so that debug messages from
        /// CreateKeyUsingSchema can reuse it. Building Key reads both schemas, which makes GetTable
        /// calls on the connection during construction.
        /// </summary>
        public RelationshipInfo(Type referencing, RelationshipType relationshipType, Type referenced, System.Reflection.PropertyInfo propInfo = null, ModelAttributes modelAttr = null)
        {
            ReferencingType = referencing;
            RelType = relationshipType;
            ReferencedType = referenced;
            FKFieldName = modelAttr?.Field;
            FKPropertyName = propInfo?.Name;
            KeyUsingClass = CreateKeyUsingType();
            Key = CreateKeyUsingSchema();
        }

        public string Key { get; set; }
        public string KeyUsingClass { get; set; }

        /// <summary>
        /// Produces a key shaped like referencing.fkfield-&gt;referenced, for example
        /// Orders.ord_cust-&gt;Customers. A missing part becomes an empty string and is logged, so
        /// the key can come out as ".-&gt;" and still be used.
        /// </summary>
        public string CreateKeyUsingSchema()
        {
            string referencing = ReferencingSchema?.BaseTableName;
            string referenced = ReferencedSchema?.BaseTableName;
            string fkfield = FKFieldName;
            if (referencing.IsEmpty()) LogDebug("Missing referencing schema.");
            if (referenced.IsEmpty()) LogDebug("Missing referenced schema.");
            if (fkfield.IsEmpty()) LogDebug("Missing FK field name.");
            return new string[] { referencing ?? "", ".", fkfield ?? "", "->", referenced ?? "" }.ToText("", true);
        }

        private void LogDebug(string otherText)
        {
            Log.WriteLineDebug($"Relationship {KeyUsingClass ?? CreateKeyUsingType()}: {otherText}", true);
        }

        /// <summary>
        /// Uses the C# property name instead of the DB field, for example
        /// MyApp.Order.Customer-&gt;MyApp.Customer.
        /// </summary>
        public string CreateKeyUsingType()
        {
            return new string[] { ReferencingType.FullName ?? "", ".", FKPropertyName ?? "", "->", ReferencedType.FullName ?? "" }.ToText("", true);
        }

        /// <summary>
        /// Selects relations whose Key starts with the given schema name followed by a dot.
        /// </summary>
        public static List<RelationshipInfo> GetByReferencingSchema(string referencing)
        {
            return ORMObject.Relationships.Where(p => IsReferencingSchema(p.Key, referencing)).SelectToList(x => x.Value);
        }
        /// <summary>
        /// True when the key ends with "-&gt;" plus the schema name, that is, when the schema is
        /// the referenced side.
        /// </summary>
        public static bool IsReferencedSchema(string keyUsingSchema, string schemaName)
        {
            if (!keyUsingSchema.IsEmpty() && keyUsingSchema.EndsWithNoCase($"->{schemaName}"))
                return true;
            return false;
        }

        /// <summary>
        /// Matches on the table's Name, whereas keys are built from BaseTableName.
        /// </summary>
        public static bool IsReferencedSchema(string keyUsingSchema, Table referenced)
            => IsReferencedSchema(keyUsingSchema, referenced?.Name);

        /// <summary>
        /// The instance check uses BaseTableName, but the static Table overload below uses Name.
        /// </summary>
        public bool IsReferencingSchema(Table referencing) => !Key.IsEmpty() && referencing.BaseTableName?.IsEmpty() == false && Key?.StartsWithNoCase(referencing.BaseTableName + ".") == true;
        public static bool IsReferencingSchema(string key, string schemaName)
        {
            if (!key.IsEmpty() && !schemaName.IsEmpty() && key.StartsWithNoCase($"{schemaName}."))
                return true;
            return false;
        }
        public static bool IsReferencingSchema(string key, Table table)
        {
            if (!key.IsEmpty() && table.Name?.IsEmpty() == false && key.StartsWithNoCase($"{table.Name}."))
                return true;
            return false;
        }
        public static List<RelationshipInfo> GetByReferencedSchema(string referenced)
        {
            return ORMObject.Relationships.Where(p => IsReferencedSchema(p.Key, referenced)).SelectToList(x => x.Value);
        }

        /// <summary>
        /// Returns early when relationships are already loaded, unless forceReload is set. It then
        /// replaces the dictionary and asks each attribute set of every model type for a relation.
        /// Null results are skipped, and TryAdd keeps the first relation for each key, so later
        /// duplicates are dropped.
        /// </summary>
        internal static void LoadAllRelationships(bool forceReload = false)
        {
            if (ORMObject.Relationships.Count > 0 && !forceReload)
                return;
            ORMObject.Relationships = new Dictionary<string, RelationshipInfo>();
            foreach (var (_type, dict) in ORMObject.ModelAttributes)
            {
                {   // Simple relationships (using FK)
                    List<RelationshipInfo> relationships =
                        dict.Select(x => x.Value.GetRelationshipInfo(_type, x.Key))
                        .Where(x => x != null)
                        .ToList();
                    foreach (var relation in relationships)
                        ORMObject.Relationships.TryAdd(relation.Key, relation);
                }
            }
        }

        public string FKPropertyName { get; set; }
        public string FKFieldName { get; set; }
        public ORMField FKORMField { get; set; }
    }
}
