using tornevo.Core;
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.ORM;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.Logging;
using Newtonsoft.Json;
using System.Collections.Concurrent;
using System.Data;
using System.Data.Common;
using System.Drawing;
using System.Reflection;
using Tlk.API.Utils;

namespace alneria.Connectivity;

#pragma warning disable 8618
/// <summary>
/// Abstract database class to work with different databases using same interface
/// </summary>
public abstract class Db
{
    public static string[] CharactersToRemove = { "΅" };

    public long LastConnectionId { get; protected set; }
    public string LastConnectionString { get; protected set; }
    public int LastConnectionThreadId { get; protected set; }
    protected DbConnection dbConnection = null;

    private static readonly ConcurrentDictionary<string, DbConnection> _longLivedConnections = new ConcurrentDictionary<string, DbConnection>();
    private static readonly object _connectionLock = new object();

    /// <summary>
    /// Connection management strategy
    /// </summary>
    public enum ConnectionStrategy
    {
        Pooled = 0,
        LongLived = 1,
        /// <summary>A provider that hands out its connections itself (overrides both DbConnection methods).</summary>
        NoStrategy = 2,
    }

    /// <summary>
    /// Returns an open DbConnection object based on local or remote connections settings.
    /// Uses separate logic for long-lived connections (AppDomain.DataDirectory, SQL CE) 
    /// and pooled connections (SQL Server, MySQL, PostgreSQL, etc)
    /// </summary>
    /// <param name="s">connection string</param>
    /// <param name="forcenew">if true always create new connection, else try to reuse existing connection (not for long-lived connections)</param>
    /// <param name="reliability">custom reliability settings or default settings</param>
    /// <returns>open connection</returns>
    public abstract DbConnection DbConnection(string? s, bool forcenew = false, SqlConnectionSettings? reliability = null);

    /// <summary>
    /// Returns an open configured DbConnection based on local or remote connections settings.
    /// Does not distinguish between long-lived and pooled connections
    /// </summary>
    /// <param name="forcenew">if true always create new connection, else try to reuse existing connection</param>
    /// <returns>open connection</returns>
    public abstract DbConnection DbConnection(bool forcenew = false, SqlConnectionSettings? reliability = null);

    /// <summary>
    /// Creates a raw physical connection without any connection management logic
    /// </summary>
    /// <param name="connectionString">The connection string to use</param>
    /// <returns>A new physical DbConnection instance</returns>
    protected abstract DbConnection CreatePhysicalConnection(string connectionString);

    /// <summary>
    /// get db type enum corresponding to ado.net sqldatatype
    /// </summary>
    /// <param name="dataType">data type name in ado.net</param>
    /// <returns>db type enum</returns>
    public abstract object GetDefaultDbType(string dataType);

    /// <summary>
    /// get db type enum corresponding to ado.net sqldatatype
    /// </summary>
    /// <param name="dataType">data type name in ado.net</param>
    /// <typeparam name="TDbType">enumeration for db type</typeparam>
    /// <returns>db type enum</returns>
    public abstract TDbType GetDbType<TDbType>(string dataType) where TDbType : struct, Enum;

    /// <summary>
    /// new database command with specific connection
    /// </summary>
    /// <param name="p"></param>
    /// <param name="localConn"></param>
    /// <returns></returns>
    public abstract DbCommand DbCommand(string p, DbConnection localConn);

    /// <summary>
    /// new database command
    /// </summary>
    /// <returns></returns>
    public abstract DbCommand DbCommand();

    public abstract DbParameter DbParameter(string parameterName, SqlDbType dbType, int size, ParameterDirection direction, bool isNullable, byte precision, byte scale, string sourceColumn, DataRowVersion sourceVersion, object value);

    public abstract DBParameters SetParameters();

    /// <summary>
    /// new database parameter with value 
    /// </summary>
    /// <param name="parameterName"></param>
    /// <param name="value"></param>
    /// <returns></returns>
    public abstract DbParameter DbParameter(string parameterName, object value);

