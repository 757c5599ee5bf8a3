/*
 * Message-box arguments that make DevExpress XtraMessageBox draw the dialog from an HTML template
 * and CSS instead of the stock layout. Each constructor calls the virtual InitializeHtmlTemplate,
 * which fills HtmlTemplate.Template and Styles. The template engine fills the ${Caption} and
 * ${MessageText} placeholders, and element ids such as dialogresult-ok and closebutton map clicks
 * to dialog results. HtmlMessageBoxArgs2 swaps in a two-button layout, and HtmlMessageBox shows
 * the arguments through XtraMessageBox.Show.
 */
using DaltaVio.DX.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.Utils.Svg;
using DevExpress.XtraEditors;
using System.Drawing;
using System.Text;
using DaltaVio;
using DaltaVio.DX;

namespace tornevo.Core.HtmlTemplates
{
    /// <summary>
    /// Adds an HTML frame, size limits and an optional SVG icon on top of the DevExpress
    /// message-box arguments.
    /// </summary>
    public class HtmlMessageBoxArgs : XtraMessageBoxArgs
    {
        /// <summary>
        /// These are CSS length strings inserted directly into the .frame rule, so they must
        /// include units: "400px" becomes "min-width: 400px;".
        /// </summary>
        protected string MaxWidth { get; set; } = "1000px";
        protected string MinWidth { get; set; } = "400px";
        protected string MaxHeight { get; set; } = "400px";
        protected string MinHeight { get; set; } = "200px";

        // Additional properties
        public SvgImage CustomIcon { get; set; }

        /// <summary>
        /// Passes nulls for the owner, text, caption, buttons and icon, leaving callers or
        /// subclasses to set Text and Buttons afterwards.
        /// </summary>
        public HtmlMessageBoxArgs() : base(null, null, null, null, null, (System.Drawing.Icon)null, 0, DefaultBoolean.Default, MessageBeepSound.Default)
        {
            InitializeHtmlTemplate();
        }

        /// <summary>
        /// InitializeHtmlTemplate is virtual and runs here. In a subclass, the override therefore
        /// runs before the subclass constructor body has assigned any of its own fields.
        /// </summary>
        public HtmlMessageBoxArgs(
            UserLookAndFeel lookAndFeel = null,
            System.Windows.Forms.IWin32Window owner = null,
            string text = null,
            string caption = null,
            System.Windows.Forms.DialogResult[] buttons = null,
            System.Drawing.Icon icon = null,
            int defaultButtonIndex = 0,
            DefaultBoolean allowHtmlText = DefaultBoolean.Default,
            MessageBeepSound beep = MessageBeepSound.Default) : base(lookAndFeel,
                owner,
                text,
                caption,
                buttons,
                icon,
                defaultButtonIndex,
                allowHtmlText,
                beep)
        {
            InitializeHtmlTemplate();
        }

