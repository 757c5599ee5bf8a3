using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace DaltaVio
{
    /// <summary>
    /// The last page of the first-run wizard: a header, the introduction video (HTML in
    /// WebBrowser) and a footer.
    /// </summary>
    public class ucYoutube : XtraUserControl
    {
        private readonly LabelControl header = new LabelControl { Dock = DockStyle.Top, AutoSizeMode = LabelAutoSizeMode.Vertical, AllowHtmlString = true };
        private readonly LabelControl footer = new LabelControl { Dock = DockStyle.Bottom, AutoSizeMode = LabelAutoSizeMode.Vertical, AllowHtmlString = true };

        public WebBrowser WebBrowser { get; } = new WebBrowser { Dock = DockStyle.Fill, ScriptErrorsSuppressed = true };

        public ucYoutube()
        {
            Controls.Add(WebBrowser);
            Controls.Add(footer);
            Controls.Add(header);
        }

        public string HeaderText { get => header.Text; set => header.Text = value; }
        public string FooterText { get => footer.Text; set => footer.Text = value; }
    }
}
