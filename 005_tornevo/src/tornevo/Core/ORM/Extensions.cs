/*
 * Extension methods giving ORM objects and field lists a selector-based way to reach field
 * metadata. Single lookups go through the object's DBMetaData, and the Get overloads grow a field
 * sequence with fields from ORMField<T>.Get.
 */
using tornevo.Core.DataTypes;
using tornevo.Core.ORM.Model;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Xml.Linq;
using System.Xml.Serialization;
using System.Xml.XPath;

namespace tornevo.Core.ORM
{
	public static class Extensions
	{
		public static ORMField? GetField<TORMObject>(this TORMObject obj, Expression<Func<TORMObject, object>> selector) where TORMObject : ORMObject
		{
			ORMField? t = obj.DBMetaData.GetField(selector);
			if (t != null)
				return t;
			return null;
		}

		public static string? GetFieldName<TORMObject>(this TORMObject obj, Expression<Func<TORMObject, object>> selector) where TORMObject : ORMObject
		{
			ORMField? t = obj.GetField(selector);
			// FieldName is the column from the field's model attributes, so it can be null when
			// they are absent.
			if (t != null)
				return t.FieldName;
			return null;
		}

		public static IEnumerable<ORMField> Get<T>(this ORMField one, Expression<Func<T, object>> selector,T obj = null) where T : ORMObject
		{
			// Union skips fields already in the sequence by ORMField equality, so a repeated
			// selector adds nothing.
			return new ORMField[] { one }.Union(ORMField<T>.Get(selector,obj));
		}

		public static IEnumerable<ORMField> Get<T>(this IEnumerable<ORMField> list, Expression<Func<T, object>> selector,T obj = null) where T : ORMObject
		{
			return list.Union(ORMField<T>.Get(selector,obj));
		}
	}
}
