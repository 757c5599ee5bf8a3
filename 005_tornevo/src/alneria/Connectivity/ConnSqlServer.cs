/*
 * Connects to a remote database server described by SqlCredentials and reshapes outgoing SQL for
 * it. Before a query runs, CheckQueryForPermissions can add a user-id condition to the WHERE of
 * each user-entity table and swap tables for views, as the DbServerDetails flags ask.
 * TransformForProcProxy can then wrap the statement into a CALL of one of four proxy procedures,
 * passing numbered, null-padded slots behind four fixed arguments. ConnectToRemote validates the
 * credentials, tests the link, stores the connection string in settings and, for non-admins,
 * builds the shared AppCredentials. The proxy transform later reads its key and installation id
 * from those AppCredentials. Most members read Credentials or DbServer directly, so Credentials
 * must be set before they run.
 */
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Text;
using System.Text.RegularExpressions;
using tornevo.Core;
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.Properties;
using MySqlConnector;
using Tlk.API;
using Tlk.API.Licensing;
using Tlk.WebRequests;
using Alneria.WebRequests;

namespace alneria.Connectivity;

public class ConnSqlServer : ConnSql
{
	/// <summary>
	/// Holds host, database, user, password and the DbServerDetails. ConnectToRemote sets it, and
	/// GetServer, GetDatabase, DbServer and both SQL transforms read it.
	/// </summary>
	public SqlCredentials Credentials { get; set; }

	/// <summary>
	/// The server of the settings (DBConnectionStringRemote), reached through its connection string's
	/// own client (MySqlConnector).
	/// </summary>
	public ConnSqlServer()
	{
		Db = new alneria.Connectivity.MySql.MySqlDb();
		DatabaseKind = DatabaseKindEnum.SqlServer;
		ConnBase.RemoteDB = true;
	}

	/// <summary>
	/// The kind's connection (Configuration.ConnCreate), reached once here: when the server the settings
	/// name can't be reached the start says so, and goes on to the splash.
	/// </summary>
	public static ConnBase Create()
	{
		var conn = new ConnSqlServer();
		try
		{
			// The connection is opened and disposed at once, because only a failure to open
			// matters here.
			using (var c = new MySqlConnection(conn.GetCS())) c.Open();
		}
		catch (Exception ex)
		{
			tornevo.Core.Log.Exc(ex);
			tornevo.Core.Configuration.Out?.ShowError(Resource1.Common_UnableToConnectToServer + " (" + GetValue(conn.GetCS(), "Server") + "): " + ex.Message);
		}
		return conn;
	}

	public override string[] PROXYPROC_Names => _PROXYPROC_Names;

	private static readonly string PROXYPROC_UPDATE = "Proc_ProxyUpdate";

	private static readonly string PROXYPROC_QUERY = "Proc_Proxy";

	private static readonly string PROXYPROC40_QUERY = "Proc_Proxy40";

	private static readonly string PROXYPROC_UPDATEBLOB = "Proc_ProxyUpdateBlob";

	/// <summary>
	/// These are the procedure names exposed through PROXYPROC_Names. GetProcProxyDetails picks one
	/// of them for each call.
	/// </summary>
	private static readonly string[] _PROXYPROC_Names = new string[4]
	{
		PROXYPROC_UPDATE,
		PROXYPROC_QUERY,
		PROXYPROC_UPDATEBLOB,
		PROXYPROC40_QUERY
	};

	/// <summary>
	/// The placeholders stand, in order, for server, user id, password and database.
	/// CreateCredentials hands this format to SqlCredentials.
	/// </summary>
	protected virtual string ConnectionString => "AllowUserVariables=True;Persist Security Info=False;Server={0};User ID={1};Password={2};Database={3}";

	private static string DBConnectionStringRemote => Settings.Default.DBConnectionStringRemote;

	public DbServerDetails DbServer => Credentials?.DbServer;

	public override string GetDatabase(string cs = null)
	{
		return Credentials.Database;
	}

	public override string GetServer(string cs = null)
	{
		return Credentials.Hostname;
	}

