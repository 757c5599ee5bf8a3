/*
 * Specializes the generic frmCommon form for the Invoice model and adds only constructors.
 */
using DaltaVio.DX.Forms;
using DevExpress.Utils.Menu;
using tornevo.Core.ORM.Model;

namespace DevExpress.MailClient.Win
{
    /// <summary>
    /// Basis Formular für die Invoice
    /// </summary>
    public class frmCommonInvoice : frmCommon<Invoice> {
        /// <summary>
        /// Implicitly runs the parameterless frmCommon constructor.
        /// </summary>
        public frmCommonInvoice() {
        }

        public frmCommonInvoice(Invoice invoice, IDXMenuManager menuManager) : base(invoice, menuManager) {
        }
    }
}