    /// <summary>
    /// new database parameter with value 
    /// </summary>
    /// <param name="parameterName"></param>
    /// <param name="value"></param>
    /// <returns></returns>
    public abstract DbParameter DbParameter(string parameterName, object value, SqlDbType SqlDbType);

    /// <summary>
    /// new database parameter with value CE/MYSQL etc.
    /// </summary>
    /// <param name="parameterName"></param>
    /// <param name="value"></param>
    /// <typeparam name="T"></typeparam>
    /// <returns></returns>
    public abstract T DbParameter<T>(string parameterName, object value, SqlDbType SqlDbType) where T : DbParameter;

    /// <summary>
    /// new database parameter
    /// </summary>
    /// <returns></returns>
    public abstract DbParameter DbParameter();

    /// <summary>
    /// new database adapter connection
    /// </summary>
    /// <returns></returns>
    public abstract DbDataAdapter DbDataAdapter();

    /// <summary>
    /// new database adapter command
    /// </summary>
    /// <param name="command"></param>
    /// <returns></returns>
    public abstract DbDataAdapter DbDataAdapter(DbCommand command);

    /// <summary>
    /// is datetime valid for target database
    /// </summary>
    /// <param name="datetime"></param>
    /// <returns></returns>
    public abstract bool IsValidDBDateTime(DateTime datetime);

    /// <summary>
    /// minimum date value for target database
    /// </summary>
    /// <returns></returns>
    public abstract DateTime DateTimeMinValue();

    public abstract SqlDbType ConvertToSqlDbType<TDbType>(TDbType sqlCeDataType) where TDbType : struct, Enum;

    /// <summary>
    /// Gets things like the database server version, thread number etc.
    /// </summary>
    /// <param name="conn"></param>
    /// <returns></returns>
    protected abstract long GetConnectionId(DbConnection conn);

    /// <summary>
    /// Gets the default connection settings for this database provider
    /// </summary>
    /// <returns>The connection settings for this provider</returns>
    public virtual SqlConnectionSettings GetDefaultConnectionSettings()
    {
        return SqlConnectionSettings.Default;
    }

    /// <summary>
    /// Determines the appropriate connection strategy based on the connection string
    /// </summary>
    /// <param name="connectionString">The database connection string</param>
    /// <returns>The appropriate connection strategy</returns>
    protected virtual ConnectionStrategy GetConnectionStrategy(string connectionString)
    {
        if (DetectSqlCe(connectionString))
        {
            return ConnectionStrategy.LongLived;
        }

        // For all other providers (SQL Server, MySQL, PostgreSQL, etc.), use pooled connections
        return ConnectionStrategy.Pooled;
    }

    /// <summary>
    /// Detects if this is a SQL CE connection based on connection string and provider
    /// </summary>
    /// <param name="connectionString">Connection string to check</param>
    /// <returns>True if this is a SQL CE connection</returns>
    protected virtual bool DetectSqlCe(string connectionString)
    {
        return connectionString != null &&
               (connectionString.Contains(".sdf") ||
                connectionString.Contains("SqlServerCe") ||
                connectionString.Contains("System.Data.SqlServerCe") ||
                this.GetType().Name.Contains("SqlCe"));
    }

    /// <summary>
    /// Gets the default connection string for this database provider
    /// </summary>
    /// <returns>Default connection string or empty string if not applicable</returns>
    protected virtual string GetDefaultConnectionString()
    {
        // Derived classes can override this to provide a default connection string
        return string.Empty;
    }

