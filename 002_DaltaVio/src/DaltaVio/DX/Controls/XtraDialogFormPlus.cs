/*
 * A DevExpress dialog form that applies global display settings, logs its status on every move or
 * resize, and disposes its remaining child controls when closed. ShowMessageBoxDialog wraps the
 * caller's controls in a ucMessageBox, stores it as the arguments' content and sets IsSizable.
 * DoShowDialog reads IsSizable and derives the minimum size from Message.Content before showing
 * the dialog.
 */
using DevExpress.XtraEditors;

using DaltaVio.DX.Forms;

using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using tornevo.Core;

namespace DaltaVio.DX.Controls
{
    public class XtraDialogFormPlus : XtraDialogForm, ISavedSize, IAutomationUI
    {
        /// <summary>
        /// Set from the sizable argument of ShowMessageBoxDialog. When false, DoShowDialog leaves
        /// FormBorderStyle as it is instead of forcing Sizable.
        /// </summary>
        protected bool IsSizable = true;

        #region Ctor
        public XtraDialogFormPlus()
        {
            // Form-level images, used as a fallback when the dialog arguments carry none.
            HtmlImages = XtraOut.SvgImages;
            LocationChanged += OnLocationChanged;
            SizeChanged += XtraDialogFormPlus_SizeChanged;
            SetGlobalSettings();
            this.FormClosed += XtraDialogFormPlus_FormClosed;
        }

        private void XtraDialogFormPlus_FormClosed(object sender, FormClosedEventArgs e)
        {
            var fm = this;
            var controls = fm.Controls.OfType<Control>();
            // Copies the undisposed children into a list first. Disposing a child can remove it
            // from Controls, which would otherwise change the collection being enumerated.
            var alive = controls.ToList().Where(x => !x.IsDisposed).ToList();

            alive.ForEach(x => x.Dispose());
        }

        protected override FormShowMode ShowMode => _Program.Global_FormShowMode;    
        #endregion

        #region Private

        void SetGlobalSettings()
        {
            DoubleBuffered = _Program.Global_UseDoubleBuffered;
            StartPosition = FormStartPosition.CenterParent;
            FormBorderEffect = AppAppearance.FormBorderEffect;
        }
        #endregion

        #region Public Methods
        public Size SavedSize { get; set; }
        public bool DisableAutomationUI { get; set; }
        public AutomationUI AutomationUI { get; private set; }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // AutomationUI is attached only after base loading, and only when both the global
            // configuration and this form allow it. Otherwise the property keeps whatever value it
            // had.
            if (Configuration.AllowAutomationUI && !DisableAutomationUI)
                AutomationUI = AutomationUI.SetForm(this);
        }
        
        public void OnLocationChanged(object sender, EventArgs e)
        {
            FormUtils.LogFormStatus(this);
        }

        private void XtraDialogFormPlus_SizeChanged(object sender, EventArgs e)
        {
            FormUtils.LogFormStatus(this);
        }
        #endregion

        protected override DialogResult DoShowDialog(IWin32Window owner)
        {
            if (IsSizable)
                FormBorderStyle = FormBorderStyle.Sizable;

            var fm = this;
            var h = fm.Controls.OfType<Control>().Last();
            CalculateFinalSize();
            return base.DoShowDialog(owner);
        }

        void CalculateFinalSize()
        {
            // Width is the content minimum plus the borders, but never below the buttons area;
            // height stacks content, buttons and borders. Example: content 300x200, borders 16x40
            // and buttons 250x50 give a width of max(316, 250) = 316 and a height of 200+50+40 =
            // 290.
            MinimumSize = new Size(
                Math.Max(
                    Message.Content.MinimumSize.Width + GetBordersSizes().Width, ButtonsAreaMinimumSize.Width),
                Message.Content.MinimumSize.Height + ButtonsAreaMinimumSize.Height + GetBordersSizes().Height);

            // Stretches the content to the client width while keeping its height.
            Message.Content.Size = new Size(ClientSize.Width, Message.Content.Size.Height);
        }

        protected override DialogResult ShowMessageBoxDialog()
        {
            return base.ShowMessageBoxDialog();
        }

        /// <summary>The content controls under the caption of the arguments (the input dialogs).</summary>
        internal DialogResult ShowMessageBoxDialog(XtraDialogArgs dialogboxargs, Control[] content, bool sizable = true)
            => ShowMessageBoxDialog(dialogboxargs, dialogboxargs.Caption, content, sizable);

        internal DialogResult ShowMessageBoxDialog(XtraDialogArgs dialogboxargs, string header, Control[] controls, bool sizable)
        {
            IsSizable = sizable;
            // Removing before adding keeps a single subscription when the same form shows several
            // dialogs.
            KeyDown -= XtraOut.XtraDialogForm_KeyDown;
            KeyDown += XtraOut.XtraDialogForm_KeyDown;
            dialogboxargs.HtmlImages = dialogboxargs.HtmlImages ?? HtmlImages;

            var msg = new ucMessageBox();
            msg.Setup(header, dialogboxargs);

            msg.AddUserControls(controls);

            dialogboxargs.Content = msg;

            if (dialogboxargs?.Owner is Form ownerForm)
            {
                // A minimized owner is restored first, and it becomes the Owner only if it is not
                // disposed.
                if (ownerForm.WindowState == FormWindowState.Minimized)
                    ownerForm.WindowState = FormWindowState.Normal;
                if (!ownerForm.IsDisposed)
                    base.Owner = ownerForm;
            }

            return base.ShowMessageBoxDialog(dialogboxargs);
        }


    }
}
