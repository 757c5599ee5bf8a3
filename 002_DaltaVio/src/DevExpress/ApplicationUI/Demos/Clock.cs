/*
 * Shows the current time and date in two top-docked labels, formatted with Configuration.culture.
 * A timer ticking every 1000 ms calls ShowNow, which rereads DateTime.Now each time, so the
 * display resyncs on every tick; Dispose releases the timer with the control.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using tornevo.Core;

namespace DevExpress.ApplicationUI.Demos
{
    /// <summary>
    /// The dashboard's "Ημέρα &amp; Ώρα" widget: today's date and the time, refreshed every second.
    /// </summary>
    public class Clock : XtraUserControl
    {
        readonly LabelControl time = new LabelControl { Dock = DockStyle.Top, AutoSizeMode = LabelAutoSizeMode.None, Height = 48 };
        readonly LabelControl date = new LabelControl { Dock = DockStyle.Top, AutoSizeMode = LabelAutoSizeMode.None, Height = 28 };
        readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 1000 };

        public Clock()
        {
            time.Appearance.Font = new Font(Font.FontFamily, 24f, FontStyle.Bold);
            time.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            date.Appearance.Font = new Font(Font.FontFamily, 11f);
            date.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            // With top docking a control added later sits above earlier ones, so the time, added
            // last, appears above the date.
            Controls.Add(date);
            Controls.Add(time);
            timer.Tick += (s, e) => ShowNow();
            // Fills the labels at once, otherwise they would stay blank until the first tick a
            // second later.
            ShowNow();
            timer.Start();
        }

        void ShowNow()
        {
            var now = DateTime.Now;
            time.Text = now.ToString("HH:mm:ss", Configuration.culture);
            date.Text = now.ToString("dddd, d MMMM yyyy", Configuration.culture);
        }

        protected override void Dispose(bool disposing)
        {
            // The timer is disposed with the control, so ticks stop updating labels that no longer
            // exist.
            if (disposing)
                timer.Dispose();
            base.Dispose(disposing);
        }
    }
}