    /// <summary>
    /// Gets or creates a long-lived connection from the singleton cache
    /// </summary>
    /// <param name="connectionString">Connection string to use</param>
    /// <param name="forcenew">If true, creates a new connection instead of reusing cached ones</param>
    /// <returns>An open DbConnection</returns>
    protected virtual DbConnection GetOrCreateLongLivedConnection(string connectionString, bool forcenew = false)
    {
        if (string.IsNullOrEmpty(connectionString))
            throw new ArgumentException("Connection string cannot be null or empty");

        DbConnection existingConnection;

        if (forcenew)
        {
            // Create new connection without caching
            DbConnection newConnection = CreatePhysicalConnection(connectionString);
            LogConnection("New connection created (forcenew=true)", connectionString);
            return newConnection;
        }

        // Try to get existing connection
        if (_longLivedConnections.TryGetValue(connectionString, out existingConnection))
        {
            if (IsConnectionValid(existingConnection))
            {
                LogConnection("Reusing existing long-lived connection", connectionString);
                return existingConnection;
            }
            else
            {
                // Remove invalid connection and create new one
                _longLivedConnections.TryRemove(connectionString, out _);
                try
                {
                    existingConnection?.Dispose();
                }
                catch { }
                LogConnection("Removed invalid connection", connectionString);
            }
        }

        // Create and cache new connection
        lock (_connectionLock)
        {
            // Double-check pattern
            if (_longLivedConnections.TryGetValue(connectionString, out existingConnection) &&
                IsConnectionValid(existingConnection))
            {
                return existingConnection;
            }

            DbConnection newConnection = CreatePhysicalConnection(connectionString);
            _longLivedConnections[connectionString] = newConnection;

            LogConnection("New long-lived connection created and cached", connectionString);
            return newConnection;
        }
    }

    /// <summary>
    /// Creates a new pooled connection for SQL Server, MySQL, PostgreSQL, etc.
    /// </summary>
    /// <param name="connectionString">Connection string to use</param>
    /// <param name="forcenew">Not used for pooled connections</param>
    /// <returns>A new DbConnection from the respective provider</returns>
    protected virtual DbConnection CreatePooledConnection(string connectionString, bool forcenew = false)
    {
        // For pooled connections, let the ADO.NET provider handle connection pooling
        DbConnection newConnection = CreatePhysicalConnection(connectionString);

        LogConnection("New pooled connection created", connectionString);
        return newConnection;
    }

    /// <summary>
    /// Checks if a connection is valid and usable
    /// </summary>
    /// <param name="connection">Connection to validate</param>
    /// <returns>True if connection is valid and usable</returns>
    protected virtual bool IsConnectionValid(DbConnection connection)
    {
        try
        {
            return connection != null &&
                   connection.State != ConnectionState.Broken;
        }
        catch
        {
            return false;
        }
    }

    /// <summary>
    /// Logs connection creation and reuse for debugging purposes
    /// </summary>
    /// <param name="message">Log message</param>
    /// <param name="connectionString">Connection string (for identification)</param>
    protected virtual void LogConnection(string message, string connectionString)
    {
        if (DebugExtensions.IsLevel(DebugLevel.DebugAll))
            Console.WriteLine($"[{this.GetType().Name}] {message}");
    }

    /// <summary>
    /// Disposes all long-lived connections (useful for application shutdown)
    /// </summary>
    public static void DisposeAllLongLivedConnections()
    {
        foreach (var kvp in _longLivedConnections)
        {
            try
            {
                if (kvp.Value?.State == ConnectionState.Open)
                {
                    kvp.Value.Close();
                }
                kvp.Value?.Dispose();
            }
            catch (Exception ex)
            {
                Console.WriteLine($"Error disposing connection: {ex.Message}");
            }
        }

        _longLivedConnections.Clear();
    }

    /// <summary>
    /// Gets the number of active long-lived connections
    /// </summary>
    /// <returns>Number of cached connections</returns>
    public static int GetLongLivedConnectionCount()
    {
        return _longLivedConnections.Count;
    }

    /// <summary>
    /// Forces refresh of all long-lived connections (useful for connection string changes)
    /// </summary>
    public static void RefreshLongLivedConnections()
    {
        DisposeAllLongLivedConnections();
    }

