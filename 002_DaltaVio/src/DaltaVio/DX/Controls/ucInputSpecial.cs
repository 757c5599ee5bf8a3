/*
 * A small label that shows the region code of the current keyboard input language as an icon
 * beside registered text editors. On Load it finds the hosting Form, listens for input-language
 * changes and hooks focus on the registered editors, and each of these events redraws the icon
 * through UpdateInputSpecial. The control hides itself, keeping its layout space, whenever none of
 * its editors is visible. Glyphs are rendered once per region code and cached in a static
 * dictionary shared by every instance.
 */
using System;
using System.Collections.Generic;
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DaltaVio.DX.Controls {

    public class ucInputSpecial : DevExpress.XtraEditors.XtraUserControl {

        private DevExpress.XtraEditors.LabelControl lcInputSpecial;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Static cache keyed by two-letter region code and shared by all instances, so each code's
        /// bitmap is drawn at most once per process.
        /// </summary>
        private static Dictionary<string, Image> countryIcons = new Dictionary<string, Image>();
        
        private static ISkinProvider skin = UserLookAndFeel.Default;

        private static Size IconSize = new Size(24, 24);

        public ucInputSpecial() {
            InitializeComponent();
            TextControls = new List<DevExpress.XtraEditors.BaseControl>();
            this.Load += ucInputSpecial_Load;
        }

        private void ucInputSpecial_Load(object sender, EventArgs e) {
            if (!DesignMode) {
                Control c = this;
                // Walks up the Parent chain to the enclosing Form, since the input-language event
                // is raised on the Form. Detaching before attaching keeps a single subscription if
                // Load runs again.
                while (!(c is Form))
                    c = c.Parent;
                (c as Form).InputLanguageChanged -= InputLanguageChanged;
                (c as Form).InputLanguageChanged += InputLanguageChanged;
                // Only editors registered before Load get this focus hook.
                TextControls.ForEach(p => p.GotFocus += (a, b) => UpdateInputSpecial());
            }
            UpdateInputSpecial();
        }

        public void Add(DevExpress.XtraEditors.BaseControl control) { 
            TextControls.Add(control);
            control.VisibleChanged -= control_VisibleChanged;
            control.VisibleChanged += control_VisibleChanged;
        }

        private void control_VisibleChanged(object sender, EventArgs e) => SetVisibility();

        public void SetVisibility() {
            // All returns true on an empty list, and the null case falls back to true, so the
            // control also hides with no editors registered.
            if (TextControls?.All(x => !x.Visible) ?? true)
                DXLayout.DXLayoutExt.HideAndKeepSpace(this);
            else 
                DXLayout.DXLayoutExt.ShowControl(this);
        }
        public void Add(List<DevExpress.XtraEditors.BaseControl> controls) { 
            TextControls.AddRange(controls);
            foreach (var c in controls) {
                c.VisibleChanged -= control_VisibleChanged;
                c.VisibleChanged += control_VisibleChanged;
            }
        }

        private List<DevExpress.XtraEditors.BaseControl> TextControls { get; set; }

        public void UpdateInputSpecial() {
            // A culture with an empty name is skipped, and the label keeps its previous image. For
            // a name such as "en-US", RegionInfo yields "US".
            if (InputLanguage.CurrentInputLanguage.Culture?.Name is { Length: > 0 } name) {
                string twoLetterISORegionName = new System.Globalization.RegionInfo(name).TwoLetterISORegionName;
                if(!countryIcons.TryGetValue(twoLetterISORegionName, out Image image)) {
                    image = RegionGlyph(twoLetterISORegionName, ucInputSpecial.IconSize);
                    countryIcons.Add(twoLetterISORegionName, image);
                }
                this.lcInputSpecial.ImageOptions.Image = image;
                // Clearing the text leaves only the glyph showing.
                this.lcInputSpecial.Text = null;
            }
        }

        /// <summary>
        /// The keyboard's region as a small glyph: its two-letter code (e.g. "GR") on a rounded
        /// frame in the current text colour (DevExpress UI templates draw the country flag here).
        /// </summary>
        static Image RegionGlyph(string iso2, Size size) {
            var bmp = new Bitmap(size.Width, size.Height);
            using (var g = Graphics.FromImage(bmp))
            using (var font = new Font(FontFamily.GenericSansSerif, size.Height * 0.36f, FontStyle.Bold, GraphicsUnit.Pixel))
            using (var pen = new Pen(SystemColors.ControlText))
            using (var sf = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center }) {
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                // For the 24x24 size the frame starts at (1, 4) and is 21 wide and 14 high,
                // because integer division gives 72/5 = 14. The font is 24*0.36 = 8.64 px.
                g.DrawRectangle(pen, 1, size.Height / 5, size.Width - 3, size.Height * 3 / 5);
                g.DrawString(iso2 ?? "", font, SystemBrushes.ControlText, new RectangleF(0, 0, size.Width, size.Height), sf);
            }
            return bmp;
        }

        private void InputLanguageChanged(object sender, InputLanguageChangedEventArgs e) {
            this.UpdateInputSpecial();
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ucInputSpecial));
            this.lcInputSpecial = new DevExpress.XtraEditors.LabelControl();
            this.SuspendLayout();
            // 
            // lcInputSpecial
            // 
            this.lcInputSpecial.AllowHtmlString = true;
            this.lcInputSpecial.Appearance.Image = (Image)resources.GetObject("lcInputSpecial.Appearance.Image");
            this.lcInputSpecial.Appearance.ImageAlign = ContentAlignment.MiddleLeft;
            this.lcInputSpecial.Appearance.Options.UseImage = true;
            this.lcInputSpecial.Appearance.Options.UseImageAlign = true;
            this.lcInputSpecial.Appearance.Options.UseTextOptions = true;
            this.lcInputSpecial.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lcInputSpecial.Dock = DockStyle.Fill;
            this.lcInputSpecial.ImageAlignToText = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
            this.lcInputSpecial.Location = new Point(0, 0);
            this.lcInputSpecial.Name = "lcInputSpecial";
            this.lcInputSpecial.Size = new Size(21, 20);
            this.lcInputSpecial.TabIndex = 0;
            // 
            // ucInputSpecial
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.lcInputSpecial);
            this.Name = "ucInputSpecial";
            this.Size = new Size(82, 26);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
   
    }

}