	public virtual DbServerDetails GetDbServerDetails(string cs = null)
	{
		return Credentials.DbServer;
	}

	private ConnBase conn => tornevo.Core.Configuration.conn;

	private string GetDbFriendlyName()
	{
		return Credentials.GetFriendlyName();
	}

	public override string GetDBCaption(string cs = null)
	{
		string dBCaption = base.GetDBCaption(cs);
		// Only the friendly name is returned, or an empty string when it is null. The fuller
		// caption with the base caption, server and database goes to the log only.
		string text = GetDbFriendlyName() ?? "";
		string text2 = (dBCaption + "@" + GetServer() + "." + GetDatabase()) + " (" + GetDbFriendlyName() + ")";
		tornevo.Core.Log.WriteLine("DB info: " + text2, true);
		return text;
	}

	public override bool CheckQueryForPermissions(ref string _query, List<DbParameter> param, bool transformquery = true, bool changetracking = false)
	{
		string text = _query;
		List<string> list = new List<string>();
		(string Union, string SQL)[] union = ConnBase.SplitUnions(_query);
		List<string> list2 = union.Select<(string, string), string>(((string Union, string SQL) p) => p.Union).ToList();
		List<SQLPartTable> list3 = new List<SQLPartTable>();
		for (int i = 0; i < union.Length; i++)
		{
			string item = union[i].SQL;
			IEnumerable<SQLPartTable> enumerable = GetTableParts(ref item);
			// Only tables accepted by ConnBase.IsUserEntity count. The method returns true when
			// any part contains such a table.
			IEnumerable<SQLPartTable> collection = enumerable.Where((SQLPartTable p) => ConnBase.IsUserEntity(p.Table));
			list3.AddRange(collection);
			// With a local database a part goes through unchanged, apart from what GetTableParts
			// did to item by ref.
			if (!ConnBase.RemoteDB)
			{
				list.Add(item);
				continue;
			}
			StringBuilder stringBuilder = null;
			if (DbServer.IncludeInstallationId)
			{
				stringBuilder = stringBuilder ?? new StringBuilder(item);
				string text2 = stringBuilder.ToString();
				// Parts are extracted again from the text being edited, so match positions refer
				// to the builder's contents.
				enumerable = SqlTextUtils.ExtractTableParts(text2, QuoteIdentifier, true);
				IEnumerable<SQLPartTable> enumerable2 = enumerable.Where((SQLPartTable p) => ConnBase.IsUserEntity(p.Table));
				// Conditions are inserted from the last WHERE position to the first. This keeps
				// earlier offsets valid after text grows further along.
				foreach (SQLPartTable item2 in enumerable2.OrderByDescending((SQLPartTable x) => x.WherePart?.Match?.Index))
				{
					Result<(string, IEnumerable<DbParameter>)?> result = PrepareUserIdWhereClause(item2, param, forupdate: false);
					if (result.HasErrors)
					{
						throw result.ToException();
					}
					(string, IEnumerable<DbParameter>)? object2 = result.Object;
					if (object2.HasValue)
					{
						(string, IEnumerable<DbParameter>) value = object2.Value;
						IEnumerable<DbParameter> item3 = value.Item2;
						// When the clause builder returns a parameter list of a different size,
						// that list replaces the contents of the caller's param list.
						if (item3 != null && item3.Count() != param.Count)
						{
							param.Clear();
							param.AddRange(value.Item2);
						}
						// The user-id condition is inserted after the matched WHERE part and
						// followed by AND, so the existing condition still applies.
						string text3 = value.Item1 + " AND ";
						SqlTextUtils.InsertTextAfter(stringBuilder, item2.WherePart, text3);
					}
				}
				if (tornevo.Core.Configuration.LogDiffWinmerge && stringBuilder.ToString() != text2)
				{
					TextUtils.CompareWithWinMerge(text2, stringBuilder.ToString());
				}
			}
			if (DbServer.TablesToViews)
			{
				stringBuilder = stringBuilder ?? new StringBuilder(item);
				string text4 = stringBuilder.ToString();
				// If the user-id step changed the length, the table positions found earlier are
				// stale, so they are extracted again.
				if (stringBuilder != null && item.Length != stringBuilder.Length)
				{
					enumerable = SqlTextUtils.ExtractTableParts(text4, QuoteIdentifier, false);
				}
				// Tables are replaced from the last position backwards, for the same offset
				// reason.
				foreach (SQLPartTable item4 in enumerable.OrderByDescending((SQLPartTable x) => x.TablePart?.Match?.Index))
				{
					DbServer.ReplaceTableWithView(stringBuilder, item4.TablePart);
				}
				if (tornevo.Core.Configuration.LogDiffWinmerge && stringBuilder.ToString() != text4)
				{
					TextUtils.CompareWithWinMerge(text4, stringBuilder.ToString());
				}
			}
			item = stringBuilder?.ToString() ?? item;
			list.Add(item);
		}
		// The parts are rejoined as lines, each one prefixed by its UNION text. A part whose UNION
		// text is empty goes out bare.
		_query = list.Zip(list2, (string query, string union) => TextUtils.IsEmpty(union) ? query : (union + " " + query)).ToTextLines();
		return list3.Count() > 0;
	}

