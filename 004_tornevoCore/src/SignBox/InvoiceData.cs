/*
 * Extends Invoice with the extra values a signing step uses. Every constructor except the
 * parameterless one fills DocumentType from the voucher type through CheckGGPSIds. The static
 * CheckGGPSIds picks an id from the voucher detail's GgpsVoucherIds, depending on whether the
 * voucher cancels or credits another voucher. BuildEline wraps the eline values in begin and end
 * markers.
 */
using tornevo.Core.API;
using tornevo.Core.ORM.Model;
using tornevo.Core.PersistentData;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace tornevo.Core.SignBox
{
    public class InvoiceData : ORM.Model.Invoice
    {
        public InvoiceData() : base() { Code = -1; }

        public InvoiceData(Dict row) : base(row, null)
        {
            Init();
        }

        public InvoiceData(DataRow row) : base(row, null, true)
        {
            Init();
        }

        /// <summary>
        /// Assign must run before Init, because Init reads the VoucherType that Assign copies in.
        /// </summary>
        public InvoiceData(ORM.Model.Invoice inv)
        {
            Assign(inv);
            Init();
        }

        /// <summary>
        /// Returns false when no id can be resolved; CheckGGPSIds has already shown the error by
        /// then.
        /// </summary>
        internal static bool MakeChecks(ORM.Model.Invoice obj)
        {
            var GGPSid = CheckGGPSIds(obj.VoucherType);
            if (GGPSid == 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// A voucher whose own GgpsVoucherIds does not hold exactly three entries gives 0. A cancel
        /// voucher uses the third entry of the voucher credited by the one it cancels, or else the
        /// third entry of the cancelled voucher itself. A credit voucher uses the credited
        /// voucher's second entry, and any other voucher uses its own first. For example, a plain
        /// voucher with {10,20,30} gives 10, and a credit voucher of that voucher gives 20.
        /// </summary>
        internal static int CheckGGPSIds(int VoucherType)
        {
            VoucherDetail det = ObjectLists.GetVoucherDetail(VoucherType);

            int GGPSId_ret = 0;

            if (det.GgpsVoucherIds.Length != 3)
            {

            }
            else if (det.IsCancelVoucherOf != null)
            {
                if (det.IsCancelVoucherOf.IsCreditVoucherOf != null &&
                    det.IsCancelVoucherOf.IsCreditVoucherOf.GgpsVoucherIds.Length == 3)
                    GGPSId_ret = det.IsCancelVoucherOf.IsCreditVoucherOf.GgpsVoucherIds[2];
                else if (det.IsCancelVoucherOf.GgpsVoucherIds.Length == 3)
                    GGPSId_ret = det.IsCancelVoucherOf.GgpsVoucherIds[2];
            }
            else if (det.IsCreditVoucherOf != null)
            {
                if (det.IsCreditVoucherOf.GgpsVoucherIds.Length == 3)
                    GGPSId_ret = det.IsCreditVoucherOf.GgpsVoucherIds[1];
            }
            else
            {
                GGPSId_ret = det.GgpsVoucherIds[0];
            }

            // A zero from any path shows the error through Configuration.Out, but 0 is still
            // returned.
            if (GGPSId_ret == 0)
            {
                Configuration.Out.ShowError(Resource1.Invoices_InvoiceGGPSNotProvided);
            }

            return GGPSId_ret;
        }

        private void Init()
        {
            // When no id resolves, DocumentType is stored as "0".
            DocumentType = CheckGGPSIds(VoucherType).ToString();
        }

        public List<string> eline
        { get; set; } = null;
        private VoucherDetail vd = null;
        
        private string eline_begin = "[<]";
        private string eline_end = "[>]";
        private string eline_separator = "/";

        public string BuildEline()
        {
            // For example, eline ["a","b"] gives "[<]a/b[>]". eline must be set first, because
            // string.Join throws on a null list.
            return $"{eline_begin}{string.Join(eline_separator, eline)}{eline_end}";
        }

        public string Filename
        { get; set; } = null;
        
        public string OwnerAFM
        { get; set; } = null;
        
        public string AdditionalInformation
        { get; set; }
        public string DocumentType
        { get; set; } = null;
        public string SeiraTheorisis
        { get; set; } = null;
        public string NextIntCode
        { get; set; } = null;
        public List<double> NetVat
        { get; set; } = null;
        public List<double> SumVat
        { get; set; } = null;
        public double SumDocument
        { get; set; }
    }
}
