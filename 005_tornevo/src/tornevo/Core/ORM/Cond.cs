using System.Text.Json;
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.ORM.Enums;
using tornevo.Core.ORM.Interfaces;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.Attributes;
using static tornevo.Core.ORM.Model.ORMObject;


namespace tornevo.Core.ORM;

public class Cond<T> : Cond where T : ORMObject
{
    public Cond() : base() { }

    public Cond(string fieldname, MatchOp matchoperator, object value) : this()
    {
        this.FieldName = fieldname;
        this.Op = matchoperator;
        this.Value = value;
    }
}
public struct QueryConfig
{
    /// <summary>
    /// Default passes default wrapper tuples, so both wrappers are (null, null), which concatenate
    /// as empty text. The parameterless constructor keeps the quote wrappers instead.
    /// </summary>
    public static QueryConfig Default => new QueryConfig("@{0}", "@{0} AND @{1}", default, default);

    public string ParameterNameTemplate { readonly get; set; } = "@{0}";
    public string ParameterMultiNameTemplate { readonly get; set; } = "@{0} AND @{1}";
    public (string, string) ValueWrappers { readonly get; set; } = ("'", "'");
    public (string, string) FieldNameWrappers { readonly get; set; } = ("'", "'");


    public QueryConfig(string parameterNameTemplate, string parameterMultiNameTemplate, (string, string) valueWrappers, (string, string) fieldNameWrappers)
    {
        this.ParameterNameTemplate = parameterNameTemplate;
        this.ValueWrappers = valueWrappers;
        this.FieldNameWrappers = fieldNameWrappers;
        this.ParameterMultiNameTemplate = parameterMultiNameTemplate;
    }
}
[ClassAttributes(IsApiProviderReady = true)]
public class Cond : ICondition
{
    private DBMetadata? dbmetadata;

    /// <summary>
    /// With no field name, Value and Value2 are written as the two sides, which gives the text "1 =
    /// 1".
    /// </summary>
    public static Cond AlwaysTrue => new Cond(null, MatchOp.Equals, 1, 1);

    /// <summary>
    /// Matching operator
    /// </summary>
    [ModelAttributesAPIYes()]
    [Common("Τελεστής σύγκρισης για τη συνθήκη")]
    public MatchOp Op { get; set; }


    /// <summary>
    /// Property Name
    /// </summary>
    [ModelAttributesAPIYes()]
    [Common("Όνομα πεδίου βάσης δεδομένων")]
    public string? FieldName { get; set; }

    /// <summary>
    /// Field of the entity used for the condition
    /// </summary>
    public ORMField? Field { get; set; }

    /// <summary>
    /// Value to evaluate of the entity used for the condition
    /// </summary>
    protected string? Comparand { get; set; }

    /// <summary>
    /// Matching operator
    /// </summary>
    protected string? Comparator { get; set; }

    /// <summary>
    /// Value used for the comparison
    /// </summary>
    protected string? Comparatum { get; set; }

    /// <summary>
    /// Value of the Property Name to be compared
    /// </summary>
    [ModelAttributesAPIYes()]
    [Common("Κύρια τιμή για σύγκριση")]
    public object? Value { get; set; }

    /// <summary>
    /// Secondary Value of the Property Name to be compared
    /// </summary>
    [ModelAttributesAPI()]
    [Common("Δευτερεύουσα τιμή για εύρη τιμών")]
    public object? Value2 { get; set; }
    public static ORMField? GetField(string fieldname, Type t)
    {
        return GetDBMetadata(t).GetField(fieldname);
    }

    /// <summary>
    /// Name of a Property of a DBObject, a Property Value and a Matching operator
    /// </summary>
    public Cond(ORMField field, MatchOp matchoperator, object value)
    {
        this.Field = field;
        this.Op = matchoperator;
        this.Value = value;
    }

    /// <summary>
    /// Name of a Property of a DBObject, a Property Value and a Matching operator
    /// </summary>
    public Cond(string? fieldname, MatchOp match_oper, object? value, object? value2 = null)
    {
        this.FieldName = fieldname;
        this.Op = match_oper;
        this.Value = value;
        this.Value2 = value2;
    }

    public Cond(string? fieldname, object? value) : this(fieldname, MatchOp.Equals, value) { }

    /// <summary>
    /// Name of a Property of a DBObject, a Property Value and a Matching operator
    /// </summary>
    public Cond(DBMetadata dbmetadata, string fieldname, MatchOp matchoperator, object value) : this(dbmetadata.GetField(fieldname), matchoperator, value)
    {
        this.dbmetadata = dbmetadata;
    }

    public Cond(DBMetadata dbmetadata)
    {
        this.dbmetadata = dbmetadata;
    }

    public Cond()
    {

    }

    public Result Init(DBMetadata? dbm = null)
    {
        Result result = new Result();
        this.dbmetadata = dbm ?? dbmetadata;
        // An explicitly set Field is never re-resolved from FieldName.
        if ((Field == null) && (FieldName != null))
            this.Field = dbmetadata?.GetField(FieldName);
        ResultItem? check = Validate();
        if (check != null) result.AddItem(check);
        return result;
    }
    protected virtual ResultItem? Validate()
    {
        // Without metadata, validation is skipped and any field name passes.
        if (dbmetadata == null) return null;
        // Field.PropertyName is compared with FieldName, so a Field passed in without a matching
        // FieldName fails validation.
        if (Field == null || Field.PropertyName != FieldName)
            return new ResultItem("Wrong fieldname provided: " + FieldName, MessageVisibility.User, null, null, null, ResultItemKindEnum.Error);
        return null;
    }

