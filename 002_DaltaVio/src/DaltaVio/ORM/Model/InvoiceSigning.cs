/*
 * Represents one signature row of the InvoiceSigning table for an invoice, built empty for a new
 * record or from a Dict or DataRow passed to the base constructor. The Copy property maps the
 * stored lval_code back to a VoucherCopiesEnum key by searching Data.VoucherCopies.
 */
using DaltaVio.Model;
using System;
using System.Data;
using System.Linq;

namespace DaltaVio.ORM.Model
{
    [ClassAttributes(TableName = "InvoiceSigning")]
    public class InvoiceSigning : ORMObject
    {
        private int _insi_code;

        public InvoiceSigning()
        {
            // initialisation for save a new record
            Code = -1;
        }

        public InvoiceSigning(Dict row)
            : base(row)
        {
        }

        public InvoiceSigning(DataRow row)
            : base(row)
        {
        }

        [ModelAttributes(Field = "insi_code", PreviewOrder = -1)]
        public override int Code
        {
            get { return _insi_code; }
            set { _insi_code = value; }
        }

        /// <summary>
        /// Setters are protected, so code outside the class and its subclasses can only read the
        /// signature data.
        /// </summary>
        [ModelAttributes(Field = "insi_signdate", PreviewOrder = -1)]
        public DateTime insi_signdate { get; protected set; }

        [ModelAttributes(Field = "insi_sign", PreviewOrder = -1)]
        public string insi_sign { get; protected set; }

        [ModelAttributes(Field = "invi_code", PreviewOrder = -1)]
        public int invi_code { get; protected set; }

        [ModelAttributes(Field = "insi_visible", ApiProvider = APIProviderEnum.No, PreviewOrder = -1)]
        public override bool Visible { get; set; }

        [ModelAttributes(Field = "lval_code", PreviewOrder = -1)]
        public int lval_code { get; protected set; }

        /// <summary>
        /// Searched anew on every read with First, so an lval_code absent from Data.VoucherCopies
        /// throws InvalidOperationException. If several entries share that value, the first key
        /// wins.
        /// </summary>
        public VoucherCopiesEnum Copy
        {
            // on prend le copyevalue de la valueliste

            get { return Data.VoucherCopies.First(p => p.Value == lval_code).Key; }
        }

        public override void LoadChildren(bool ondemand) { }
    }
}