	public override long AskForCurrentVersion()
	{
		Dict[] array = conn.QueryScriptList("SELECT CHANGE_TRACKING_CURRENT_VERSION() as current_version", null);
		// Returns -1 when the query gives no row or the value is not a long.
		if (array.Length == 0)
		{
			return -1L;
		}
		if (!(array[0]["current_version"] is long))
		{
			return -1L;
		}
		// The server's version is also kept in the shared ConnBase.initialversion.
		ConnBase.initialversion = (long)array[0]["current_version"];
		// When the stored options are older than the server version, _UserDataVersions is asked
		// whether this installation has changes since then. Any positive Item reloads the option
		// objects.
		if (tornevo.Core.Configuration.options != null && tornevo.Core.Configuration.options.CurrentVersion < ConnBase.initialversion)
		{
			if (conn.QueryScriptList("SELECT * FROM _UserDataVersions(@cred, @checkversion)", new DbParameter[2]
			{
				new SqlParameter("@cred", _AppCredentials.InstallationId),
				new SqlParameter("@checkversion", tornevo.Core.Configuration.options.CurrentVersion)
			}).Any((Dict p) => p["Item"] is long && (long)p["Item"] > 0L))
			{
				tornevo.Core.Configuration.options.UpdateOptionsObjects();
			}
		}
		return ConnBase.initialversion;
	}

	public virtual SqlCredentials CreateCredentials(string dbserver_name, string userid = null)
	{
		return CreateCredentials(DbServerDetails.GetCommon(dbserver_name), userid);
	}

	public override Exception CreateException(string message)
	{
		return new Exception(message);
	}

	public virtual SqlCredentials CreateCredentials(DbServerDetails dbserver, string userid)
	{
		return new SqlCredentials(dbserver, userid, null, ConnectionString);
	}

	public virtual SqlCredentials CreateDefaultCredentials(string dbserver_name)
	{
		return null;
	}

	public async Task PromptForPassword(SqlCredentials sqlcred = null)
	{
		// Falls back to Credentials. The entered secret overwrites that object's password in
		// place, and the second tuple value is discarded.
		sqlcred = sqlcred ?? Credentials;
		(sqlcred.Password, _) = await tornevo.Core.Configuration.Out.ShowInputBox<string>($"Password for {sqlcred.Username}@{sqlcred.Hostname}:", inputKind: InputKindEnum.Secret);
	}

	public Result<Dict[]> Proxy_QueryScriptList(string stmt, DbParameter[] params_orig, string cs, bool nocache)
	{
		// The statement and parameters pass through as given, with no proxy rewrite.
		var (stmtProxy, parameters) = (stmt, params_orig);
		return Result_QueryScriptList(stmtProxy, parameters, cs, nocache);
	}

