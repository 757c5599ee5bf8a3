/*
 * Extends RuleBase with a Data payload taken from the first element of the condition tuple. It
 * builds a localized sentence of the form "has entity is rule data". ValueEquals holds the
 * matching rules used when comparing a rule's property value with a source value.
 */
using System;
using System.Collections.Generic;
using tornevo.Core.API.Utils;
using tornevo.Core.DataTypes;
using tornevo.Core.ORM.Model.Attributes;

namespace tornevo.Core.ORM.Model.myDATA;

public abstract class RuleBase<T, TData> : RuleBase<T> where TData : Describable
{
    

    /// <summary>
    /// The tuple is split: Item2 goes to the base as the condition, and Item1 is stored as Data.
    /// </summary>
    protected RuleBase(T entity, Tuple<TData, RuleEnum> condition, object value) : base(entity, condition.Item2, value)
    {
        this.Data = condition.Item1;
    }
    public TData Data { get; set; }


    public override string DescribeEntity(DataTypes.DescriptionStyles style,
                                          bool onlyWithValue = false,
                                          LangEnum lang = LangEnum.el) {
        // Uses the shared description of the Entity property when its attributes are registered;
        // otherwise it falls back to the base wording.
        if (this.EntityPropertiesInfo.TryGetValue("Entity", out AllAttrsMany entityNameFields)) {
            string PropertyName = "Entity";
            return Describable.GetCommonDescription(PropertyName, entityNameFields.CommonAttr, style, lang);
        }
        else {
            return base.DescribeEntity(style,
                 onlyWithValue,
                 lang);
        }
    }

    public override string Describe(LangEnum lang, DataTypes.DescriptionStyles style,
                                             bool onlyWithValue = false) {

        // Appending "" turns a null description into an empty string before ToText joins the
        // parts. Trim removes edge whitespace left by empty parts.
        var result = new string[] {
            this.GetLocalizedText(CommonPhraseVerbs.HAS, lang),
            DescribeEntity(style, onlyWithValue, lang) + "" ,
            this.GetLocalizedText(CommonPhraseVerbs.Is, lang),
            (DescribeRule(style, onlyWithValue, lang) + "") ,
            Data.Describe(lang, style, onlyWithValue)
            }.ToText();

        return result.Trim();
    }

    protected bool ValueEquals(object rulePropValue, object sourceValue, KeyValuePair<string, AllAttrsMany> ruleDataProp)
    {
        // The checks are ordered. An OnlyIfPresent property with no rule value matches anything.
        // Two nulls match. The NonEmptyValue sentinel matches any non-null source. Any remaining
        // single null fails.
        if (ruleDataProp.Value.OnlyIfPresent && rulePropValue == null)
            return true;

        if (rulePropValue == null && sourceValue == null)
            return true;

        if (rulePropValue == EntityRule.NonEmptyValue && sourceValue != null) 
            return true;

        if (rulePropValue == null || sourceValue == null)
            return false;


        Type type = ruleDataProp.Value.PropInfo.PropertyType;

        if (type != null && type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Nullable<>))
        {
            return rulePropValue.Equals(sourceValue);
        }

        // Equals compares boxed values by type and value, so boxed int 5 matches int 5 but not
        // long 5.
        return rulePropValue.Equals(sourceValue);
    }
}
