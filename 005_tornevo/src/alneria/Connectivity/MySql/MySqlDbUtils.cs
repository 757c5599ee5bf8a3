/*
 * Provides diagnostics for MySQL connections: masking the password in a connection string, listing
 * client-side timeout settings parsed from that string, and reading the server's timeout-related
 * variables. The two report builders return text inside a Result<string> and record any exception
 * there instead of throwing. LogAll runs both reports in turn, waiting on the asynchronous server
 * query, and writes each report and its errors to the log.
 */
using System;
using System.Text;
using System.Threading.Tasks;
using tornevo.Core;
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using MySqlConnector;

namespace alneria.Connectivity.MySql;

public static class MySqlDbUtils
{
	/// <summary>
	/// A null or empty input returns an empty string. A non-empty password is replaced with
	/// asterisks, and the output is the builder's re-serialized form rather than the original text.
	/// Any parse failure returns a fixed placeholder, so an unparsable string is never echoed.
	/// </summary>
	internal static string HidePassword(string? connectionString) 
	{
		if (string.IsNullOrEmpty(connectionString))
			return connectionString ?? string.Empty;

		try 
		{
			var builder = new MySqlConnectionStringBuilder(connectionString);
			if (!string.IsNullOrEmpty(builder.Password))
				builder.Password = "*****";
			return builder.ConnectionString;
		}
		catch 
		{
			return "(connection string hidden)";
		}
	}

	/// <summary>
	/// Picks builder properties by name, taking those containing "Timeout" plus Keepalive and
	/// ConnectionReset, and writes each as "Name: value". If the connection string fails to parse,
	/// the exception is added to the result and Object stays unset.
	/// </summary>
	public static Result<string> GetAllTimeouts(string connectionString) 
	{
		Result<string> result = new Result<string>();

		try 
		{
			StringBuilder sb = new StringBuilder();
			sb.AppendLine("Connection String:");
			sb.AppendLine(HidePassword(connectionString));
			sb.AppendLine("------------------");

			// Parse connection string
			var builder = new MySqlConnectionStringBuilder(connectionString);

			// Extract properties that deal with timeouts
			var properties = typeof(MySqlConnectionStringBuilder).GetProperties();

			sb.AppendLine("TIMEOUT SETTINGS:");
			sb.AppendLine("----------------");

			foreach (var prop in properties) 
			{
				if (prop.Name.Contains("Timeout") || prop.Name == "Keepalive" || prop.Name == "ConnectionReset") 
				{
					object value = prop.GetValue(builder);
					sb.AppendLine($"{prop.Name}: {value}");
				}
			}

			// Additional properties that might show up in the connection string but are not direct props of the builder
			string[] additionalProps = ["ReadTimeout", "WriteTimeout"];
			// Each key is read through the builder's indexer inside its own try, so a key the
			// indexer rejects adds a "not explicitly set" line instead of aborting the report.
			foreach (var prop in additionalProps) 
			{
				try 
				{
					var value = builder[prop];
					sb.AppendLine($"{prop}: {value}");
				}
				catch 
				{
					// Property not found/set
					sb.AppendLine($"{prop}: Not explicitly set (using default)");
				}
			}

			result.Object = sb.ToString();
		}
		catch (Exception ex) 
		{
			result.AddException("Error retrieving timeout settings", ex);
		}

		return result;
	}

	/// <summary>
	/// Opens the connection if it is closed and leaves it open afterwards. Each SHOW VARIABLES row
	/// is written as "name: value" from its first two columns, and max_connections is included even
	/// though it is not a timeout.
	/// </summary>
	public static async Task<Result<string>> ShowServerTimeouts(MySqlConnection connection) 
	{
		Result<string> r = new Result<string>();

		try 
		{
			if (connection.State != System.Data.ConnectionState.Open)
				await connection.OpenAsync();

			// Query for timeout-related variables
			string query = @"
    SHOW VARIABLES WHERE 
        Variable_name LIKE '%timeout%' OR 
        Variable_name LIKE '%wait%' OR
        Variable_name IN ('max_connections', 'interactive_timeout')";

			var stringBuilder = new StringBuilder();

			using var cmd = new MySqlCommand(query, connection);
			using var reader = await cmd.ExecuteReaderAsync();

			stringBuilder.AppendLine("SERVER-SIDE TIMEOUT SETTINGS:");
			stringBuilder.AppendLine("---------------------------");

			while (await reader.ReadAsync()) 
			{
				string name = reader.GetString(0);
				string value = reader.GetString(1);
				stringBuilder.AppendLine($"{name}: {value}");
			}

			r.Object = stringBuilder.ToString();
		}
		catch (Exception ex) 
		{
			r.AddException("Error retrieving server timeouts", ex);
		}

		return r;
	}

	/// <summary>
	/// Writes the client-side report first and the server-side report second. For each report,
	/// errors are logged before the text, and a report whose Object is null logs no text.
	/// </summary>
	internal static void LogAll(MySqlConnection connection) 
	{
		var connString = connection.ConnectionString;

		if (connString is {} cs)
		{
			var r= GetAllTimeouts(cs);
			if (r.HasErrors)
				tornevo.Core.Log.WriteResult(r);

			if (r.Object is { } cto)
				tornevo.Core.Log.WriteLine(cto);
		} 

		if (connection is {} conn)
		{
			// Waits synchronously on the asynchronous query, so callers of LogAll block until the
			// server answers or the query fails.
			var r= AsyncHelper.BlockUntilCompletion(() => ShowServerTimeouts(conn));
			if (r.HasErrors)
				tornevo.Core.Log.WriteResult(r);

			if (r.Object is { } cto)
				tornevo.Core.Log.WriteLine(cto);
		} 
	}

}
