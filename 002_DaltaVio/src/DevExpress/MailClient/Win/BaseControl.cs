using DevExpress.XtraEditors;

namespace DevExpress.MailClient.Win
{
    /// <summary>
    /// Base of the navigation-pane controls (the invoice tree): a user control that follows the
    /// touch mode (returns whether it is on, so the control can re-arrange itself).
    /// </summary>
    public class BaseControl : XtraUserControl
    {
        internal virtual bool UpdateTouchUIMode()
        {
            return DaltaVio.MetaData.IsTouchMode();
        }

        /// <summary>Called when the skin or palette changes (the control re-colours its parts).</summary>
        protected virtual void LookAndFeelStyleChanged()
        {
        }
    }
}
