using System;
using System.Collections.Generic;
using System.Data.SqlServerCe;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Newtonsoft.Json.Linq;
using tornevo.Core;
using tornevo.Core.API;
using tornevo.Core.ORM;
using tornevo.Core.ORM.Model;
using alneria.API.DBTasks.Upgrade;

namespace DaltaVio.DbInit
{
    /// <summary>
    /// Makes the program's base database Data/DB_INIT.sdf (beside the program) when it is not
    /// shipped: one table per table named by the model classes (ClassAttributes.TableName), with
    /// the primary key as an identity column and one column per bound model field, typed from
    /// its property; each table with versions (TableVersions) also gets its versions table. The
    /// first start copies this file into the user's data folder (Deployment.IsFirstRun). The file
    /// carries the trial password, as the shipped DB_INIT did (Conn.GetCS_INIT). The base rows
    /// that no step of the code makes (countries, VAT rates, categories, the internal customer,
    /// the voucher types the code names) and the columns that only raw SQL names come from
    /// Data/DB_INIT.json beside it; then the code's version steps run on the file, as they ran
    /// on the shipped one (columns, indexes, lists of values, messages, flows, roles).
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
                // The build takes minutes: it goes to a file of its own, which takes the base
                // database's name only when complete (a start cut short, or one beside it, finds
                // no half-built base database there).
                var building = file + "." + Guid.NewGuid().ToString("N") + ".tmp";
                try
                {
                    Build(building, InitPassword);
                    File.Move(building, file);
                }
                finally
                {
                    File.Delete(building);
                }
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
            Deployment.CreateDirectories(); // the build logs into the application's folder
            var cs = $"Data Source={file};Password={password};Persist Security Info=True";
            using (var engine = new SqlCeEngine(cs))
                engine.CreateDatabase();
            var seedfile = Path.Combine(Path.GetDirectoryName(file), SeedFilename);
            var seed = File.Exists(seedfile) ? JObject.Parse(File.ReadAllText(seedfile)) : new JObject();
            var steptables = (seed["stepTables"] as JArray)?.Select(t => (string)t).ToArray() ?? new string[0];
            using (var conn = new SqlCeConnection(cs))
            {
                conn.Open();
                foreach (var sql in SchemaScript(steptables))
                    Execute(conn, sql);
                Seed(conn, seed);
                StoreLayouts(conn);
            }
            RunUpgradeSteps(file);
        }

        /// <summary>
        /// The code's version steps (tornevo.Core.Upgrade and its classes), oldest version first: the
        /// once-per-database steps (columns, indexes, fixes) and the global-data steps (the master rows
        /// that the user databases copy from DB_INIT), then the steps after every upgrade. The user
        /// database steps (UpgradeMasterSingleDb) copy from DB_INIT and are not run on it.
        /// </summary>
        static void RunUpgradeSteps(string file)
        {
            var steps = SafeTypes(typeof(Upgrade).Assembly).Where(t => typeof(Upgrade).IsAssignableFrom(t))
                .SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                .Where(m => m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType == typeof(string))
                .Select(m => (method: m, attr: m.GetCustomAttributes(typeof(UpgradeDbAttribute), true).Cast<UpgradeDbAttribute>().FirstOrDefault()))
                .Where(m => m.attr != null && (m.attr.Kind & (UpgradeKind.OncePerDb | UpgradeKind.GlobalData | UpgradeKind.AfterUpgrade)) != 0)
                .Where(m => m.method.DeclaringType != typeof(Upgrade_2_05_77)) // the code's own test of the upgrade runner (it always throws)
                .OrderBy(m => VersionKey(m.attr.Version))
                .ThenBy(m => m.attr.Kind.HasFlag(UpgradeKind.OncePerDb) ? 0 : 1)
                .ToList();
            // The steps also reach the program's database and DB_INIT through the connection's
            // defaults: the program's database is this file, and DB_INIT (what the user database
            // steps copy from) a copy of its base rows.
            var conn = Configuration.conn;
            var settings = tornevo.Core.Properties.Settings.Default;
            var (otherdatasource, init_cs, password, datadirectory) = (conn.OtherDatasource, settings.DB_INITConnectionString, conn.Password, AppDomain.CurrentDomain.GetData("DataDirectory"));
            // The SQLite connection reads DB_INIT from the data folder (<DataDirectory>/Data): the copy goes in one of its own.
            var root = Path.Combine(Path.GetTempPath(), "DB_INIT_" + Guid.NewGuid().ToString("N"));
            var source = Path.Combine(Directory.CreateDirectory(Path.Combine(root, "Data")).FullName, Configuration.ConnDefaultDB_INITFilename);
            File.Copy(file, source, true);
            AppDomain.CurrentDomain.SetData("DataDirectory", root);
            conn.OtherDatasource = file;
            conn.Password = ""; // the file has the trial password
            settings[nameof(settings.DB_INITConnectionString)] = $"Data Source={source};Password=;Persist Security Info=True";
            try
            {
                LoadVoucherCopies(conn);
                foreach (var (method, attr) in steps)
                {
                    try
                    {
                        Log.WriteLine($"DB_INIT: {attr.Version} {method.DeclaringType.Name}.{method.Name}");
                        // Each step reads the rows the earlier ones wrote (a step checks for its
                        // record before it adds it), not the query cache of before.
                        tornevo.Core.Caching.CacheCommon.Clear();
                        method.Invoke(null, new object[] { conn.GetCS() });
                    }
                    catch (Exception e)
                    {
                        Log.WriteLine($"DB_INIT: {method.Name} failed: {e.InnerException ?? e}");
                    }
                }
                // A later step's text of a key replaces the earlier one (the step updates the row
                // it finds; run back to back here, some steps add a second row instead).
                conn.ExecuteScript("DELETE FROM [Messages] WHERE mess_code NOT IN (SELECT MAX(mess_code) FROM [Messages] GROUP BY mess_name, mess_lang)", conn.GetCS());
            }
            finally
            {
                conn.OtherDatasource = otherdatasource;
                conn.Password = password;
                settings[nameof(settings.DB_INITConnectionString)] = init_cs;
                AppDomain.CurrentDomain.SetData("DataDirectory", datadirectory);
                Directory.Delete(root, true);
                // The lists the steps read are of DB_INIT: the program reads them again from its own database.
                alneria.Connectivity.ConnBase.schemas.Clear();
                tornevo.Core.Caching.CacheCommon.Clear();
                tornevo.Core.PersistentData.CommonLists.ResetRoles();
                tornevo.Core.PersistentData.CommonLists.ResetRoleCapabilities();
                tornevo.Core.PersistentData.CommonLists.ResetCustomFields();
                tornevo.Core.PersistentData.ObjectLists.ResetListOfValues();
                tornevo.Core.PersistentData.CommonLists.ResetMessages();
                tornevo.Core.PersistentData.ObjectLists.ResetVoucherTypes();
                tornevo.Core.PersistentData.ObjectLists.ResetVoucherTypeRelated();
                tornevo.Core.PersistentData.ObjectLists.ResetItems();
                tornevo.Core.PersistentData.ObjectLists.ResetInvoiceTypeItems();
            }
        }

        /// <summary>
        /// The voucher copies' list values, as the program holds them (Data.Init) when a step makes a voucher
        /// type; read once DB_INIT is the build's copy (Data's first use reads DB_INIT).
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static void LoadVoucherCopies(alneria.Connectivity.ConnBase conn)
        {
            foreach (var c in conn.QueryScriptList("select lval_code, lval_name from [ListOfValues] where lval_visible = 1 and lval_typename = 'invoicecopy'", null, conn.GetCS(), true))
                tornevo.Core.Data.VoucherCopies[(VoucherCopiesEnum)Enum.Parse(typeof(VoucherCopiesEnum), (string)c["lval_name"], true)] = (int)c["lval_code"];
        }

        /// <summary>A version ("2.04.14b", "Master_2_01_25") as a sortable key.</summary>
        static string VersionKey(string version)
            => string.Join(".", System.Text.RegularExpressions.Regex.Matches(version ?? "", @"\d+").Cast<System.Text.RegularExpressions.Match>().Select(m => m.Value.PadLeft(4, '0')));

        /// <summary>The base rows beside the program (Data/DB_INIT.json): tables without a model class and columns, then rows.</summary>
        public const string SeedFilename = "DB_INIT.json";

        static void Seed(SqlCeConnection conn, JObject seed)
        {
            foreach (var t in (seed["schema"] as JObject)?.Properties() ?? Enumerable.Empty<JProperty>())
            {
                var columns = ((JObject)t.Value["columns"]).Properties().Select(c => new KeyValuePair<string, string>(c.Name, (string)c.Value)).ToList();
                if (t.Value["key"] != null)
                    Execute(conn, CreateTable(t.Name, (string)t.Value["key"], columns, null));
                else // a model table: the columns its raw SQL reads
                    foreach (var c in columns)
                        Execute(conn, $"ALTER TABLE [{t.Name}] ADD {ColumnDecl(c)}");
            }
            foreach (var t in (seed["rows"] as JObject)?.Properties() ?? Enumerable.Empty<JProperty>())
            {
                // The rows keep their codes (the lists and voucher types name each other by code).
                Execute(conn, $"SET IDENTITY_INSERT [{t.Name}] ON");
                foreach (JObject row in t.Value)
                {
                    var cols = row.Properties().ToList();
                    Execute(conn, $"INSERT INTO [{t.Name}] ({string.Join(", ", cols.Select(c => "[" + c.Name + "]"))}) VALUES ({string.Join(", ", cols.Select((c, i) => "@p" + i))})",
                        cols.Select(c => (c.Value as JValue)?.Value ?? DBNull.Value).ToArray());
                }
                Execute(conn, $"SET IDENTITY_INSERT [{t.Name}] OFF");
            }
        }

        /// <summary>
        /// The print layouts the code defines (004 API/Reports, 003 Header0_80), stored as the report
        /// designer stores a layout (SaveLayoutToXml, ORMReportStorage.SetData) in the Reports rows of the
        /// codes the program names them by (InvoiceFormEnum, InvoiceHeaderEnum): the A4 invoice and the
        /// 80mm header are the selected ones, which a new invoice prints on.
        /// </summary>
        static void StoreLayouts(SqlCeConnection conn)
        {
            var layouts = new (Enum code, ReportTypeEnum type, ReportPaperKindEnum kind, Func<DevExpress.XtraReports.UI.XtraReport> make)[] {
                (InvoiceFormEnum.FormA, ReportTypeEnum.Invoice, ReportPaperKindEnum.A4, () => new tornevo.Core.API.Reports.InvoiceReport()),
                (InvoiceFormEnum.FormB, ReportTypeEnum.Invoice, ReportPaperKindEnum.A5, () => new tornevo.Core.API.Reports.InvoiceReport_a5()),
                (InvoiceFormEnum.Form40mm, ReportTypeEnum.Invoice, ReportPaperKindEnum.Receipt40mm, () => new tornevo.Core.API.Reports.InvoiceReport_40()),
                (InvoiceHeaderEnum.Header80mm, ReportTypeEnum.Header, ReportPaperKindEnum.Receipt80mm, () => new tornevo.Core.API.Reports.Header0_80()),
                (InvoiceHeaderEnum.Header40mm, ReportTypeEnum.Header, ReportPaperKindEnum.Receipt40mm, () => new tornevo.Core.API.Reports.Header0_40()),
            };
            Execute(conn, "SET IDENTITY_INSERT [Reports] ON");
            foreach (var (code, type, kind, make) in layouts)
            {
                byte[] data;
                using (var report = make())
                using (var stream = new MemoryStream())
                {
                    report.SaveLayoutToXml(stream);
                    data = stream.ToArray();
                }
                var name = (code.GetType().GetField(code.ToString()).GetCustomAttribute(typeof(tornevo.Core.ORM.Model.Attributes.CommonAttribute)) as tornevo.Core.ORM.Model.Attributes.CommonAttribute)?.ShortDescription;
                Execute(conn, "INSERT INTO [Reports] ([repo_code], [repo_visible], [repo_type], [repo_paperkind], [repo_name], [repo_guid], [repo_data], [repo_selected]) VALUES (@p0, 1, @p1, @p2, @p3, @p4, @p5, @p6)",
                    new object[] { Convert.ToInt32(code), (int)type, (int)kind, name, Guid.NewGuid(), data, code.Equals(InvoiceFormEnum.FormA) || code.Equals(InvoiceHeaderEnum.Header80mm) });
            }
            Execute(conn, "SET IDENTITY_INSERT [Reports] OFF");
        }

        static void Execute(SqlCeConnection conn, string sql, object[] values = null)
        {
            try
            {
                using (var cmd = new SqlCeCommand(sql, conn))
                {
                    for (int i = 0; i < (values?.Length ?? 0); i++)
                        cmd.Parameters.AddWithValue("@p" + i, values[i]);
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception e)
            {
                Log.WriteLine($"DB_INIT: {e.Message}\n{sql}");
            }
        }

        /// <summary>
        /// The CREATE TABLE statements of the model: the model classes of the core and of the
        /// program, grouped by table (a table's columns are those of every class stored in it).
        /// </summary>
        public static List<string> SchemaScript(string[] steptables = null)
        {
            var assemblies = new[] { typeof(ORMObject).Assembly, typeof(DbInitBuilder).Assembly }.Distinct();
            var tables = new Dictionary<string, (string key, Dictionary<string, string> columns, string versions)>(StringComparer.OrdinalIgnoreCase);
            var references = new List<(string table, string column, Type type)>();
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
                // A class that takes its table from its base class (a report row, a user account)
                // adds only the table's own fields; the others come from the joins that read it.
                var own = Attribute.GetCustomAttribute(type, typeof(ClassAttributes), false) != null;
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
                    if (ma == null || string.IsNullOrWhiteSpace(ma.Field) || ma.IsCustomField || ma.UnboundFunction != null || !string.IsNullOrEmpty(ma.ExtraTable) || ma.NonUpdatable)
                        continue;
                    var field = ma.Field.Trim('[', ']');
                    var prefix = (t.key ?? meta.PrimaryKeyField)?.Split('_')[0] + "_";
                    if (!own && prefix != "_" && !field.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
                        continue;
                    if (field.Contains(" ") || field.Contains("(") || field.Contains("."))
                        continue;
                    if (!t.columns.ContainsKey(field))
                        t.columns[field] = SqlType(kv.Key.PropertyType, ma);
                    // The record a field names (ReferencedEntityType): a foreign key, where the field may hold
                    // none (null; a field that can't writes 0 for none, which no key would take).
                    if (ma.ReferencedEntityType != null && Nullable.GetUnderlyingType(kv.Key.PropertyType) != null)
                        references.Add((meta.Table, field, ma.ReferencedEntityType));
                }
            }

            // Columns the code keeps per user on the master tables (read by raw SQL and the upgrade
            // steps, no model field of their own).
            foreach (var (table, field) in alneria.Connectivity.ConnBase.UserEditableColumns)
                if (tables.TryGetValue(table, out var t) && !t.columns.ContainsKey(field))
                    t.columns[field] = field.Contains("favourite") ? "int" : field.Contains("machine_sign") || field.Contains("notactive") ? "bit" : "nvarchar(4000)";

            var script = new List<string>();
            foreach (var kv in tables.Where(x => !x.Key.Contains(".") && steptables?.Contains(x.Key, StringComparer.OrdinalIgnoreCase) != true).OrderBy(x => x.Key))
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
                var keys = references.Where(r => string.Equals(r.table, kv.Key, StringComparison.OrdinalIgnoreCase))
                    .Select(r => (r.column, table: ORMObject.GetDBMetadata(r.type)?.Table)).Distinct()
                    .Where(r => r.table != null && tables.TryGetValue(r.table, out var rt) && rt.key != null)
                    .Select(r => (r.column, r.table, key: tables[r.table].key)).ToList();
                script.Add(CreateTable(kv.Key, key, cols, null, keys));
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

        static string CreateTable(string table, string key, List<KeyValuePair<string, string>> columns, string versionsOf, List<(string column, string table, string key)> references = null)
        {
            var sb = new StringBuilder();
            sb.Append("CREATE TABLE [").Append(table).Append("] (");
            var parts = new List<string>();
            if (key != null)
                parts.Add($"[{key}] int IDENTITY({alneria.Connectivity.ConnBase.GetMaxInternalCode(table)},1) NOT NULL PRIMARY KEY"); // codes below the seed are the shipped rows
            // A new record is visible, and a flag is off, until a value is given: the start inserts
            // the owner and its options with only a key and reads them back as visible ones
            // (Deployment.CreateNewOwnerRecord), and the model unboxes flags as bool.
            parts.AddRange(columns.Select(ColumnDecl));
            // The keys of the records its fields name, as SQL CE keeps them (named <table>_<column>).
            parts.AddRange((references ?? new List<(string column, string table, string key)>()).Select(r =>
                $"CONSTRAINT [{table.ToLowerInvariant()}_{r.column}] FOREIGN KEY ([{r.column}]) REFERENCES [{r.table}] ([{r.key}])"));
            sb.Append(string.Join(", ", parts)).Append(")");
            return sb.ToString();
        }

        static string ColumnDecl(KeyValuePair<string, string> c)
            => $"[{c.Key}] {c.Value} NULL" + (c.Value != "bit" ? "" : c.Key.EndsWith("_visible", StringComparison.OrdinalIgnoreCase) ? " DEFAULT 1" : " DEFAULT 0");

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