    /// <summary>
    /// Core connection logic - now uses strategy pattern for connection management
    /// </summary>
    /// <param name="connectionString">Connection string to use</param>
    /// <param name="forcenew">If true, always creates a new connection</param>
    /// <param name="reliability">Custom connection settings (currently not used for long-lived connections)</param>
    /// <returns>An open DbConnection appropriate for the provider and connection type</returns>
    protected DbConnection GetConnectionInternal(string connectionString, bool forcenew = false, SqlConnectionSettings? reliability = null)
    {
        // Obsługa wspólnych transakcji - jeśli są aktywne i nie ma forcenew, użyj połączenia z transakcji
        if (!forcenew && ConnBase.CurrentTransaction != null && ConnBase.CurrentTransaction.Connection != null)
        {
            return ConnBase.CurrentTransaction.Connection;
        }

        // Process connection string if needed (resolve DataDirectory, etc.)
        connectionString = ProcessConnectionString(connectionString);

        // Determine connection strategy
        ConnectionStrategy strategy = GetConnectionStrategy(connectionString);

        switch (strategy)
        {
            case ConnectionStrategy.LongLived:
                return GetOrCreateLongLivedConnection(connectionString, forcenew);

            case ConnectionStrategy.Pooled:
                return CreatePooledConnection(connectionString, forcenew);

            default:
                throw new NotSupportedException($"Connection strategy {strategy} not supported");
        }
    }

    /// <summary>
    /// Processes connection string to resolve placeholders and configurations
    /// Can be overridden by derived classes for provider-specific processing
    /// </summary>
    /// <param name="connectionString">Raw connection string</param>
    /// <returns>Processed connection string</returns>
    protected virtual string ProcessConnectionString(string connectionString)
    {
        if (string.IsNullOrEmpty(connectionString))
            return connectionString;

        // Resolve DataDirectory placeholder for file-based connections
        if (connectionString.Contains("|DataDirectory|"))
        {
            connectionString = connectionString.Replace("|DataDirectory|",
                AppDomain.CurrentDomain.GetData("DataDirectory") as string ?? "");
        }

        return connectionString;
    }

    /// <summary>
    /// get db type enum corresponding to ado.net sqldatatype
    /// </summary>
    /// <param name="sqldbtype">data type name in ado.net</param>
    /// <typeparam name="TDbType">enumeration for db type</typeparam>
    /// <returns>db type enum</returns>
    public virtual object GetDbType<TEnum>(SqlDbType sqldbtype) where TEnum : struct, IConvertible => sqldbtype;

    public virtual string GetEnumDecl(bool nullable) => GetTypeDecl(SqlDbType.TinyInt, nullable: nullable);

    public virtual string GetEnumDecl<T>(bool nullable, T? defaultval = null) where T : struct, Enum
    {
        // A default is written only when the value is a defined member of T. It is stored as its
        // integer value, matching the TinyInt column. An undefined value gives no DEFAULT clause.
        string defval = defaultval.HasValue && EnumUtils.GetValueOrDefault<T>(defaultval.Value).HasValue ? Convert.ToInt32(defaultval.Value).ToString() : null;
        return GetTypeDecl(SqlDbType.TinyInt, nullable: nullable, defaultval: defval);
    }

    /// <summary>
    /// Generates type declaration for a column
    /// </summary>
    /// <param name="sqldbtype">SQL data type</param>
    /// <param name="nullable">Whether the column allows NULLs</param>
    /// <param name="maxlen">Maximum length (for string types)</param>
    /// <param name="defaultval">Default value for the column</param>
    /// <returns>SQL type declaration</returns>
    public virtual string GetTypeDecl(SqlDbType sqldbtype, bool? nullable, int? maxlen = null, string? defaultval = null)
    {
        var dbTypeDetails = GetDbTypeDetails(sqldbtype, maxlen);
        string decl = null;

        if (dbTypeDetails.HasValue)
        {
            var (typename, size, precision, scale) = dbTypeDetails.Value;
            decl = typename;

            // Add size/precision specification
            var sizeParams = new object[] { size, precision, scale }
                .Where(x => x != null);

            if (sizeParams.Any())
                decl += $"({string.Join(",", sizeParams.Select(x => x.ToString()))})";

            // Add NULL/NOT NULL constraint
            if (nullable.HasValue)
                decl += (nullable.Value ? " " : " NOT ") + "NULL";

            // Add default value
            if (defaultval != null)
            {
                // Normalize the default value before adding it
                string normalizedDefault = NormalizeDefaultValue(defaultval, sqldbtype, precision, scale);
                decl += $" DEFAULT({normalizedDefault})";
            }
        }

        return decl;
    }

