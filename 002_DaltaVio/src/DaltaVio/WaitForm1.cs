/*
 * A DevExpress wait form that shows only a line-style progress animation, with no caption or
 * description. The constructor builds the designer controls, applies the program-wide form and
 * control settings, then clears the text and hides both labels.
 */
using System;
using System.ComponentModel;
using DevExpress.XtraWaitForm;
using DaltaVio.Mod.Registration;
using DaltaVio.DX.Forms;

namespace DaltaVio
{
    public partial class WaitForm1 : WaitForm
    {
        public WaitForm1()
        {
            InitializeComponent();
            SetupGlobalSettings();
            // Blank values are pushed through the overrides first because SetDescription always
            // turns ShowDescription on, so the next line must switch it off again afterwards.
            SetDescription("");
            SetCaption("");
            this.progressPanel1.ShowDescription = false;
            this.progressPanel1.ShowCaption = false;
        }

        protected virtual void SetupGlobalSettings()
        {
            this.DoubleBuffered = _Program.Global_UseDoubleBuffered;

            FormUtils.SetupGlobalFormSettings<WaitForm1>(this);

            FormUtils.SetupGlobalControlSettings<WaitForm1>(this);
        }

        #region Overrides

        public override void SetCaption(string caption)
        {
            base.SetCaption(caption);
            this.progressPanel1.Caption = caption;
        }

        /// <summary>
        /// Any call, even with an empty string, makes the description visible on the panel.
        /// </summary>
        public override void SetDescription(string description)
        {
            base.SetDescription(description);
            this.progressPanel1.ShowDescription = true;
            this.progressPanel1.Description = description;
        }

        public override void ProcessCommand(Enum cmd, object arg)
        {
            base.ProcessCommand(cmd, arg);
        }
        #endregion
    }
}
