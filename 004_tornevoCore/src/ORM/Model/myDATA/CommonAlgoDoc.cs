using System;
using System.Linq;
using tornevo.Core.API.Utils;
using tornevo.Core.API.Utils.Reflection;
using tornevo.Core.ORM.Model.Attributes;

namespace tornevo.Core.ORM.Model.myDATA
{
	/// <summary>
	/// Builds label and value print lines from properties tagged with CommonAttribute.
	/// </summary>
	public class CommonAlgoDoc<T>
	{
		/// <summary>
		/// Throws if the selected property has no CommonAttribute.
		/// </summary>
		string GetPrintLines(System.Linq.Expressions.Expression<System.Func<T, object>> value, T obj, bool showlabel = true, bool onlyifnotempty = true)
		{
			var (prop, att) = value.GetPropAttribute<T, CommonAttribute>();
			var lbl = att.ShortDescription;
			var val = prop.GetValue(obj).ToDefaultString(false, null, false, true);

			// Empty values drop the whole line, label included, unless onlyifnotempty is false.
			if (onlyifnotempty && string.IsNullOrEmpty(val)) return null;
			return new string[]{showlabel ? lbl + ": " : null, val}.ToText("", true);
		}

		/// <summary>
		/// Lines are joined with a newline unless another separator is given.
		/// </summary>
		/// <summary>
		/// lines puts each field on its own line, otherwise they share one line joined by map;
		/// singleColumn prints the values alone, otherwise each as "label: value".
		/// </summary>
		protected string GetListForPrintLines(T obj, bool lines, bool singleColumn, string map, params System.Linq.Expressions.Expression<System.Func<T, object>>[] array)
		{
			var sep = lines ? "\n" : map ?? " ";
			return array.Select(x => GetPrintLines(x, obj, !singleColumn, true)).ToText(sep, false);
		}
	}
}