        public virtual void InitializeHtmlTemplate()
        {
            string startupDir = Configuration.startup_dir;
            string assetsDir = System.IO.Path.Combine(startupDir, "assets", "fonts");
            string fontPath = System.IO.Path.Combine(assetsDir, "1Amazon Ember.ttf");
            string buttonsHtml = GetButtonsHtml();

            // Because this is an interpolated verbatim string, the doubled braces turn
            // ${{Caption}} into the literal ${Caption} that the template engine binds.
            HtmlTemplate.Template = $@"
<div class=""frame"" id=""frame"">
    <div class=""header"">
        <div class=""header-element caption"">${{Caption}}</div>
        <div class=""header-element close-button"" id=""closebutton"">
            <img src=""close"" class=""close-button-img"">
        </div>
    </div>
    <div class=""message-text"" id=""content"">${{MessageText}}</div>
    <div class=""buttons"">
        <div class=""button"" tabindex=""1"" id=""dialogresult-ok"">DELETE</div></div>
    </div>
</div>";

            // Names such as @Window, @Critical and @White are skin colors; a suffix such as /0.8
            // applies that opacity. overflow: auto adds scrollbars once content passes MaxHeight.
            HtmlTemplate.Styles = $@"
body{{
    padding: 15px;
    font-size: 16px; /* Increased font size */
    font-family: 'Segoe UI';
}}
.frame {{
    min-width: {MinWidth};
    max-width: {MaxWidth};
    min-height: {MinHeight};
    max-height: {MaxHeight};
    background-color: @Window;
    border-radius: 10px;
    box-shadow: 0px 8px 10px 0px rgba(0, 0, 0, 0.2);
    overflow: auto; /* Add scrollbars if content overflows */
}}
.header {{
    background-color: @Critical;
    padding: 10px; /* Increased padding */
    display: flex;
    align-items: center;
    justify-content: space-between;
    border-radius: 10px 10px 0px 0px;
}}
.header-element {{
    margin: 5px 5px 5px 25px;
}}
.caption {{
    color: @White;
    font-weight: bold;
    font-size: 18px; /* Increased font size */
}}
.close-button-img {{
    fill: @White;
    width: 18px;
    height: 18px;
    opacity: 0.8;
}}
.close-button {{
    padding: 5px;
    border-radius: 4px;
}}
.close-button:hover {{
    background-color: @WindowText/0.1;
}}
.close-button:active {{
    background-color: @ControlText/0.05;
}}
.message-text {{
    margin: 15px 30px;
    font-size: 16px; /* Increased font size */
    white-space: pre-wrap; /* Preserve whitespace and allow wrapping */
    word-wrap: break-word; /* Ensure long words break and wrap to the next line */
    color: @WindowText/0.8;
}}
.buttons {{
    margin: 10px;
    display: flex;
    justify-content: flex-end;
}}
.button {{
    color: @Critical;
    border-radius: 5px;
    padding: 10px 24px; /* Increased padding */
    margin: 0px 5px;
    border: solid 1px @Transparent;
    font-size: 16px; /* Increased font size */
}}
.button:hover {{
    color: @White;
    background-color: @Critical;
    box-shadow: 0px 0px 10px @Critical/0.5;
}}
.button:focus {{
    border-color: @Critical;
}}";
        }

        /// <summary>
        /// The stream is rewound after Save because Save leaves the position at the end. Without
        /// the rewind, ReadToEnd would return nothing.
        /// </summary>
        private string GetIconHtml()
        {
            if (CustomIcon != null)
            {
                using var ms = new System.IO.MemoryStream();
                CustomIcon.Save(ms);
                ms.Position = 0;
                using var reader = new System.IO.StreamReader(ms);
                return @"<svg>{reader.ReadToEnd()}</svg>";
            }

            string iconName = "";
            return !string.IsNullOrEmpty(iconName) ?
                @$"<div class=""icon-{{iconName}}""></div>" :
                string.Empty;
        }

        /// <summary>
        /// Returns an empty string when there are no buttons. Otherwise it builds one element per
        /// DialogResult and flags the one at DefaultButtonIndex. For example, OK and Cancel with
        /// index 0 mark OK as the default.
        /// </summary>
        private string GetButtonsHtml()
        {
            if (Buttons == null || Buttons.Length == 0)
            {
                return string.Empty;
            }

            var buttonsHtml = new StringBuilder();
            for (int i = 0; i < Buttons.Length; i++)
            {
                var button = Buttons[i];
                bool isDefault = i == DefaultButtonIndex;
                buttonsHtml.Append(CreateButton(button.ToString(), button, isDefault));
            }
            return buttonsHtml.ToString();
        }

        private string CreateButton(string text, System.Windows.Forms.DialogResult result, bool isDefault)
        {
            string defaultClass = isDefault ? " default" : "";
            return @"<div class=""button{defaultClass}"" tabindex=""{(int)result}"" id=""dialogresult-{result.ToString().ToLower()}"">{text}</div>";
        }
    }

