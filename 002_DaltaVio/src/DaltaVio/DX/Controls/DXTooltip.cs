/*
 * Builds DevExpress SuperToolTips and the show arguments that display them. CreateSuperToolTip
 * sets up the tip, and CreateSuperToolTipArgs wraps it in rounded, beaked arguments taken from a
 * given ToolTipController.
 */
using DevExpress.Utils;
using DevExpress.Utils.Svg;

namespace DaltaVio.DX.Controls
{
    class DXTooltip {

        /// <summary>
        /// Args come from the controller passed in, so they carry that controller's defaults before
        /// the overrides below.
        /// </summary>
        public static DevExpress.Utils.ToolTipControllerShowEventArgs CreateSuperToolTipArgs(DevExpress.Utils.ToolTipController tooltipcontroller, string title, string content, string footer) {

            var supertooltip = CreateSuperToolTip(title, content, footer);
            var args = tooltipcontroller.CreateShowArgs();
            args.SuperTip = supertooltip;
            args.Rounded = true;
            args.ShowBeak = true;
            args.RoundRadius = 7;
            // With AutoHide off, the tip does not close on the controller's timer.
            args.AutoHide = false;
            args.AllowHtmlText = DevExpress.Utils.DefaultBoolean.True;

            return args;
        }

        /// <summary>
        /// Only title and content are put into the tip. HTML is enabled, so markup in either string
        /// is rendered.
        /// </summary>
        internal static SuperToolTip CreateSuperToolTip(string title, string content, string footer) {

            var supertooltip = new DevExpress.Utils.SuperToolTip();
            var supertooltipsetupargs = new DevExpress.Utils.SuperToolTipSetupArgs();
            ((ToolTipItem)supertooltipsetupargs.Title).Text = title;
            supertooltipsetupargs.Contents.Text = content;
            supertooltipsetupargs.AllowHtmlText = DevExpress.Utils.DefaultBoolean.True;

            supertooltip.Setup(supertooltipsetupargs);
            return supertooltip;
        }
    }
}