    /// <summary>
    /// Normalizes default values for database column definitions
    /// </summary>
    /// <param name="defaultval">Raw default value</param>
    /// <param name="sqldbtype">SQL Server data type</param>
    /// <returns>Normalized default value</returns>
    public string NormalizeDefaultValue(string defaultval, SqlDbType sqldbtype, int? precision = null, int? scale = null)
    {
        if (sqldbtype == SqlDbType.Bit || sqldbtype == SqlDbType.NVarChar)
        {
            // Remove any parentheses for bit and string types
            defaultval = defaultval.Trim().Trim('(', ')');
        }

        return defaultval;
    }

    /// <summary>
    /// Gets database type details for a SQL data type
    /// </summary>
    /// <param name="SqlDbType">SQL data type</param>
    /// <param name="maxlen">Maximum length</param>
    /// <returns>Tuple with type name, size, precision, and scale</returns>
    public virtual (string typename, int? size, int? precision, int? scale)? GetDbTypeDetails(SqlDbType SqlDbType, int? maxlen)
    {
        var name = GetDbType<SqlDbType>(SqlDbType);
        return (name.ToString(), maxlen, null, null);
    }

    /// <summary>
    /// Sets a database parameter from an ORM field
    /// </summary>
    /// <param name="field">ORM field definition</param>
    /// <returns>Configured DbParameter</returns>
    public virtual DbParameter SetDbParameter(ORMField field)
    {
        var p = GetDbParameter(field, field.Value);
        field.DbParameter = p;
        return p;
    }

    /// <summary>
    /// Gets a database parameter for an ORM field
    /// </summary>
    /// <param name="field">ORM field definition</param>
    /// <returns>Configured DbParameter</returns>
    public virtual DbParameter GetDbParameter<T>(ORMField field, T? value = null) where T : struct, Enum
    {
        var p = DbParameter("@" + field.FieldAttributes.Field, value ?? field.Value, GetSqlType(field.PropertyInfo.PropertyType, false).Value);
        return p;
    }

    /// <summary>
    /// Gets a database parameter for an ORM field with input argument as value
    /// </summary>
    /// <param name="field">ORM field definition</param>
    /// <param name="value">value for parameter</param>
    /// <returns>Configured DbParameter</returns>
    public virtual DbParameter GetDbParameter<T>(ORMField field, T value)
    {
        var sqlType = GetSqlType(field.PropertyInfo.PropertyType, false, false);
        if (!sqlType.HasValue)
        {
            throw new InvalidOperationException($"Unable to determine SQL type for property type: {field.PropertyInfo.PropertyType}");
        }

        var p = DbParameter("@" + field.FieldAttributes.Field, (object)value ?? DBNull.Value, sqlType.Value);
        return p;
    }

    /// <summary>
    /// Sets a database parameter for an ORM field using input value and automactic type detection
    /// </summary>
    /// <param name="field">ORM field definition</param>
    /// <param name="value">value for parameter</param>
    /// <returns>Configured DbParameter</returns>
    public virtual DbParameter SetDbParameter<T>(ORMField field, T value)
    {
        // The field's current value wins over the argument, which is used only when the field
        // value is null.
        var p = DbParameter("@" + field.FieldAttributes.Field, field.Value ?? value, GetSqlType(field.PropertyInfo.PropertyType, false).Value);
        field.DbParameter = p;
        return p;
    }

