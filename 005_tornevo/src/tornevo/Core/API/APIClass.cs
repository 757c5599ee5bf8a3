/*
 * Serves as the static base for API classes: it exposes shared output and connection access, loads
 * ORM objects by primary key, deletes records inside a versioned transaction and turns database
 * exceptions into user-facing results. Out and Connection fall back to the values in Configuration
 * until a caller assigns its own, while db, Load by code and Delete always go through
 * Configuration.conn. Delete resolves a version, opens a ConnContext, and sends any exception to
 * HandleDBExceptions, which shows the first error in a dialog and logs it.
 */
using System;
using System.Linq;
using System.Net.Mail;
using System.Runtime.CompilerServices;
using tornevo.Core.API.Authentication;
using tornevo.Core.API.Utils;
using tornevo.Core.ORM.Model;
using tornevo.Core.Sql;
using alneria;

namespace tornevo.Core.API
{
	// Summary:
	//     Base class for all APIs
	public abstract class APIClass
	{

        /// <summary>
        /// Assigning null to Out restores the fallback to Configuration.Out; the field is static,
        /// so an override affects every API class.
        /// </summary>
        private static IOut _out;
        public static IOut Out
        {
            get
            {
                if (_out == null) return Configuration.Out;
                return _out;
            }
            set
            {
                _out = value;
            }
        }
        private static alneria.Connectivity.ConnBase _connection;

        protected static alneria.Connectivity.ConnBase conn
            => Connection;
        protected static alneria.Connectivity.ConnSqlServer connserver
            => Configuration.conn_server;
       
		protected static alneria.Connectivity.Db db
            => Configuration.conn.Db;
        public static AnsiConsoleOut ConsoleOut
            => Configuration.ConsoleOut;
        /// <summary>
        /// Same fallback as Out: null means Configuration.conn is used, and conn above reads
        /// through this property.
        /// </summary>
        public static alneria.Connectivity.ConnBase Connection
        {
            get
            {
                if (_connection == null) return Configuration.conn;
                return _connection;
            }
            set
            {
                _connection = value;
            }
        }


        /// <summary>
        /// Replaces provider.Object with its loaded form, including children and foreign key
        /// objects, and returns the property data built for API output rather than the ORM object
        /// itself.
        /// </summary>
        [MethodAttributes(ApiProvider = ORM.APIProviderEnum.Yes)]
        public static Result<object> Get<T>(Provider<T> provider) where T : ORMObject, new()
        {

			provider.Object = GetInner(provider);
            var data = ORMObject.GetPropertiesForApi(provider.Object, true, true);
            return new Result<object> { Object = data };
        }
        public static T GetInner<T>(Provider<T> provider) where T : ORMObject, new()
        {
            provider.Object.LoadChildren(true);
            provider.Object.LoadForeignKeyObjects(true);

            return provider.Object;

        }
        /// <summary>
        /// When no object matches objcode, Object keeps its default and no error is added.
        /// </summary>
        public static Result<T> Load<T>(int objcode, bool nocache) where T : ORMObject, new()
        {
            Result<T> result = new Result<T>();
            var item = Configuration.conn.ORMObject<T>(objcode, null, nocache);
            if (item != null)
                result.Object = item;
            return result;
        }

		/// <summary>
		/// A failure while reading provider.Object.Code or loading is recorded as a user-visible
		/// message instead of being thrown.
		/// </summary>
		public static Result<T> Load<T>(Provider<T> provider, bool nocache) where T : ORMObject, new()
		{
			Result<T> result = new();
			try
			{
				int code = provider.Object.Code;
				result = Load<T>(code, nocache);
			}
			catch (Exception ex)
			{
				result.AddException(ex, MessageVisibility.User);
			}

			return result;
		}

        /// <summary>
        /// Deletes specified object (code=primary key) from database
        /// </summary>
        public static Result Delete<T>(int code, long? version = null, bool checkchildren = true)
		{
			var t=typeof(T);
			var meta = ORMObject.GetDBMetadata(t);
			return Delete(meta.Table, code, version, checkchildren);
		}
		public static DataChange Delete(string tablename, int code, long? version = null, bool checkchildren = true)
		{
			DataChange result = new DataChange();
			var idfield = ORMObject.GetDBMetadata(tablename, null).PrimaryKeyField;
			bool success=false;
			// A null version is taken from ConnBase.CurrentVersion when that is above zero,
			// otherwise it is asked from the connection, so ConnContext always receives a value.
			version ??= (alneria.Connectivity.ConnBase.CurrentVersion > 0 ? alneria.Connectivity.ConnBase.CurrentVersion : Configuration.conn.AskForCurrentVersion());
			try
			{
				using (ConnContext ctx = new(version.Value))
				{

					ctx.BeginTransaction();
					var tempresult = Configuration.conn.DeleteLocalRecord(tablename, idfield, code, null, true, false, false, checkchildren);
					// An unfinished delete rolls back the transaction and passes its messages to
					// the caller; Success stays unset.
					if (!tempresult.Finished)
					{
						result.MergeItems(tempresult);
						ctx.Transaction.Rollback();
					}
					else
					{
						// A DeleteDataChange is returned only when tempresult.Number is above
						// zero; otherwise the empty DataChange is kept.
						if(tempresult.Number > 0)
							result = new DeleteDataChange(code, tablename);
						ctx.Commit();
						success = true;
					}
				}
			}
			catch (Exception ex)
			{
				ConnContext.ResetStatic();
				result.MergeItems(HandleDBExceptions(ex, true, null));
			}
			if(success)
			{
				result.Success = "OK";
			}
			return result;

		}



		public static ResultItem CheckMethodUserRole<T>([CallerMemberName] string methodname = "")
		{
			return UserPermissions.CheckMethodUserRole<T>(methodname);
		}
		public static Result HandleDBExceptions(Exception exc, bool outputerror = true, Result datachange = null)
		{
			Result result = new();
			// Messages starting with RECORD_ALREADY_CHANGED get the concurrency text; any other
			// exception gets a generic not-saved message with the errors of datachange as detail.
			if (exc.Message != null && exc.Message.StartsWith("RECORD_ALREADY_CHANGED"))
			{
				result.Items.Add(new ResultItem
				{
					Tag = exc.Message,
					Message = Resource1.Common_RecordAlreadyChangedByOtherUser,
					Message2 = Resource1.Common_DataWillBeReloaded,
				});
			}
			else
			{
				result.Items.Add(new ResultItem
				{
					Tag = exc.Message,
					Message = "Data was not saved. Problem has been written in log file",
					Message2 = datachange?.ErrorsToString,
				});
			}
			// The exception message, kept in Tag, goes to the log, and Handled tells callers that
			// the dialog has already been shown.
			if (outputerror)
			{
				var res = result.GetFirstError;
				Configuration.Out.ShowDialog(res);
				if (res.Tag != null)
					Log.WriteLine(res.Tag);
				result.Handled = true;
			}
			return result;
		}
	}
}
