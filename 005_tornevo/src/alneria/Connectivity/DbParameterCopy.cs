using System;
using System.Data.Common;

namespace alneria.Connectivity
{
	public static class DbParameterCopyExtensions
	{
		/// <summary>
		/// A new parameter of the same provider type with the same name, type, size, direction
		/// and source settings. With copyvalue false the copy has no value (null).
		/// Throws ArgumentNullException when the parameter is null.
		/// </summary>
		public static DbParameter Copy(this DbParameter parameter, bool copyvalue)
		{
			if (parameter == null) throw new ArgumentNullException(nameof(parameter));

			DbParameter copy;
			if (parameter is ICloneable cloneable)
			{
				// SqlParameter, MySqlParameter and SqliteParameter clone all their settings.
				copy = (DbParameter)cloneable.Clone();
			}
			else
			{
				copy = (DbParameter)Activator.CreateInstance(parameter.GetType());
				copy.ParameterName = parameter.ParameterName;
				copy.DbType = parameter.DbType;
				copy.Direction = parameter.Direction;
				copy.IsNullable = parameter.IsNullable;
				copy.Size = parameter.Size;
				copy.SourceColumn = parameter.SourceColumn;
				copy.SourceColumnNullMapping = parameter.SourceColumnNullMapping;
				copy.SourceVersion = parameter.SourceVersion;
				copy.Value = parameter.Value;
			}
			if (!copyvalue)
			{
				copy.Value = null;
			}
			return copy;
		}
	}
}