    /// <summary>
    /// Variant with a smaller message font and fixed OK and Cancel elements labelled DELETE and
    /// CANCEL.
    /// </summary>
    public class HtmlMessageBoxArgs2 : HtmlMessageBoxArgs
    {
        /// <summary>
        /// Chains to the parameterless base constructor, so the overriding InitializeHtmlTemplate
        /// has already run when Text and Buttons are assigned here.
        /// </summary>
        public HtmlMessageBoxArgs2(UserLookAndFeel @default, System.Windows.Forms.Form form, string text, string title, object icon, System.Windows.Forms.DialogResult[] buttons)
        {
            Text = text;
            Buttons = buttons;
        }

        public override void InitializeHtmlTemplate()
        {
            // The ids dialogresult-ok and dialogresult-cancel give the two elements OK and Cancel
            // results. The tabindex values 1 and 2 set their focus order.
            HtmlTemplate.Template = $@"
<div class=""frame"" id=""frame"">
    <div class=""header"">
        <div class=""header-element caption"">${{Caption}}</div>
        <div class=""header-element close-button"" id=""closebutton"">
            <img src=""close"" class=""close-button-img"">
        </div>
    </div>
    <div class=""message-text"" id=""content"">${{MessageText}}</div>
    <div class=""buttons"">
        <div class=""button"" tabindex=""1"" id=""dialogresult-ok"">DELETE</div>
        <div class=""button"" tabindex=""2"" id=""dialogresult-cancel"">CANCEL</div>
    </div>
</div>";

            // Uses white-space: pre for the message, so lines keep their breaks but are not
            // wrapped to the frame width.
            HtmlTemplate.Styles = $@"
body{{
    padding: 15px;
    font-size: 14px;
    font-family: 'Segoe UI';
}}
.frame {{
    min-width: {MinWidth};
    max-width: {MaxWidth};
    min-height: {MinHeight};
    max-height: {MaxHeight};
    background-color: @Window;
    border-radius: 10px;
    box-shadow: 0px 8px 10px 0px rgba(0, 0, 0, 0.2);
}}
.header {{
    background-color: @Critical;
    padding: 5px;
    display: flex;
    align-items: center;
    justify-content: space-between;
    border-radius: 10px 10px 0px 0px;
}}
.header-element {{
    margin: 5px 5px 5px 25px;
}}
.caption {{
    color: @White;
    font-weight: bold;
}}
.close-button-img {{
    fill: @White;
    width: 18px;
    height: 18px;
    opacity: 0.8;
}}
.close-button {{
    padding: 5px;
    border-radius: 4px;
}}
.close-button:hover {{
    background-color: @WindowText/0.1;
}}
.close-button:active {{
    background-color: @ControlText/0.05;
}}
.message-text {{
    margin: 15px 30px;
    font-size: 12px;
    white-space: pre;
    color: @WindowText/0.8;
}}
.buttons {{
    margin: 10px;
    display: flex;
    justify-content: flex-end;
}}
.button {{
    color: @Critical;
    border-radius: 5px;
    padding: 8px 24px;
    margin: 0px 5px;
    border: solid 1px @Transparent;
}}
.button:hover {{
    color: @White;
    background-color: @Critical;
    box-shadow: 0px 0px 10px @Critical/0.5;
}}
.button:focus {{
    border-color: @Critical;
}}";
        }

        /// <summary>
        /// Nested inside HtmlMessageBoxArgs2, so callers reach it as
        /// HtmlMessageBoxArgs2.HtmlMessageBox.
        /// </summary>
        public static class HtmlMessageBox
        {
            public static void Test()
            {
                // Uses the top form as owner and converts MessageBoxButtons.OKCancel into the
                // DialogResult array the constructor expects, with button 0 as the default.
                var args = new HtmlMessageBoxArgs(DevExpress.LookAndFeel.UserLookAndFeel.Default, FormUtils.GetTopForm(), "text", "title", System.Windows.Forms.MessageBoxButtons.OKCancel.ToDialogResult(), null, 0, DevExpress.Utils.DefaultBoolean.True, MessageBeepSound.Default);
                Show(args);
            }


            /// <summary>
            /// Returns the DialogResult mapped from the element the user clicked.
            /// </summary>
            public static System.Windows.Forms.DialogResult Show(HtmlMessageBoxArgs args)
            {
                return XtraMessageBox.Show(args);
            }
        }
    }
}