	public (string stmtProxy, DbParameter[] paramsArray) TransformForProcProxy(bool forupdate, string stmt_orig, DbParameter[] params_orig)
	{
		try
		{
			string stmt = stmt_orig;
			Result<(string, int)> result = GetProcProxyDetails(forupdate);
			if (result.HasErrors)
			{
				throw result.ToException();
			}
			var (proxyProcSimple, totalCount) = result.Object;
			// Each @name in the statement is found in order of appearance. A name used twice
			// yields two matches and therefore two proxy slots.
			Match[] array = ExtractParameterNames(stmt);
			bool flag = false;
			List<DbParameter> list = new List<DbParameter>();
			List<DbParameter> list2 = new List<DbParameter>();
			string pName_stmt = DbServer.ProcProxy_ParamName_Statement;
			string pName_paramPrefix = DbServer.ProcProxy_ParamPrefix;
			string pname_userkey = DbServer.ProcProxy_ParamName_UserKey;
			string pName_inst_id = DbServer.ProcProxy_ParamName_InstallationId;
			string pName_numparams = "@numparams";
			// These set the slot layout for the blob procedure: blob slots are numbered from
			// BlobInitIdx, with at most BlobMax blobs and at most NonBlobMax ordinary values.
			int num = DbServer.Proc_ProxyUpdateBlob_ParamName_BlobInitIdx;
			int num2 = DbServer.Proc_ProxyUpdateBlob_ParamName_BlobMax;
			int num3 = DbServer.Proc_ProxyUpdateBlob_ParamName_NonBlobMax;
			if (tornevo.Core.Configuration.LogProcProxy)
			{
				Log.WriteProcProxy(proxyProcSimple + " before::", stmt_orig, params_orig, new string[1] { pname_userkey });
			}
			int num4 = 0;
			int num5 = 1;
			List<(string paramNameOrig, string paramNameProxy, DbType type)> list3 = new List<(string, string, DbType)>();
			Match[] array2 = array;
			foreach (Match match in array2)
			{
				// Each match copies the original parameter whose name equals the match with or
				// without the leading @.
				DbParameter dbParameter = params_orig.FirstOrDefault((DbParameter x) => x.ParameterName == match.Value || "@" + x.ParameterName == match.Value).Copy(copyvalue: true);
				if (dbParameter.DbType == DbType.Binary && dbParameter.Value is byte[] blob)
				{
					dbParameter = new MySqlParameter(dbParameter.ParameterName, MySqlDbType.MediumBlob);
					dbParameter.Value = blob;
				}
				if (forupdate && dbParameter.Value is DBNull)
				{
					dbParameter.Value = null;
				}
				string text = "";
				// In updates, byte arrays go to the blob list, numbered from BlobInitIdx upward.
				// Everything else is numbered 1, 2, 3 in the ordinary list. For example, with
				// BlobInitIdx 21, the statement @a, @img, @b maps @a to slot 1, @img to slot 21
				// and @b to slot 2.
				if (forupdate && dbParameter.DbType == DbType.Binary && dbParameter.Value is byte[])
				{
					text = pName_paramPrefix.F((num + num4++).ToString());
					list2.Add(dbParameter);
				}
				else
				{
					list.Add(dbParameter);
					text = pName_paramPrefix.F((num5++).ToString());
				}
				list3.Add((match.Value, text, dbParameter.DbType));
				// The copy takes its proxy name unless an original parameter already carries that
				// name.
				if (params_orig.FirstOrDefault((DbParameter x) => x.ParameterName == text) == null)
				{
					dbParameter.ParameterName = text;
				}
			}
			// This holds the count of real ordinary values, which is sent later as @numparams.
			int num8 = num5 - 1;
			if (num4 > 0)
			{
				// With blobs present, ordinary slots are padded with nulls up to NonBlobMax and
				// the blobs follow them. For example, with NonBlobMax 20, two ordinary values and
				// one blob, slots 3 to 20 get nulls, num5 becomes 22 and num8 becomes 21.
				totalCount = num2 + num3;
				if (list2.Count > num2)
				{
					throw new Exception($"Too many blobs in update: {list2.Count} > {num2}.");
				}
				if (list.Count > num3)
				{
					throw new Exception($"Too many non-blobs in update: {list.Count} > {num3}.");
				}
				PaddWithNulls(list, pName_paramPrefix, num5, num3);
				list.AddRange(list2);
				num5 = num3 + list2.Count + 1;
				num8 = num5 - 1;
				Match[] array3 = array;
				for (int j = 0; j < array3.Length; j++)
				{
					Match match = array3[j];
					(string paramNameOrig, string paramNameProxy, DbType type) tuple = list3.FirstOrDefault(((string paramNameOrig, string paramNameProxy, DbType type) x) => x.paramNameOrig.EqNoCase(match.Value));
					// In the blob case the statement keeps named placeholders, and each original
					// name is replaced by its proxy name.
					stmt = stmt.Replace(match.Value, tuple.paramNameProxy);
				}
			}
			else
			{
				stmt = array.Replace(stmt, "?");
			}
			// A second lookup uses the real count. It can move a query from Proc_Proxy to
			// Proc_Proxy40, or fail when even that procedure is too small. The total it returns
			// decides how far padding goes.
			result = GetProcProxyDetails(forupdate, list?.Count ?? 0, num4 > 0);
			if (result.HasErrors)
			{
				throw result.ToException();
			}
			(proxyProcSimple, totalCount) = result.Object;
			// Padding runs from the next free number up to the procedure's total. Nothing is added
			// when the list already reaches it.
			PaddWithNulls(list, pName_paramPrefix, num5, totalCount);
			// The key and installation id come from the shared AppCredentials. If no key is there,
			// it is taken from an original parameter named like the user-key parameter, ignoring
			// case.
			string text3 = _AppCredentials?.SecretKey ?? "";
			int num9 = _AppCredentials?.InstallationId ?? 0;
			if (TextUtils.IsEmpty(text3))
			{
				text3 = params_orig.FirstOrDefault((DbParameter x) => x.ParameterName.EqNoCase(pname_userkey))?.Value?.ToString();
			}
			// Four fixed leading arguments come before the numbered slots: user key, installation
			// id, count of real values and the rewritten statement.
			list.InsertRange(0, new DbParameter[4]
			{
				Db.DbParameter(pname_userkey, text3),
				Db.DbParameter(pName_inst_id, num9),
				Db.DbParameter(pName_numparams, num8),
				Db.DbParameter(pName_stmt, stmt)
			});
			string arg = string.Join(", ", list.Select((DbParameter x) => x.ParameterName));
			// The CALL lists the parameter names in list order, so argument positions follow the
			// order in which they were inserted and padded.
			string text4 = $"CALL {proxyProcSimple} ({arg})";
			DbParameter[] array4 = list.ToArray();
			if (tornevo.Core.Configuration.LogProcProxy)
			{
				Log.WriteProcProxy(proxyProcSimple + " after::", text4, array4, new string[1] { pname_userkey }, list3);
				if (tornevo.Core.Configuration.LogDiffWinmerge)
				{
					TextUtils.CompareWithWinMerge(stmt_orig, stmt);
				}
			}
			return (stmtProxy: text4, paramsArray: array4);
		}
		catch (Exception ex)
		{
			// Errors are logged and rethrown unchanged.
			Log.Exc(ex);
			throw;
		}
	}

