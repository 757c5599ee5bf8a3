using System.Data.Common;
using System.Reflection;
using tornevo.Core.ORM.Model;
using tornevo.Core.API.Utils;

namespace alneria.Connectivity;

/// <summary>
/// Configurable timeout and connection settings for database operations.
/// Provides fine-grained control over network timeouts, command buffers, and connection pooling.
/// Optional keepalive packets prevent NAT gateway and firewall connection drops.
/// </summary>
public abstract class SqlTimeoutSettings<T> : ORMObject where T : System.Data.Common.DbConnectionStringBuilder, new()
{
    /// <summary>
    /// Applies timeout settings to the connection string builder.
    /// </summary>
    /// <param name="builder">Connection string builder to configure.</param>
    public abstract void ApplyTo(T builder);

    /// <summary>
    /// Initializes timeout settings with the default reliability profile.
    /// </summary>
    public SqlTimeoutSettings() : this(SqlConnectionSettings.Default) { }

    /// <summary>
    /// Configuration preset used for default database timeouts.
    /// </summary>
    public SqlConnectionSettings TimeoutConfiguration { get; private set; } = SqlConnectionSettings.Default;

    /// <summary>
    /// Gets or sets timeout in seconds for establishing database connection (default 15s).
    /// </summary>
    public int ConnectionTimeout { get; set; } = 15;

    /// <summary>
    /// Gets or sets default timeout in seconds for database command execution (default 30s).
    /// </summary>
    public int DefaultCommandTimeout { get; set; } = 30;

    /// <summary>
    /// Gets or sets whether to reset connection resources when returned to pool (default true).
    /// </summary>
    public bool ConnectionReset { get; set; } = true;

    /// <summary>
    /// Gets or sets seconds before idle connection is closed and removed from pool (default 180s).
    /// </summary>
    public int ConnectionIdleTimeout { get; set; } = 180;

    /// <summary>
    /// Gets or sets minimum number of connections maintained in connection pool (default 0).
    /// </summary>
    public int MinimumPoolSize { get; set; } = 0;

    /// <summary>
    /// Gets or sets maximum number of connections allowed in connection pool (default 100).
    /// </summary>
    public int MaximumPoolSize { get; set; } = 100;

    /// <summary>
    /// Gets or sets seconds between TCP keepalive probes (default 0, disabled).
    /// Prevents idle connections from being dropped by NAT gateways or firewalls.
    /// </summary>
    public int Keepalive { get; set; } = 0;

    /// <summary>
    /// Gets or sets seconds before query is cancelled and connection aborted (default 2s).
    /// </summary>
    public int CancellationTimeout { get; set; } = 2;

    /// <summary>
    /// Gets or sets receive timeout in seconds for TCP reads on receive operations (default 30s).
    /// </summary>
    public int ReadTimeout { get; set; } = 30;

    /// <summary>
    /// Gets or sets send timeout in seconds for TCP writes on send operations (default 30s).
    /// </summary>
    public int WriteTimeout { get; set; } = 30;

    /// <summary>
    /// Only the preset is stored; the timeout and pool properties keep their initialiser values.
    /// </summary>
    public SqlTimeoutSettings(SqlConnectionSettings option) => TimeoutConfiguration = option;

    /// <summary>
    /// Logs the names of the properties declared directly on the connection string builder type.
    /// </summary>
    public void GetDictKeys()
    {
        // The builder type is the one named by T, so each provider reports its own keys.
        Type t = typeof(T);
        PropertyInfo[] properties = t.GetProperties(BindingFlags.Public | BindingFlags.Instance);
        List<string> Names = new();

        foreach (PropertyInfo currentProperty in properties)
        {
            // Inherited properties are skipped, so only keys added by the provider-specific
            // builder are listed.
            if (currentProperty.DeclaringType == t)
                Names.Add(currentProperty.Name);
        }

        tornevo.Core.Log.WriteLine((from x in Names orderby x select x).ToTextLines());
    }

    public virtual string GetConnectionString(string connectionString)
    {
        // A null or empty string comes back as it is, so no application name or settings are
        // added.
        if (string.IsNullOrEmpty(connectionString))
            return connectionString;
            
        T builder = new();
        builder.ConnectionString = connectionString;
        // The key is set before ApplyTo, so a subclass can still override it.
        builder["ApplicationName"] = $"{tornevo.Core.Configuration.app_name},{tornevo.Core.Registration.UserRegInfo.InstallationName},{tornevo.Core.Configuration.PublishVersion}";

        // Subclasses write their provider-specific keys into the builder here.
        ApplyTo(builder);
        return builder.ConnectionString;
    }

    public override string ToString()
    {
        return $"Timeout Settings (Conn:{ConnectionTimeout}s, " +
               $"Cmd:{DefaultCommandTimeout}s, Idle:{ConnectionIdleTimeout}s, " +
               $"Keep:{Keepalive}s, Pool:{MinimumPoolSize}-{MaximumPoolSize})";
    }
}
