/*
 * Carries a caption together with a typed value, an optional ResultItem and display settings. It
 * can render "caption: value" with the caption translated through CommonAPI.
 */
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.API.Utils;

namespace tornevo.Core.ORM.Model
{
    public class CaptionValuePair<T> : CodeCaptionPair, IHasResultItem
    {
        public T Value { get; set; }
        public bool Visible { get; set; }
        public string CaptionFormat { get; set; }
        public CaptionValuePair(string caption, T value) : base(caption)
        {
            Value = value;
            // Only this constructor sets Visible to true; the ResultItem overload leaves it false.
            Visible = true;
        }
        public CaptionValuePair(string caption, T value, ResultItem resultItem) : base(caption)
        {
            ResultItem = resultItem;
            Value = value;
        }

        public ResultItem ResultItem { get; }

        /// <summary>
        /// Places Caption into the format first, then translates the formatted text.
        /// </summary>
        public string TranslateCaption(CultureNamesEnum language, string format = "{0}")
        {
            return tornevo.Core.API.CommonAPI.GetTranslation(string.Format(format, Caption), language);
        }

        /// <summary>
        /// If caption is null then it returns the value only
        /// </summary>
        /// <returns>$"{Caption}: {Value}"</returns>
        public new string GetText(string format = "{0}: {1}", CultureNamesEnum? language_caption = CultureNamesEnum.el)
        {
            // With a language (Greek by default), {0} receives the caption translated through
            // CaptionFormat; with null it receives the raw Caption. For example, Caption "Total",
            // Value 5 and null language give "Total: 5".
            string result = string.Format(format, language_caption != null ? TranslateCaption(language_caption.Value, CaptionFormat) : Caption, Value);
            return result;
        }
    }
}
