/*
 * Exposes on this control the same categ_behaviourtext value that InvoiceDocReport holds.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraRichEdit.API.Native;
using tornevo.Core.API.Utils;
using DaltaVio.DX.Modules.Reports;

namespace DaltaVio.DX.Controls {

    public partial class ucItemExtraAmounts : XtraUserControl {

        public static string categ_behaviourtext = InvoiceDocReport.categ_behaviourtext;
    }
}
