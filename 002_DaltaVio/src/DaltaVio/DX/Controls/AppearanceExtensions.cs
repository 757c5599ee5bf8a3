using System.Drawing;
using DevExpress.Utils;

namespace DaltaVio.DX.Controls
{
    public static class AppearanceExtensions
    {
        /// <summary>
        /// Aligns the text of an appearance as a ContentAlignment says (both directions, used by
        /// the splash screen's labels).
        /// </summary>
        public static void FinalAlign(this AppearanceObject appearance, ContentAlignment alignment)
        {
            appearance.Options.UseTextOptions = true;
            var a = (int)alignment;
            appearance.TextOptions.HAlignment = (a & 0x111) != 0 ? HorzAlignment.Near : (a & 0x222) != 0 ? HorzAlignment.Center : HorzAlignment.Far;
            appearance.TextOptions.VAlignment = a < 0x10 ? VertAlignment.Top : a < 0x100 ? VertAlignment.Center : VertAlignment.Bottom;
        }
    }
}
