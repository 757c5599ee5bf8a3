using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;

namespace DaltaVio
{
    /// <summary>
    /// Holder of one user control: a tab document of the main form (as its MDI child) or the
    /// content of a dialog panel. Controls[0] is "MainPanelControl", where the user control goes;
    /// above it a top bar shows the modified state.
    /// </summary>
    public class UserContainer : XtraForm
    {
        public UserContainer()
        {
            TopLevel = false;
            FormBorderStyle = FormBorderStyle.None;
            Name = "UserContainer";

            var main = new PanelControl { Name = "MainPanelControl", Dock = DockStyle.Fill, BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder };
            TopBar = new PanelControl { Name = "TopBar", Dock = DockStyle.Top, Height = 24, Visible = false, BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder };
            Controls.Add(main);
            Controls.Add(TopBar);
            BarManager = new BarManager { Form = this };
            Visible = true;
        }

        public PanelControl TopBar { get; }

        /// <summary>The bar manager of the grid context menus shown on this container.</summary>
        public BarManager BarManager { get; }

        public MyUserControl GetMyUserControl => Controls["MainPanelControl"].Controls.OfType<MyUserControl>().FirstOrDefault();

        /// <summary>
        /// In a dialog the main window's ribbon, where a screen's commands go, is blocked: the top bar offers the commands that
        /// the screen's MetaData gives a modal top bar (FormButton.ShowOnModalTopBar: Save, Save and close), captioned as the
        /// ribbon's items of the same tag.
        /// </summary>
        public void ShowModalCommands(MetaData metadata)
        {
            foreach (var fb in metadata.FormButtons.Where(b => b.ShowOnModalTopBar && b.postevent != null && !TopBar.Controls.ContainsKey("TopBar_" + b.name)))
            {
                var command = fb.postevent;
                var button = new SimpleButton { Name = "TopBar_" + fb.name, Text = tornevo.Core.Translations.S("BarItem_" + fb.name.ToLower()) ?? fb.name, Dock = DockStyle.Left, Width = 150 };
                button.Click += (s, e) => command(button, null);
                TopBar.Controls.Add(button);
                button.BringToFront();
            }
            TopBar.Visible = TopBar.Controls.OfType<SimpleButton>().Any();
        }

        /// <summary>
        /// The label of the top bar that shows whether the content has unsaved changes.
        /// </summary>
        public LabelControl InitModifiedLabel()
        {
            var label = TopBar.Controls.OfType<LabelControl>().FirstOrDefault();
            if (label == null)
            {
                label = new LabelControl { Name = "ModifiedLabel", Dock = DockStyle.Right, AutoSizeMode = LabelAutoSizeMode.Horizontal };
                TopBar.Controls.Add(label);
            }
            return label;
        }
    }
}
