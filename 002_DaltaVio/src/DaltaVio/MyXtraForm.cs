/*
 * Base form that applies the application's culture, icon, buffering and global form and control
 * settings when it is constructed, takes its show mode from a program-wide setting, and logs its
 * status whenever it moves. On load it sets the border effect, drops the minimize box for owned
 * modal dialogs, and attaches an automation UI when configuration allows it and the form has not
 * opted out. It also stores a saved size and can host a development-issues panel on demand.
 */
using DaltaVio.DX.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraPdfViewer;
using tornevo.Core;
using tornevo.Core.API;
using System;
using System.Linq;
using System.Windows.Forms;
using static System.ObjectExtensions;

namespace DaltaVio
{
    public class MyXtraForm : XtraForm, ISavedSize, IXtraPanel, IAutomationUI, IFormDevIssues
    {
        /// <summary>
        /// Returns the first XtraPanel that GetAll finds among the form's controls, or null when
        /// there is none.
        /// </summary>
        public XtraPanel MyPanel
        {
            get
            {
                var a = this.GetAll<XtraPanel>().FirstOrDefault();
                return a;
            }
        }
        #region Styling

        public bool DontShow { get; set; } = false;
        private System.ComponentModel.IContainer components = null;

        public MyXtraForm() : base()
        {
            AppAppearance.HandleCurrentCulture();
            InitializeComponent();
            this.SetupGlobalSettings();
            this.Icon = Resource1.appicon;
            this.LocationChanged += OnLocationChanged;
        }

        protected override FormShowMode ShowMode => _Program.Global_FormShowMode;

        /// <summary>
        /// Called from the constructor, so an override runs before the derived class's own
        /// constructor body.
        /// </summary>
        protected virtual void SetupGlobalSettings()
        {
            this.DoubleBuffered= _Program.Global_UseDoubleBuffered;
            this.SetupGlobalFormSettings();
            this.SetupGlobalControlSettings();
        }
        #endregion

        public AutomationUI? AutomationUI { get; private set; }
        public bool DisableAutomationUI { get; set; } = false;
        protected override void OnLoad(EventArgs e)
        {
            // base.OnLoad raises the Load event first, so MyXtraForm_Load has already run when the
            // automation UI is attached.
            base.OnLoad(e);
            if (Configuration.AllowAutomationUI && !DisableAutomationUI)
                AutomationUI = DaltaVio.DX.Forms.AutomationUI.SetForm(this) ;
        }
        public void OnLocationChanged(Object? sender, EventArgs e)
        {
            this.LogFormStatus();
        }

        private void MyXtraForm_Load(Object? sender, EventArgs e)
        {
            this.FormBorderEffect = AppAppearance.FormBorderEffect;
            if (this.Modal && this.Owner != null)
            {
                this.MinimizeBox = false;
            }
        }
        #region ISavedSize
        public System.Drawing.Size SavedSize { get; set; } = new System.Drawing.Size(0, 0);
        public FormDevIssuesTag? DevIssues { get; set; } = null;
        #endregion

        /// <summary>
        /// PreHandleDevIssuesForm is called even when show is false, and only after that call does
        /// the method return. On success the returned panel is added and brought to the front so it
        /// draws above the existing controls, and any exception is logged.
        /// </summary>
        public void SetupDevelopmentIssuesPanel(bool show)
        {
            var a = DevIssuesForm.PreHandleDevIssuesForm(this, show);
            if (show == false) return;
            if (show && a.HasErrors)
            {
                Log.WriteResult(a, "DevIssuesPanel setup failed",true);
            }
            else
            {
                try
                {
                    var p = a.Object!;
                    this.Controls.Add(p);
                    p.BringToFront();
                }
                catch(Exception e) {
                    Log.Exc(e);
                }
            }
        }
        #region Windows Form Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // MyXtraForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(298, 268);
            this.Name = "MyXtraForm";
            this.Text = "MyXtraForm";
            this.Load += MyXtraForm_Load;
            this.ResumeLayout(false);
        }
        #endregion
        #endregion
    }
}