	private Result<(string proc, int totalparams)> GetProcProxyDetails(bool forupdate, int? requiredMaxParam = null, bool? hasBlob = null)
	{
		Result<(string, int)> result = new Result<(string, int)>();
		// Updates ignore the count and choose the blob procedure only when hasBlob is true. With
		// hasBlob left null, the first call in TransformForProcProxy therefore gets the plain
		// update procedure.
		if (forupdate)
		{
			if (hasBlob ?? false)
			{
				result.Object = (PROXYPROC_UPDATEBLOB, DbServer.ProcProxyUpdateBlob_TotalParams);
			}
			else
			{
				result.Object = (PROXYPROC_UPDATE, DbServer.ProcProxyUpdate_TotalParams);
			}
		}
		else if (!requiredMaxParam.HasValue || requiredMaxParam < DbServer.ProcProxy_TotalParams)
		{
			result.Object = (PROXYPROC_QUERY, DbServer.ProcProxy_TotalParams);
		}
		else if (requiredMaxParam <= DbServer.ProcProxy40_TotalParams)
		{
			result.Object = (PROXYPROC40_QUERY, DbServer.ProcProxy40_TotalParams);
		}
		else
		{
			result.AddError($"Too many parameters for proxy query: {requiredMaxParam} > {DbServer.ProcProxy40_TotalParams}.");
		}
		return result;
	}

