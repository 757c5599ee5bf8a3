/*
 * Extension that sets a ProgressBarControl up as a percentage bar counted from zero.
 */
using DevExpress.XtraEditors;

namespace DaltaVio.DX.Controls {

    internal static class DXProgressBar {

        internal static void Init(this ProgressBarControl control, bool showText = true, int maximum = 100) {
            control.Properties.ShowTitle = showText;
            control.Properties.Step = 1;
            // Set before Maximum and Minimum. Step is 1, so each step adds one unit, and with the
            // default maximum of 100 one unit is one percent.
            control.Position = -1;
            control.Properties.PercentView = true;
            control.Properties.Maximum = maximum;
            control.Properties.Minimum = 0;
        }

    }
}
