/*
 * Fluent helpers for building objects and keyed lists inline. Set fills a property through
 * reflection, either the first property whose type matches the value's type or one chosen by an
 * expression; Call2 invokes a method chosen by an expression. The dictionary helpers add a key
 * with its initial values, and Set then appends further values to the most recently added key. Add
 * a key first, then set its values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using tornevo.Core;
namespace Tlk.APIFluent
{
	public static class _F
	{
		/// <summary>
		/// Unwraps a result: the object when Finished, otherwise default(T1), which is null for
		/// reference types.
		/// </summary>
		public static T1 With<T1>(this tornevo.Core.API.Result<T1> res)
		{
			if (res.Finished) return res.Object;
			return default(T1);
		}

		public static TObject _<TObject>() where TObject : new() => new TObject();

		public static TObject Set<TObject, TValue>(this TObject obj, TValue value, bool includePrivate = false)
		{

			// Use reflection to find the property based on the value type
			var flags = System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance;

			if (includePrivate) flags |= System.Reflection.BindingFlags.NonPublic;

			// Matches the exact declared type and takes the first hit in reflection order. For
			// example, setting a string fills the first string property found, and a property of a
			// base type does not match a derived value type.
			var propInfo = typeof(TObject)
				.GetProperties(flags)
				.FirstOrDefault(prop => prop.PropertyType == typeof(TValue));

			// Set the value
			if (propInfo != null)
				propInfo.SetValue(obj, value);
			else
				throw new InvalidOperationException($"No public property of type {typeof(TValue)} found in {typeof(TObject)}.");

			return obj;
		}

		public static TObject Set<TObject, TValue>(this TObject obj, System.Linq.Expressions.Expression<Func<TObject, TValue>> propertySelector, TValue value)
		{
			// Validate input

			if (obj == null) throw new ArgumentNullException(nameof(obj));

			if (propertySelector == null) throw new ArgumentNullException(nameof(propertySelector));

			// Get the property info from the expression
			var propInfo = tornevo.Core.API.Utils.Reflection.ReflectionUtils.GetProperty<TObject, TValue>(obj, propertySelector).Item1;

			// Set the property value
			propInfo.SetValue(obj, value);

			return obj;
		}

		/// <summary>
		/// The valueProvider is evaluated before invocation, and its result is passed as the
		/// method's only argument.
		/// </summary>
		public static TObject Call2<TObject, TValue>(this TObject obj, System.Linq.Expressions.Expression<Action<TObject, TValue>> methodSelector, Func<TValue> valueProvider)
		{
			// Get the method info from the expression
			var method = tornevo.Core.API.Utils.Reflection.ReflectionUtils.GetMethod(methodSelector);

			// Get the value from the function
			var value = valueProvider();

			// Invoke the method with the obtained value
			method.Invoke(obj, new object[] { value });

			// Return the object
			return obj;
		}

		/// <summary>
		/// Appends in argument order and returns the same list for chaining.
		/// </summary>
		public static List<TValue> AddList<TValue>(this List<TValue> source, params TValue[] values) where TValue:new()
		{
			source.AddRange(values);
			return source;
		}

		public static List<TValue> AddOne<TValue>(this List<TValue> source, TValue value) where TValue : new() => AddList(source, value);

		public static Dict<TKey, IEnumerable<TValue>>? _<TKey, TValue>() => new Dict<TKey, IEnumerable<TValue>>();

		/// <summary>
		/// Creates the entry only when the key is absent; for an existing key the value is ignored,
		/// so use Set to append.
		/// </summary>
		public static Dict<TKey, IEnumerable<TValue>> Add<TKey, TValue>(this Dict<TKey, IEnumerable<TValue>> dict, TKey key, TValue value)
		{
			if (!dict.ContainsKey(key))
				dict[key] = new List<TValue> { value };
			return dict;
		}

		public static Dict<TKey, IEnumerable<TValue>> Add2<TKey, TValue, TPropValue>(this Dict<TKey, IEnumerable<TValue>> dict, TKey key, System.Linq.Expressions.Expression<Func<TValue, TPropValue>> propertySelector, TPropValue value) where TValue : new() => dict.Add(key, _<TValue>().Set(propertySelector, value));

		/// <summary>
		/// Builds a fresh TValue, sets one property on it, then passes it to the params Add2
		/// overload below.
		/// </summary>
		public static Dictionary<TKey, IEnumerable<TValue>> Add2<TKey, TValue, TPropValue>(this Dictionary<TKey, IEnumerable<TValue>> dict, TKey key, System.Linq.Expressions.Expression<Func<TValue, TPropValue>> propertySelector, TPropValue value) where TValue : new() => dict.Add2(key, _<TValue>().Set(propertySelector, value));

		public static Dict<TKey, IEnumerable<TValue>> Add2<TKey, TValue>(this Dict<TKey, IEnumerable<TValue>> dict, TKey key, params TValue[] values)
		{
			if (!dict.ContainsKey(key)) dict[key] = new List<TValue>(values);

			return dict;
		}

		public static Dictionary<TKey, IEnumerable<TValue>> Add2<TKey, TValue>(this Dictionary<TKey, IEnumerable<TValue>> dict, TKey key, params TValue[] values)
		{
			if (!dict.ContainsKey(key)) dict[key] = new List<TValue>(values);

			return dict;
		}

		/// <summary>
		/// Reuses the Dictionary Add2 overload, so an existing key keeps its values.
		/// </summary>
		public static Dictionary<string, IEnumerable<TValue>> Add<TValue>(this Dict<IEnumerable<TValue>> dict, string key, params TValue[] values) => ((Dictionary<string, IEnumerable<TValue>>)dict).Add2(key, values);

		public static Dict<TKey, IEnumerable<TValue>> Set<TKey, TValue>(this Dict<TKey, IEnumerable<TValue>> dict, params TValue[] values)
		{
			if (dict.Count == 0)
				throw new InvalidOperationException("AddKey must be called before AddValue.");

			// The last key in enumeration order is the target. For example, after Add2("a", x)
			// followed by Set(y), "a" holds [x, y].
			var lastKey = dict.Keys.LastOrDefault();

			if (lastKey != null)
			{
				// Copies the stored sequence into a new list before appending, then stores the
				// copy back, so the entry can start as any IEnumerable.
				var lst = dict[lastKey].ToList();
				lst.AddRange(values);
				dict[lastKey] = lst;
			}

			return dict;
		}

		public static Dictionary<TKey, IEnumerable<TValue>> Set<TKey, TValue>(this Dictionary<TKey, IEnumerable<TValue>> dict, params TValue[] values)
		{
			if (dict.Count == 0)
				throw new InvalidOperationException("AddKey must be called before AddValue.");

			var lastKey = dict.Keys.Last();
			dict[lastKey] = dict[lastKey].Concat(values).ToList();

			return dict;
		}

		public static Dict<string, IEnumerable<TValue>> Set<TValue>(this Dict<string, IEnumerable<TValue>> dict, params TValue[] values) => dict.Set<string, TValue>(values);

		/// <summary>
		/// Creates one new TValue with the selected property set and appends it to the last key's
		/// values.
		/// </summary>
		public static Dict<TKey, IEnumerable<TValue>> Set<TKey, TValue, TPropValue>(this Dict<TKey, IEnumerable<TValue>> dict, System.Linq.Expressions.Expression<Func<TValue, TPropValue>> propertySelector, TPropValue value) where TValue : new() => dict.Set(new[] { _<TValue>().Set(propertySelector, value) });

		public static Dictionary<TKey, IEnumerable<TValue>> Set<TKey, TValue, TPropValue>(this Dictionary<TKey, IEnumerable<TValue>> dict, System.Linq.Expressions.Expression<Func<TValue, TPropValue>> propertySelector, TPropValue value) where TValue : new() => dict.Set(new[] { _<TValue>().Set(propertySelector, value) });

		public static Dictionary<TKey, IEnumerable<TValue>> Call<TKey, TValue, TPropValue>(this Dictionary<TKey, IEnumerable<TValue>> dict, System.Linq.Expressions.Expression<Action<TKey, TValue>> methodSelector, Func<TValue> valueProvider) where TValue : new() => dict.Set(_<TValue>().Set(methodSelector));
	}
}
