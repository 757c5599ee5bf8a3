/*
 * Carries a result of provider attributes plus disabled providers with messages, and orders
 * provider lists. Every AddDisabled overload appends to the base result's Items, which GetDisabled
 * reads back as typed items. SortBy can key on position in a favorites array, on one chosen field,
 * or on both.
 */
using System.Collections.Generic;
using System.Linq;
using tornevo.Core.API;
using tornevo.Core.ORM.Model.myDATA;

namespace tornevo.Core.ORM.Model.myDATA;

public class MyDATAProvidersList : Result<ProviderAttribute[]>
{
	public MyDATAProvidersList(ProviderAttribute[] value)
		: base(value)
	{
	}

	public IEnumerable<ResultItem<ProviderAttribute>> GetDisabled()
	{
		return GetResultItems<ProviderAttribute>();
	}

	public void AddDisabled(IEnumerable<ResultItem<ProviderAttribute>> items)
	{
		// The input is copied to a list first, so it is enumerated only once.
		items.ToList().ForEach(delegate(ResultItem<ProviderAttribute> x)
		{
			base.Items.Add(x);
		});
	}

	public void AddDisabled(ResultItem<ProviderAttribute> item)
	{
		base.Items.Add(item);
	}

	public void AddDisabled(string message, ProviderAttribute provider)
	{
		AddDisabled(new ResultItem<ProviderAttribute>(message, provider));
	}
}
public static class ProviderAttributeExtensions
{
	public static IEnumerable<ProviderAttribute> SortBy(this IEnumerable<ProviderAttribute> allowed, OrderByEnum orderbydesc, ProviderAttribute[] favorites = null)
	{
		System.Func<ProviderAttribute, object> func = null;
		System.Func<ProviderAttribute, object> func2 = null;
		if (favorites != null && favorites.Any())
		{
			func2 = delegate(ProviderAttribute x)
			{
				// Non-favorites get a null key and favorites get their array index; a duplicate
				// favorite takes its first index.
				return (!favorites.Contains(x)) ? ((object)null) : ((object)favorites.ToList().IndexOf(x));
			};
		}
		if (orderbydesc != 0)
		{
			if (orderbydesc == OrderByEnum.Priority)
			{
				// Negating makes higher priorities sort first: priorities 100, 40 and 10 give keys
				// -100, -40 and -10.
				func = (ProviderAttribute x) => x.Priority * -1;
			}
			else if (orderbydesc == OrderByEnum.Name)
			{
				func = (ProviderAttribute x) => x.Name;
			}
			else if (orderbydesc == OrderByEnum.IsOtherProvider)
			{
				func = (ProviderAttribute x) => x.IsOtherProvider ? 1 : 0;
			}
		}
		// Favorite position is the primary key and the chosen field only breaks ties; with neither
		// key, the input is returned unchanged.
		if (func2 != null && func != null)
		{
			allowed = allowed.OrderBy(func2).ThenBy(func);
		}
		else if (func2 != null)
		{
			allowed = allowed.OrderBy(func2);
		}
		else if (func != null)
		{
			allowed = allowed.OrderBy(func);
		}
		return allowed;
	}
}
