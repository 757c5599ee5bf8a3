/*
 * Builds a compound search condition out of Cond items joined by one logical operator, and turns
 * it into a parenthesised query clause with merged parameters. Validate settles the operator
 * before use: a single item forces NoOp, and NoOp with several items is rejected. Init runs that
 * check and then initialises each item against the given metadata. ToQueryFormat asks
 * OperatorFormat for the separator, renders every item and joins their clauses. Add,
 * GetAllByFieldName and ReplaceAllItems edit or query the Items array in place.
 */
using tornevo.Core.API;
using tornevo.Core.DataTypes;
using tornevo.Core.ORM.Enums;
using tornevo.Core.ORM.Interfaces;

using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.Attributes;

using System.Linq.Expressions;
using tornevo.Core.API.Utils;
namespace tornevo.Core.ORM;



[ClassAttributes(IsApiProviderReady = true)]
public class Conds : ICondition
{
	[ModelAttributesAPIYes()]
	[Common("Στοιχεία συνθηκών αναζήτησης")]
	public Cond[] Items { get; set; }

	public virtual T[] GetItems<T>( ) where T: Cond
	{
		return Items.Cast<T>().ToArray();
	}
	
	public QueryConfig Config { get; set; }
	/// <summary>
	/// Leaves Op at its default And; Validate later turns it into NoOp because there is only one
	/// item.
	/// </summary>
	public Conds(string fieldname, MatchOp match_oper, object value) : this(new Cond(fieldname,match_oper,value))
	{
		
	}


	[ModelAttributesAPI()]
	[Common("Λογικός τελεστής για συνδυασμό στοιχείων")]
	public CondOp Op { get; set; } = CondOp.And;

	public Conds(Cond one_cond)
	{
		Items = [one_cond];
	}

	public static Conds CreateFor<TEntity>(int code) where TEntity : ORMObject
	{
		// Gives a single equality condition on the entity's Code property, with NoOp since one
		// item needs no joining operator.
		return new Conds( CondOp.NoOp, [ new Cond<TEntity>("Code", MatchOp.Equals, code) ]  );   
	} 
	public Conds(CondOp cond_oper, params Cond[] cond_list)
	{
		Items = cond_list.ToArray();
		Op = cond_oper;
	}

	public Conds(){}
	
	/// <summary>
	/// Stops at the first item whose Init result is not Finished and returns only that item's
	/// messages; a failed Validate returns before any item is initialised.
	/// </summary>
	public Result Init(DBMetadata dbm )
	{
		Result ret = new();
		var initValidation = Validate();
		if( initValidation != null)
		{
			ret.AddItem(initValidation);
			return ret;
		}
		foreach (var cond in this.Items)
		{
			var condValidation = cond.Init(dbm);
			if (condValidation != null && !condValidation.Finished)
			{
				ret.Merge(condValidation);
				break;
			}
		}
		return ret;
	}
	public Cond[] Add(Cond cond)
	{
		// Union drops any item equal, by Cond's own equality, to one already present, so adding a
		// duplicate leaves Items unchanged.
		Items = (Items ?? []).Union(new[] { cond }).ToArray();
		return Items;
	}

	public ResultItem? Validate()
	{
		// Mutates Op as a side effect, so calling Validate before formatting matters for one-item
		// lists.
		if (Items.Count() == 1)
			Op = CondOp.NoOp;
		if (Op == CondOp.NoOp && Items.Any() && Items.Count() > 1)
			return new($"Wrong Operator ({Op}) for multiple ({Items.Count()}) conditions");
		return null;
	}

	
	/// <summary>
	/// For two items a and b with Op And the clause is "( a AND b )"; with one item and NoOp it is
	/// "( a )". Any item that fails ends the method with that item's messages and no query.
	/// </summary>
	public virtual Result<QueryRepresentation?> ToQueryFormat(QueryConfig? Config = default , string? language = null)
	{
		Config = Config ?? this.Config;
		Result<QueryRepresentation?> ret = new();
		List<string> qfields = new ();
		Dict qValues = new ();
		string conjuction = "";
		Result<string?> op = OperatorFormat(Op);
		ret.Merge(op);
		if (!ret.Finished)
			return ret;
		conjuction = op.Object;
		
		List<QueryRepresentation?> kala = new();
		foreach (Cond cond in Items)
		{
			Result<QueryRepresentation?> qrres = cond.ToQueryFormat(Config, null);
			if (!qrres.Finished)
			{
				ret.Merge(qrres);
				return ret;
			}
			kala.Add(qrres.Object);
		}

		for (int i = 0; i < kala.Count; i++)
		{
			var cond = kala[i];
			qfields.Add(cond.QueryClause);
			foreach (var p in cond.Parameters?.ToArray() ?? [])
			{
				qValues.Add(p.Key, p.Value);
			}
		}
		var query = $"( {string.Join(conjuction,qfields)} )";
		ret.Object = new QueryRepresentation(query, qValues);

		return ret;
	}
	
	public virtual Result<string> OperatorFormat<T>(T op) where T: Enum
	{
		Result<string> ret = new();
		string operatorValue = null;
		// Switches on the instance's Op property; an enum value outside these three cases leaves
		// the value null and yields an "Invalid operator" message.
		switch (Op)
		{
			case CondOp.NoOp:
				operatorValue = "";
				break;
			case CondOp.And:
				operatorValue = " AND ";
				break;
			case CondOp.Or:
				operatorValue =" OR ";
				break;
		}
		if(operatorValue == null)
			ret.AddItem(new ResultItem("Invalid operator"));
		else
			ret.Object = operatorValue;
		
		return ret;

	}

	
	public List<string> GetAllByFieldName(string fieldname)
	{
		var ret = new List<string>();
		
		// Keeps only string values of items whose field name matches by TextUtils.EqNoCase,
		// without repeats; a null or empty Items gives an empty list.
		List<string>? fields = Items?.Any()==true? Items?.Where(x=> TextUtils.EqNoCase(x.FieldName, fieldname )  && x.Value is string)?.SelectToList(x=>x.Value as string)?.DistinctBy(x=>x)?.ToList() : null;
		
		if (fields != null)
			ret.AddRange(fields);
		return ret;
	}

	public void ReplaceAllItems<T>(T[] items,T newValue) where T: Cond
	{
		// Every item equal to one of items is replaced by newValue, in place.
		if (Items == null || items == null) return;
		for (int i = 0; i < Items.Length; i++)
		{
			var item = Items[i];
			// The static Equals also treats two null references as equal.
			if (items.Any(x => Equals(x, item)))
				Items[i] = newValue;
		}
	}

}
