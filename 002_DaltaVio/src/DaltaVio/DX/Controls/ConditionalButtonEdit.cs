using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DaltaVio.DX.Controls.Custom;
using DevExpress.Skins;
using DevExpress.Utils;
using DevExpress.Utils.Extensions;
using DevExpress.Utils.Svg;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using tornevo.Core;
using tornevo.Core.API.Utils;

namespace DaltaVio.DX.Controls
{
    /// <summary>
    /// A ButtonEdit whose first button follows ShowButtonCondition and raises ButtonClick. It can
    /// also show a flyout with a QR code.
    /// </summary>
    [ToolboxItem(true)]
    [DesignerCategory("code")]
    public class ConditionalButtonEdit : DevExpress.XtraEditors.ButtonEdit
    {
        /// <summary>
        /// Gets or sets the SVG image shown on the editor's button.
        /// </summary>
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public DevExpress.Utils.Svg.SvgImage ButtonIcon { get; set; }

        /// <summary>Gets or sets the callback used to determine whether to show or hide the
        /// text entry editor's button at runtime.</summary>
        /// <returns>A callback method used to determine whether to show or hide the text entry
        /// editor's button at runtime.</returns>
        [Browsable(false)] // Make it not browsable if it's not something you want to edit in the property grid
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Func<bool> ShowButtonCondition { get; set; }


        [Browsable(false)] // Make it not browsable if it's not something you want to edit in the property grid
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public EventHandler ButtonClick { get; set; }

        private MyBeakFlyoutPanel flyoutPanel = null;

        public ConditionalButtonEdit()
        {
            // At design time the editor only ensures that one glyph button exists, so the designer
            // has something to display.
            if (!IsInDesignMode())
            {
                // This runs before ShowButtonCondition is assigned, so the button starts visible.
                // Call UpdateButton again after setting ButtonIcon to apply the condition and the
                // icon.
                UpdateButton();
                this.ButtonPressed += ConditionalButtonEdit_ButtonPressed;
                this.ShowButtonCondition = () => this.ButtonIcon != null;
            }
            else
            {
                if (this.Properties.Buttons.Count == 0) this.Properties.Buttons.Add(new EditorButton(ButtonPredefines.Glyph));
            }
        }
        /// <summary>
        /// Only Buttons[0] is managed here. A null condition counts as visible, and the icon is
        /// always drawn at 16x16.
        /// </summary>
        public void UpdateButton()
        {
            bool visible = ShowButtonCondition?.Invoke() ?? true;
            if (this.Properties.Buttons.Count == 0) this.Properties.Buttons.Add(new EditorButton(ButtonPredefines.Glyph));
            this.Properties.Buttons[0].Visible = visible;
            this.Properties.Buttons[0].ImageOptions.SvgImage = this.ButtonIcon;
            this.Properties.Buttons[0].ImageOptions.SvgImageSize = new Size(16, 16);
        }
        
        /// <summary>
        /// An existing panel is reused unless forceCreate is true, in which case a new panel is
        /// built around the given control.
        /// </summary>
        void SetupFlyoutPanel(QRCodeLinkControl control, bool forceCreate)
        {
            if (flyoutPanel == null || forceCreate)
            {
                flyoutPanel = new MyBeakFlyoutPanel(this);
                flyoutPanel.AddControl(control);
            }
        }
        private void ConditionalButtonEdit_ButtonPressed(object sender, ButtonPressedEventArgs e)
        {
            // Other buttons are ignored, and nothing happens while ButtonClick is unset.
            if (e.Button == this.Properties.Buttons[0])
                // Perform the custom action when the button is clicked
                if (ButtonClick != null) ButtonClick(this, EventArgs.Empty);
        }



        /// <summary>
        /// The QR control is built only on the first call. Later calls reuse the same panel and
        /// ignore the header, image, timer and description arguments.
        /// </summary>
        public void ShowTipPopup(string header = null, System.Drawing.Image image = null, ITimerService timer = null, string  description = null)
        {
            if (flyoutPanel == null)
            {
                var mymydev = new QRCodeLinkControl()
                              {
                                  ImageCollapsed = false,
                                  QRImageHeader = header,
                                  QRImage = image,
                                  QRImageDescription = description,
                                  TimerService = timer
                              };
                SetupFlyoutPanel(mymydev, true);
            }
            flyoutPanel.Show();
        }

        private bool IsInDesignMode()
        {
            // LicenseManager covers the constructor phase, when Site is not yet assigned and
            // DesignMode still reports false.
            return LicenseManager.UsageMode == LicenseUsageMode.Designtime || (Site != null && Site.DesignMode) || DesignMode;
        }
    }
}
