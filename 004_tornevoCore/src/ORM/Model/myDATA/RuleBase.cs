using tornevo.Core.API.Utils;
using tornevo.Core.DataTypes;
using tornevo.Core.ProviderService.Interfaces;

namespace tornevo.Core.ORM.Model.myDATA;

public abstract partial class RuleBase<T> : Describable
{
    #region [ Properties ]
    /// <summary>
    /// The dictionary is built again on every read, and a null EntityValue gives an empty one
    /// rather than null.
    /// </summary>
    protected Dictionary<string, AllAttrsMany> EntityPropertiesInfo =>
       EntityValue != null ? GetPropertiesInfo(EntityValue) : new Dictionary<string, AllAttrsMany>();

    public RuleEnum Condition { get; set; }

    public object EntityValue { get; set; }

    public T Entity { get; set; }

    protected RuleBase(T entity, RuleEnum condition, object value)
    {
        Entity = entity;
        Condition = condition;
        EntityValue = value;
    }

    private static Dictionary<RuleEnum, (string CaptionShort, string Caption)>? _ruleEnumValues;

    #endregion

    #region [ Methods ]

    /// <summary>
    /// Creates a custom string for the Entity field.
    /// </summary>
    public virtual string DescribeEntity(DescriptionStyles style, bool onlyWithValue = false,
        LangEnum lang = LangEnum.en)
    {
        // Entity is assumed non-null, so ToString is called directly. The raw text is kept when no
        // translation is found.
        string s = Entity!.ToString()!;
        s = TranslateUtils.TryGetTranslation(s) ?? s;

        return s;
    }

    /// <summary>
    /// Creates a custom string for the Condition field.
    /// </summary>
    public string DescribeRule(DescriptionStyles style, bool onlyWithValue = false, LangEnum lang = LangEnum.en)
    {
        // The enum name is the fallback when no localized text exists for the condition.
        return GetLocalizedText(Condition, lang) ?? Condition.ToString();
    }

    /// <summary>
    /// Returns a description of the rule in the form "entity must be condition".
    /// </summary>
    public override string Describe(LangEnum lang = LangEnum.en, DescriptionStyles style = DescriptionStyles.Full,
        bool onlyWithValue = false)
    {
        // English glue text is used whatever the language argument is. Only the two parts are
        // localized.
        return $"{DescribeEntity(style, onlyWithValue, lang)} must be {DescribeRule(style, onlyWithValue, lang)}";
    }

    #endregion
}
