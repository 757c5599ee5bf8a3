/*
 * A list of captioned enum values built from every value of the enum or from a given subset,
 * optionally marking one as selected. Items added through AddItem take the list's TranslateFormat
 * as their CaptionFormat. ListCaptionValueOutChoices limits the values to the OutResult entries
 * derived from OutChoices.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.API;
using tornevo.Core.API.Utils;


namespace tornevo.Core.ORM.Model
{
    public class ListCaptionValueEnum<TEnum> : List<CaptionValueEnum<TEnum>> where TEnum : struct, Enum
    {
        public ListCaptionValueEnum(TEnum? selected = null)
            : this(null, selected)
        {
        }

        public ListCaptionValueEnum(TEnum[] items = null, TEnum? selected = null, string format = null)
        {
            // A null items array keeps every enum value; the order follows EnumGetValues, not
            // items. A null selected marks no item.
            EnumUtils.EnumGetValues<TEnum>().Where(x => items == null || items.Contains(x)).ToList().ForEach(x => {
                var c = new CaptionValueEnum<TEnum>(x, EnumUtils.GetCaption(x));
                if (x.Equals(selected)) c.Selected = true;
                AddItem(c);
            });
            TranslateFormat = format ?? "{0}";
        }

        public string TranslateFormat { get; set; }

        /// <summary>
        /// Use this rather than the inherited Add, which does not copy TranslateFormat onto the
        /// item.
        /// </summary>
        public void AddItem(CaptionValueEnum<TEnum> item)
        {
            item.CaptionFormat = TranslateFormat;
            Add(item);
        }
    }

    public class ListCaptionValueOutChoices : ListCaptionValueEnum<OutResult>
    {
        /// <summary>
        /// Keeps the first element of each entry in Item1 returned by ToOutResults and uses those
        /// as the allowed values.
        /// </summary>
        public ListCaptionValueOutChoices(OutChoices choices) : base(  OutBase.ToOutResults(choices).Item1.Select(x => x.Item1).ToArray()) { }
    }
}
