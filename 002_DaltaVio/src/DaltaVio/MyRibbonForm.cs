/*
 * Base for ribbon windows. The constructor applies the current culture and hooks location logging
 * and the Load handler. OnLoad attaches automation support, and SetupGlobalSettings applies the
 * program-wide double buffering and the form and control settings. Two static helpers re-apply the
 * touch-mode look to an open form and give a style controller the default font.
 */
using DaltaVio.DX.Forms;
using DevExpress.LookAndFeel;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using tornevo.Core;
using System;
using System.Linq;
using System.Windows.Forms;

namespace DaltaVio
{
    /// <summary>
    /// Common base of the ribbon forms (the main windows and the edit dialogs): the same global
    /// look, saved size, automation and developer-issues panel as MyXtraForm.
    /// </summary>
    public class MyRibbonForm : RibbonForm, ISavedSize, IXtraPanel, IAutomationUI, IFormDevIssues
    {
        protected static IOut Out => Configuration.Out;

        public MyRibbonForm() : base()
        {
            AppAppearance.HandleCurrentCulture();
            this.LocationChanged += OnLocationChanged;
            this.Load += MyRibbonForm_Load;
        }

        /// <summary>
        /// Returns the first XtraPanel found among the form's controls, or null when there is none.
        /// </summary>
        public XtraPanel MyPanel => this.GetAll<XtraPanel>().FirstOrDefault();

        public bool DontShow { get; set; } = false;

        protected override FormShowMode ShowMode => _Program.Global_FormShowMode;

        public virtual void SetupGlobalSettings()
        {
            this.DoubleBuffered = _Program.Global_UseDoubleBuffered;
            this.SetupGlobalFormSettings();
            this.SetupGlobalControlSettings();
        }

        public AutomationUI? AutomationUI { get; private set; }
        public bool DisableAutomationUI { get; set; } = false;

        protected override void OnLoad(EventArgs e)
        {
            // base.OnLoad raises Load, so MyRibbonForm_Load has already run when automation is
            // attached. AutomationUI stays null when automation is off globally or for this form.
            base.OnLoad(e);
            if (Configuration.AllowAutomationUI && !DisableAutomationUI)
                AutomationUI = DaltaVio.DX.Forms.AutomationUI.SetForm(this);
        }

        private void MyRibbonForm_Load(object sender, EventArgs e)
        {
            this.FormBorderEffect = AppAppearance.FormBorderEffect;
            // Only owned modal dialogs lose the minimize box; other forms keep it.
            if (this.Modal && this.Owner != null)
                this.MinimizeBox = false;
        }

        public void OnLocationChanged(object sender, EventArgs e)
        {
            this.LogFormStatus();
        }

        public System.Drawing.Size SavedSize { get; set; } = new System.Drawing.Size(0, 0);
        public FormDevIssuesTag? DevIssues { get; set; } = null;

        public void SetupDevelopmentIssuesPanel(bool show)
        {
            // PreHandleDevIssuesForm runs for both values of show. The panel it returns is added
            // only when show is true and the call reported no errors. Errors in that step and
            // exceptions while adding are logged, not thrown.
            var a = DevIssuesForm.PreHandleDevIssuesForm(this, show);
            if (!show) return;
            if (a.HasErrors)
            {
                Log.WriteResult(a, "DevIssuesPanel setup failed", true);
                return;
            }
            try
            {
                var p = a.Object!;
                this.Controls.Add(p);
                p.BringToFront();
            }
            catch (Exception e)
            {
                Log.Exc(e);
            }
        }

        /// <summary>
        /// Applies the touch mode chosen in WindowsFormsSettings to an open form.
        /// </summary>
        public static void UpdateTouchUIMode(Form form)
        {
            LookAndFeelHelper.ForceDefaultLookAndFeelChanged();
            form.PerformLayout();
            form.Refresh();
        }

        /// <summary>
        /// Gives a style controller the program's default font.
        /// </summary>
        public static void UpdateAppearance(StyleController sc)
        {
            // Without a default font, the controller keeps its own appearance.
            if (AppAppearanceCore.DefaultFont == null) return;
            sc.Appearance.Font = AppAppearanceCore.DefaultFont;
            sc.Appearance.Options.UseFont = true;
        }
    }
}