    /// <summary>
    /// Gets database parameters collection for this provider
    /// </summary>
    /// <returns>Database parameters wrapper</returns>
    public virtual DBParameters DBParameters()
    {
        return new DBParameters(this);
    }

    /// <summary>
    /// Maps .NET type to SQL data type
    /// </summary>
    /// <param name="clrtype">.NET type</param>
    /// <param name="isntext">Use NText instead of NVarChar for strings</param>
    /// <param name="enumasstring">Treat enums as strings</param>
    /// <returns>Corresponding SQL Server data type</returns>
    public virtual SqlDbType? GetSqlType(Type clrtype, bool isntext = false, bool enumasstring = false)
    {
        if (clrtype == typeof(int) || clrtype == typeof(int?))
            return SqlDbType.Int;

        if (clrtype == typeof(bool) || clrtype == typeof(bool?))
            return SqlDbType.Bit;

        if (clrtype == typeof(DateTime) || clrtype == typeof(DateTime?))
            return SqlDbType.DateTime;

        if (clrtype == typeof(decimal) || clrtype == typeof(decimal?))
            return SqlDbType.Decimal;

        if (clrtype == typeof(double) || clrtype == typeof(double?))
            return SqlDbType.Float;

        if (clrtype == typeof(long) || clrtype == typeof(long?))
            return SqlDbType.BigInt;

        if (clrtype == typeof(byte?[]) || clrtype == typeof(byte[]))
            return SqlDbType.Image;

        if (clrtype == typeof(string) && !isntext)
            return SqlDbType.NVarChar;

        if (clrtype == typeof(string) && isntext)
            return SqlDbType.NText;

        if (clrtype == typeof(short) || clrtype == typeof(short?))
            return SqlDbType.SmallInt;

        if (clrtype == typeof(byte) || clrtype == typeof(byte?))
            return SqlDbType.TinyInt;

        if (clrtype == typeof(Guid) || clrtype == typeof(Guid?))
            return SqlDbType.UniqueIdentifier;

        if ((clrtype.IsEnum || clrtype.IsNullableEnum()) && !enumasstring)
            return SqlDbType.Int;

        if ((clrtype.IsEnum || clrtype.IsNullableEnum()) && enumasstring)
            return SqlDbType.NVarChar;

        if (clrtype == typeof(Image))
            return SqlDbType.Image;

        return null;
    }

    /// <summary>
    /// Creates SQL WHERE clause from database fields
    /// </summary>
    /// <param name="fields">Database fields</param>
    /// <param name="joinstr">Join string between conditions (default: comma)</param>
    /// <returns>SQL WHERE clause string</returns>
    public String ToSqlClause(IEnumerable<ORMField> fields, string joinstr = ", ")
    {
        var param = fields.Select(x => SetDbParameter(x)).ToArray();
        return ToSqlClause(param, joinstr);
    }

    /// <summary>
    /// Creates SQL WHERE clause from a single database field
    /// </summary>
    /// <param name="field">Database field</param>
    /// <returns>SQL WHERE clause string</returns>
    public String ToSqlClause(ORMField field)
    {
        return ToSqlClause(new DbParameter[] { SetDbParameter(field) });
    }

    /// <summary>
    /// Creates SQL WHERE clause from a single database parameter
    /// </summary>
    /// <param name="p">Database parameter</param>
    /// <returns>SQL WHERE clause string</returns>
    public String ToSqlClause(DbParameter p)
    {
        return ToSqlClause(new DbParameter[] { p });
    }

    /// <summary>
    /// Creates WHERE clause from parameters with AND as default join string
    /// </summary>
    /// <param name="param">Database parameters</param>
    /// <returns>WHERE clause string</returns>
    public string ToSqlWhereClause(params DbParameter[] param) => ToSqlClause(param, " AND ");

