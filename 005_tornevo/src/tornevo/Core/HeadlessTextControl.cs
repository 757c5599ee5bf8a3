/*
 * Carries a text's content and its fixed-width-font and auto-wrap flags as plain settable data,
 * usable where no visual control exists.
 */
namespace tornevo.Core
{
    public class HeadlessTextControl
    {
        public HeadlessTextControl(string content, bool fixedWidthFont, bool autoWrap)
        {
            Content = content;
            FixedWidthFont = fixedWidthFont;
            AutoWrap = autoWrap;
        }

        public string Content { get; set; }
        public bool FixedWidthFont { get; set; }
        public bool AutoWrap { get; set; }
    }
}
