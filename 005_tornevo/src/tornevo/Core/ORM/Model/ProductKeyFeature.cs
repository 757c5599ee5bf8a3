/*
 * Models a named feature value of a product key, as read or written through LimeLMMapper. Create
 * takes a ProductKey property selector, uses that property's mapped field name as the feature
 * name, and turns the value into text. ProductKeyFeatureRequest adds a match kind for searching by
 * feature.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using tornevo.Core.ORM;

namespace tornevo.Core.ORM.Model
{
    public class ProductKeyFeature : ORMObject<LimeLMMapper>
    {
        #region ctors
        public ProductKeyFeature() : base()
        {
            Code = -1;
            
        }
        public ProductKeyFeature(Dict row, LimeLMMapper ormmapper) : base(row, null, ormmapper)
        {

        }
        #endregion
        #region Custom Properties
     
        [ModelAttributes(Field = "name")]
        public string Name { get; set; }
        [ModelAttributes(Field = "value")]
        public string Value { get; set; }
        
        /// <summary>
        /// The string check keeps a string from being split into its characters, since a string is
        /// itself enumerable. An array {1, 2} becomes "1,2".
        /// </summary>
        public static ProductKeyFeature Create<Tvalue>(Expression<Func<ProductKey, object>> selprop,Tvalue value)
        {
            ProductKeyFeature feature = new ProductKeyFeature()
            {
                Name = ORMField<ProductKey>.Get(selprop).FieldAttributes.Field,
                // A list value is written as its items' texts joined by commas.
                Value = value is System.Collections.IEnumerable items && value is not string
                    ? string.Join(",", items.Cast<object>().Select(x => x.ToDefaultString()))
                    : value.ToDefaultString()
            };
            return feature;
        }
        #endregion
    }

    public class ProductKeyFeatureRequest : ProductKeyFeature
    {
        public ProductKeyFeatureRequest(string name, string value, MatchKindEnum matchkind)
        {
            Name = name;
            Value = value;
            MatchKind = matchkind;
            // A wildcard request without an asterisk is wrapped on both sides: "abc" becomes
            // "*abc*", while "ab*" is kept as given.
            if (matchkind == MatchKindEnum.Wildcard && !Value.Contains("*"))
                Value = "*" + Value + "*";
        }
        public MatchKindEnum MatchKind { get; set; }
    }
}