    /// <summary>
    /// Creates SQL WHERE clause from database parameters
    /// </summary>
    /// <param name="param">Database parameters</param>
    /// <param name="joinstr">Join string between conditions (default: comma)</param>
    /// <returns>SQL WHERE clause string</returns>
    public string ToSqlClause(DbParameter[] param, string joinstr = ", ")
    {
        // convert null to dbnull in parameters to be comapatible with ORM
        List<string> whereTops = new List<string>();

        foreach (var p in param)
        {
            if (p.Value == null) p.Value = DBNull.Value;

            if (p.ParameterName.StartsWith("@"))
                whereTops.Add(p.ParameterName.Replace("@", "") + " = " + p.ParameterName);
            else
                whereTops.Add(p.ParameterName + " = @" + p.ParameterName);

        }
        return string.Join(joinstr, whereTops.ToArray());
    }

    private SqlDbType[] sqldbtypes = null;

    public static SqlDbType[] SqlDbTypes = EnumUtils.GetAllValues<SqlDbType>();

    /// <summary>
    /// Replaces SQL Server data type names in SQL statements for cross-database compatibility
    /// </summary>
    /// <param name="part">SQL statement part to process</param>
    /// <param name="sqldbtypes">SQL Server data types to replace (null for default)</param>
    /// <typeparam name="TEnum">Enum type for database types</typeparam>
    /// <returns>Processed SQL statement with replaced data types</returns>
    public string ReplaceSqlDbTypes<TEnum>(string part, SqlDbType[] sqldbtypes = null) where TEnum : struct, IConvertible
    {
        sqldbtypes = sqldbtypes ?? SqlDbTypes;

        foreach (SqlDbType sqldb in sqldbtypes)
        {
            var rep_text = sqldb.ToString().ToLower();

            if (part.Contains(rep_text) &&
                  GetTypeDecl(sqldb, null) is string rep_val &&
                  rep_val != null)
            {
                part = part.Replace(" " + rep_text + " ", " " + rep_val + " ");
            }
        }

        return part;
    }

    /// <summary>
    /// Converts a value from database field to proper .NET type for ORM mapping
    /// </summary>
    /// <param name="ma">Model attributes</param>
    /// <param name="p">Property info</param>
    /// <param name="value_orig">Original database value</param>
    /// <returns>Converted value</returns>
    internal virtual object ConvertValue(ModelAttributes ma, PropertyInfo p, object value_orig)
    {
        object value = value_orig;

        // A string read into a non-string property is parsed by target type, in this order: enum,
        // nullable enum, Guid, DateTime, nullable DateTime, then JSON for any serializable type. A
        // date string TryParseAllDates cannot finish stays a string. All other raw values go to
        // the numeric and type-change branch.
        if (value is string && p.PropertyType != typeof(string))
        {
            if (p.PropertyType.IsEnum && value is string)
                value = Enum.Parse(p.PropertyType, value as string);
            else if (p.PropertyType.IsNullableEnum() && value is string)
                value = Enum.Parse(Nullable.GetUnderlyingType(p.PropertyType), value as string);
            else if (p.PropertyType == typeof(Guid) && (string)value is string gs)
                value = new Guid(gs);
            else if (p.PropertyType == typeof(DateTime))
            {
                var res = (value as string).TryParseAllDates();
                if (res.Finished)
                    value = res.Object.Item1;
            }
            else if (p.PropertyType.IsNullable() && Nullable.GetUnderlyingType(p.PropertyType) == typeof(DateTime))
            {
                var res = (value as string).TryParseAllDates();
                if (res.Finished)
                    value = res.Object.Item1;
            }
            // custom serialize objects (models)
            else if (p.PropertyType.IsSerializable && p.PropertyType != typeof(DateTime))
            {
                value = JsonConvert.DeserializeObject((string)value, p.PropertyType);
            }
        }
        else
        {
            // Integer seconds from midnight become a TimeSpan, for example 3600 gives one hour.
            // This is checked before the general type change, because Convert.ChangeType cannot
            // build a TimeSpan from an int.
            if ((p.PropertyType == typeof(TimeSpan) || (p.PropertyType.IsNullable() && Nullable.GetUnderlyingType(p.PropertyType) == typeof(TimeSpan))) && value is int intVal)
            {
                value = intVal.FromSecondsFromMidnight();
            }
            // changing type
            else if (!p.PropertyType.IsEnum && !p.PropertyType.IsNullableEnum() && p.PropertyType != value.GetType())
            {
                Type underlying_type = Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType;
                value = Convert.ChangeType(value, underlying_type);
            }
            // conversion from byte, int, short to enum
            else if (!p.PropertyType.IsEnum && p.PropertyType.IsNullableEnum() && (new Type[] { typeof(byte), typeof(int), typeof(short) }).Contains(value.GetType()))
            {
                value = Enum.ToObject(Nullable.GetUnderlyingType(p.PropertyType), value);
            }
            // conversion from bigint (long) to standard int 
            else if (p.PropertyType == typeof(int) && value is long l)
            {
                value = Convert.ToInt32(l);
            }
            // convert all integer and floating point types to decimal
            else if ((p.PropertyType == typeof(decimal) || p.PropertyType == typeof(decimal?)) && !(value is decimal))
            {
                value = Convert.ToDecimal(value);
            }
        }

        // Every converted value, whichever branch produced it, passes through the model attributes
        // last, so their adjustments apply after type conversion.
        value = ma.UpdateValue(p, value);

        return value;
    }

