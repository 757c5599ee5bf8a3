/*
 * Maps a customer ledger row's debit, credit, date, sum and linked invoice code, type and manual
 * flag onto properties through the ModelAttributes field names. The parameterless constructor sets
 * Code to -1, while the Dict and DataRow constructors hand the row to the ORMObject base for
 * loading.
 */
using System;
using tornevo.Core.ORM.Model.Attributes;

namespace tornevo.Core.ORM.Model
{
    public class CustomerTransaction : ORMObject
    {
        public CustomerTransaction() : base() 
        {
            Code = -1;
        }
        public CustomerTransaction(Core.Dict row) : base(row) { }
        public CustomerTransaction(System.Data.DataRow row) : base(row) { }

        [ModelAttributes(Field = "tcud_code")]
        public override int Code { get; set; }

        [ModelAttributes(Field = "tcud_debit")]
        public decimal Debit { get; set; }

        [ModelAttributes(Field = "tcud_credit")]
        public decimal Credit { get; set; }

        [ModelAttributes(Field = "tcud_date")]
        public DateTime? Date { get; set; }

        [ModelAttributes(Field = "invi_code")]
        public int InvoiceCode { get; set; }

        [ModelAttributes(Field = "invi_type")]
        public int InvoiceType { get; set; }

        [ModelAttributes(Field = "invi_manual")]
        public bool IsManual { get; set; }

        [ModelAttributes(Field = "tcud_sum")]
        public decimal Amount { get; set; }
    }
}
