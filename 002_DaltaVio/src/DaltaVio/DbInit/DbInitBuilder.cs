using System;
using System.Collections.Generic;
using System.Data.SqlServerCe;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using tornevo.Core;
using tornevo.Core.API;
using tornevo.Core.ORM;
using tornevo.Core.ORM.Model;

namespace DaltaVio.DbInit
{
    /// <summary>
    /// Makes the program's base database Data/DB_INIT.sdf (beside the program) when it is not
    /// shipped: one table per table named by the model classes (ClassAttributes.TableName), with
    /// the primary key as an identity column and one column per bound model field, typed from
    /// its property; each table with versions (TableVersions) also gets its versions table. The
    /// first start copies this file into the user's data folder and the version upgrades then
    /// run on it (Deployment.IsFirstRun). The file carries the trial password, as the shipped
    /// DB_INIT did (Conn.GetCS_INIT).
    /// </summary>
    public static class DbInitBuilder
    {
        public const string InitPassword = "TRIAL_PASSWORD";

        /// <summary>Builds Data/DB_INIT.sdf when it is missing; its path, or null when nothing was needed.</summary>
        public static Result<string> EnsureDbInit()
        {
            var r = new Result<string>();
            try
            {
                var dir = Path.Combine(Configuration.startup_dir ?? AppDomain.CurrentDomain.BaseDirectory, "Data");
                var file = Path.Combine(dir, Configuration.ConnDefaultDB_INITFilename);
                if (File.Exists(file))
                    return r;
                Directory.CreateDirectory(dir);
                Build(file, InitPassword);
                r.Object = file;
            }
            catch (Exception e)
            {
                Log.Exc(e);
                r.AddException(e);
            }
            return r;
        }

        /// <summary>Creates the database file with every model table.</summary>
        public static void Build(string file, string password)
        {
            var cs = $"Data Source={file};Password={password};Persist Security Info=True";
            using (var engine = new SqlCeEngine(cs))
                engine.CreateDatabase();
            using (var conn = new SqlCeConnection(cs))
            {
                conn.Open();
                foreach (var sql in SchemaScript())
                {
                    try
                    {
                        using (var cmd = new SqlCeCommand(sql, conn))
                            cmd.ExecuteNonQuery();
                    }
                    catch (Exception e)
                    {
                        Log.WriteLine($"DB_INIT: {e.Message}\n{sql}");
                    }
                }
            }
        }

        /// <summary>
        /// The CREATE TABLE statements of the model: the model classes of the core and of the
        /// program, grouped by table (a table's columns are those of every class stored in it).
        /// </summary>
        public static List<string> SchemaScript()
        {
            var assemblies = new[] { typeof(ORMObject).Assembly, typeof(DbInitBuilder).Assembly }.Distinct();
            var tables = new Dictionary<string, (string key, Dictionary<string, string> columns, string versions)>(StringComparer.OrdinalIgnoreCase);
            foreach (var type in assemblies.SelectMany(SafeTypes))
            {
                if (!typeof(ORMObject).IsAssignableFrom(type) || type.IsGenericTypeDefinition)
                    continue;
                if (Attribute.GetCustomAttribute(type, typeof(ClassAttributes), true) is not ClassAttributes)
                    continue;
                DBMetadata meta;
                try { meta = ORMObject.GetDBMetadata(type); }
                catch (Exception) { continue; }
                if (string.IsNullOrEmpty(meta?.Table) || meta.TableType == alneria.Connectivity.TableTypeEnum.View || !string.IsNullOrEmpty(meta.IsTableVersionsOf))
                    continue;
                if (!tables.TryGetValue(meta.Table, out var t))
                {
                    t = (meta.PrimaryKeyField, new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase), meta.TableVersions);
                    tables[meta.Table] = t;
                }
                if (t.key == null && meta.PrimaryKeyField != null)
                    tables[meta.Table] = t = (meta.PrimaryKeyField, t.columns, t.versions ?? meta.TableVersions);
                else if (t.versions == null && meta.TableVersions != null)
                    tables[meta.Table] = t = (t.key, t.columns, meta.TableVersions);

                Dictionary<PropertyInfo, AllAttrs> props;
                try { props = meta.PropertyAttributes; }
                catch (Exception) { continue; }
                foreach (var kv in props)
                {
                    var ma = kv.Value?.ModelAttr;
                    if (ma == null || string.IsNullOrWhiteSpace(ma.Field) || ma.IsCustomField || ma.UnboundFunction != null || !string.IsNullOrEmpty(ma.ExtraTable))
                        continue;
                    var field = ma.Field.Trim('[', ']');
                    if (field.Contains(" ") || field.Contains("(") || field.Contains("."))
                        continue;
                    if (!t.columns.ContainsKey(field))
                        t.columns[field] = SqlType(kv.Key.PropertyType, ma);
                }
            }

