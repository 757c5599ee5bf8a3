/*
 * Applies rule filters to IAM users one after another, sorts the survivors descending by one or
 * more keys, prints them numbered along with a filter summary, and returns the sorted list. Each
 * filter reports two counts: its matches against the whole input, and what remains after it and
 * all earlier filters.
 */
using tornevo.Core.API;
using tornevo.Core.ORM.Model;
using tornevo.Core.API.Utils;

namespace tornevo.Core.Aws;

public static class IAMUserExtensions
{
    public static List<T> ShowFiltering<T>(this IEnumerable<T> list,
        IEnumerable<IRuleSettings> filters,
       IEnumerable<(string Name, Func<T, object?> Value)> orderbydesc) where T : IAMUser
    {
        var idx = 0;
        List<T> filtered = list.ToList();
        List<T> t = list.ToList();
        List<(string Description, Func<T, object?, bool> Filter, int initCount, int resultCount)> filterRes = new();
        foreach (IRuleSettings f in filters)
        {
            t = t.Where(x => f.Expression(x, f.value)).ToList();
            int count = t.Count();
            // This count ignores earlier filters, showing the filter's effect alone.
            int count2 = filtered.Where(x => f.Expression(x, f.value)).Count();
            filterRes.Add((f.Description, f.Expression, count2, count));
        }

        // orderbydesc needs at least one entry, because First throws on an empty sequence.
        var f0 = t.OrderByDescending(orderbydesc.First().Value);
        foreach (var item in orderbydesc.Skip(1)) f0 = f0.ThenByDescending(item.Value);

        List<T> final = f0.ToList();

        // Numbering starts at 1 because idx is incremented before use.
        Configuration.Out.ShowInfo(final.Select(x => $"{++idx}: {x.ShortDescription}").ToTextLines(), OutChoices.OK,
            filterRes.Select(x => $"filter: {x.Description} ({x.initCount}) ({x.resultCount})").Union(orderbydesc.Select(x => $"order by desc: {x.Name}")).ToTextLines());

        return final;

    }

}
