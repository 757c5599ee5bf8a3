/*
 * Admin support operations that point the shared configuration (RR) at an alternative owner's
 * folders, re-key and compact a single-file database, insert seed rows and replay index scripts.
 * SetAlternativeOwner rewrites the shared path settings and the DataDirectory value that later
 * database calls rely on, so it runs before ChangeDBOwner or TestTableIndices when they target
 * that owner's database. ChangeDBOwner works through the shared RR.conn by overwriting its
 * Password and NewPassword. Its callers then clear those fields (SetAlternativeOwner) or restore
 * them (ChangeDBOwnerOnOtherFile). Admin API methods are resolved lazily from attributes on
 * AdminAPIEnum members.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using tornevo.Core.API;
using tornevo.Core;
using RR = tornevo.Core.Configuration;
using tornevo.Core.ORM.Model;
using tornevo.Core.API.Utils;
using tornevo.Core.Registration;
using Alneria;
using alneria.Connectivity;
using System.Data.Common;
using tornevo.Core.Tools;

namespace alneria.API.Admin
{
	public class SupportCore : tornevo.Core.API.APIClass
	{
		/// <summary>
		/// Maps each enum member to its attribute; null until InitAdminAPIMethods runs, which
		/// GetAdminAPIMethod triggers on first use.
		/// </summary>
		private static Dictionary<AdminAPIEnum, AdminAPIAttribute> AdminAPIMethods;

		/// <summary>
		/// Members without an AdminAPIAttribute get one built from the member name for both
		/// arguments, so every member ends up in the map.
		/// </summary>
		public static void InitAdminAPIMethods() =>
			AdminAPIMethods = tornevo.Core.API.Utils.EnumUtils.GetAllEnumAttrs<AdminAPIEnum, AdminAPIAttribute>()
				.ToDictionary(x => x.Item1, x => x.Item2 ?? new AdminAPIAttribute(x.Item1.ToString(), x.Item1.ToString()));

		/// <summary>
		/// Matches the first argument against enum member names ignoring case, e.g. {"foo", "x"}
		/// finds a member named Foo. Null or empty args, or no match, return null.
		/// </summary>
		public static AdminAPIAttribute GetAdminAPIMethod(string[] clargs)
		{
			if (AdminAPIMethods == null)
				InitAdminAPIMethods();
			string first = clargs?.FirstOrDefault();
			AdminAPIAttribute apimethod;
			if (first != null && (apimethod = AdminAPIMethods.FirstOrDefault(x => TextUtils.EqNoCase(x.Key.ToString(), first)).Value) != null)
				return apimethod;
			else
				return null;
		}

		public static void CallMainAppAPI(AdminAPIEnum apimethodname)
		{
			Configuration.Out.ShowError($"API method `{apimethodname}` exists only in the main application (tornevo.exe).");
		}

		public static Result SetAlternativeOwner(string owner, bool setreadonly = true, string regkey = null, string pkey = null)
		{
			var ret = new Result();
			// With owner "abc" the name becomes app_name_default + "-abc"; a blank owner restores
			// the default name. The data, temp and settings folders below are all derived from it,
			// and the settings folder is created if missing.
			RR.app_name = $"{RR.app_name_default}{(!String.IsNullOrWhiteSpace(owner) ? $"-{owner}" : "")}";
			RR.app_dir = Path.Combine(RR.commonappdata, RR.app_name);
			RR.app_data_dir = Path.Combine(RR.app_dir, @"Data");
			RR.app_temp_dir = Path.Combine(RR.app_dir, @"Temp");
			RR.app_data_settings_dir = Path.Combine(RR.app_dir, @"Data", @"settings");
			if (!Directory.Exists(RR.app_data_settings_dir))
				Directory.CreateDirectory(RR.app_data_settings_dir);

			// Points DataDirectory at the new folder, so connection strings that use
			// |DataDirectory| resolve into it.
			AppDomain.CurrentDomain.SetData("DataDirectory", RR.app_dir);

			RR.IsAlternativeOwner = setreadonly;

			// With a regkey, the database in the data folder is re-keyed from regkey to pkey, or
			// to the default key when pkey is null. The shared connection's passwords are cleared
			// afterwards.
			if (regkey != null)
			{
				ret.MergeItems(ChangeDBOwner(Path.Combine(RR.app_data_dir, RR.conn_singlefile.DBFilename), regkey, pkey));

				RR.conn.Password =
				RR.conn.NewPassword = "";
			}

			return ret;
		}

		/// <summary>
		/// Switches to the owner's folders, then copies the given file twice: as
		/// "&lt;name&gt;_orig" and under the configured database file name. With overwrite false,
		/// File.Copy throws if either target exists, and nothing here catches it.
		/// </summary>
		public static Result SetAlternativeOwner(string owner, string db_filename, bool overwrite = false)
		{
			var ret = SetAlternativeOwner(owner, true, null);
			if (!ret.Finished)
				return ret;

			if (!File.Exists(db_filename))
			{
				ret.AddError("db filename doesn't exist");
				return ret;
			}

			File.Copy(db_filename, RR.app_data_dir + @"\" + Path.GetFileName(db_filename) + "_orig", overwrite);
			File.Copy(db_filename, RR.app_data_dir + @"\" + RR.conn_singlefile.DBFilename, overwrite);

			return ret;
		}

		/// <summary>
		/// A null current password falls back to UserRegInfo.GetPKey. The shared connection's
		/// Password and NewPassword are saved first and restored at the end because ChangeDBOwner
		/// overwrites them.
		/// </summary>
		public static Result ChangeDBOwnerOnOtherFile(string dbfilename, string current_password, string new_password, bool deletenotificatoins)
		{
			var conn = RR.conn;
			var current_passwordOld = conn.Password;
			var new_passwordOld = conn.NewPassword;

			Result ret = ChangeDBOwner(dbfilename, current_password ?? UserRegInfo.GetPKey(), new_password);

			if (deletenotificatoins)
			{
				string sql;
				// Sets noti_visible to false on every Notifications row ("1=1") of the given file.
				conn.UpdateRecords(conn.GetCS(false, dbfilename), "Notifications", where: "1=1", new[] { conn.Db.DbParameter("noti_visible", false) }, out sql, false);
			}

			//restore password
			RR.conn.Password = current_passwordOld;
			RR.conn.NewPassword = new_passwordOld;

			return ret;
		}

		/// <summary>
		/// Puts the source key in the shared connection's Password and the new key
		/// (Configuration.AuthKeys.GetPKey when null) in NewPassword, then compacts the file. Any
		/// exception, including one CompactDB throws because of throwexception, becomes a Result
		/// error and is logged.
		/// </summary>
		public static Result ChangeDBOwner(string dbfilename, string regkey_source, string regkey_new = null)
		{
			Result ret = new Result();
			try
			{
				List<string> successmessages = new List<string>();

				if (!File.Exists(dbfilename))
				{
					ret.AddError($"database file {dbfilename} not found.");
					return ret;
				}

				ConnBase conn = RR.conn;
				conn.Password = regkey_source;
				conn.NewPassword = regkey_new ?? Configuration.AuthKeys.GetPKey();

				//1. Compress database
				RR.conn_singlefile.CompactDB(conn.GetCS(false, dbfilename), throwexception: true);

				successmessages.Add(Resource1.Support_DBCompressedSuccesfully);

				string sql = "";
				AppDomain.CurrentDomain.SetData("DataDirectory", RR.app_dir);

				// Writes a fixed opt_password into every Options row. The reset message is added
				// only when at least one row changed, and the success text joins all messages with
				// newlines.
				int ret_updated = conn.UpdateRecords(conn.GetCS(false, dbfilename), "Options", where: "1=1", new[] { conn.Db.DbParameter("opt_password", "123456") }, out sql, false);
				if (ret_updated > 0)
				{
					successmessages.Add(Resource1.Support_UserPasswordResetSuccessfully);
				}

				ret.Success = string.Join("\n", successmessages);

				return ret;
			}
			catch (Exception ex)
			{
				ret.AddError(ex.Message);
				Log.Exc(ex);
				return ret;
			}
		}


		/// <summary>
		/// Loads the Installation record through the ORM, using the given connection string.
		/// </summary>
		public static Installation GetInstalledVersion(string cstring) =>
			RR.conn.ORMObject<Installation>("", cstring: cstring);

		/// <summary>
		/// Returns an error item that names UserRegInfo.PrimaryAFM when the current user is not the
		/// primary owner. Null means the check passed.
		/// </summary>
		public static ResultItem CheckIfOwner()
		{
			if (!UserRegInfo.IsPrimaryOwner)
			{
				return new ResultItem
				{
					Message = string.Format(Resource1.Support_OnlyPrimaryOwner, UserRegInfo.PrimaryAFM),
					Kind = ResultItemKindEnum.Error
				};
			}
			return null;
		}


		/// <summary>
		/// Object is true only when the folder was newly created. An existing folder returns false
		/// with no error, and a blank name returns an error.
		/// </summary>
		public static Result<bool> CreateFolderForAlternativeOwner(string altowner)
		{
			Result<bool> ret = new Result<bool>();

			if (String.IsNullOrWhiteSpace(altowner))
			{
				Log.WriteLine("Folder for alternative owner failed: Alternative owner's name cannot be empty.", true);
				ret.AddError("Alternative owner's name cannot be empty.");
				return ret;
			}

			var alternativeFolderPath = GetOwnersFolderPath(altowner);

			try
			{
				if (!Directory.Exists(alternativeFolderPath))
				{
					DirectoryInfo tempDI = Directory.CreateDirectory(alternativeFolderPath); //returns a DirectoryInfo object that represents the newly created directory
					Log.WriteLine("Folder for alternative owner created: " + alternativeFolderPath, true);

					ret.Object = true;
				}
				return ret;
			}
			catch (Exception exception)
			{
				ret.AddError(exception.Message);
				Log.WriteLine("Folder for alternative owner failed: " + alternativeFolderPath, true);
				Log.Exc(exception);
				return ret;
			}
		}

		/// <summary>
		/// Trims the owner, whereas SetAlternativeOwner does not, so " abc " gives "...-abc" here
		/// but "...- abc " there.
		/// </summary>
		public static string GetOwnersFolderPath(string owner) => Path.Combine(RR.commonappdata, RR.app_name_default + (!String.IsNullOrWhiteSpace(owner) ? $"-{owner.Trim()}" : ""));

		/// <summary>
		/// Inserts one T_CustomersDebit row per customer. A true flag puts the balance in
		/// tcud_debit; false or null puts it in tcud_credit. E.g. {5: (null, 10m)} inserts
		/// cust_code 5, tcud_credit 10, tcud_visible 1 and a null invi_code. user_id is added only
		/// when setuseridvalue is given. The first failure ends the loop, and rows already inserted
		/// are not undone here.
		/// </summary>
		public static Result SaveCustomersBalances(Dictionary<int, (bool?, decimal)> balances, int? setuseridvalue = null, string cstring = null)
		{
			Result ret = new Result();

			try
			{
				Log.WriteLine($"Starting inserting {balances.Count} records in `T_CustomersDebitusing`", true);
				if (setuseridvalue.HasValue)
					Log.WriteLine($"using `userid = {-199}`", true);

				ConnBase conn = RR.conn;
				Db db = conn.Db;

				foreach (var kv in balances)
				{
					int cust_code = kv.Key;
					bool issales = kv.Value.Item1 ?? false;
					decimal balance = kv.Value.Item2;

					Log.WriteLine($"cust_code: {cust_code}, cust_issales: {issales}, balance: {balance.ToDefaultMoney()}", true);

					string fieldname = issales ? "tcud_debit" : "tcud_credit";

					List<DbParameter> parameters = new List<DbParameter>();
					parameters.Add(db.DbParameter("@" + "cust_code", cust_code));
					parameters.Add(db.DbParameter("@" + "tcud_visible", (int)1));
					parameters.Add(db.DbParameter("@" + "invi_code", null));
					parameters.Add(db.DbParameter("@" + fieldname, balance));
					if (setuseridvalue.HasValue)
						parameters.Add(db.DbParameter("@" + "user_id", setuseridvalue.Value));

					conn.InsertLocalRecord("T_CustomersDebit", parameters.ToArray(), IdentityInsert.No, cstring: cstring);
				}

				Log.WriteLine("Finished inserting records in `T_CustomersDebit`.", true);
			}
			catch (Exception ex)
			{
				ret.AddException(ex, "SaveCustomerBalances", MessageVisibility.Internal);
			}

			return ret;
		}

		public static void CreateMessages(string cstring, params (int? mess_code, string mess_name, string mess_descr, string mess_lang)[] records)
		{
			ConnBase conn = RR.conn;
			Db db = conn.Db;

			long maxmesscode = 0;

			foreach (var rec in records)
			{
				// A null code takes GetNextInternalCode's value plus one. The lookup is repeated
				// for each such record, so it sees rows inserted earlier in the loop; explicit
				// codes are inserted as given.
				if (rec.mess_code == null)//fetch
				{
					maxmesscode = conn.GetNextInternalCode("Messages", cstring).Object;
					maxmesscode++;
				}

				conn.InsertLocalRecord("Messages", new[]
				{
					db.DbParameter("@" + "mess_code", rec.mess_code ?? maxmesscode),
					db.DbParameter("@" + "mess_name", rec.mess_name),
					db.DbParameter("@" + "mess_descr", rec.mess_descr),
					db.DbParameter("@" + "mess_lang", rec.mess_lang),
					db.DbParameter("@" + "mess_imagename", string.Empty),
					db.DbParameter("@" + "mess_unassigned", false),
				}, IdentityInsert.OnlyIdentityInsert, cstring: cstring);
			}
		}

		public static Result TestTableIndices(string db_filename, string db_password)
		{
			Result ret = new Result();

			// Switches to a fixed alternative owner without setting the read-only flag and re-keys
			// the database from db_password to the default key. The password is then set back on
			// the connection because SetAlternativeOwner clears it.
			var repl = SetAlternativeOwner("000000000#0", false, db_password);
			ConnBase conn = RR.conn;
			conn.Password = db_password;
			string dbfilename = conn.GetCS(false);
			string folder = RR.app_dir;
			int filecount = 1;

			string statementLine = $"-- Create index statement:";

			// Reads indices_01.sql, indices_02.sql, ... from app_dir and stops at the first number
			// with no file.
			while (true)
			{
				var filename = Path.Combine(folder, "indices_" + filecount.ToString("00") + ".sql");
				if (filename == null || !File.Exists(filename))
					break;

				var lines_all = File.ReadAllLines(filename);
				// The script text is every line before the first marker line. Each marker line's
				// remainder is tested as a separate index statement, with the backup file restored
				// afterwards; any other lines after the first marker are ignored.
				var text = lines_all.TakeWhile(x => !x.StartsWithNoCase(statementLine)).ToTextLines();
				var lines_indexlines = lines_all.Where(x => x.StartsWithNoCase(statementLine)).ToList();
				LogCommandContext logInfo = new LogCommandContext(null, false, null);
				foreach (var line in lines_indexlines)
				{
					string index = line.Substring(statementLine.Length).Trim();
					TableIndexStatements statement = new TableIndexStatements(index, null);

					logInfo.TestIndexCreation(text, dbfilename, new List<ITableIndexStatements> { statement }, LogCommandContext.RollBackStrategy.RestoreBackupFile);
				}

				filecount++;
            }


            return ret;
        }
    }
}