    /// <summary>
    /// Converts Dict (dictionary) to Database parameter array
    /// </summary>
    /// <param name="param">Dictionary of parameters</param>
    /// <returns>Array of database parameters</returns>
    public virtual DbParameter[] GetDbParameters(Dict param)
    {
        DbParameter[] dbparam = null;
        // convert to Db parameters
        if (param != null && param.Count > 0)
        {
            List<DbParameter> dbparams = new List<DbParameter>();

            foreach (var p in param)
            {
                dbparams.Add(this.DbParameter(p.Key, p.Value));
            }

            dbparam = dbparams.ToArray();
        }

        return dbparam;
    }

    /// <summary>
    /// Generic implementation for converting string data type name to specific database type
    /// </summary>
    /// <param name="dataType">String representation of data type</param>
    /// <typeparam name="TDbType">Target database type</typeparam>
    /// <typeparam name="TDbOutType">Intermediate enum type (SqlDbType or derived)</typeparam>
    /// <returns>Converted database type</returns>
    protected TDbType GetDbTypeInner<TDbType, TDbOutType>(string dataType)
        where TDbOutType : struct, Enum
    {
        TDbOutType outsqldatatype = default(TDbOutType);
        object sqldatatype = null;

        // stage 1 - get enum type from string value
        if (Enum.TryParse(dataType, true, out outsqldatatype))
        {
            // if checking for final database type
            if (typeof(TDbType) == typeof(TDbOutType))
                sqldatatype = outsqldatatype;
            // if checking for sql type
            else if (typeof(TDbType) == typeof(SqlDbType))
                sqldatatype = ConvertToSqlDbType(outsqldatatype);
        }

        // stage 2 - throw exception
        if (sqldatatype == null)
        {
            throw new ArgumentException("Unsupported type (SqlCeDbType): " + dataType);
        }

        return (TDbType)sqldatatype;
    }

    /// <summary>
    /// Validates that required parameters are present in database command or procedure
    /// </summary>
    /// <param name="parameterNames">Required parameter names</param>
    /// <param name="dbParameters">Available database parameters</param>
    /// <returns>Validation result with missing parameters list</returns>
    public ResultItem<string>[] ValidateProcParameters(string[] parameterNames, DbParameter[] dbParameters)
    {
        var dbParameterNames = dbParameters.Select(x => x.ParameterName.Replace("@", "")).ToList();

        var missingParams = parameterNames.Where(p => !dbParameterNames.Contains(p.Replace("@", ""))).ToList();

        return missingParams.SelectToArray(x => new ResultItem<string>("Missing parameter", x, MessageVisibility.Internal, null, null, null, ResultItemKindEnum.Error));
    }
}
#pragma warning restore 8618
