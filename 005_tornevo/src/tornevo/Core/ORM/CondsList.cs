/*
 * Combines groups of conditions (Conds) into one parenthesised WHERE clause joined by a single
 * logical operator. Each group produces its own clause and parameters through ToQueryFormat, and
 * these are gathered into one QueryRepresentation. Init passes metadata down to each group. If a
 * group fails, both Init and ToQueryFormat stop at that group.
 */
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.ORM.Enums;
using tornevo.Core.ORM.Interfaces;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.Attributes;

namespace tornevo.Core.ORM;

[ClassAttributes(IsApiProviderReady = true)]
public class CondsList : ICondition
{
    /// <summary>
    /// With no groups and And as the operator, ToQueryFormat returns a result with no query object.
    /// </summary>
    public CondsList() : this(null, CondOp.And) { }
    public CondsList(Conds[]? list, CondOp? op = null)
    {
        this.List = list;
        this.Op = op ?? CondOp.And;
    }
    public CondsList(params Conds[] list) : this(list, null) { }
    /// <summary>
    /// All the given conditions are placed in one group, joined by cond_oper.
    /// </summary>
    public CondsList(CondOp cond_oper, params Cond[] cond_list) : this([new Conds(cond_oper, cond_list)]) { }

    /// <summary>
    /// Compiles and gets all the conditions as an array of [T]
    /// </summary>
    /// <typeparam name="T">Type of condition to return</typeparam>
    /// <returns></returns>
    public T[] GetItems<T>() where T : Cond
    {
        // List must not be null. Every item must be a T, or Cast throws InvalidCastException.
        return List.SelectMany(x => x.Items).Cast<T>().ToArray();
    }
    /// <summary>
    /// Changes the items that match the matchItems to the given value.
    /// </summary>
    /// <typeparam name="T">Cond of type.</typeparam>
    /// <param name="matchItems">Array of matching items</param>
    /// <param name="value">New value</param>
    public void ReplaceAllItems<T>(T[] matchItems, T value) where T : Cond
    {
        foreach (Conds conds in List)
            conds.ReplaceAllItems(matchItems, value);
    }
    /// <summary>
    /// List of Conditions for the search
    /// </summary>
    [ModelAttributesAPIYes()]
    [Common("Λίστα συνθηκών αναζήτησης")]
    public Conds[]? List { get; set; }
    [ModelAttributesAPI()]
    /// <summary>
    /// type of comparison
    /// </summary>
    [Common("Λογικός τελεστής για συνδυασμό συνθηκών")]
    public CondOp Op { get; set; }

    public Conds[] Add(Conds conds)
    {
        // A null List counts as empty. Union drops a group that compares equal to one already
        // present.
        this.List = (this.List ?? []).Union([conds]).ToArray();
        return this.List;
    }

    public Result<QueryRepresentation> ToQueryFormat(QueryConfig? config, string? language = null)
    {
        Result<QueryRepresentation> result = new Result<QueryRepresentation>();
        // An empty or null List returns a result whose Object is unset, so callers must check it
        // before reading the clause.
        if (this.List == null || this.List.Length == 0) { return result; }
        List<string> conds = new List<string>();
        Dict dict = new Dict();
        foreach (Conds conds1 in this.List)
        {
            Result<QueryRepresentation> conds1Result = conds1.ToQueryFormat(config, language);
            result.Merge(conds1Result);
            // Items from the failing group are kept in the merged result, so the caller can see
            // why it stopped.
            if (!conds1Result.Finished) return result;
            conds.Add(conds1Result.Object!.QueryClause);
            foreach (KeyValuePair<string, dynamic> obj in conds1Result.Object.Parameters)
            {
                // If two groups produce the same parameter name, the later value overwrites the
                // earlier one.
                dict[obj.Key] = obj.Value;
            }
        }
        // Op's enum name is the joiner, so group clauses X and Y with CondOp.And give "(X And Y)".
        string value = "(" + string.Join(" " + Op.ToString() + " ", conds) + ")";
        QueryRepresentation queryRepresentation = new QueryRepresentation(value, dict);
        result.Object = queryRepresentation;
        return result;
    }
    /// <summary>
    /// The list itself always passes validation. Each condition is checked through Init.
    /// </summary>
    public ResultItem? Validate()
    {
        return null;
    }
    public Result Init(DBMetadata? dBMetadata)
    {
        Result result = new Result();
        foreach (Conds cond in this.List ?? [])
        {
            Result condResult = cond.Init(dBMetadata);
            result.Merge(condResult);
            // Groups after the first failing one are not initialised.
            if (!result.Finished) break;
        }
        return result;
    }
    public virtual void AddItems<T>(params T[] newItems) where T : Cond, new()
    {
        var conds = (this.List ?? []).ToList();
        // The new items form one And group appended at the end, and the existing groups are left
        // unchanged.
        conds.Add(new Conds(CondOp.And, newItems));
        this.List = conds.ToArray();
    }
}