	private void PaddWithNulls(List<DbParameter> list, string format, int first, int total)
	{
		// Adds a null parameter named by format for every number from first to total inclusive.
		// When first is above total, none are added.
		for (int i = first; i <= total; i++)
		{
			DbParameter item = Db.DbParameter(TextUtils.F(format, i.ToString()), null);
			list.Add(item);
		}
	}

	protected virtual Match[] ExtractParameterNames(string stmt)
	{
		// Matches an @ that is not preceded by another @ and is followed by at least two
		// characters. For example, @id matches, while @@ROWCOUNT and @a do not.
		string pattern = "(?<!@)@[^@]\\w+";
		Regex regex = new Regex(pattern, RegexOptions.IgnoreCase);
		return regex.Matches(stmt).Cast<Match>().ToArray();
	}

	public override void AcquireLock(DbConnection connection, DbTransaction transaction, string lockName, int timeoutSeconds)
	{
	}

	public override void ReleaseLock(DbConnection connection, DbTransaction transaction, string lockName)
	{
	}

	internal bool TransformForProcProxy(bool forupdate, DbCommand value)
	{
		// Rewrites the command in place only when the server uses the proc proxy, and reports
		// whether it did.
		if (DbServer.UserProcProxy)
		{
			(string stmtProxy, DbParameter[] paramsArray) tuple = TransformForProcProxy(forupdate, value.CommandText, value.Parameters.Cast<DbParameter>().ToArray());
			value.CommandText = tuple.stmtProxy;
			value.Parameters.Clear();
			value.Parameters.AddRange(tuple.paramsArray);
			return true;
		}
		return false;
	}

	public Result<string> GetUserPasswordForRemote(bool useRegKey, string secondaryOwner = null, bool applyHash = true, string otherSecret = null)
	{
		Result<string> result = new Result<string>();
		string text = null;
		if (useRegKey)
		{
			// The registration key and the secondary owner are joined with a hyphen.
			text = (new string[2] { tornevo.Core.Registration.UserRegInfo.GetPKey(), secondaryOwner }).ToText("-");
		}
		else if (otherSecret != null)
		{
			text = otherSecret;
		}
		// The secret is hashed with SHA-1 unless applyHash is false. A null, empty or whitespace
		// result becomes an error.
		if (text != null && applyHash)
		{
			text = Crypto.CalculateSHA1(text);
		}
		if (string.IsNullOrWhiteSpace(text))
		{
			result.AddError("Δεν έχει οριστεί κωδικός πρόσβασης χρήστη.");
			return result;
		}
		result.Object = text;
		return result;
	}

