/*
 * Builds result messages: each item holds a message text, a kind (error or warning), field and tag
 * references, an origin, a record index and an attached object. Generic and enum-typed variants, a
 * result with async status, and a helper that runs delegates into a Result are also defined here.
 * Every constructor goes through SetItemValues, which overwrites all the values it lists in one
 * pass, and CopyItemValues reuses it to clone. ToString builds the display text: a source prefix,
 * a 1-based record index, the message with field and tag references filled in by
 * UsedFieldAndTagInMessage, and the alternate message in parentheses. Message2 and AltMessageType
 * decide whether the alternate text is added as a suffix or takes the place of Message.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Collections.Generic;

using tornevo.Core.API.Utils;
using tornevo.Core.API.Import;
using tornevo.Core.ORM.Model;
using Newtonsoft.Json;
using tornevo.Core.ORM.Model.Attributes;
using tornevo.Core.ORM;
using tornevo.Core.API.Storage;

#pragma warning disable CS8603, CS8604

namespace tornevo.Core.API;


[ClassAttributes]
public class ResultItem : LoggableBase, ILString, IStoreItemDate, IStoreItem
{

    /// <summary>
    /// Per-language texts that GetLString searches; while this is null, GetLString returns null for
    /// every language.
    /// </summary>
    private List<Str> lmessages = null;



    /// <summary>
    /// The item's own strategy, which EvaluateStrategy ranks against another item's; SetItemValues
    /// resets it to Merge unless a value is passed.
    /// </summary>
    public MergeStrategyEnum MergeStrategy { get; set; } = MergeStrategyEnum.Merge;

    /// <summary>
    /// Chooses which reference GetNonEmpty includes: Field for AttributeFieldName, Tag for
    /// PropertyName, and neither when null.
    /// </summary>
    public DecideFieldSource? FieldSource { get; set; } = DecideFieldSource.AttributeFieldName;

    /// <summary>
    /// Everything is routed through SetItemValues, so index and numeric come out null and 0, and
    /// the merge strategy is Merge. A null kind becomes the enum's default value through
    /// GetValueOrDefault, not Error.
    /// </summary>
    public ResultItem(string message = null, MessageVisibility visibility = MessageVisibility.User,
        string tag = null,
        string field = null, string code = null, ResultItemKindEnum? kind = ResultItemKindEnum.Error,
        DateTime? createdAt = null, string source = null,
        int origin = 0, string message2 = null,
        string tag2 = null,
        Type setExcType = null
    )
    {
        SetItemValues(this,
            LogStrategy,
            message,
            kind.GetValueOrDefault(),
            message2,
            field,
            tag,
            origin: origin,
            code: code,
            source: source,
            visibility: visibility,
            createdAt: createdAt,
            setExcType: setExcType,
            tag2: tag2);
    }


    /// <summary>
    /// Leaves every member at its default; SetItemValues uses this when it is given no target and
    /// no object.
    /// </summary>
    public ResultItem()
    {
    }



    public string GetLString(LangEnum lang, LangEnum? useFallback = LangEnum.el)
    {
        // Takes the first entry in the requested language; if there is none and a fallback is
        // given, it takes the first entry in the fallback language. For example, asking for en
        // with no en entry returns the el entry under the default fallback.
        return (lmessages?.FirstOrDefault(x => x.Language == lang) ?? (useFallback == null ? null : lmessages?.FirstOrDefault(x => x.Language == useFallback.Value)));
    }




    /// <summary>
    /// Zero-based; ToString shows it plus one, so an Index of 0 is shown as "#1".
    /// </summary>
    [ModelAttributesAPI]
    [Common("Record Reference", "Αναφορά Εγγραφής")]
    public int? Index { get; set; }


    [ModelAttributesAPI]
    [Common("Transmission Failure Code", "Κωδικός Αποτυχίας Μετάδοσης")]
    public int TransmissionFailureCode { get; set; }


    public string EntityName { get; set; }
    public string Field { get; set; }
    public string Tag { get; set; }
    public string Tag2 { get; set; }



    [ModelAttributesAPI]
    [Common("Result Source", "Σύστημα προέλευσης αποτελέσματος")]
    public string Source { get; set; }
    public int? Origin { get; set; }

    public virtual string Message { get; set; }

    public virtual string Message2 { get; set; }

    protected AltMessageEnum AltMessageType { get; set; }

    public Type ExceptionType { get; set; }
    public MessageVisibility Visibility { get; set; }

    [ModelAttributesAPI]
    [Common("Error Message", "Μήνυμα Σφάλματος")]
    public string ErrorMessage
    {
        // Returns the whole formatted ToString text, not the raw Message, and only while Kind is
        // Error.
        get => IsError ? ToString() : null;
        set
        {
            // Assigning null is ignored, so it neither clears the message nor changes Kind. A
            // non-null value turns a warning into an error.
            if (value != null)
            {
                Message = value;
                Kind = ResultItemKindEnum.Error;
            }
        }
    }
    public bool IsError => Kind == ResultItemKindEnum.Error;

    [ModelAttributesAPI]
    [Common("Warning Message", "Μήνυμα Προειδοποίησης")]
    public string WarningMessage
    {
        // Same rule as ErrorMessage but for Warning; setting it turns an error item into a
        // warning.
        get => Kind == ResultItemKindEnum.Warning ? ToString() : null;
        set
        {
            if (value != null)
            {
                Message = value;
                Kind = ResultItemKindEnum.Warning;
            }
        }
    }



    /// <summary>
    /// The translated or alternate text from GetCommonMessage takes precedence; Message is used
    /// only when that returns null.
    /// </summary>
    public virtual string GetMessage(LangEnum? lang = null) => GetCommonMessage(lang) ?? Message;


    public string GetAltMessage(MessageVisibility? visibility = null)
    {
        // Message2 is returned as a suffix unless the item is marked TranslatedMessage, in which
        // case Message2 only signals that lmessages holds the text.
        if (Message2.IsNotEmpty())
        {
            if (AltMessageType == AltMessageEnum.TranslatedMessage) return null;
            else
                return Message2;
        }

        return null;
    }


    /// <summary>
    /// Gives a text only when Message2 is non-empty. TranslatedMessage looks up lmessages in the
    /// given language, or Configuration.DefaultLang, with no fallback. InternalMessage returns
    /// Message2 unless visibility is Internal; a null visibility counts as not Internal.
    /// </summary>
    protected string GetCommonMessage(LangEnum? lang = null, MessageVisibility? visibility = null)
    {
        if (Message2.IsNotEmpty())
        {
            if (AltMessageType == AltMessageEnum.TranslatedMessage)
            {
                lang ??= Configuration.DefaultLang;
                return GetLString(lang.Value, null);
            }
            else if (AltMessageType == AltMessageEnum.InternalMessage && visibility != MessageVisibility.Internal)
            {
                return Message2;
            }
        }

        return null;
    }

    public string ApiFuncName { get; set; }

    [ModelAttributesAPI]
    [Common("Result Code", "Κωδικός Αποτελέσματος")]
    public string Code { get; set; }
    public int Numeric { get; set; }


    [ModelAttributesAPI]
    [Common("Associated Object Data", "Συσχετισμένα Δεδομένα", Visibility = MessageVisibility.Internal)]
    public object Object { get; set; }

    public ResultItem<T> GetResultItem<T>()
    {
        // Returns null when the item is not a ResultItem<T> of exactly this T.
        return this as ResultItem<T>;
    }
    public T GetObject<T>()
    {
        // Gives default(T) when Object is null or holds another type.
        return Object is T obj ? obj : default;
    }

    public ResultItemKindEnum Kind { get; set; }


    public FileStagingInfo ImportFileDetails { get; set; }



    /// <summary>
    /// Returns true only for a null item, meaning there is nothing to report. Any item returns
    /// false, even when its message is blank and nothing is shown.
    /// </summary>
    public static bool CheckAndOut(ResultItem rm)
    {
        if (rm == null) return true;

        if (!string.IsNullOrWhiteSpace(rm.Message))
            Configuration.Out.ShowError(rm.Message);

        return false;
    }

    public virtual string ToString(params string[] args)
    {
        string thetext = "";
        string message = GetMessage();


        // Field and tag references are added only when the caller passes no args; caller args fill
        // the message's own placeholders instead.
        if (args?.Any() != true)
        {
            var used = UsedFieldAndTagInMessage(this);
            // Example: message "Required" with Field "AMT" and Tag2 "Amount" gets the "{0} / {1}"
            // text appended, and the used values ["AMT","Amount"] are supplied to fill it.
            if (!used.Text.IsEmpty() || used.Used?.Length > 0)
                message = message.AppendText(used.Text, In.None, " ").F(used.Used);
        }


        // Prefixes "Source: ", for example "Import: ".
        if (!string.IsNullOrEmpty(Source))
            thetext = thetext + Source + ": ";

        if (Index != null)
        {

            // Index 2 is shown as "#3".
            var idx = "#" + (Index + 1);
            if (EntityName != null)
            {
                // An entity-specific template keyed "Messages_<EntityName>_Index" receives "#3" as
                // its {0}; without such a template the plain "#3" stays.
                var eidx = Translations.S("Messages_" + EntityName + "_Index");
                if (eidx != null)
                    idx = string.Format(eidx, idx);
            }

            thetext = thetext + $"({idx}) ";
        }

        thetext = thetext + message.F(args);

        // The alternate text is trimmed and added last, in parentheses, after the formatted
        // message.
        var m = GetAltMessage()?.Trim();

        if (m != null)
            thetext = thetext + $" ({m})";

        return thetext;
    }

    /// <summary>
    /// The message text, where the item is read as text (Errors.ToText, interpolation).
    /// </summary>
    public override string ToString() => ToString(Array.Empty<string>());

    /// <summary>
    /// Returns placeholder text for the references the message does not already use, together with
    /// the values that fill them. With Tag2 "Amount", Field "AMT", AttributeFieldName and message
    /// "Value {0} bad", HasPlaceholders gives 1 and used is ["Amount","AMT"]. Skipping 1 leaves
    /// "{1}", which is wrapped with In.SquareB. With no placeholders the order is ["AMT","Amount"]
    /// and the text is "{0} / {1}".
    /// </summary>
    public static (string Text, string[] Used) UsedFieldAndTagInMessage(ResultItem ri)
    {
        string text = null;
        string[] used = null;


        bool anyStrict = !ri.Tag2.IsEmpty() || !ri.Tag.IsEmpty() || !ri.Field.IsEmpty();
        // Placeholders are counted only when some reference exists; with Tag, Tag2 and Field all
        // empty, used ends up empty and text stays null.
        int hasPlaceholders = anyStrict ? ri.GetMessage().HasPlaceholders() : 0;

        if (hasPlaceholders > 0)
        {
            // The message already has placeholders, so Tag2 (the label) comes first and fills {0}.
            used = ri.GetNonEmpty(ri.Tag2, ri.FieldSource);
        }
        else
        {
            used = ri.GetNonEmpty(null, ri.FieldSource, ri.Tag2);
        }

        if (used.Length > 0)
        {
            // Skipping the placeholders the message already has means only the extra indexes
            // become bracketed text.
            text = used.SelectWithIndex().Skip(hasPlaceholders).Select(arg => $"{{{arg.index}}}").ToText(" / ", false);
            if (text.IsNotEmpty()) text = text.Enclose(In.SquareB);
        }


        return (text, used);
    }




    /// <summary>
    /// Order: firstPriority, then Field or Tag according to fieldSource, then lessPrority. Empty
    /// entries are dropped, so later values move down to lower indexes.
    /// </summary>
    private string[] GetNonEmpty(string firstPriority = null, DecideFieldSource? fieldSource = null, string lessPrority = null)
    {

        List<string> x = new();
        x.Add(firstPriority);

        if (fieldSource == DecideFieldSource.AttributeFieldName)
            x.Add(Field);
        else if (fieldSource == DecideFieldSource.PropertyName)
            x.Add(Tag);



        x.Add(lessPrority);


        return x.Where(x => !x.IsEmpty()).ToArray();

    }


    public virtual string ToHtmlString(params string[] args)
    {
        // No HTML-specific formatting at this level; subclasses can override it.
        return ToString(args);
    }

    public void ShowDialog() => Configuration.Out.ShowDialog(this, "");

    /// <summary>
    /// The raw Message, without source, index, references or alternate text.
    /// </summary>
    public virtual string ToShortMessage() => Message;

    /// <summary>
    /// Returns null when Origin is null or the enum value has no Description. SetItemValues stores
    /// 0 by default, so Origin is usually set.
    /// </summary>
    public (T enm, string text)? GetOrigin<T>(bool setAsSource = false, bool addToMessage = false) where T : struct, Enum
    {

        if (Origin is int sourceCode && typeof(T).IsEnum)
        {
            var sourceEnum = (T)Enum.ToObject(typeof(T), Origin);
            var sourceStr = sourceEnum.GetEnumAttrCommon().Description;

            if (sourceStr != null)
            {
                // Fills Source only when it is null, so an existing source is kept.
                if (setAsSource && Source is null)
                {
                    Source = sourceStr;
                }

                if (addToMessage)
                {
                    // Each call with addToMessage adds the prefix again; repeated calls stack it.
                    Message = sourceStr + ": " + Message;
                }

                return (sourceEnum, sourceStr);
            }
        }

        return null;
    }

    internal MergeStrategyEnum EvaluateStrategy(MergeStrategyEnum other, MergeStrategyEnum resolver)
    {
        // Ranks this item's strategy against other, using DefaultByResolverStrategy and the
        // resolver; when the ranking does not finish, Merge is used.
        var res = RankAttributeUtils.Evaluate(MergeStrategy, other, DefaultByResolverStrategy, resolver);
        if (res.Finished) return res.Object;
        return MergeStrategyEnum.Merge;
    }

    public static ResultItem GetForProperty<T>(string message, System.Linq.Expressions.Expression<Func<T, object>> selector)
    {

        // The property name becomes Tag, the mapped field name becomes Field, and the display
        // label becomes Tag2.
        var (name, fieldName, label) = Utils.Reflection.ReflectionUtils.GetPropertyLabels<T>(selector);
        return new ResultItem(message, tag: name, field: fieldName, visibility: MessageVisibility.User, tag2: label);
    }

    public static ResultItem GetForORMField(string message, ORMField ormfield)
    {

        var ri = new ResultItem(message, tag: ormfield.GetPropertyName(), field: ormfield.FieldName, visibility: MessageVisibility.User, tag2: ormfield.Description);
        // Custom fields are referred to by property name and other fields by the stored field
        // name. For a custom field on Order, Message2 becomes "Custom field of Order".
        ri.FieldSource = ormfield.IsCustomField ? DecideFieldSource.PropertyName : DecideFieldSource.AttributeFieldName;
        ri.Message2 = ormfield.IsCustomField ? 
            new[] { "Custom field", ormfield.ReflectedTypeName }.ToText(" of ") : null;
        return ri;
    }


    internal static ResultItemEnum<TEnum> CreateItemEnum<TEnum>(TEnum value, LogStrategies logStrategy, string message, ResultItemKindEnum kind, string message2, MessageVisibility visibility, string tag, string field, int origin, string code, string source) where TEnum : struct, Enum
    {
        var ri = new ResultItemEnum<TEnum>(message, value);
        // ri.Message is passed on because the ResultItemEnum constructor may have filled it from
        // the enum description; passing the original null would erase it. itemObject keeps Object
        // set to the value.
        SetItemValues(ri, logStrategy, ri.Message, kind, message2, field, tag, origin, code, source, visibility: visibility, itemObject: value);
        return ri;
    }
    internal static ResultItem<T> CreateItemCommon<T>(T value, LogStrategies logStrategy, string message, ResultItemKindEnum kind, string message2, MessageVisibility visibility, string tag, string field, int origin, string code, string source)
    {
        var ri = new ResultItem<T>(message, value);
        SetItemValues(ri, logStrategy, ri.Message, kind, message2, field, tag, origin, code, source, visibility: visibility, itemObject: value);
        return ri;

    }
    /// <summary>
    /// Overwrites every listed member, including with nulls, so a reused target loses earlier
    /// values such as Tag2 or ExceptionType. Logged is reset to false. CreatedAt changes only when
    /// a date is given. Returns the target, or a new item when none was given.
    /// </summary>
    public static ResultItem SetItemValues(ResultItem ri, LogStrategies logStrategy, string message, ResultItemKindEnum kind = ResultItemKindEnum.Error, string message2 = null, string field = null,
        string tag = null, int origin = 0, string code = null, string source = null, int? index = null, int numeric =0, DateTime? createdAt = null,MessageVisibility visibility = MessageVisibility.User, MergeStrategyEnum mergeStrategy = MergeStrategyEnum.Merge, object itemObject = null, Type setExcType = null, string tag2 = null)
    {

        // The object check must come before the null fallback so that a given object gets a
        // ResultItem<object> rather than a plain item.
        if (itemObject != null && ri == null) ri = new ResultItem<object>(message, obj: itemObject);
        ri = ri ?? new ResultItem();
        ri.Field = field;
        ri.Tag = tag;




        ri.Message = message;
        ri.Message2 = message2;
        ri.Kind = kind;
        ri.Code = code;
        ri.Source = source;
        ri.Visibility = visibility;
        ri.MergeStrategy = mergeStrategy;
        ri.Origin = origin;
        ri.Logged = false;
        ri.LogStrategy = logStrategy;
        ri.Object = itemObject;
        ri.Index = index;
        ri.Numeric = numeric;
        ri.ExceptionType = setExcType;
        ri.Tag2 = tag2;
        // The cast is needed because CreatedAt is implemented explicitly.
        if (createdAt != null) ((IStoreItem)ri).CreatedAt = createdAt;

        return ri;
    }

    [JsonIgnore]
    public IStoreItem AsStoreItem => this;

    DateTime? IStoreItem.CreatedAt { get; set; }
    string IStoreItem.UniqueId { get; set; }
    string IStoreItem.Name { get; set; }
    /// <summary>
    /// Name and UniqueId joined by a hyphen, for example "Import-42".
    /// </summary>
    string IStoreItem.ItemSignatureId => AsStoreItem.Name + "-" + AsStoreItem.UniqueId;

    protected static readonly RankEvalutionStrategyEnum DefaultByResolverStrategy =
    RankEvalutionStrategyEnum.NotFallbackWins |
    RankEvalutionStrategyEnum.ResolveOnlyIfSameFallbacks |
    RankEvalutionStrategyEnum.ResolveByOther;
    public ResultItem CopyItemValues(ResultItem targetResultItem = null, ResultItemKindEnum? kind = null, MergeStrategyEnum? strategy = null)
    {
        // Object, ExceptionType and Tag2 are not passed, so they are cleared on the target, and
        // with no target the copy is a plain ResultItem. A null Origin becomes 0.
        return SetItemValues(targetResultItem, LogStrategy, Message, kind ?? Kind, Message2, Field, Tag, Origin.GetValueOrDefault(), Code, Source, Index, Numeric, ((IStoreItem)this).CreatedAt, Visibility, strategy ?? MergeStrategy);
    }

    public ResultItem WithLogStrategy(LogStrategies logStrategy)
    {

        this.LogStrategy = logStrategy;
        return this;

    }
}



/// <summary>
/// Holds a typed object alongside the message.
/// </summary>
public class ResultItem<T> : ResultItem
{
    public ResultItem(string message = null, T obj = default, MessageVisibility visibility = MessageVisibility.User,
        string tag = null,
        string field = null, string code = null, ResultItemKindEnum? kind = ResultItemKindEnum.Error,
        string message2 = null,
        int origin = 0,
        string source = null,
        DateTime? createdAt = null,
        Type setExcType = null
    ) :
        base(message, visibility, tag, field, code, kind, createdAt, source, origin, message2, setExcType: setExcType)
    {
        // Object has to be set after the base constructor, because SetItemValues there sets Object
        // to null.
        Object = obj;

    }

    public bool IsTEnum() => typeof(T).IsEnum;
}

public class ResultItemEnum<TEnum> : ResultItem<TEnum> where TEnum : struct, Enum
{
    /// <summary>
    /// Caches the description once a non-null one has been found.
    /// </summary>
    string _enunmDescription = null;
    public ResultItemEnum(string message = null, TEnum obj = default, MessageVisibility visibility = MessageVisibility.User,
        string tag = null,
        string field = null,
        string code = null,
        ResultItemKindEnum? kind = ResultItemKindEnum.Error,
        string message2 = null,
        int origin = 0,
        string source = null) : base(message, obj, visibility, tag, field, code, kind, message2, origin, source)
    {
        Object = obj;

        // The base constructor has already run, so Message is null here only when the caller
        // passed null.
        if (Message is null) Message = EnumDescription;
    }

    /// <summary>
    /// Sets Message to EnumDescription if empty
    /// </summary>
    private string EnumDescription
    {
        get
        {

            if (_enunmDescription is null)
            {
                var enmattr = GetObject<TEnum>().GetEnumAttrCommon();
                // Uses ShortDescription first, then Description, then the enum value's own name.
                var shrt = enmattr.ShortDescription ?? enmattr.Description ?? Object.ToString();
                if (shrt != null) _enunmDescription = shrt;

            }

            return _enunmDescription;
        }

    }

}


/// <summary>
/// A result that also records whether execution was synchronous or asynchronous, and the async
/// progress.
/// </summary>
public class ExecResult<T> : Result<T>
{
    public ExecTimingEnum ExecutionTiming { get; set; }
    public AsynchronousStatus AsynchronousStatus { get; set; }
    public ExecResult() : base()
    {
    }
    public ExecResult(T obj) : base(obj)
    {
    }

    /// <summary>
    /// Sets both values together to mark an asynchronous run that has started.
    /// </summary>
    public void AsyncInitiated()
    {
        this.ExecutionTiming = ExecTimingEnum.Asynchronous;
        AsynchronousStatus = AsynchronousStatus.Initiated;
    }
}

/// <summary>
/// Each Run overload invokes a delegate inside try/catch, records any exception in the given result
/// and returns that same result instance; Dispose only sets a flag.
/// </summary>
public class ResultExceptionHandler : IDisposable
{
    private readonly Result _result;
    private bool _disposed;

    public ResultExceptionHandler(Result result)
    {
        _result = result;
    }

    public void Dispose()
    {
        if (!_disposed)
        {
            _disposed = true;
        }
    }

    public static ResultExceptionHandler Handle(Result result)
    {
        return new ResultExceptionHandler(result);
    }

    public static Result<T> Run<T>(string actionTitle, Result<T> result, Func<Result<T>> action)
    {
        using (_ = new ResultExceptionHandler(result))
        {
            try
            {
                // The delegate's own Result goes through result.Check, and its Object is copied
                // only when Check reports Finished; Duration is not set here.
                var res = result.Check(action.Invoke());
                if(res.Finished) result.Object = res.Object;
            }
            catch (Exception ex)
            {
                result.AddException(actionTitle, ex, MessageVisibility.Internal);
            }
        }

        return result;
    }

    public static Result<T> Run<T>(string actionTitle, Result<T> result, Func<T> action)
    {
        using (_ = new ResultExceptionHandler(result))
        {
            try
            {
                var dur = new ExecTiming(ExecTimingEnum.Synchronous);
                // When the action throws, Object and Duration keep their previous values and the
                // exception is recorded with Internal visibility.
                result.Object = action();
                result.Duration = dur.Stop();
            }
            catch (Exception ex)
            {
                result.AddException(actionTitle, ex, MessageVisibility.Internal);
            }
        }

        return result;
    }
    public static Result<TResult> Run<TResult, TFunc>(string actionTitle, Result<TResult> result, Action<TFunc> action, TFunc arg)
    {
        using (_ = new ResultExceptionHandler(result))
        {
            try
            {
                var dur = new ExecTiming(ExecTimingEnum.Synchronous);
                // Only the duration is recorded; result.Object is not assigned by this overload.
                action(arg);
                result.Duration = dur.Stop();
            }
            catch (Exception ex)
            {
                result.AddException(actionTitle, ex, MessageVisibility.Internal);
            }
        }

        return result;
    }
    public static Result<TResult> Run<TResult, TFunc>(string actionTitle, Result<TResult> result, Func<TFunc,TResult> func, TFunc arg)
    {
        using (_ = new ResultExceptionHandler(result))
        {
            try
            {
                var dur = new ExecTiming(ExecTimingEnum.Synchronous);
                result.Object = func(arg);
                result.Duration = dur.Stop();
            }
            catch (Exception ex)
            {
                result.AddException(actionTitle, ex, MessageVisibility.Internal);
            }
        }

        return result;
    }
    public static async System.Threading.Tasks.Task<Result> RunAsync(string funcTitle, Result result, Func<System.Threading.Tasks.Task> asyncAction)
    {
        using (_ = new ResultExceptionHandler(result))
        {
            try
            {
                var dur = new ExecTiming(ExecTimingEnum.Synchronous);
                // Awaiting inside the try means faults of the task are caught here, and the
                // duration covers the whole await.
                await asyncAction();
                result.Duration = dur.Stop();
            }
            catch (Exception ex)
            {
                result.AddException(funcTitle, ex, MessageVisibility.Internal);
            }
        }

        return result;
    }

    public static Result Run(string actionTitle, Result result, Action action)
    {
        using (_ = new ResultExceptionHandler(result))
        {
            try
            {
                var dur = new ExecTiming(ExecTimingEnum.Synchronous);
                action();
                result.Duration = dur.Stop();
            }
            catch (Exception ex)
            {
                // Unlike the other overloads, this records the exception without the title and
                // with User visibility.
                result.AddException(ex, MessageVisibility.User);
            }
        }

        return result;
    }
}
