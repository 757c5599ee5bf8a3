using System.Collections.Generic;
using DevExpress.MailClient.Win.Forms;
using DevExpress.Utils.Menu;
using tornevo.Core.ORM.Model;

namespace DaltaVio.DX.Forms
{
    /// <summary>
    /// Edit dialog of one record of type T (customer, item, invoice, ...). The subclasses open the
    /// record's user control in Panel.
    /// </summary>
    public class frmCommon<T> : frmCommon where T : ORMObject
    {
        public T Record { get; }

        /// <summary>
        /// Voucher types to preselect in the record's user control (items).
        /// </summary>
        public List<int> PrefilledVoucherTypes { get; }

        public frmCommon()
        {
        }

        public frmCommon(T obj) : this(obj, null, null)
        {
        }

        public frmCommon(T obj, IDXMenuManager menuManager) : this(obj, null, menuManager)
        {
        }

        public frmCommon(T obj, List<int> prefilledvouchertypes, IDXMenuManager menuManager)
        {
            Record = obj;
            PrefilledVoucherTypes = prefilledvouchertypes;
        }

        public override int NewCode => (MyUserControl as MyUserControl<T>)?.Current_ORMObject?.Code ?? Record?.Code ?? -1;
    }
}
