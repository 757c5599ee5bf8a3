/*
 * Turns property-selector lambdas on T into ORMField descriptors through T's DBMetadata, and can
 * bind them to an object instance.
 */
using tornevo.Core.ORM.Model;
using System;
using System.Linq;
using System.Linq.Expressions;

namespace tornevo.Core.ORM
{
	public static class ORMField<T> where T : ORMObject
	{
		/// <summary>
		/// The metadata is fetched again on every access.
		/// </summary>
		static DBMetadata dbm => ORMObject.GetDBMetadata<T>();

		public static ORMField[] GetMany(T obj = null, params Expression<Func<T, object>>[] selector)
			=> selector.Select(x => Get(x, obj)).ToArray();

		/// <summary>
		/// A null instance is passed, so the fields are not bound to an object.
		/// </summary>
		public static ORMField[] GetMany(params Expression<Func<T, object>>[] selector)
			=> GetMany(default(T), selector);

		public static ORMField Get(Expression<Func<T, object>> selector, T obj = null)
		{
			return dbm.GetField(selector, obj);
		}
	}
}
