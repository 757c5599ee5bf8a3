using System.Collections.Generic;

namespace tornevo.Core.ORM.Model
{
    /// <summary>
    /// A list of pairs to be used in Html Helpers. There is no sense to be passed as argument anywhere
    /// </summary>
    public class ListCaptionValuePair<T> : List<CaptionValuePair<T>>
    {
        public ListCaptionValuePair() : this(null)
        {
        }
        public ListCaptionValuePair(string format)
        {
            TranslateFormat = format;
        }
        public string TranslateFormat { get; set; }

        /// <summary>
        /// This hides List.Add, so the format is only stamped when the call is through this type.
        /// Calls through List or IList skip it.
        /// </summary>
        public new void Add(CaptionValuePair<T> item)
        {
            item.CaptionFormat = TranslateFormat;
            base.Add(item);
        }
    }
}