    /// <summary>
    /// Formats the instance as a where condition (i.e. Property = Value)
    /// </summary>
    /// <returns>String containing the condition</returns>
    public Result<QueryRepresentation> ToQueryFormat(QueryConfig? config, string? language = null)
    {
        config ??= new QueryConfig();

        Result<QueryRepresentation> result = new Result<QueryRepresentation>();
        result.Merge(Init());
        if (!result.Finished) return result;

        var matchingoperator = OperatorFormat(this.Op);
        result.Merge(matchingoperator);
        if (!result.Finished) return result;
        this.Comparator = matchingoperator.Object;

        Dict dict = new Dict();

        // The column name from FieldAttributes takes precedence over the property name in SQL, but
        // the bare property name is used as the parameter base.
        string? fieldName = this.Field?.FieldAttributes?.Field ?? this.FieldName;
        string? parameter = fieldName;
        if (parameter != null)
        {
            fieldName = config.Value.FieldNameWrappers.Item1 + fieldName;
            fieldName += config.Value.FieldNameWrappers.Item2;
            this.Comparand = fieldName;
            string? comparatum = null;
            // 1) pick one suffix per parameter (stable during SQL preview)
            int suffix = Crypto.NextInt(Crypto.random, 0, 100);

            // 2) build comparatum using the SAME suffix
            comparatum = string.Format(config.Value.ParameterNameTemplate ?? "{0}",
            GetParameterName(parameter, 0, suffix));
            // For ranges, for example field Age with suffix 7 under the default templates, the
            // text becomes "@Age_7 AND @Age__7", stored under that whole string as a single key.
            if (this.Value2 != null)
            {
                comparatum = string.Format(config.Value.ParameterMultiNameTemplate ?? "{0} AND {1}",
                GetParameterName(parameter, 0, suffix), GetParameterName(parameter, 1, suffix));
            }
            this.Comparatum = comparatum;

            // 3) add the wrapped values under the parameter token
            string?[] cmpValues = new string?[] { this.Value?.ToDefaultString(), this.Value2?.ToDefaultString() };
            // Null values are dropped, so with Value null and Value2 set, one value is stored
            // under a key that names two placeholders.
            string?[] dictionaryValues = cmpValues.WhereToArray(x => x != null);
            for (int i = 0; i < dictionaryValues.Length; i++)
            {
                dictionaryValues[i] = config.Value.ValueWrappers.Item1 + dictionaryValues[i];
                dictionaryValues[i] = dictionaryValues[i] + config.Value.ValueWrappers.Item2;
            }
            // A single value is stored as a string and two as a string array; consumers have to
            // handle both shapes.
            if (dictionaryValues.Length == 1)
                dict.Add(comparatum!, dictionaryValues[0]);
            else if (dictionaryValues.Length > 1)
                dict.Add(comparatum!, dictionaryValues);
        }
        else if (this.Value != null && this.Value2 != null)
        {
            this.Comparand = this.Value.ToDefaultString();
            this.Comparatum = this.Value2.ToDefaultString();
        }

        QueryRepresentation queryRepresentation = new QueryRepresentation(WhereFormat(), dict);
        result.Object = queryRepresentation;
        return result;
    }
    ResultItem? ICondition.Validate()
    {
        return Validate();
    }
    /// <summary>
    /// The SQL comparison written between the field and its value(s); the text matches
    /// (Contains, StartsWith, EndsWith) are LIKE comparisons.
    /// </summary>
    public virtual Result<string> OperatorFormat<T>(T op) where T : Enum
    {
        Result<string> ret = new();
        string? operatorValue = (op as MatchOp?) switch
        {
            MatchOp.Equals => "=",
            MatchOp.DoesNotEqual => "<>",
            MatchOp.Contains or MatchOp.StartsWith or MatchOp.EndsWith => "LIKE",
            MatchOp.GreaterThan => ">",
            MatchOp.LessThan => "<",
            MatchOp.GreaterThanOrEqualTo => ">=",
            MatchOp.LessThanOrEqualTo => "<=",
            MatchOp.Between => "BETWEEN",
            _ => null
        };
        if (operatorValue == null)
            ret.AddItem(new ResultItem("Invalid operator"));
        else
            ret.Object = operatorValue;
        return ret;
    }
    public virtual string GetParameterName(string parameter, int index, int suffix)
    {
        // Index adds underscores: index 0 gives "Age_7" and index 1 gives "Age__7".
        return parameter + "_" + "_".RepeatString(index) + suffix;
    }
    protected virtual string WhereFormat()
    {
        return new string?[]
            {
                Comparand,//comparand
                Comparator,//comparator
                Comparatum//comparatum
            }.ToText(" ");
    }

    /// <summary>
    /// A null fieldname matches only conditions whose FieldName is null; a null matchOps accepts
    /// every operator.
    /// </summary>
    public static IEnumerable<T> Exists<T>(T[] additional, string? fieldname = null, MatchOp[]? matchOps = null) where T : Cond
    {
        return additional.Where(x => x.FieldName == fieldname && (matchOps == null || matchOps.Contains(x.Op)));
    }
}
