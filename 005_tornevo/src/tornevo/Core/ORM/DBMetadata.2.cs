/*
 * Offers typed static shortcuts over the metadata of one ORM type, fetched on every call from
 * ORMObject.GetDBMetadata<T>(). Fields are picked by a property selector and can carry a value, or
 * be wrapped as conditions with a match operator.
 */
using tornevo.Core;
using tornevo.Core.DataTypes;
using tornevo.Core.ORM;
using tornevo.Core.ORM.Enums;
using tornevo.Core.ORM.Interfaces;
using tornevo.Core.ORM.Model;
using System.Linq.Expressions;
namespace tornevo.Core.ORM;
/// <summary>
/// Class that contains metadata of an ORM object.
/// For each type (class) of ORM Object creates one metadata class, where every ORMFIeld is an attribute of Properties
/// 
/// </summary>
public static class DBMetadata<T> where T : ORMObject
{

	private static DBMetadata dbm => ORMObject.GetDBMetadata<T>();

	public static ORMField GetField(Expression<Func<T, object>> selector, T obj = null)=> dbm.GetField(selector, obj);
	   	

	public static ORMField GetFieldWithValue<TValue>(Expression<Func<T, object>> selector, TValue value )
	{
		var dbm_field = dbm.GetField(selector);
		// Sets the value on a field object built fresh by the selector lookup.
		dbm_field.Value = value;
		return dbm_field;
	}

	public static Cond GetFieldWithValue<TValue>(Expression<Func<T, object>> selector, TValue value, MatchOp? op = MatchOp.Equals)
	{
		// With two arguments this resolves to the ORMField overload, which has no optional
		// parameter.
		var dbm_field = GetFieldWithValue(selector, value);
		if(dbm_field is not null && op != null)
		{
			// The dynamic cast chooses the Cond constructor at run time from the value's actual
			// type.
			Cond cond = new Cond(dbm_field,op.Value,(dynamic)dbm_field.Value);
			return cond;
		}
		return null;
	}

	public static Cond[] GetFieldWithValues((Expression<Func<T, object>> selector, object val, MatchOp? op)[] fields)
	{
		// A null operator in a tuple becomes Equals.
		return fields.Select(f => GetFieldWithValue(f.selector, f.val,f.op ?? MatchOp.Equals)).ToArray();
	}

	public static ORMField[] GetFieldWithValues((Expression<Func<T, object>> selector, object val)[] fields)
	{
		return fields.Select(f => GetFieldWithValue(f.selector, f.val)).ToArray();
	}

	
	

}
