using System;
using alneria.Connectivity;
using MySqlConnector;

namespace alneria.Connectivity.MySql;

/// <summary>
/// Configuración de timeouts para MySQL
/// </summary>
public class MySqlTimeoutSettings : SqlTimeoutSettings<MySqlConnectionStringBuilder>
{
    /// <summary>
    /// Parameterless constructor leaves every property at the base defaults; the Default profile
    /// copies from such an instance, so it must not call ApplyFrom.
    /// </summary>
    public MySqlTimeoutSettings() { }

    public MySqlTimeoutSettings(SqlConnectionSettings option) : base(option)
    {
        // Profile values are copied over this instance after the base constructor runs, so they
        // replace anything the base set from the option.
        ApplyFrom(option);
    }

    private void ApplyFrom(SqlConnectionSettings option)
    {
        switch (option)
        {
            case SqlConnectionSettings.Balanced:
                CreateBalanced().CopyPropertiesTo(this);
                break;
            case SqlConnectionSettings.HighReliability:
                CreateHighReliability().CopyPropertiesTo(this);
                break;
            case SqlConnectionSettings.Default:
            // Any unrecognised option falls back to the same values as Default rather than
            // throwing.
            default:
                new MySqlTimeoutSettings().CopyPropertiesTo(this);
                break;
        }
    }

    private static MySqlTimeoutSettings CreateBalanced()
    {
        return new MySqlTimeoutSettings
        {
            ConnectionTimeout = 30,           // segundos (30 segundos para el tiempo de conexión inicial)
            DefaultCommandTimeout = 60,       // segundos (1 minuto para consultas normales)
            ConnectionReset = false,          // No resetear conexiones automáticamente
            ConnectionIdleTimeout = 600,      // 10 minutos (eliminar conexiones inactivas después de 10 minutos)
            MinimumPoolSize = 1,              // Mínimo de 1 conexión en el pool
            MaximumPoolSize = 10,             // Máximo de 10 conexiones en el pool
            Keepalive = 60,                   // 60 segundos entre paquetes keepalive
            CancellationTimeout = 5,          // 5 segundos para esperar la cancelación de un comando
            ReadTimeout = 60,                 // 60 segundos para operaciones de lectura (segundos)
            WriteTimeout = 60                 // 60 segundos para operaciones de escritura (segundos)
        };
    }

    private static SqlTimeoutSettings<MySqlConnectionStringBuilder> CreateHighReliability()
    {
        return new MySqlTimeoutSettings
        {
            ConnectionTimeout = 600,          // 10 minutos en segundos
            DefaultCommandTimeout = 1200,     // 20 minutos en segundos
            ConnectionReset = false,          // No resetear conexiones automáticamente
            ConnectionIdleTimeout = 1800,     // 30 minutos en segundos
            MinimumPoolSize = 1,              // Mínimo de 1 conexión en el pool
            MaximumPoolSize = 5,              // Máximo de 5 conexiones en el pool (menos para reducir contención)
            Keepalive = 30,                   // 30 segundos entre paquetes keepalive (más frecuente)
            CancellationTimeout = 10,         // 10 segundos para esperar la cancelación de un comando
            ReadTimeout = 90,                 // 90 segundos para operaciones de lectura (segundos)
            WriteTimeout = 90                 // 90 segundos para operaciones de escritura (segundos)
        };
    }

    /// <summary>
    /// Timeouts are converted with Convert.ToUInt32, so a negative value throws OverflowException
    /// instead of wrapping.
    /// </summary>
    public override void ApplyTo(MySqlConnectionStringBuilder builder)
    {
        builder.ConnectionTimeout = Convert.ToUInt32(ConnectionTimeout);
        builder.DefaultCommandTimeout = Convert.ToUInt32(DefaultCommandTimeout);
        builder.ConnectionReset = ConnectionReset;
        builder.ConnectionIdleTimeout = Convert.ToUInt32(ConnectionIdleTimeout);
        builder.Keepalive = Convert.ToUInt32(Keepalive);
        builder.CancellationTimeout = CancellationTimeout;
        // A minimum pool size already present in the connection string is kept; only zero is
        // replaced by the profile value.
        if (builder.MinimumPoolSize == 0)
            builder.MinimumPoolSize = Convert.ToUInt32(MinimumPoolSize);

        // The maximum pool size is always forced to the profile value, so a value from the
        // connection string never survives; for Balanced the builder ends with 10.
        if (builder.MaximumPoolSize==0 || builder.MaximumPoolSize != Convert.ToUInt32(MaximumPoolSize))
            builder.MaximumPoolSize = Convert.ToUInt32(MaximumPoolSize);
        
    }
}
