/*
 * FlyoutPanel that shows itself as a beak popup and sizes itself to the control it hosts.
 * Construction sets close-on-outer-click and slide animation. Content goes in through AddControl,
 * and OnLoad sizes the panel to that content again if it holds exactly one control.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using DevExpress.Utils;
using DevExpress.Utils.Win;

namespace DaltaVio.DX.Controls
{
    public class MyBeakFlyoutPanel : FlyoutPanel
    {
        System.ComponentModel.IContainer components = null;

        public MyBeakFlyoutPanel()
        {
            InitializeComponent();

            // Clicking outside the panel closes it.
            Options.CloseOnOuterClick = true;
            Options.AnimationType = PopupToolWindowAnimation.Slide;
        }

        void SetupButtons()
        {
            this.OptionsButtonPanel.ShowButtonPanel = true;
            this.OptionsButtonPanel.ButtonPanelLocation = FlyoutPanelButtonPanelLocation.Bottom;
        }

        /// <summary>
        /// Chains to the default constructor so the options are set before the owner is assigned.
        /// </summary>
        public MyBeakFlyoutPanel(Control owner)
            : this()
        {
            OwnerControl = owner;
        }

        protected override void OnLoad(EventArgs e)
        {
            // Sizing applies only when exactly one control is hosted. With zero or several, the
            // size already set stays.
            if (Controls.Count == 1)
                Size = Controls[0].GetPreferredSize(Size.Empty);
            base.OnLoad(e);
        }

        /// <summary>
        /// Puts the control in the panel (filling it) and sizes the panel to the control's preferred size.
        /// </summary>
        public void AddControl(Control control)
        {
            control.Dock = DockStyle.Fill;
            Controls.Add(control);
            var size = control.GetPreferredSize(Size.Empty);
            // A zero or negative preferred size leaves the current panel size in place.
            if (size.Width > 0 && size.Height > 0)
                Size = size;
        }

        [EditorBrowsable(EditorBrowsableState.Always), Browsable(true)]
        public new void Show()
        {
            ShowBeakForm();
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes the container built by InitializeComponent before the base panel is
            // disposed.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
    }
}
