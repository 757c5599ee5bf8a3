/*
 * Pairs an enum value with a caption that defaults to the value's name; CaptionValueOutOutResult
 * fixes the enum type to OutResult.
 */
using tornevo.Core.API;
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using System;

namespace tornevo.Core.ORM.Model
{
    public class CaptionValueOutOutResult : CaptionValueEnum<OutResult>
    {
        public CaptionValueOutOutResult(OutResult value) : base(value) { }
        public CaptionValueOutOutResult(OutResult value, ResultItem resultItem) : base(value, resultItem) { }
    }

    public class CaptionValueEnum<TEnum> : CaptionValuePair<TEnum> where TEnum : struct, Enum
    {
        /// <summary>
        /// A null caption falls back to value.ToString(), so the enum name becomes the caption.
        /// </summary>
        public CaptionValueEnum(TEnum value, string caption = null)
            : base(caption ?? value.ToString(), value)
        {
        }

        /// <summary>
        /// This overload always uses the enum name as the caption.
        /// </summary>
        public CaptionValueEnum(TEnum value, ResultItem resultItem)
            : base(value.ToString(), value, resultItem)
        {
        }
    }
}
