/*
 * Holds host, user, password and database for a server and formats them into a connection string.
 * Defaults come from DbServerDetails; the username and format can be overridden.
 */
using tornevo.Core.API;
using System;
using System.Data.Common;

namespace alneria.Connectivity
{
	public class SqlCredentials
	{
		public string DefaultUser => DbServer.DbUser;
		public string AdminUser => DbServer.DbUserAdmin;
		public string DefaultDb => DbServer.Database;

		public SqlCredentials(DbServerDetails dbserver, string username = null, string password = null, string connectionstringformat = null)
		{
			DbServer = dbserver;
			Hostname = dbserver.Hostname;
			Username = username ?? dbserver.DbUser;
			Password = password;
			Database = dbserver.Database;
			// The server's own format takes precedence; the argument is used only when the server
			// has none.
			this.ConnectionStringFormat = DbServer.ConnectionStringFormat ?? connectionstringformat;

		}

		public DbServerDetails DbServer { get; set; }
		public string Hostname { get; set; }
		public string Username { get; set; }
		public string Password { get; set; }
		public string Database { get; set; }
		public string ConnectionStringFormat { get; set; }

		/// <summary>
		/// Format placeholders are {0} host, {1} user, {2} password, {3} database.
		/// </summary>
		public string ConnectionString => string.Format(ConnectionStringFormat ?? DbServer.ConnectionStringFormat, Hostname, Username, Password, Database);
		public bool IsLocalhost => Hostname == "localhost";
		public bool IsDefaultUser => Username == DefaultUser;
		public bool IsAdminUser => Username == AdminUser;
		/// <summary>
		/// Only checks that the string parses as key/value pairs; no connection is opened. A parse
		/// error is recorded in the Result rather than thrown.
		/// </summary>
		public Result Validate()
		{
			var r = new Result();
			try
			{
				DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
				builder.ConnectionString = ConnectionString;
			}
			catch (Exception ex)
			{
				r.AddException("Invalid connection string", ex);
			}

			return r;
		}

		internal string GetFriendlyName() => DbServer.Description;

		internal void SetPassword()
		{
			// Keeps the current password when the lookup for this username yields nothing.
			Password = DbServer.GetPassword(Username)?.Object ?? Password;
		}
	}
}