	public virtual Result<DateTime> ConnectToRemote(SqlCredentials sqlcred, string userkey, bool testingRemoteOnly = false)
	{
		Log.WriteLine("Attempting connection to remote database server...", true);
		Result<DateTime> result = new Result<DateTime>();
		try
		{
			Log.WriteLine("Initializing HTTP client for remote communication...", true);
			if (HttpClientWrapper.GetHttpClient() == null)
			{
				HttpClientWrapperFactory.Get();
			}
			ConnBase.RemoteDB = true;
			// A null sqlcred keeps the current Credentials.
			Credentials = sqlcred ?? Credentials;
			userkey = userkey ?? "";
			string hostname = Credentials.Hostname;
			if (Credentials.IsAdminUser)
			{
				// For an admin user, the passed key becomes the connection password.
				Credentials.Password = userkey;
			}
			tornevo.Core.Configuration.ConsoleOut.LogInfo("IsAdminUser: " + Credentials.IsAdminUser);
			Log.WriteLine("Validating credentials and connection string...", true);
			Result result2 = Credentials.Validate();
			// Stops and returns the validation messages when Validate does not report Finished.
			if (!result2.Finished)
			{
				result.MergeItems(result2);
				return result;
			}
			DbServerDetails dbServer = Credentials.DbServer;
			Log.WriteLine("Creating connection string...", true);
			string cS = GetCS(false);
			tornevo.Core.Configuration.ConsoleOut.LogInfo("Connection string: " + ConnBase.ReplaceConnectionStringValue(cS, "Password", "***"));
			string pname_userkey = dbServer.ProcProxy_ParamName_UserKey;
			Log.WriteLine("Testing remote connection with server datetime query...", true);
			// The server-date call checks both the connection and the user key. A default DateTime
			// means no usable answer came back.
			DateTime dateTime = conn.QueryScript<DateTime>("SELECT GetServerDate(" + pname_userkey + ") as remotedate", new DbParameter[1]
			{
				conn.Db.DbParameter(pname_userkey, userkey, SqlDbType.VarChar)
			}, cS);
			DateTime dateTime2 = dateTime;
			if (dateTime2 != default(DateTime))
			{
				Log.WriteLine("Connection to remote OK: " + hostname, true);
				result.Object = dateTime2;
			}
			else if (!Credentials.IsAdminUser)
			{
				string text = Resource1.Support_WRONG_CREDENTIALS_FOR_REMOTE;
				result.AddError(text);
				Log.WriteLine("Connection to remote: " + hostname + " : " + text, true);
				return result;
			}
			if (testingRemoteOnly)
			{
				return result;
			}
			// The connection string kept in settings has an empty password and names the server by
			// DbServer.Name instead of the host.
			string text2 = ConnBase.ReplaceConnectionStringValue(cS, "Password", "");
			text2 = ConnBase.ReplaceConnectionStringValue(text2, "Server", Credentials.DbServer.Name);
			Settings.Default.DBConnectionStringRemote = text2;
			if (!Credentials.IsAdminUser)
			{
				// Settings are saved to disk for non-admins unless the server is an ILambdaHost.
				// For admins the value changes in memory only.
				if (!(dbServer is ILambdaHost))
				{
					Settings.Default.Save();
				}
				Dict[] array = conn.QueryScriptList("SELECT GetAssumedUserId(" + pname_userkey + ")", new DbParameter[1]
				{
					conn.Db.DbParameter(pname_userkey, userkey)
				}, cS, false);
				int AssumedUserId = 0;
				// The assumed user id must come back as an int. It then forms the shared
				// AppCredentials together with the key; otherwise those credentials are cleared
				// and the call fails.
				if (array.Any() && array[0].FirstOrDefault().Value is int)
				{
					AssumedUserId = (int)array[0].FirstOrDefault().Value;
					tornevo.Core.Configuration._AppCredentials = new AppCredentials(AssumedUserId, userkey, dbServer);
				}
				else
				{
					result.AddError(Resource1.Support_WRONG_CREDENTIALS_FOR_REMOTE);
					tornevo.Core.Configuration._AppCredentials = null;
					return result;
				}
			}
			// This is reached by admins and by non-admins with a resolved user id, but not in
			// test-only mode.
			AskForCurrentVersion();
		}
		catch (Exception ex)
		{
			// Any exception is logged and then reported to the user as a generic remote-connection
			// error.
			Log.Exc(ex);
			tornevo.Core.Configuration.ConsoleOut.LogExc(ex, "ConnectToRemoteException");
			result.AddError(new string[2] { "Σφάλμα σύνδεσης στην απομακρυσμένη βάση.", "Παρακαλούμε επικοινωνήστε με το τμήμα support." }.ToTextLines());
		}
		return result;
	}

	public virtual int UpdateTableView(string tablename, string cs)
	{
		// DbServer builds the SQL with @tablename as its parameter name, and that parameter is
		// bound to the given table name.
		return ExecuteScript(DbServer.UpdateTableView("@tablename"), cs, returnidentity: false, dbparameters: new DbParameter[1]
		{
			Db.DbParameter("@tablename", tablename)
		});
	}

	protected override string Query_GetTableFKs(string table, string referencedtable, string schema = null)
	{
		return null;
	}
}