            var script = new List<string>();
            foreach (var kv in tables.Where(x => !x.Key.Contains(".")).OrderBy(x => x.Key))
            {
                var key = kv.Value.key;
                // A table whose classes name no key field: its "<prefix>_code" column is the key.
                if (key == null)
                {
                    var vis = kv.Value.columns.Keys.FirstOrDefault(c => c.EndsWith("_visible", StringComparison.OrdinalIgnoreCase));
                    var prefix = vis?.Substring(0, vis.Length - "_visible".Length);
                    key = kv.Value.columns.Keys.FirstOrDefault(c => prefix != null && string.Equals(c, prefix + "_code", StringComparison.OrdinalIgnoreCase))
                        ?? (prefix != null ? prefix + "_code" : null);
                }
                // The model reads visible records through "<key prefix>_visible".
                if (key != null)
                {
                    var visible = key.Replace("_code", "") + "_visible";
                    if (!kv.Value.columns.ContainsKey(visible))
                        kv.Value.columns[visible] = "bit";
                }
                var cols = kv.Value.columns.Where(c => !string.Equals(c.Key, key, StringComparison.OrdinalIgnoreCase)).ToList();
                if (key == null && cols.Count == 0)
                    continue;
                script.Add(CreateTable(kv.Key, key, cols, null));
                if (!string.IsNullOrEmpty(kv.Value.versions) && !tables.ContainsKey(kv.Value.versions))
                {
                    // The versions table keeps every state of a record: its own identity, the
                    // record's columns (the record key among them) and the user who saved it.
                    var vcols = kv.Value.columns.ToList();
                    if (key != null && !vcols.Any(c => string.Equals(c.Key, key, StringComparison.OrdinalIgnoreCase)))
                        vcols.Insert(0, new KeyValuePair<string, string>(key, "int"));
                    if (!vcols.Any(c => c.Key == DBMetadata.UserIdField))
                        vcols.Add(new KeyValuePair<string, string>(DBMetadata.UserIdField, "int"));
                    script.Add(CreateTable(kv.Value.versions, DBMetadata.VersionIdField, vcols.Where(c => c.Key != DBMetadata.VersionIdField).ToList(), key));
                }
            }
            return script;
        }

        static IEnumerable<Type> SafeTypes(Assembly a)
        {
            try { return a.GetTypes(); }
            catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); }
        }

        static string CreateTable(string table, string key, List<KeyValuePair<string, string>> columns, string versionsOf)
        {
            var sb = new StringBuilder();
            sb.Append("CREATE TABLE [").Append(table).Append("] (");
            var parts = new List<string>();
            if (key != null)
                parts.Add($"[{key}] int IDENTITY(1,1) NOT NULL PRIMARY KEY");
            // A new record is visible, and a flag is off, until a value is given: the start inserts
            // the owner and its options with only a key and reads them back as visible ones
            // (Deployment.CreateNewOwnerRecord), and the model unboxes flags as bool.
            foreach (var c in columns)
                parts.Add($"[{c.Key}] {c.Value} NULL" + (c.Value != "bit" ? "" : c.Key.EndsWith("_visible", StringComparison.OrdinalIgnoreCase) ? " DEFAULT 1" : " DEFAULT 0"));
            sb.Append(string.Join(", ", parts)).Append(")");
            return sb.ToString();
        }

        /// <summary>
        /// The column type of a property (enums as integers unless stored by name; their first
        /// value until one is given, as the model unboxes them, e.g. Customer.IsIndividualMethod).
        /// </summary>
        static string SqlType(Type t, ModelAttributes ma)
        {
            t = Nullable.GetUnderlyingType(t) ?? t;
            if (t.IsEnum) return ma.SaveEnumAsString ? "nvarchar(100)" : "int DEFAULT 0";
            if (t == typeof(string)) return "nvarchar(4000)";
            if (t == typeof(int) || t == typeof(short) || t == typeof(byte)) return "int";
            if (t == typeof(long)) return "bigint";
            if (t == typeof(bool)) return "bit";
            if (t == typeof(decimal)) return "numeric(18,6)";
            if (t == typeof(double) || t == typeof(float)) return "float";
            if (t == typeof(DateTime) || t == typeof(DateTimeOffset)) return "datetime";
            if (t == typeof(Guid)) return "uniqueidentifier";
            if (t == typeof(byte[])) return "image";
            if (typeof(ORMObject).IsAssignableFrom(t)) return "int"; // a reference to another record
            return "ntext";
        }
    }
}
