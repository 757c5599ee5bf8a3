/*
 * Builds a fixed-size flyout with a bold title docked at the top, a word-wrapped body filling the
 * middle, and a bottom strip holding two right-docked buttons. Callers set Title and Body, wire up
 * the public buttons, and may switch it to a red warning look.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;

namespace DaltaVio
{
    /// <summary>
    /// A flyout message over a control: title, body and up to two buttons.
    /// </summary>
    public class MessageFlyPanel : FlyoutPanel
    {
        private readonly LabelControl title = new LabelControl { Dock = DockStyle.Top, AutoSizeMode = LabelAutoSizeMode.Vertical };
        private readonly LabelControl body = new LabelControl { Dock = DockStyle.Fill, AutoSizeMode = LabelAutoSizeMode.None };
        private readonly PanelControl buttons = new PanelControl { Dock = DockStyle.Bottom, Height = 34 };

        public SimpleButton Button1 { get; } = new SimpleButton { Dock = DockStyle.Right, Width = 90 };
        public SimpleButton Button2 { get; } = new SimpleButton { Dock = DockStyle.Right, Width = 90 };

        public MessageFlyPanel()
        {
            Size = new Size(420, 160);
            title.Appearance.Font = new Font(AppearanceObject.DefaultFont, FontStyle.Bold);
            body.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
            // Controls added later are docked first, so Button1 takes the far right edge and
            // Button2 sits to its left.
            buttons.Controls.Add(Button2);
            buttons.Controls.Add(Button1);
            // The Fill body is added first so it is docked last and takes only the space the title
            // and button strip leave.
            Controls.Add(body);
            Controls.Add(buttons);
            Controls.Add(title);
            Options.AnchorType = DevExpress.Utils.Win.PopupToolWindowAnchor.Top;
        }

        public string Title { get => title.Text; set => title.Text = value; }
        public string Body { get => body.Text; set => body.Text = value; }

        /// <summary>
        /// Red panel with white text, for warnings such as the trial notice.
        /// </summary>
        public void SetErrorStyle2()
        {
            BackColor = Color.Crimson;
            // The button strip is a separate panel with its own background, so it is recoloured
            // too, or a differently coloured band would show under the buttons.
            buttons.BackColor = Color.Crimson;
            title.Appearance.ForeColor = body.Appearance.ForeColor = Color.White;
        }
    }
}
